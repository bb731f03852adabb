// The start: does the Unity player's part for the game's scripts. It composes the scenes
// (Scenes.cs), loads `loading` first, runs frames, and turns each line of standard input into input.
// Options: --android (runs as the Android player), --offline (no network).
using System;
using System.Linq;
using UnityEngine;

public static class Player
{
    public static void Main(string[] args)
    {
        // Saved prefs go to playerprefs.txt in the working directory. Each input line is then one
        // command, until a script sets quit or input ends; quit is tested before reading, so
        // nothing after a quit is read.
        Start(args.Contains("--android"), args.Contains("--offline"), "playerprefs.txt");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line);
    }

    // A new run of the player: the saved prefs come from prefsFile (none: empty, in memory).
    public static void Start(bool android, bool offline, string prefsFile)
    {
        Engine.Reset();
        PlayerPrefs.Open(prefsFile);
        Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        Application.internetReachability = offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        Scenes.Register();
        Engine.LoadScene("loading");
    }

    public static void Command(string line)
    {
        // The line splits at the first space only, so the argument keeps its own spaces: "type 1
        // 2" gives command "type" and argument "1 2". A blank line gives "" and does nothing.
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "": break;
            case "wait":
                // Seconds become a frame count, rounded: with a frame time of 0.02, "wait 1" runs
                // 50 frames and "wait 0.01" runs none. The loop stops early once a script quits,
                // and a non-number makes float.Parse throw out of Command.
                for (int i = (int)Math.Round(float.Parse(argument) / Time.deltaTime); i > 0 && !Engine.quit; i--) Engine.Frame();
                break;
            // The press frame reports a touch that began, and the release frame reports one that
            // ended.
            case "tap": Command("press"); Command("release"); break;
            // pressed lasts one frame, because Engine.Frame clears it at its end; held stays until
            // release, so frames run by wait in between see a stationary touch.
            case "press": Input.pressed = Input.held = true; Engine.Frame(); break;
            case "release": Input.held = false; Input.released = true; Engine.Frame(); break;
            case "escape": Input.escape = true; Engine.Frame(); break;
            case "click": Click(argument); break;
            case "type":
                // This writes into the shown level field without running a frame, so scripts read
                // it on the next command that runs one. Only an active chooseLevelID counts, so
                // the scene whose field is on screen gets the text.
                GameObject input = Engine.objects.Find(o => o.name == "chooseLevelID" && o.activeInHierarchy);
                if (input == null) Console.WriteLine("no level input is open");
                else input.GetComponent<UILabel>().text = argument;
                break;
            case "pause": Engine.SendAll("OnApplicationPause", true); Engine.Frame(); break;
            case "resume": Engine.SendAll("OnApplicationPause", false); Engine.Frame(); break;
            case "quit": Application.Quit(); break;
            // The OnGUI button with this exact text reports one click in the next frame; the frame
            // clears the text after OnGUI, so a text that matches nothing is dropped.
            case "gui": GUI.clicked = argument; Engine.Frame(); break;
            case "scene":
                if (!Engine.scenes.ContainsKey(argument)) Console.WriteLine("no scene " + argument);
                else { Application.LoadLevel(argument); Engine.Frame(); Engine.Frame(); }
                break;
            case "show": Show(); break;
            case "prefs":
                foreach (var pair in PlayerPrefs.saved) Console.WriteLine(pair.Key + "=" + pair.Value);
                break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    // The shown button, whose collider takes clicks, that is wired to the handler; then a frame.
    static void Click(string handler)
    {
        // Buttons match on the handler's method name, not the object's name, and the first match
        // in creation order wins; several buttons can share one handler, so which one is hit
        // depends on which panels are shown.
        GameObject button = Engine.objects.Find(o => o.activeInHierarchy && o.GetComponent<UIButton>() != null
            && (o.GetComponent<BoxCollider>() == null || o.GetComponent<BoxCollider>().enabled)
            && o.GetComponent<UIButton>().onClick.Exists(d => d.callback.Method.Name == handler));
        if (button == null) { Console.WriteLine("no button for " + handler + " here"); return; }
        // A handler that throws is printed, and the frame still runs.
        try { EventDelegate.Execute(button.GetComponent<UIButton>().onClick); }
        catch (Exception e) { Console.WriteLine(e); }
        Engine.Frame();
    }

    static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevelName + ", state " + GameState.m_currentState);
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            Vector3 p = o.transform.position;
            Console.WriteLine(string.Format("  {0} ({1:0.00}, {2:0.00}){3}", o.name, p.x, p.y, Looks(o)));
        }
    }

    static string Looks(GameObject o)
    {
        // The first of label, sprite, button and text mesh decides the output; a text mesh whose
        // MeshRenderer is disabled prints as (hidden).
        if (o.GetComponent<UILabel>() != null) return " \"" + o.GetComponent<UILabel>().text + "\"";
        if (o.GetComponent<UISprite>() != null) return " sprite " + o.GetComponent<UISprite>().spriteName;
        if (o.GetComponent<UIButton>() != null) return " button " + o.GetComponent<UIButton>().normalSprite;
        if (o.GetComponent<TextMesh>() == null) return "";
        MeshRenderer renderer = o.GetComponent<MeshRenderer>();
        return renderer != null && !renderer.enabled ? " (hidden)" : " \"" + o.GetComponent<TextMesh>().text + "\"";
    }
}
