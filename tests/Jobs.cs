/*
 * End-to-end xUnit tests, each covering one feature of the game by sending timed commands through
 * the player and checking the loaded scene, the game state, prefs, visible objects and printed
 * lines. The scripted inputs WinLevel1 and LoseLevel1 are timed against level 1, and Rules reuses
 * them. Waits add up from the moment of the last command, so every assertion depends on the exact
 * timings in the scripts.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameState._currentState;

// One test a job of the game, run from the player.
public class Jobs : Game
{
    /// <summary>
    /// Three shots 1.45 s apart after a 2.25 s wait win level 1. In LoseLevel1 the second shot
    /// comes only 0.1 s after the first, so the round is lost.
    /// </summary>
    public static readonly string[] WinLevel1 = { "wait 2.25", "tap", "wait 1.45", "tap", "wait 1.45", "tap" };
    public static readonly string[] LoseLevel1 = { "wait 2.25", "tap", "wait 0.1", "tap" };

    [Fact]
    public void StartUpSetsUpAFirstRunThenFadesTheLogoIntoTheMainMenu()
    {
        // With no saved prefs, the first run writes the defaults.
        Boot();
        string printed = Run("wait 1");
        Scene("loading", Start);
        Assert.Equal(new[] { 1, 1, 30, 1 }, new[] { "miverix_level", "miverix_useLevel", "miverixLife", "music" }.Select(Pref));
        Assert.Contains("sound: menu_background", printed);
        Assert.Contains("umeng: resume", printed);
        // Together with the first second this makes the 2.5 s that Menu waits before the main menu
        // is open.
        Run("wait 1.5");
        Scene("mainFM", MainMenu);
        Assert.Equal("Life: 30", Text("label_Life"));
    }

    [Theory]
    [InlineData(1, 0, 10)]
    [InlineData(2, 0, 20)]
    [InlineData(3, 0, 30)]
    [InlineData(0, 1, 30)]
    [InlineData(0, -1, 30)] // ran out late last year: a day of the year after today's
    public void LivesRefillAtStartUpAfterTheyRanOut(int hoursAgo, int daysAgo, int lives)
    {
        DateTime now = DateTime.Now;
        Menu($"miverix_level=1 miverixLife=0 lifeOver=1 overHour={now.Hour - hoursAgo} overDay={now.DayOfYear - daysAgo}");
        Assert.Equal("Life: " + lives, Text("label_Life"));
        // lifeOver is cleared only once lives are back at the full 30.
        Assert.Equal(lives < 30 ? 1 : 0, Pref("lifeOver"));
    }

    [Fact]
    public void MainMenuShowsLivesAndMusicAndPlaysOnlyWithLives()
    {
        // music=0 shows the zy_2s sprite, and with 0 lives Play opens the "no life" panel instead
        // of a level.
        Menu("miverix_level=1 miverix_useLevel=1 miverixLife=0 music=0");
        Assert.Equal("Life: 0", Text("label_Life"));
        Assert.Equal("zy_2s", Sprite("btn_music"));
        Run("click btn_play");
        Assert.NotNull(Shown("no life"));
        Run("click btn_closeShowVideoAD");
        Scene("mainFM", MainMenu);
        Assert.Null(Shown("no life"));
        // Booting again with 12 lives lets Play load the level after a 0.1 s wait.
        Menu(Saved(1, 12));
        Run("click btn_play", "wait 0.1");
        Scene("miverix_playGame", PlayGame);
    }

    [Fact]
    public void MusicButtonSwitchesTheMusicAndTheSoundEffects()
    {
        Menu(Saved(1));
        // The exact match shows that the switch only pauses the menu music and prints nothing
        // else.
        Assert.Equal("sound paused: menu_background\n", Run("click musicControl"));
        Assert.Equal("zy_2s", Sprite("btn_music"));
        Assert.Equal(0, Pref("music"));
        // A whole lost round with music off prints no sound line at all.
        Assert.DoesNotContain("sound", Run(new[] { "click btn_play" }.Concat(LoseLevel1).Append("wait 2").ToArray()));
        Assert.Contains("sound: menu_background", Run("click musicControl"));
        Assert.Equal("zy_2", Sprite("btn_music"));
    }

    [Fact]
    public void ChooseALevelSlidesThePanelAndPlaysOnlyAnUnlockedLevel()
    {
        Menu(Saved(2));
        Run("click btn_SelectLevel", "wait 0.5");
        // In 0.5 s the level panel has slid to y 0; after closing it, it is back at y -10.
        Assert.Equal(0, Shown("selectSence").transform.position.y);
        // Typing 3 when the highest level is 2 shows the tips panel with the highest level instead
        // of starting.
        Run("type 3", "click btn_SelectLevelOK");
        Assert.Equal("2", Text("highest"));
        Run("click btn_CloseTips", "click close_SelectLevel", "wait 0.5");
        Assert.Null(Shown("tips"));
        Assert.Equal("1", Text("chooseLevelID"));
        Assert.Equal(-10, Shown("selectSence").transform.position.y);
        Run("type 2", "click btn_SelectLevelOK", "wait 0.1");
        Scene("miverix_playGame", PlayGame);
        Assert.Equal("2", Text("Llevel"));
        // With 0 lives the panel's OK button opens "no life" rather than a level.
        Menu(Saved(2, 0));
        Run("click btn_SelectLevelOK");
        Assert.NotNull(Shown("no life"));
    }

    [Fact]
    public void PlayingLevel1BuildsTheRingAndQueueAndAWinUnlocksLevel2()
    {
        // Played right after the click, so the 0.5 s wait below comes before the WinLevel1
        // timings.
        Play(1);
        string printed = Run("wait 0.5");
        Scene("miverix_playGame", PlayGame);
        Assert.Equal(4, Count("inball(Clone)"));
        // The queue labels read 3, 2, 1 in Engine.objects order, and the ring's rotation is
        // compared to 30 degrees, rounded to one decimal place.
        Assert.Equal(new[] { "3", "2", "1" }, Engine.objects.Where(o => o.name == "label").Select(o => o.GetComponent<TextMesh>().text));
        Assert.Equal(30, Shown("bigBall").transform.rotation.eulerZ, 1);
        // 0.5 + 1.75 s gives the 2.25 s first wait of WinLevel1.
        printed += Run("wait 1.75", "tap", "wait 1.45", "tap", "wait 1.45", "tap", "wait 0.5");
        Scene("miverix_playGame", Win);
        // 7 balls: the 4 ring balls and the 3 shots.
        Assert.Equal(7, Script<GLline>().smallSphere.Count);
        // One second later the main menu loads while the state stays Win.
        printed += Run("wait 1");
        Scene("mainFM", Win);
        Assert.NotNull(Shown("win"));
        Assert.Equal("2", Text("label_levelID"));
        // A win at the highest level moves both the highest level and the play pointer to 2.
        Assert.Equal((2, 2), (Pref("miverix_level"), Pref("miverix_useLevel")));
        Assert.Contains("umeng: start level 1", printed);
        Assert.Contains("umeng: finish level", printed);
    }

    [Fact]
    public void HittingARingBallLosesTheRoundAndALife()
    {
        Play(1);
        string printed = Run(LoseLevel1.Append("wait 0.5").ToArray());
        // Losing turns the camera background red (r 1, g 0) and plays the collision and lose
        // sounds back to back.
        Scene("miverix_playGame", Dead);
        Assert.Equal((1f, 0f), (Camera.main.backgroundColor.r, Camera.main.backgroundColor.g));
        Assert.Equal("laugh", Shown("UIBigBall").GetComponent<UISprite>().spriteName);
        Assert.Contains("sound: collider\nsound: lose", printed);
        printed = Run("wait 1");
        Scene("mainFM", Dead);
        Assert.NotNull(Shown("dead"));
        // One life is taken, 30 down to 29.
        Assert.Equal("Life: 29", Text("label_Life"));
        Assert.Contains("umeng: fail level 1", printed);
    }

    [Fact]
    public void ALevelWithATimeLimitCountsDownAndIsLostAtZero()
    {
        Play(4);
        // Level 4 counts its limit down on Ltime: 7 shown after 3.05 s, 0 and Dead after 7.3 s
        // more, then the main menu 1.1 s later.
        Run("wait 3.05");
        Assert.Equal("7", Text("Ltime"));
        Run("wait 7.3");
        Scene("miverix_playGame", Dead);
        Assert.Equal("0", Text("Ltime"));
        Run("wait 1.1");
        Scene("mainFM", Dead);
    }

    [Fact]
    public void InterstitialsShowWhenTheMenuOpensAtMostOnceIn15Seconds()
    {
        // On Android opening the menu shows an interstitial; escape 14 s later shows none, and
        // escape at 15.1 s shows one again. Without Android nothing reaches the activity.
        Assert.Contains("activity: displayInterstitial()", Menu(Saved(1), android: true));
        Assert.DoesNotContain("displayInterstitial", Run("wait 14", "escape"));
        Assert.Contains("activity: displayInterstitial()", Run("wait 1.1", "escape"));
        Menu(Saved(1));
        Assert.DoesNotContain("activity", Run("wait 16", "escape"));
    }

    [Fact]
    public void PurchaseButtonsAskTheActivityAndBuyNothing()
    {
        Menu(Saved(1), android: true);
        // Prefs are compared before and after every purchase button, leaving out lives and
        // overCount, which the lost round changes.
        var before = PlayerPrefs.saved.ToList();
        string printed = Run("click btn_closeADS", "click btn_play");
        printed += Run(LoseLevel1.Append("wait 2").Append("click btn_SkipLevel").ToArray());
        printed += Run("scene miverixSuccess_fail", "click btn_closeADS", "click miverix_skipLevel", "wait 60");
        Assert.Contains("activity: googlePay(noad)", printed);
        Assert.Contains("activity: googlePay(dockingspace.closeads)", printed);
        Assert.Contains("activity: googlePay(tordeza.closeads)", printed);
        Assert.Contains("activity: googlePay(tordeza.skiplevel)", printed);
        Assert.Equal(before.Where(p => p.Key != "miverixLife" && p.Key != "overCount"), PlayerPrefs.saved.Where(p => p.Key != "miverixLife" && p.Key != "overCount"));
        Assert.Equal("miverixSuccess_fail", Application.loadedLevelName);
    }

    [Fact]
    public void GameSelectShowsProgressTurnsTheRingDropsTheBallAndStartsSlot1()
    {
        // Level 37 shows as "37/500", and after 1 s the ring has turned past -25 degrees.
        Menu(Saved(37));
        Run("click startGame", "wait 1");
        Scene("MainMenu", MainMenu);
        Assert.Equal("37/500", Text("levelID1"));
        Assert.True(Shown("cirle").transform.rotation.eulerZ < -25);
        Run("wait 3.5");
        // After 3.5 s more the dropped ball hangs on the ring; 2 s later it is gone.
        Assert.Equal("cirle", Shown("qiu").transform.parent.name);
        Run("wait 2");
        Assert.Null(Shown("qiu"));
        Run("click btn_back");
        Scene("mainFM", MainMenu);
        // Slot 1 starts the game and stores chooseLevel 1.
        Run("click startGame", "click click_btn_miverix", "wait 0.1");
        Scene("miverix_playGame", PlayGame);
        Assert.Equal(1, Pref("chooseLevel"));
    }

    [Fact]
    public void ResultMenuShowsTheOutcomeChoosesALevelAndGoesBack()
    {
        Menu(Saved(2));
        // Opening the result scene directly with level 2 reports a finish of level 2 and shows the
        // success panel.
        Assert.Contains("umeng: finish level 2", Run("scene miverixSuccess_fail"));
        Assert.NotNull(Shown("success"));
        Assert.Equal("2", Text("label_levelID"));
        Run("click chooseLevel", "type 3", "click chooseLevel_ok");
        // The double space is part of the label text.
        Assert.Equal("REPLAY LEVELS FROM 1 TO  2", Text("highest"));
        Run("click btn_closeTips", "click chooseLevel_cancel");
        Assert.Null(Shown("choose level"));
        Run("click chooseLevel", "type 1", "click chooseLevel_ok", "wait 0.1");
        Scene("miverix_playGame", PlayGame);
        Run(LoseLevel1.Append("wait 2").ToArray());
        Assert.Contains("umeng: fail level 1", Run("scene miverixSuccess_fail"));
        Assert.NotNull(Shown("fail"));
        // Back from the result scene loads the game select scene, MainMenu, not mainFM.
        Run("click btn_Back");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void BackKeyInTheMenusAsksTheActivityToExit()
    {
        // On Android escape asks the activity to exit in the main menu, game select and result
        // scenes; without Android escape prints nothing.
        Menu(Saved(1), android: true);
        Assert.Contains("activity: showExit()", Run("escape"));
        Run("click startGame");
        Assert.Contains("activity: showExit()", Run("escape"));
        Run("scene miverixSuccess_fail");
        Assert.Contains("activity: showExit()", Run("escape"));
        Menu(Saved(1));
        Assert.DoesNotContain("activity", Run("escape"));
    }

    [Fact]
    public void WithoutNetworkTheMenuShowsThePanelWhoseButtonQuits()
    {
        // Offline, the no network panel shows and its button ends the analytics session and quits.
        Menu(Saved(1), offline: true);
        Assert.NotNull(Shown("no network"));
        Assert.Contains("umeng: kill", Run("click closeNetworkAndQuitGame"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void AnalyticsSessionPausesResumesAndEnds()
    {
        Menu(Saved(1));
        // Each lifecycle command prints exactly one analytics line.
        Assert.Equal("umeng: pause\n", Run("pause"));
        Assert.Equal("umeng: resume\n", Run("resume"));
        Assert.Equal("umeng: kill\n", Run("quit"));
    }

    [Fact]
    public void AnalyticsSampleButtonsStartAndFinishALevel()
    {
        Menu(Saved(1));
        Run("scene Example");
        // The sample scene's buttons report a level with the fixed name "your level name".
        Assert.Equal("umeng: start level your level name\n", Run("gui StartLevel"));
        Assert.Equal("umeng: finish level your level name\n", Run("gui FinishLevel"));
    }

    [Fact]
    public void RateAndFacebookReachTheActivityOnAndroid()
    {
        Menu(Saved(1), android: true);
        Assert.Equal("activity: rate()\nactivity: facebook()\n", Run("click btn_Rate", "click btn_facebook"));
        Run("scene miverixSuccess_fail");
        // EndsWith is used because opening the result scene prints other lines first; without
        // Android the buttons print nothing.
        Assert.EndsWith("activity: rate()\nactivity: facebook()\n", Run("click btn_Rate", "click btn_facebook"));
        Menu(Saved(1));
        Assert.Equal("", Run("click btn_Rate", "click btn_facebook"));
    }
}
