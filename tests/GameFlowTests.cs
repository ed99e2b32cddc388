using UnityEngine;
using Xunit;

public class GameFlowTests : GameTest
{
    [Fact]
    public void LevelRisesScoreShowsAndGameOverReturnsToTitleKeepingTheHighScore()
    {
        StartCalmGame();
        Assert.Contains("LEVEL : 0 |", Run("wait 4.9"));
        Assert.Contains("LEVEL : 1 |", Run("wait 0.2"));

        ShootDown(SpawnBear(Spawner.EnemyType.KumaGreen, 3, 0, 0));
        Assert.Contains("SCORE : 216 (yellow) | HIGH SCORE : 216", Run("wait 0.02"));

        SpawnBear(Spawner.EnemyType.KumaGreen, 0, 0, 0);
        string screen = Run("wait 0.02");
        Assert.Contains("GAME OVER  NEW HIGH SCORE!", screen);
        Assert.DoesNotContain("| GAME OVER |", screen);
        Assert.StartsWith("== MainGame", Run("wait 2.9"));
        Assert.Contains("texts: HIGH SCORE 216 |", Run("wait 0.2"));
        Assert.Equal(0, Score.Instance.CurrentScore);

        Assert.Contains("SCORE : 0 | HIGH SCORE : 216", Run("button Start"));
        SpawnBear(Spawner.EnemyType.KumaGreen, 0, 0, 0);
        screen = Run("wait 0.02");
        Assert.Contains("| GAME OVER", screen);
        Assert.DoesNotContain("NEW HIGH SCORE", screen);
    }

    [Fact]
    public void PandaAppearsAtItsPositionWhenTheLevelReachesItsLevel()
    {
        StartCalmGame();
        Player.GetComponent<ShookoControler>().muteki = true;
        Assert.DoesNotContain("Panda", Run("wait 49.5"));
        Assert.Contains("Panda(Clone)", Run("wait 1"));
        Assert.Equal(-8, Host.Find("Panda(Clone)").transform.position.x, 1f);
    }
}
