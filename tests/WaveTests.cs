/*
 * Checks bear waves by activating one wave object in a calm game with a muteki player. StartWave
 * sets the wave's private next levels by reflection, and a level of 99 keeps that kind of wave
 * from starting. Appearances steps the game in 0.02 second frames and records the time and level
 * of each Appear sound. From these the tests check line spawning with pooling, how often waves and
 * insane waves repeat, the delay of the birth effect, and where bears are placed.
 */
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
        // Muteki keeps bear contact from ending the game during the long waits.
        Player.GetComponent<ShookoControler>().muteki = true;
        GameObject wave = Engine.Objects.First(go => go.name == name);
        wave.SetActive(true);
        // One frame passes with the wave active before its private level fields are overwritten.
        Run("wait 0.02");
        foreach ((string field, int level) in new[] { ("_nextWaveLevel", waveLevel), ("_nextInsaneLevel", insaneLevel) })
            typeof(Wave).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(wave.GetComponent<Wave>(), level);
        return wave;
    }

    // The game time and level of each appear sound over the seconds.
    List<(float time, int level)> Appearances(float seconds)
    {
        var appearances = new List<(float, int)>();
        // seconds times 50 frames of 0.02 seconds, e.g. 25 seconds gives 1250 frames.
        for (int frame = 0; frame < seconds * 50; frame++)
        {
            // Clearing the sounds each frame lets each Appear be paired with the time and level of
            // the frame it played in.
            Engine.Sounds.Clear();
            Host.Run("wait 0.02");
            appearances.AddRange(Engine.Sounds.Where(s => s == "Appear").Select(s => (Time.time, LevelManager.Instance.CurrentLevel)));
        }
        return appearances;
    }

    /// <summary>
    /// Only objects with an Enemy component count, and inactive pooled ones are included.
    /// </summary>
    static GameObject[] Bears(string name) => Engine.Objects.Where(go => go.name == name && go.GetComponent<Enemy>()).ToArray();

    [Fact]
    public void LineSpawnerSpreadsBearsAlongTheLineAndKeepsThoseOutsideTheFieldInThePool()
    {
        LineSpawner spawner = StartWave("LineWave", 99, 99).GetComponentInChildren<LineSpawner>();
        spawner.Spawn(new Vector3(-6, 2), new Vector3(6, 2), 3);
        // With three bears on the line from x -6 to 6, they are placed at -4.5, -1.5 and 1.5, all
        // at y 2.
        Assert.Equal(new[] { -4.5f, -1.5f, 1.5f }, Bears("KumaBlue").Select(b => b.transform.position.x));
        Assert.All(Bears("KumaBlue"), b => Assert.Equal(2, b.transform.position.y));
        Run("wait 0.6");
        // By 0.6 seconds every bear is active and moving downward.
        Assert.All(Bears("KumaBlue"), b => Assert.True(b.activeSelf && b.GetComponent<Rigidbody2D>().velocity.y < 0));

        spawner.Spawn(new Vector3(0, -2), new Vector3(18, -2), 3);
        Run("wait 0.6");
        // Of the three places on the line from 0 to 18, only two become active, which gives five
        // in total, and EnemyManager.EnemyNum agrees.
        Assert.Equal(5, Bears("KumaBlue").Count(b => b.activeSelf));
        Assert.Equal(5, EnemyManager.Instance.EnemyNum);
        // No active bear stands within one unit of the origin, where the player is.
        Assert.DoesNotContain(Bears("KumaBlue"), b => b.activeSelf && b.transform.position.magnitude < 1);
    }

    [Fact]
    public void AWaveStartsAtItsLevelAndAgainEveryPeriodWithShorterIntervals()
    {
        StartWave("RandamWave", 1, 99);
        List<(float time, int level)> appearances = Appearances(25);
        // The wave appears three times at level 1, then again from level 4, so it repeats every
        // three levels.
        Assert.Equal(new[] { 1, 1, 1, 4, 4, 4 }, appearances.Select(a => a.level));
        Assert.Equal(1.5f, appearances[1].time - appearances[0].time, 0.03f);
        // The gap between appearances shrinks from 1.5 to 1.4 seconds in the next period.
        Assert.Equal(1.4f, appearances[4].time - appearances[3].time, 0.03f);
    }

    [Fact]
    public void InsaneWavesComeAtTheirLevelsFasterEachTime()
    {
        StartWave("PointWave", 99, 1);
        List<(float time, int level)> appearances = Appearances(80);
        // Insane waves arrive at levels 1, 8 and 15, seven levels apart.
        Assert.Equal(new[] { 1, 8, 15 }, appearances.Select(a => a.level).Distinct());
        float[] firstIntervals = new[] { 1, 8, 15 }.Select(level => appearances.Where(a => a.level == level).Take(2).ToArray())
            .Select(pair => pair[1].time - pair[0].time).ToArray();
        // The gap between the first two appearances shrinks with each insane level.
        Assert.True(firstIntervals[0] > firstIntervals[1] && firstIntervals[1] > firstIntervals[2], string.Join(", ", firstIntervals));
    }

    [Fact]
    public void SpawnersShowTheBirthEffectThenTheBearAtTheirPlace()
    {
        GameObject point = StartWave("PointWave", 99, 99);
        Spawner spawner = point.GetComponentInChildren<Spawner>();
        // Spawn is a coroutine, so the birth effect and Appear sound show at once while the bear
        // comes later.
        spawner.StartCoroutine(spawner.Spawn(Spawner.EnemyType.KumaRed));
        string screen = Host.Screen();
        Assert.Contains("Birth(Clone)", screen);
        Assert.Contains("sounds: Appear", screen);
        Assert.DoesNotContain("KumaRed", Run("wait 0.4"));
        // The bear appears between 0.4 and 0.6 seconds after the birth effect, near y 5 at the
        // point's place.
        Assert.Contains("KumaRed", Run("wait 0.2"));
        Assert.Equal(5, Bears("KumaRed")[0].transform.position.y, 0.3f);

        spawner = Engine.Objects.First(go => go.name == "RandomSpawner").GetComponent<Spawner>();
        Engine.Objects.First(go => go.name == "RandamWave").SetActive(true);
        for (int i = 0; i < 30; i++)
            spawner.StartCoroutine(spawner.Spawn(Spawner.EnemyType.KumaGreen));
        // After 30 random spawns, none of the bears stands within one unit of the player's x.
        Assert.All(Bears("KumaGreen"), b => Assert.True(Mathf.Abs(b.transform.position.x - Player.transform.position.x) >= 1));
    }

    [Fact]
    public void LineWaveSpawnsItsBearsAlongItsLinesOrAroundThePlayer()
    {
        StartWave("LineWave", 1, 99);
        Run("wait 5.1");
        // Only inactive bears are checked, since active ones have already moved from their placed
        // spot.
        GameObject[] bears = Bears("KumaBlue").Where(b => !b.activeSelf).ToArray();
        Assert.NotEmpty(bears);
        // Skip(1) drops the Point object's own transform, which GetComponentsInChildren returns
        // first.
        Vector3[] points = Engine.Objects.First(go => go.name == "Point").GetComponentsInChildren<Transform>().Skip(1).Select(t => t.position).ToArray();
        foreach (GameObject bear in bears)
        {
            Vector3 p = bear.transform.position;
            // Each group of four points forms a closed loop: i = 3 links points 3 and 0, and i = 7
            // links points 7 and 4, giving eight edges.
            bool onALine = Enumerable.Range(0, 8).Any(i => OnSegment(p, points[i], points[i % 4 == 3 ? i - 3 : i + 1]));
            // A bear that is on no edge must lie within five units of the player.
            Assert.True(onALine || (p - Player.transform.position).magnitude <= 5.01f, p.ToString());
        }
    }

    /// <summary>
    /// Projects p onto the segment in the xy plane and accepts a parameter t from -0.01 to 1.01
    /// with a distance below 0.01. For example, a = (0,0), b = (4,0) and p = (1, 0.005) gives t =
    /// 0.25 and a distance of 0.005, so p counts as on the segment.
    /// </summary>
    static bool OnSegment(Vector3 p, Vector3 a, Vector3 b)
    {
        Vector3 ab = b - a, ap = p - a;
        float t = (ap.x * ab.x + ap.y * ab.y) / (ab.x * ab.x + ab.y * ab.y);
        return t >= -0.01f && t <= 1.01f && (ap - ab * t).magnitude < 0.01f;
    }
}
