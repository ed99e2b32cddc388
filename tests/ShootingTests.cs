/*
 * Checks firing. Holding Mouse0 fires volleys of three bullets at -10, 0 and 10 degrees with a
 * Shoot sound each. IsShooting stays true for between 0.4 and 0.6 seconds after release. Bullets
 * are reused from a pool rather than created again, and they leave from near the player wherever
 * it stands.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShootingTests : GameTest
{
    [Fact]
    public void HoldingFire1ShootsSpreadVolleysFromThePoolAndIsShootingLastsAfterRelease()
    {
        StartCalmGame();
        Aim(3, 0);
        string screen = Run("wait 0.2", "press Mouse0", "wait 0.02");
        Assert.Contains("Bullet x3", screen);
        Assert.Contains("sounds: Shoot\n", screen);
        float[] angles = Engine.Objects.Where(go => go.name == "Bullet")
            .Select(go => Mathf.Atan2(go.GetComponent<Rigidbody2D>().velocity.y, go.GetComponent<Rigidbody2D>().velocity.x) * Mathf.Rad2Deg).OrderBy(a => a).ToArray();
        Assert.Equal(new[] { -10f, 0f, 10f }, angles.Select(a => (float)System.Math.Round(a)));

        // Holding fire for about another second gives six more Shoot sounds.
        Assert.Contains("sounds: Shoot x6\n", Run("wait 0.94"));
        Run("release Mouse0", "wait 0.4");
        Assert.True(ShookoShoot.IsShooting);
        Run("wait 0.2");
        Assert.False(ShookoShoot.IsShooting);
        // Bullets from the volleys are gone within a second after firing stops.
        Assert.DoesNotContain("Bullet", Run("wait 1"));

        int made = Engine.Objects.Count(go => go.name == "Bullet");
        Run("press Mouse0", "wait 0.5");
        // Firing again creates no new Bullet objects, so the earlier ones are reused.
        Assert.Equal(made, Engine.Objects.Count(go => go.name == "Bullet"));
    }

    [Fact]
    public void BulletsLeaveFromTheMuzzleWhereverThePlayerStands()
    {
        StartCalmGame();
        // Moving diagonally then stopping puts the player away from the origin, so a muzzle fixed
        // at the origin would fail the check.
        Run("axis 1 1", "wait 0.3", "axis 0 0", "wait 0.2");
        Vector3 player = Player.transform.position;
        Assert.True(player.x > 1 && player.y > 1);
        Aim(player.x + 3, player.y);
        Run("press Mouse0", "wait 0.02");
        foreach (GameObject bullet in Engine.Objects.Where(go => go.name == "Bullet"))
            Assert.True((bullet.transform.position - player).magnitude < 1.5f, bullet.transform.position.ToString());
    }
}
