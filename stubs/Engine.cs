// Stand-in for the Unity engine's player loop and services (UnityEngine): frames, time, input,
// GUI, settings, scene loading and the phone's own calls. Engine is what a host program uses to
// build scenes, run frames and give taps and keys; the rest are members that src/ calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 1 / 30f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, float due, Action action)> timers = new List<(MonoBehaviour, float, Action)>();
        internal static readonly List<(Object target, float due)> destroyed = new List<(Object, float)>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static int? levelToLoad;

        // Set by the host: it builds scene n when it loads.
        public static Action<int> buildScene;
        public static int loadedLevel;
        public static bool quit;
        // A tap for the next frame's OnGUI, and a key for the next frame's Update.
        public static (float x, float y)? tap;
        public static KeyCode? key;

        internal static void After(MonoBehaviour owner, float seconds, Action action) => timers.Add((owner, Time.time + seconds, action));

        public static void LoadLevel(int level)
        {
            objects.Clear();
            timers.Clear();
            destroyed.Clear();
            touching.Clear();
            loadedLevel = level;
            Console.WriteLine("scene " + level + " loaded");
            buildScene(level);
        }

        // The components of type T on the active objects of the scene.
        static List<T> Live<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();

        static List<MonoBehaviour> Running() => Live<MonoBehaviour>().Where(b => b.enabled).ToList();

        static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Running().Where(b => b.started))
                behaviour.Send(message);
        }

        public static void Frame()
        {
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Running().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            Send("Update");
            foreach (var timer in timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToList())
            {
                timers.Remove(timer);
                timer.action();
            }
            CheckTriggers();
            Send("LateUpdate");
            GUI.drawn.Clear();
            Send("OnGUI");
            tap = null;
            key = null;
            foreach (var gone in destroyed.Where(d => d.due <= Time.time).ToList())
            {
                destroyed.Remove(gone);
                if (gone.target is Component component)
                    component.gameObject.components.Remove(component);
                else
                {
                    objects.Remove((GameObject)gone.target);
                    timers.RemoveAll(t => t.owner.gameObject == gone.target);
                }
            }
            if (levelToLoad is int level)
            {
                levelToLoad = null;
                LoadLevel(level);
            }
        }

        // Colliders that begin to overlap send OnTriggerEnter to the scripts on each side.
        static void CheckTriggers()
        {
            List<SphereCollider> colliders = Live<SphereCollider>();
            foreach (SphereCollider a in colliders)
                foreach (SphereCollider b in colliders.Where(c => c != a))
                {
                    if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius)
                        touching.Remove((a, b));
                    else if (touching.Add((a, b)))
                        foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                            behaviour.Send("OnTriggerEnter", b);
                }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.key == key;
    }

    public static class Screen
    {
        public static int width, height;
    }

    public class Texture : Object { }

    public class GUIStyle
    {
        public string name;
        public int fontSize;
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;
    }

    public static class GUI
    {
        public static GUISkin skin;
        // What the last frame's OnGUI drew, for the host to print.
        public static readonly List<(string what, Rect where)> drawn = new List<(string, Rect)>();

        // A button takes the frame's tap when the tap lies inside it.
        static bool Press(string what, Rect where)
        {
            drawn.Add((what, where));
            if (!(Engine.tap is var (x, y) && where.Contains(x, y)))
                return false;
            Engine.tap = null;
            return true;
        }

        public static void DrawTexture(Rect position, Texture image) => drawn.Add(("picture " + image.name, position));
        public static void Label(Rect position, string text, GUIStyle style) => drawn.Add(($"label [{style.name}] \"{text}\"", position));
        public static bool Button(Rect position, string text, GUIStyle style) => Press($"button [{style.name}] \"{text}\"", position);
        public static bool Button(Rect position, Texture image, GUIStyle style) => Press($"button [{style.name}] {image.name}", position);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // Settings, kept in the file that PLAYERPREFS_FILE names (by default player.prefs in the
    // working directory), so that what was saved is there at the next start.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "player.prefs";

        static Dictionary<string, string> Values => values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static string GetString(string key) => Values.TryGetValue(key, out string value) ? value : "";
        public static void SetString(string key, string value) => Values[key] = value;
        public static void Save() => File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "\t" + pair.Value));
    }

    public enum RuntimePlatform { WindowsEditor, Android }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;

        // The scene is replaced at the end of the frame.
        public static void LoadLevel(int index) => Engine.levelToLoad = index;

        public static void OpenURL(string url) => Console.WriteLine("open URL: " + url);

        public static void Quit()
        {
            Console.WriteLine("the game quits");
            Engine.quit = true;
        }
    }

    public enum AndroidActivityIndicatorStyle { Large }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => Console.WriteLine("activity indicator style: " + style);
        public static void StartActivityIndicator() => Console.WriteLine("activity indicator started");
    }

    public class AndroidJavaClass { }

    public class AndroidJavaObject { }
}
