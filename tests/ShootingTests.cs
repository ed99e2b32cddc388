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
        Assert.Equal(new[] { -15f, -5f, 5f }, angles.Select(a => (float)System.Math.Round(a)));

        Assert.Contains("sounds: Shoot x6\n", Run("wait 0.94"));
        Run("release Mouse0", "wait 0.4");
        Assert.True(ShookoShoot.IsShooting);
        Run("wait 0.2");
        Assert.False(ShookoShoot.IsShooting);
        Assert.DoesNotContain("Bullet", Run("wait 1"));

        int made = Engine.Objects.Count(go => go.name == "Bullet");
        Run("press Mouse0", "wait 0.5");
        Assert.Equal(made, Engine.Objects.Count(go => go.name == "Bullet"));
    }
}
