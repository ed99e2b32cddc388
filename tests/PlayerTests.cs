/*
 * Checks player movement, aiming and death. Axis input moves the player until it stops near x 9.1
 * and y -6.1, while the camera trails behind and stops short of it. Eight aim points at 45 degree
 * steps give eight facing names, mirrored on the left. Touching a bear or the panda ends the game
 * with an explosion unless muteki is set.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void AxesMoveThePlayerToTheWallAndTheCameraFollowsWithinItsOffsets()
    {
        StartCalmGame();
        Run("axis 1 0", "wait 1");
        Assert.Equal(5, Player.transform.position.x, 0.2f);
        // After one second the player is near x 5 while the camera is still at x 2.
        Assert.Equal(2, Camera.main.transform.position.x);
        Run("wait 2");
        Assert.Equal(9.1f, Player.transform.position.x, 0.1f);
        Run("axis 0 -1", "wait 0.1");
        Assert.Equal(-0.5f, Camera.main.transform.position.y, 0.1f);
        Run("wait 3");
        Assert.Equal(-6.1f, Player.transform.position.y, 0.1f);
        // The camera stops at (2, -1) even though the player reaches (9.1, -6.1).
        Assert.Equal(new Vector3(2, -1, -10), Camera.main.transform.position);
    }

    [Fact]
    public void PlayerFacesTheMouseMirroredOnTheLeft()
    {
        StartCalmGame();
        string[] facings = { "right", "up-right", "up", "up-left", "left", "down-left", "down", "down-right" };
        for (int i = 0; i < 8; i++)
        {
            // Aim at radius 3 on angle i times 45 degrees, e.g. i = 3 gives about (-2.12, 2.12),
            // expected as up-left.
            Aim(Mathf.Cos(i * 45 * Mathf.Deg2Rad) * 3, Mathf.Sin(i * 45 * Mathf.Deg2Rad) * 3);
            // The trailing newline keeps "facing up" from matching "facing up-right".
            Assert.Contains("facing " + facings[i] + "\n", Host.Screen());
        }
    }

    [Fact]
    public void TouchingABearOrThePandaKillsThePlayerWithAnExplosionUnlessMuteki()
    {
        StartCalmGame();
        Player.GetComponent<ShookoControler>().muteki = true;
        SpawnBear(Spawner.EnemyType.KumaBlue, 0, 0, 0);
        // With muteki set, the bear's touch leaves the player on screen.
        Assert.Contains("player:", Run("wait 0.02"));

        Player.GetComponent<ShookoControler>().muteki = false;
        // Setting _pandaLevel to zero and moving the player onto _pandaPos makes the panda touch
        // the player.
        GameManager.Instance._pandaLevel = 0;
        Player.transform.position = GameManager.Instance._pandaPos;
        string screen = Run("wait 0.04");
        Assert.DoesNotContain("player:", screen);
        Assert.Contains("Explosion(Clone)", screen);
        Assert.True(GameManager.Instance.IsGameOver);
    }
}
