/*
 * Checks pausing in the main game through scripted input. A right click shows PAUSE and the EXIT
 * button and freezes game time, firing and the player's facing, and a second right click resumes
 * all three. Exit can only be pressed while paused, and once the game is over the right click no
 * longer pauses.
 */
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
    [Fact]
    public void RightButtonPausesTimeAndThePlayerThenResumes()
    {
        StartCalmGame();
        Aim(3, 0);
        string screen = Run("click Mouse1");
        // Aiming right before pausing sets the facing that must survive the pause.
        Assert.Contains("texts: LEVEL : 0 | SCORE : 0 (yellow) | HIGH SCORE : 0 | EXIT | PAUSE", screen);
        float time = Time.time;
        Aim(-3, 0);
        // One second of waiting with fire held leaves Time.time unchanged, no bullet appears, and
        // the new aim to the left is not applied yet.
        screen = Run("press Mouse0", "wait 1");
        Assert.Equal(time, Time.time);
        Assert.Contains("facing right", screen);
        Assert.DoesNotContain("Bullet", screen);

        screen = Run("release Mouse0", "click Mouse1", "wait 0.1");
        Assert.DoesNotContain("PAUSE", screen);
        Assert.Contains("facing left", screen);
        Assert.True(Time.time > time);
    }

    [Fact]
    public void TheExitButtonShowsWhilePausedAndQuits()
    {
        StartCalmGame();
        // Before pausing, Exit cannot be pressed, so Host.Run reports false.
        Assert.False(Host.Run("button Exit"));
        Assert.Contains("(quit)", Run("click Mouse1", "button Exit"));
    }

    [Fact]
    public void TheRightButtonDoesNothingAfterTheGameIsOver()
    {
        StartCalmGame();
        // A blue bear at the origin lands on the non-muteki player and ends the game.
        SpawnBear(Spawner.EnemyType.KumaBlue, 0, 0, 0);
        Assert.DoesNotContain("PAUSE", Run("wait 0.02", "click Mouse1"));
        Assert.Equal(1, Time.timeScale);
    }
}
