/*
 * xUnit tests of the rules under the jobs: how level settings are parsed, how each level mode
 * drives the ring, what the special level kinds do, and how lives, level pointers, ad counting and
 * completed purchases change prefs and the screen. Parse feeds a miverix_playgame on a fresh
 * object a plist built in memory, while the other tests play shipped levels through the player, as
 * in Jobs.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameState._currentState;

// The rules that the jobs rest on.
public class Rules : Game
{
    /// <summary>
    /// Wraps the settings in one mode element with the given id, 1 by default.
    /// </summary>
    static miverix_playgame Parse(string settings, int mode = 1)
    {
        miverix_playgame game = new GameObject("parser").AddComponent<miverix_playgame>();
        game.ProcessGameDataFromXML(new TextAsset { text = $"<plist><mode id=\"{mode}\">{settings}</mode></plist>" });
        return game;
    }

    [Fact]
    public void TheParserTakesSettingsOnlyInTheirOrder()
    {
        miverix_playgame game = Parse("<ChangeCount>2</ChangeCount><time2>5</time2><time1>1</time1><angleSpeed1>30</angleSpeed1><angleSpeed2>40</angleSpeed2>"
            + "<delayTime>2</delayTime><Isdelay>1</Isdelay><IsReverseDIR>1</IsReverseDIR><readyBall>6</readyBall><touchTime>3</touchTime>");
        // time2 came before time1, so it was dropped and slot 1 stays 0; likewise delayTime before
        // Isdelay is dropped, and touchTime is left at 0 in mode 1.
        Assert.Equal(new float[] { 1, 0 }, game.time1);
        Assert.Equal(new float[] { 30, 40 }, game.angleSpeed);
        Assert.Equal((0f, 0f), (game.delayTime, game.touchTime));
        Assert.Equal(4, game.reverseDIRBalls.Length);
        // Mode 3 reads min and max pairs into the same arrays and does keep touchTime.
        game = Parse("<ChangeCount>2</ChangeCount><angleSpeedmin>20</angleSpeedmin><angleSpeedmax>100</angleSpeedmax><timemin>1</timemin><timemax>2</timemax><touchTime>0.5</touchTime>", 3);
        Assert.Equal(new float[] { 20, 100 }, game.angleSpeed);
        Assert.Equal(new float[] { 1, 2 }, game.time1);
        Assert.Equal(0.5f, game.touchTime);
        CultureInfo culture = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        // With a comma decimal culture 0.25 must still parse as 0.25; finally restores the culture
        // so later tests are unaffected.
        CultureInfo.CurrentCulture = comma;
        try { Assert.Equal(0.25f, Parse("<ballsEmitSpeed>0.25</ballsEmitSpeed>").ballsEmitSpeed); }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void EveryShippedLevelParses()
    {
        // Levels 1 to 10 each need a positive emit speed and one time1 entry per speed change.
        for (int level = 1; level <= 10; level++)
        {
            miverix_playgame game = new GameObject("parser").AddComponent<miverix_playgame>();
            game.Load_Data_From_miverixXML(level);
            Assert.True(game.ballsEmitSpeed > 0 && game.time1.Length == game.changCount, "level " + level);
        }
    }

    [Fact]
    public void ModeOneFollowsItsSpeedSchedule()
    {
        Play(2);
        // Speeds are sampled after 1, 2.5, 3.5 and 4.5 s in total from the click.
        Assert.Equal(new float[] { 120, -45, 90, 120 }, new[] { 1, 1.5, 1, 1 }.Select(s => { Run("wait " + s); return miverix_bigBallControl.rotateSpeed; }));
    }

    [Fact]
    public void ModeTwoChangesSpeedWithEachShot()
    {
        Play(3);
        Run("wait 0.3");
        Assert.Equal(90, miverix_bigBallControl.rotateSpeed);
        Run("tap", "wait 0.1");
        // In mode 2 one shot flips 90 to -90.
        Assert.Equal(-90, miverix_bigBallControl.rotateSpeed);
    }

    [Theory]
    [InlineData(new[] { "wait 6" }, Dead)]
    [InlineData(new[] { "tap", "wait 0.1", "tap", "wait 6" }, Dead)]
    [InlineData(new[] { "press", "wait 4", "release", "wait 2" }, Win)]
    public void ModeThreeFiresByItselfAndTurnsFasterWhileHeld(string[] input, GameState._currentState outcome)
    {
        Play(10);
        Run(input);
        Scene("mainFM", outcome);
    }

    [Fact]
    public void AReverseLevelMirrorsEachLandedBall()
    {
        Play(5);
        Run("wait 0.3", "tap", "wait 0.1");
        // One shot on level 5 gives 7 ring balls, the newest below y -2.1.
        Assert.Equal(7, Count("inball(Clone)"));
        Assert.True(Engine.objects.Last(o => o.name == "inball(Clone)").transform.position.y < -2.1f);
    }

    [Fact]
    public void AScaleLevelMakesTheRingBallsGrowAndShrink()
    {
        Play(6);
        // After 0.9 s a ring ball has grown past 1.1, and 1 s later it is smaller.
        Run("wait 0.9");
        float grown = Shown("inball(Clone)").transform.localScale.x;
        Run("wait 1");
        Assert.True(grown > 1.1f && Shown("inball(Clone)").transform.localScale.x < grown);
    }

    [Theory]
    [InlineData(7, 1)]
    [InlineData(8, 2)]
    public void ADelayLevelHoldsTheShotAndMayAlternate(int level, int landedRightAway)
    {
        Play(level);
        // A shot at 0.4 s lands only after more than 0.3 s.
        Assert.DoesNotContain("chaqiu", Run("wait 0.4", "tap", "wait 0.3"));
        Assert.Contains("chaqiu", Run("wait 0.3"));
        // Split gives landings + 1: 1 means no landing within 0.15 s on level 7, 2 means one on
        // level 8, which alternates.
        Assert.Equal(landedRightAway, Run("wait 0.85", "tap", "wait 0.15").Split("chaqiu").Length);
    }

    [Fact]
    public void AFlashingLevelHidesAndShowsTheNumbersInTurn()
    {
        Play(9);
        // The show command marks hidden numbers: hidden at 0.55 s, shown again 0.5 s later.
        Assert.Contains("(hidden)", Run("wait 0.55", "show"));
        Assert.DoesNotContain("(hidden)", Run("wait 0.5", "show"));
    }

    [Fact]
    public void SetLifeCapsAt30AndStampsWhenTheLastLifeGoes()
    {
        Menu(Saved(1, 1));
        UI_animation menu = Script<UI_animation>();
        // setLife adds: 1 - 1 gives 0 and stamps the hour and day of year; +20 gives 20, +45 gives
        // 65, capped at 30, clearing lifeOver.
        menu.setLife(-1);
        Assert.Equal("Life: 0", Text("label_Life"));
        Assert.Equal((1, DateTime.Now.Hour, DateTime.Now.DayOfYear), (Pref("lifeOver"), Pref("overHour"), Pref("overDay")));
        menu.setLife(20);
        Assert.Equal((20, 1), (Pref("miverixLife"), Pref("lifeOver")));
        menu.setLife(45);
        Assert.Equal((30, 0), (Pref("miverixLife"), Pref("lifeOver")));
    }

    [Theory]
    [InlineData(3, 1, 3, 2, 0)]
    [InlineData(500, 500, 500, 1, 1)]
    public void AWinBelowTheHighestLevelOnlyMovesThePlayPointerAndTheLastWrapsTo1(int level, int useLevel, int levelAfter, int useLevelAfter, int passedAll)
    {
        Play(1);
        // The prefs are rewritten before the last shot so that the win reads them. Level 3 with
        // pointer 1 only moves the pointer to 2; level 500 wraps the pointer to 1 and sets
        // PassingAllLevel.
        Run(Jobs.WinLevel1.Take(5).ToArray());
        PlayerPrefs.SetInt("miverix_level", level);
        PlayerPrefs.SetInt("miverix_useLevel", useLevel);
        Run("tap", "wait 2");
        Scene("mainFM", Win);
        Assert.Equal((levelAfter, useLevelAfter, passedAll), (Pref("miverix_level"), Pref("miverix_useLevel"), Pref("miverix_PassingAllLevel")));
    }

    [Fact]
    public void TheTimeLimitBeatsALaterLanding()
    {
        Play(4);
        // The last shot comes after level 4's limit, so the lose sound comes before its landing,
        // the round is failed and the level stays 4.
        string printed = Run("wait 0.3", "tap", "wait 0.6", "tap", "wait 0.3", "tap", "wait 0.5", "tap", "wait 8.3", "tap", "wait 3");
        Assert.EndsWith("sound: lose\nsound: chaqiu", printed.Substring(0, printed.IndexOf("umeng: fail")).Trim());
        Scene("mainFM", Dead);
        Assert.Equal(4, Pref("miverix_level"));
    }

    [Fact]
    public void ALastBallThatHitsTheRingLoses()
    {
        Play(1);
        // The third shot 0.7 s after the second instead of 1.45 s hits a ring ball.
        Run("wait 2.25", "tap", "wait 1.45", "tap", "wait 0.7", "tap", "wait 2");
        Scene("mainFM", Dead);
        Assert.Equal(1, Pref("miverix_level"));
    }

    [Fact]
    public void EveryThirdRoundCountsTowardsAnInterstitial()
    {
        Menu(Saved(1));
        string[] round = new[] { "click btn_play" }.Concat(Jobs.LoseLevel1).Append("wait 2").ToArray();
        string printed = "";
        // The count goes 1, 2, 0 over three lost rounds, and exactly one "showad" line is printed.
        Assert.Equal(new[] { 1, 2, 0 }, Enumerable.Range(0, 3).Select(i => { printed += Run(round); return soundControl.getInstance()._adCount; }).ToArray());
        Assert.Single(printed.Split('\n'), "showad");
    }

    [Fact]
    public void NoAdsStopsEveryInterstitial()
    {
        Assert.DoesNotContain("displayInterstitial", Menu(Saved(1) + " isNoADs=1", android: true) + Run("wait 16", "escape"));
    }

    [Fact]
    public void ACompletedPurchaseInTheMainMenuAddsLivesOrRemovesAdsAndTheLifeLimit()
    {
        Menu(Saved(1, 15), android: true);
        UI_animation menu = Script<UI_animation>();
        // "1" adds 10 lives, 15 to 25; "2" removes the banner, sets both flags, fills lives and
        // hides the close-ads button and life label. Run() with no commands just collects what the
        // calls printed.
        menu.successMessage("1");
        Assert.Equal("Life: 25", Text("label_Life"));
        menu.successMessage("2");
        Assert.Contains("activity: destroyBanner()", Run());
        Assert.Equal((1, 1, 30), (Pref("isNoADs"), Pref("isCleanLIfe"), Pref("miverixLife")));
        Assert.Null(Shown("btnCloseADS"));
        Assert.Null(Shown("label_Life"));
    }

    [Fact]
    public void ACompletedPurchaseInTheResultMenuClosesAdsOrSkipsTheLevel()
    {
        Menu(Saved(3) + " miverix_useLevel=2");
        Run("scene miverixSuccess_fail");
        mainMenu menu = Script<mainMenu>();
        // "1" sets closeADs and removes the button, so clicking it is reported as missing.
        menu.successMessage("1");
        Assert.Equal(1, Pref("closeADs"));
        Assert.Contains("no button for btn_closeADS", Run("click btn_closeADS"));
        Run("click chooseLevel", "type 2", "click chooseLevel_ok", "wait 0.1");
        Run(Jobs.LoseLevel1.Append("wait 2").Append("scene miverixSuccess_fail").Append("click miverix_skipLevel").ToArray());
        // After losing level 2, a skip bought in the result scene starts the next level with both
        // pointers at 3.
        Script<mainMenu>().successMessage("2");
        Run("wait 0.1");
        Scene("miverix_playGame", PlayGame);
        Assert.Equal((3, 3), (Pref("miverix_level"), Pref("miverix_useLevel")));
    }

    [Fact]
    public void ABoughtGameSlotIsChosenAndStaysUnlocked()
    {
        Menu(Saved(1));
        Run("click startGame", "wait 0.1");
        select_Game select = Script<select_Game>();
        // "3" unlocks, chooses and shows slot 2, "4" slot 3, and after reopening game select both
        // stay unlocked.
        select.successMessage("3");
        Assert.Equal(("dgq_2", 2), (Sprite("slot2"), Pref("chooseLevel")));
        Assert.NotNull(Shown("background2"));
        select.successMessage("4");
        Assert.NotNull(Shown("background3"));
        Run("click btn_back", "click startGame", "wait 0.1");
        Assert.Equal(("dgq_2", "dgq_3"), (Sprite("slot2"), Sprite("slot3")));
        Assert.NotNull(Shown("levelID2"));
    }
}
