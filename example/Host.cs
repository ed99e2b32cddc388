// The host's part, as Unity's player would do it: it starts the Title scene, steps frames of a fixed 0.02 s,
// takes input lines and prints what the screen shows as text. The scenes are built in code in Scenes.cs.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the game from a console. The constructor resets the engine, sets the scene builder and
/// layer rules, loads the first scene and steps one frame. Main prints a screen, then passes each
/// input line to Run until input ends or the game asks to quit. Run turns a line into input state
/// or a direct call and then steps frames. Screen builds a text report from the active objects,
/// then clears the sounds and screenshots the engine has gathered, so each report lists only those
/// since the previous one.
/// </summary>
public class Host
{
    public static readonly string[] SceneNames = { "Title", "MainGame", "Test" };

    public Host()
    {
        Engine.Reset();
        Engine.SceneBuilder = Scenes.Build;
        // Layer pairs are stored as (smaller, larger), so each call covers both orders. With these
        // three calls, bullets pass through other bullets, the player and coins.
        Physics2D.IgnoreLayerCollision(Scenes.BulletLayer, Scenes.BulletLayer);
        Physics2D.IgnoreLayerCollision(Scenes.BulletLayer, Scenes.PlayerLayer);
        Physics2D.IgnoreLayerCollision(Scenes.BulletLayer, Scenes.CoinLayer);
        Engine.LoadScene(SceneNames[0]);
        Engine.Frame();
    }

    public static void Main()
    {
        var host = new Host();
        Console.WriteLine(host.Screen());
        string line;
        // The quit check comes first, so once the game asks to quit no further line is read. A
        // null from ReadLine (end of input) also ends the loop.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            // When Run returns false (an unknown word, a bad argument or an unknown scene), the
            // usage line is printed instead of the screen.
            Console.WriteLine(host.Run(line) ? host.Screen() : "? lines: wait SECONDS, mouse X Y, press|release|click KEY, axis H V, button NAME, slider VALUE, load SCENE");
        }
    }

    // One input line; every line but wait takes one frame (two when it opens a scene, so that the scene starts).
    public bool Run(string line)
    {
        // Removing empty entries keeps repeated spaces from making empty words. An empty line
        // gives no words, so FirstOrDefault returns null and the switch takes the default case.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing argument becomes "". Both float.Parse and Enum.Parse reject "" with an
        // exception, which turns into false below.
        string argument = words.Length > 1 ? words[1] : "";
        try
        {
            switch (words.FirstOrDefault())
            {
                case "wait":
                    // The seconds become a count of fixed steps; with a step of 0.02 s, "wait 1"
                    // gives 50 frames. Zero or negative time gives no frame. The early return
                    // skips the single frame at the end of Run, and the loop stops as soon as quit
                    // is requested.
                    for (int i = (int)Math.Round(Number(argument) / Engine.FixedStep); i > 0 && !Engine.QuitRequested; i--)
                        Engine.Frame();
                    return true;
                case "mouse":
                    // Both X and Y are needed. A missing Y throws IndexOutOfRangeException, which
                    // is caught below.
                    Input.mousePosition = new Vector3(Number(argument), Number(words[2]));
                    break;
                case "press":
                case "release":
                    // Press and release share this call; the flag is true only for press. The key
                    // must be a KeyCode name as written there.
                    Input.SetKey(Enum.Parse<KeyCode>(argument), words[0] == "press");
                    break;
                case "click":
                    // The key is held for exactly one frame. The release is then seen by the frame
                    // after the switch, so a click takes two frames.
                    Input.SetKey(Enum.Parse<KeyCode>(argument), true);
                    Engine.Frame();
                    Input.SetKey(Enum.Parse<KeyCode>(argument), false);
                    break;
                case "axis":
                    Input.SetAxis("Horizontal", Number(argument));
                    Input.SetAxis("Vertical", Number(words[2]));
                    break;
                case "button":
                    // Find gives null for an unknown or inactive name, and onClick is a plain
                    // delegate. If either is null, calling it throws NullReferenceException, and
                    // the line fails.
                    Find(argument).GetComponent<Button>().onClick();
                    break;
                case "slider":
                    // Only the first active slider in object order is set. With none, First throws
                    // InvalidOperationException. Setting the current value again does nothing.
                    Engine.Objects.Select(go => go.GetComponent<Slider>()).First(s => s != null && s.gameObject.activeInHierarchy).value = Number(argument);
                    break;
                // The guard sends any name not in SceneNames to the default case, so it fails
                // instead of loading.
                case "load" when SceneNames.Contains(argument):
                    Application.LoadLevel(argument);
                    break;
                default:
                    return false;
            }
        }
        catch (SystemException)
        {
            // This covers the FormatException, ArgumentException, IndexOutOfRangeException,
            // NullReferenceException and InvalidOperationException the cases above can throw. No
            // extra frame is stepped for a failed line.
            return false;
        }
        // The scene name is compared before and after the frame, so a change made by a load line
        // or by a script gets one more frame. Reloading the current scene gets none.
        string scene = Engine.Scene;
        Engine.Frame();
        if (Engine.Scene != scene)
            Engine.Frame();
        return true;
    }

    // The active object of that name, or null.
    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);

    public string Screen()
    {
        var screen = new StringBuilder($"== {Engine.Scene}  time {Time.time:F2}");
        if (AudioManager.Instance)
            screen.Append($"  volume {AudioManager.Instance.Volume:F2}");
        // This ends the header line and adds "(quit)" once the game has asked to quit.
        screen.AppendLine(Engine.QuitRequested ? "  (quit)" : "");
        GameObject[] active = Engine.Objects.Where(go => go.activeInHierarchy).ToArray();
        // Newlines become spaces so each text stays on one line. Color here is a struct without
        // its own Equals, so " (yellow)" appears only when all four channels exactly match
        // Color.yellow.
        screen.AppendLine("texts: " + string.Join(" | ", active.Select(go => go.GetComponent<Text>()).Where(t => t != null)
            .Select(t => t.text.Replace("\n", " ") + (t.color.Equals(Color.yellow) ? " (yellow)" : ""))));
        // Only root objects count, when they or their active children hold a sprite renderer or a
        // particle system. Names are grouped; for example, three roots named "Coin(Clone)" print
        // as "Coin(Clone) x3".
        screen.AppendLine("field: " + string.Join(", ", active.Where(go => go.transform.parent == null
                && go.GetComponentsInChildren<SpriteRenderer>().Length + go.GetComponentsInChildren<ParticleSystem>().Length > 0)
            .GroupBy(go => go.name).Select(g => g.Count() > 1 ? $"{g.Key} x{g.Count()}" : g.Key)));
        GameObject player = GameObject.FindWithTag("Player");
        if (player)
        {
            // Facing is the object name of the first sprite renderer in tree order. A negative x
            // scale marks a flipped player, so "right" in that name is shown as "left".
            string facing = player.GetComponentsInChildren<SpriteRenderer>().Select(r => r.gameObject.name).FirstOrDefault();
            screen.AppendLine($"player: {player.transform.position} facing {(player.transform.localScale.x < 0 ? facing?.Replace("right", "left") : facing)}");
        }
        foreach (Digits digits in active.Select(go => go.GetComponent<Digits>()).Where(d => d != null))
            screen.AppendLine($"popup: {string.Concat(digits.gameObject.GetComponentsInChildren<SpriteRenderer>().Reverse().Select(r => r.sprite?.name))} at {digits.transform.position}");
        foreach (Item item in active.Select(go => go.GetComponent<Item>()).Where(i => i != null))
            screen.AppendLine($"item: {item.ItemType} (animator Type {item.GetComponent<Animator>().GetInteger("Type")})");
        // Sounds are grouped and counted the same way as the field line.
        screen.AppendLine("sounds: " + string.Join(", ", Engine.Sounds.GroupBy(s => s).Select(g => g.Count() > 1 ? $"{g.Key} x{g.Count()}" : g.Key)));
        if (Engine.Screenshots.Count > 0)
            screen.AppendLine("screenshots: " + string.Join(", ", Engine.Screenshots));
        // Clearing happens after reporting, so the next screen lists only what the following
        // frames add.
        Engine.Sounds.Clear();
        Engine.Screenshots.Clear();
        return screen.ToString();
    }

    /// <summary>
    /// The invariant culture means a dot is always the decimal mark, whatever the machine's locale.
    /// Bad text throws FormatException, which Run catches.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
}
