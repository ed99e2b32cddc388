using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    static float Heading(GameObject bear) =>
        Mathf.Atan2(bear.GetComponent<Rigidbody2D>().velocity.y, bear.GetComponent<Rigidbody2D>().velocity.x) * Mathf.Rad2Deg;

    [Fact]
    public void KumaGreenBouncesOffTheWallsAndSpeedsUpToItsMaxSpeed()
    {
        StartCalmGame();
        Player.GetComponent<ShookoControler>().muteki = true;
        GameObject bear = SpawnBear(Spawner.EnemyType.KumaGreen, 8, 3, 0);
        WaitUntil(() => bear.GetComponent<Rigidbody2D>().velocity.x < 0, 1);
        Assert.Equal(170, bear.GetComponent<KumaGreen>().Speed);
        Run("wait 60");
        Assert.Equal(300, bear.GetComponent<KumaGreen>().Speed);
        Assert.InRange(bear.transform.position.x, -9.1f, 9.1f);
        Assert.InRange(bear.transform.position.y, -6.1f, 6.1f);
    }

    [Fact]
    public void KumaBlueTurnsBackAtAWall()
    {
        StartCalmGame();
        GameObject bear = SpawnBear(Spawner.EnemyType.KumaBlue, 8, -3, 0);
        WaitUntil(() => bear.GetComponent<Rigidbody2D>().velocity.x < 0, 1);
        Assert.Equal(180, Mathf.Abs(Heading(bear)), 0.01f);
    }

    [Fact]
    public void KumaRedTurnsTowardThePlayerAtItsRotationSpeedAndSlowsInTheTurn()
    {
        StartCalmGame();
        GameObject bear = SpawnBear(Spawner.EnemyType.KumaRed, 8, -5, 90);
        float rotation = Field<float>(bear.GetComponent<KumaRed>(), "_rotateAngle");
        Run("wait 0.04");
        Assert.Equal(90 + rotation * 0.04f, Heading(bear), 0.01f);
        Assert.InRange(bear.GetComponent<Rigidbody2D>().velocity.magnitude, 1.2f, 2.3f);
        Run("wait 2");
        Vector3 toPlayer = Player.transform.position - bear.transform.position;
        Assert.Equal(Mathf.Atan2(toPlayer.y, toPlayer.x) * Mathf.Rad2Deg, Heading(bear), 1f);
        Assert.Equal(2.4f, bear.GetComponent<Rigidbody2D>().velocity.magnitude, 0.01f);
    }

    [Fact]
    public void ABulletKillsABearForItsScoreWithExplosionSmokeAndACoin()
    {
        StartCalmGame();
        string screen = ShootDown(SpawnBear(Spawner.EnemyType.KumaBlue, 3, 0, 0));
        Assert.Contains("Smoke(Clone)", screen);
        Assert.Contains("Coin", screen.Split('\n')[2]);
        Assert.Contains("Explosion", screen.Split('\n').Last(line => line.StartsWith("sounds")));
        Assert.Equal(300, Score.Instance.CurrentScore);
        Assert.Equal(0, EnemyManager.Instance.EnemyNum);
        Assert.DoesNotContain("Smoke", Run("wait 0.6"));
    }

    [Fact]
    public void ThePandaKillsBearsAndTakesBulletsWithoutDying()
    {
        StartCalmGame();
        GameManager.Instance._pandaLevel = 0;
        Run("wait 0.02");
        GameObject panda = Host.Find("Panda(Clone)");
        GameObject bear = SpawnBear(Spawner.EnemyType.KumaBlue, -5, 0, 180);
        WaitUntil(() => !bear.activeSelf, 1);
        Assert.Equal(300, Score.Instance.CurrentScore);

        Run("wait 1");
        int score = Score.Instance.CurrentScore;
        Aim(panda.transform.position.x, 0);
        string screen = Run("press Mouse0", "wait 1");
        Assert.True(panda.activeSelf);
        Assert.Contains("Explosion x", screen);
        Assert.Equal(score, Score.Instance.CurrentScore);
    }

    [Fact]
    public void EnemyManagerStopsHandingOutBearsAtItsMaximum()
    {
        StartCalmGame();
        GameObject prefab = Field<GameObject[]>(Engine.Objects.First(go => go.name == "SpawnerPoint").GetComponent<Spawner>(), "_enemys")[0];
        int max = Field<int>(EnemyManager.Instance, "_maxEnemyNum");
        GameObject[] handed = Enumerable.Range(0, max + 5).Select(i => EnemyManager.Instance.GetObject(prefab)).Where(go => go != null).ToArray();
        Assert.InRange(handed.Length, max, max + 1);
        EnemyManager.Instance.KillObject(handed[0]);
        Assert.Same(handed[0], EnemyManager.Instance.GetObject(prefab));
        Assert.Null(EnemyManager.Instance.GetObject(prefab));
    }
}
