// Stand-in for the Unity engine (not the real one): what the host player gives the scripts,
// Application, Input, PlayerPrefs, Resources and the OnGUI button, as the player program feeds them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
    public enum KeyCode { Escape }
    public enum TouchPhase { Began, Stationary, Ended }
    public enum Space { World, Self }
    public struct Touch { public TouchPhase phase; }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate;
        public static string loadedLevelName;
        // The scene is built at the end of the frame.
        public static void LoadLevel(string name) { Engine.sceneToLoad = name; }
        public static void Quit()
        {
            Engine.SendAll("OnApplicationQuit");
            Engine.quit = true;
        }
    }

    // Each press, release and key is true for the one frame on which the player feeds it; a touch
    // is held between them.
    public static class Input
    {
        public static bool pressed, held, released, escape;
        public static bool GetMouseButtonDown(int button) { return pressed; }
        public static bool GetMouseButtonUp(int button) { return released; }
        public static bool GetKeyDown(KeyCode key) { return escape; }
        public static int touchCount { get { return pressed || held || released ? 1 : 0; } }
        public static Touch GetTouch(int index)
        {
            return new Touch { phase = pressed ? TouchPhase.Began : released ? TouchPhase.Ended : TouchPhase.Stationary };
        }
    }

    // Kept in a file, so that progress survives a restart; with no file, in memory only.
    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, int> saved = new SortedDictionary<string, int>();
        static string file;

        public static void Open(string path)
        {
            saved.Clear();
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] pair = line.Split('=');
                saved[pair[0]] = int.Parse(pair[1]);
            }
        }
        public static int GetInt(string key) { int value; saved.TryGetValue(key, out value); return value; }
        public static void SetInt(string key, int value)
        {
            saved[key] = value;
            if (file != null) File.WriteAllLines(file, saved.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    // Reads the Resources folder copied next to the program, whatever the file's extension.
    public static class Resources
    {
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] found = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
            return found.Length == 0 ? null : new TextAsset { text = File.ReadAllText(found[0]) };
        }
    }

    public static class GUI
    {
        public static string clicked;
        // True once, on the frame on which the player clicks the button with that text.
        public static bool Button(Rect position, string text)
        {
            if (text != clicked) return false;
            clicked = null;
            return true;
        }
    }

    // Plain stand-in for the renderer's lines: nothing is drawn.
    public static class GL
    {
        public const int LINES = 1;
        public static void Begin(int mode) { }
        public static void Vertex(Vector3 v) { }
        public static void End() { }
    }

    // Plain stand-in for the game's Android activity behind Unity's Java bridge, which on a phone
    // shows ads and the exit dialog and asks Google Play for purchases: it prints each call. A
    // purchase stays unpaid: nothing calls the game back.
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("activity: " + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }
    }
}
