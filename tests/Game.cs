/*
 * A base for the xUnit tests that plays the game through Player as a user would. Boot points
 * Console output at a writer owned by the test, resets GameState to Start, writes the prefs to a
 * temp file and starts the player. Run then feeds commands and returns only what was printed since
 * the previous Run. The helpers look up active objects in Engine.objects by name. Console,
 * GameState and the engine are static and shared, so parallel test runs are switched off.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game through the player, as a user would: a fresh run with saved prefs, then commands.
public abstract class Game
{
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// Count of output characters already handed back by Run.
    /// </summary>
    int read;

    /// <summary>
    /// Saved(3) gives "miverix_level=3 miverix_useLevel=3 miverixLife=30 music=1".
    /// </summary>
    protected static string Saved(int level, int life = 30) { return $"miverix_level={level} miverix_useLevel={level} miverixLife={life} music=1"; }

    protected void Boot(string prefs = "", bool android = false, bool offline = false)
    {
        Console.SetOut(output);
        GameState.m_currentState = GameState._currentState.Start;
        string file = Path.GetTempFileName();
        // Each space becomes a line break, so every key=value pair gets its own line and no value
        // may contain a space.
        File.WriteAllText(file, prefs.Replace(' ', '\n'));
        Player.Start(android, offline, file);
    }

    // Started, with the logo faded in and out: the main menu is open.
    protected string Menu(string prefs, bool android = false, bool offline = false)
    {
        Boot(prefs, android, offline);
        return Run("wait 2.5");
    }

    protected void Play(int level, bool android = false)
    {
        Menu(Saved(level), android);
        Run("click btn_play");
    }

    // What the game printed while it ran these commands.
    protected string Run(params string[] commands)
    {
        foreach (string command in commands) Player.Command(command);
        // Only the text after the read mark is returned, so no Run repeats what an earlier Run
        // printed.
        string printed = output.ToString().Substring(read);
        read += printed.Length;
        return printed;
    }

    /// <summary>
    /// Gives null when no active object has the name, which the tests use to check that a panel is
    /// hidden; Text and Sprite then fail on the null.
    /// </summary>
    protected static GameObject Shown(string name) { return Engine.objects.Find(o => o.name == name && o.activeInHierarchy); }
    protected static string Text(string name) { return Shown(name).GetComponent<UILabel>().text; }
    protected static string Sprite(string name) { return Shown(name).GetComponent<UIButton>().normalSprite; }
    protected static int Count(string name) { return Engine.objects.Count(o => o.name == name && o.activeInHierarchy); }
    protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
    protected static T Script<T>() where T : class { return Engine.objects.Select(o => o.GetComponent<T>()).First(c => c != null); }

    protected static void Scene(string name, GameState._currentState state)
    {
        Assert.Equal(name, Application.loadedLevelName);
        Assert.Equal(state, GameState.m_currentState);
    }
}
