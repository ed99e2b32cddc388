using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Drives the game through the example's host: its scenes, input lines and frames.
public abstract class GameTest
{
    protected readonly Host Host = new Host();

    protected GameObject Player => GameObject.FindWithTag("Player");

    protected string Run(params string[] lines)
    {
        foreach (string line in lines)
            Assert.True(Host.Run(line), line);
        return Host.Screen();
    }

    // MainGame with its waves stopped, so that only the bears that a test spawns are on the field.
    protected void StartCalmGame()
    {
        Host.Find("Start").GetComponent<UnityEngine.UI.Button>().onClick();
        Engine.Frame();
        foreach (string wave in new[] { "RandamWave", "PointWave", "LineWave" })
            Host.Find(wave).SetActive(false);
        Run("wait 0.02");
    }

    // A bear from the EnemyManager, placed and started as a Spawner does.
    protected static GameObject SpawnBear(Spawner.EnemyType type, float x, float y, float angle)
    {
        GameObject[] prefabs = Field<GameObject[]>(Engine.Objects.First(go => go.name == "SpawnerPoint").GetComponent<Spawner>(), "_enemys");
        GameObject bear = EnemyManager.Instance.GetObject(prefabs[(int)type], new Vector3(x, y));
        bear.GetComponent<Enemy>().Initialize(angle);
        return bear;
    }

    // Points the mouse at a place in the world.
    protected void Aim(float x, float y)
    {
        Vector3 camera = Camera.main.transform.position;
        Run($"mouse {400 + (x - camera.x) * 50} {300 + (y - camera.y) * 50}");
    }

    // Shoots at the bear until it goes back to the pool, and keeps the button held; returns the screen then.
    protected string ShootDown(GameObject bear)
    {
        Aim(bear.transform.position.x, bear.transform.position.y);
        string screen = Run("press Mouse0");
        for (int frame = 0; frame < 100 && bear.activeSelf; frame++)
            screen = Run("wait 0.02");
        Assert.False(bear.activeSelf);
        return screen;
    }

    protected void WaitUntil(System.Func<bool> condition, float seconds)
    {
        for (int frame = 0; frame < seconds * 50 && !condition(); frame++)
            Run("wait 0.02");
        Assert.True(condition());
    }

    protected static T Field<T>(object target, string name)
    {
        for (System.Type t = target.GetType(); ; t = t.BaseType)
            if (t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is FieldInfo field)
                return (T)field.GetValue(target);
    }
}
