using UnityEngine;
using Xunit;

public class CoinTests : GameTest
{
    static Color CoinColor => Host.Find("Coin").GetComponentInChildren<SpriteRenderer>().color;

    [Fact]
    public void ADroppedCoinJumpsLevelsUpAndFliesToThePlayerWhenShootingStops()
    {
        StartCalmGame();
        ShootDown(SpawnBear(Spawner.EnemyType.KumaBlue, 5, 3, 0));
        GameObject coin = Host.Find("Coin");
        Assert.True(coin.GetComponent<Rigidbody2D>().velocity.y > 0);
        Run("wait 1.06");
        Assert.Null(Host.Find("CoinLevel0"));
        Assert.NotNull(Host.Find("CoinLevel1"));

        string screen = Run("release Mouse0");
        int level = 1;
        for (int frame = 0; frame < 100 && coin.activeSelf; frame++)
        {
            level = coin.GetComponentInChildren<SpriteRenderer>().gameObject.name[^1] - '0';
            screen = Run("wait 0.02");
        }
        Assert.Equal(300 + new[] { 100, 120, 150, 200, 300, 400 }[level], Score.Instance.CurrentScore);
        Assert.Contains("sounds: Coin", screen);
    }

    [Fact]
    public void WhileShootingACoinBouncesGreyingAndLosingValueUntilItIsGone()
    {
        StartCalmGame();
        ShootDown(SpawnBear(Spawner.EnemyType.KumaBlue, 5, -3, 0));
        WaitUntil(() => CoinColor.r < 1, 2);
        Assert.Equal(0.833f, CoinColor.r, 0.001f);
        WaitUntil(() => CoinColor.r < 0.8f, 2);
        Assert.Equal(0.667f, CoinColor.r, 0.001f);
        Player.transform.position = Host.Find("Coin").transform.position;
        Run("wait 0.02");
        Assert.Equal(300 + 100 - 2 * 20, Score.Instance.CurrentScore);

        Player.transform.position = new Vector3(0, 0);
        ShootDown(SpawnBear(Spawner.EnemyType.KumaBlue, 5, -3, 0));
        GameObject coin = Host.Find("Coin");
        WaitUntil(() => !coin.activeSelf, 8);
        Assert.Equal(360 + 300, Score.Instance.CurrentScore);
    }
}
