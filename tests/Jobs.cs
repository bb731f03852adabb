using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Jobs
{
    readonly StringWriter output = new StringWriter();

    // A fresh run of the player, as a new process would be, with these saved prefs.
    void Boot(string prefs = "", bool android = false, bool offline = false)
    {
        Console.SetOut(output);
        GameState.m_currentState = GameState._currentState.Start;
        string file = Path.GetTempFileName();
        File.WriteAllText(file, prefs.Replace(' ', '\n'));
        Player.Start(android, offline, file);
    }

    string Run(params string[] commands)
    {
        foreach (string command in commands) Player.Command(command);
        return output.ToString();
    }

    [Fact]
    public void StartUpSetsUpAFirstRunAndOpensTheMainMenu()
    {
        Boot();
        string printed = Run("wait 2.5");
        Assert.Equal("mainFM", Application.loadedLevelName);
        Assert.Equal(30, PlayerPrefs.GetInt("miverixLife"));
        Assert.Contains("sound: menu_background", printed);
    }
}
