/*
 * Checks score popups. A KumaRed kill shows 500 half a unit above the player, and the popup drifts
 * and lasts between about 1.4 and 1.6 seconds. Direct AddScore calls show a popup only from 500
 * up, with the scale set by the amount. The single ScoreDisplay object is reused for each new
 * number.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScorePopupTests : GameTest
{
    [Fact]
    public void KillingAKumaRedShowsItsScoreAboveThePlayerUntilItsLifeTimeEnds()
    {
        StartCalmGame();
        Assert.Contains("popup: 500 at (0.00, 0.50, 0.00)", ShootDown(SpawnBear(Spawner.EnemyType.KumaRed, 3, 0, 0)));
        Transform popup = Host.Find("ScoreDisplay").transform;
        Vector3 at = popup.position;
        Run("wait 0.1");
        // Within 0.1 seconds the popup has moved away from where it appeared.
        Assert.NotEqual(at, popup.position);
        Assert.Contains("popup:", Run("wait 1.3"));
        // The popup is still shown 1.4 seconds after the kill and gone by 1.6.
        Assert.DoesNotContain("popup:", Run("wait 0.2"));
    }

    [Fact]
    public void PopupsAreSizedByTheScoreAndAReusedOneShowsOnlyTheNewNumber()
    {
        StartCalmGame();
        Score.Instance.AddScore(499);
        // A score of 499 is too small to show any popup.
        Assert.DoesNotContain("popup:", Run("wait 0.02"));
        Score.Instance.AddScore(1234);
        Assert.Contains("popup: 1234 at", Run("wait 0.02"));
        Assert.Equal(1.2f, Host.Find("ScoreDisplay").transform.localScale.x);
        Run("wait 1.6");
        Score.Instance.AddScore(567);
        Assert.Contains("popup: 567 at", Run("wait 0.02"));
        // The reused popup drops back to scale 1 for 567 after showing 1234 at 1.2.
        Assert.Equal(1f, Host.Find("ScoreDisplay").transform.localScale.x);
        Assert.Single(Engine.Objects, go => go.name == "ScoreDisplay");
    }
}
