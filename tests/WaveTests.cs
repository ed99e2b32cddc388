using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class WaveTests : GameTest
{
    // Runs the named wave alone, its next wave and next insane wave set at the given levels.
    GameObject StartWave(string name, int waveLevel, int insaneLevel)
    {
        StartCalmGame();
        Player.GetComponent<ShookoControler>().muteki = true;
        GameObject wave = Engine.Objects.First(go => go.name == name);
        foreach ((string field, int level) in new[] { ("_nextWaveLevel", waveLevel), ("_nextInsaneLevel", insaneLevel) })
            typeof(Wave).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(wave.GetComponent<Wave>(), level);
        wave.SetActive(true);
        return wave;
    }

    // The game time and level of each appear sound over the seconds.
    List<(float time, int level)> Appearances(float seconds)
    {
        var appearances = new List<(float, int)>();
        for (int frame = 0; frame < seconds * 50; frame++)
        {
            Engine.Sounds.Clear();
            Run("wait 0.02");
            appearances.AddRange(Engine.Sounds.Where(s => s == "Appear").Select(s => (Time.time, LevelManager.Instance.CurrentLevel)));
        }
        return appearances;
    }

    static GameObject[] Bears(string name) => Engine.Objects.Where(go => go.name == name && go.GetComponent<Enemy>()).ToArray();

    [Fact]
    public void LineSpawnerSpreadsBearsAlongTheLineAndKeepsThoseOutsideTheFieldInThePool()
    {
        LineSpawner spawner = StartWave("LineWave", 99, 99).GetComponentInChildren<LineSpawner>();
        spawner.Spawn(new Vector3(-6, 2), new Vector3(6, 2), 3);
        Assert.Equal(new[] { -4.5f, -1.5f, 1.5f }, Bears("KumaBlue").Select(b => b.transform.position.x));
        Assert.All(Bears("KumaBlue"), b => Assert.Equal(2, b.transform.position.y));
        Run("wait 0.6");
        Assert.All(Bears("KumaBlue"), b => Assert.True(b.activeSelf && b.GetComponent<Rigidbody2D>().velocity.y < 0));

        spawner.Spawn(new Vector3(0, -2), new Vector3(18, -2), 3);
        Run("wait 0.6");
        Assert.Equal(5, Bears("KumaBlue").Count(b => b.activeSelf));
        Assert.Equal(5, EnemyManager.Instance.EnemyNum);
        Assert.DoesNotContain(Bears("KumaBlue"), b => b.activeSelf && b.transform.position.magnitude < 1);
    }
}
