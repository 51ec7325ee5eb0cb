using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The example program plays the engine's part: it starts in scene 0, reads one command a line
/// (wait S, tap X Y, key Escape, put NAME X Y Z, look) and prints what the screen shows.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Start()
    {
        Screen.width = 1280;
        Screen.height = 720;
        Engine.quit = false;
        Engine.buildScene = Scenes.Build;
        Engine.LoadLevel(0);
    }

    public static void Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Parses word i in the invariant culture, so "1.5" reads the same in every locale; a
        // missing or non-numeric word throws.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                // Seconds become whole frames at 30 per second: wait 1.5 runs round(1.5 / (1/30))
                // = 45 frames, stopping early once the game quits.
                for (int frame = (int)Math.Round(Number(1) / Engine.frameTime); frame > 0 && !Engine.quit; frame--)
                    Engine.Frame();
                break;
            case "tap":
                // A second tap before a wait overwrites the first; Frame clears the tap after
                // OnGUI, so it lasts one frame.
                Engine.tap = (Number(1), Number(2));
                break;
            case "key":
                Engine.key = Enum.Parse<KeyCode>(words[1]);
                break;
            case "put":
                GameObject thing = new GameObject(words[1]);
                thing.transform.position = new Vector3(Number(2), Number(3), Number(4));
                // With the default 0.5 radius, an object put within 1.5 of the rig's radius 1
                // collider starts OnTriggerEnter there, so one named obstacle ends the ride.
                thing.AddComponent<SphereCollider>();
                break;
            case "look":
                Look();
                break;
            default:
                Console.WriteLine("commands: wait S | tap X Y | key Escape | put NAME X Y Z | look");
                break;
        }
    }

    static void Look()
    {
        Console.WriteLine($"scene {Engine.loadedLevel}, time {Time.time:F2}, timeScale {Time.timeScale}, volume {AudioListener.volume}");
        foreach (GameObject o in Engine.objects)
        {
            string scripts = string.Join(", ", o.GetComponents(typeof(MonoBehaviour)).Cast<MonoBehaviour>()
                .Select(b => b.GetType().Name + (b.enabled ? "" : " (off)")));
            Console.WriteLine($"  {o.name}: {(o.activeSelf ? "active" : "inactive")} at {o.transform.position}"
                + (o.animation == null ? "" : ", plays " + o.animation.playing)
                + (o.transform.audio == null ? "" : o.transform.audio.isPlaying ? ", sound on" : ", sound off")
                + (scripts == "" ? "" : ", scripts: " + scripts));
        }
        Console.WriteLine("  screen:");
        foreach (var (what, where) in GUI.drawn)
            Console.WriteLine($"    {what} at {where}");
    }
}
