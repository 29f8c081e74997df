/*
 * Runs the game through Program.Run as a player would, then checks which objects are shown, the
 * prefs, the time scale, the volume and the lines printed to the console. Boot resets the static
 * state that would otherwise carry over from the last test, captures the console and loads
 * MainMenu. Play builds on it: it seeds the reached level, presses that level's button and waits
 * out the loading delay, so a test starts inside GamePlay. Waits are given in seconds and turned
 * into frames by the host. A time scale of 0.0001 marks the paused state that several tests expect
 * shortly after a panel opens.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test reads only its own output.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    // A new run of the program, with the progress of an earlier one.
    void Boot(int levelNumber = 0)
    {
        // Prefs are a static dictionary that no scene load clears. Seeding level_number stands for
        // the progress of an earlier run.
        PlayerPrefs.ints.Clear();
        if (levelNumber > 0) PlayerPrefs.SetInt("level_number", levelNumber);
        Time.timeScale = 1;
        AudioListener.volume = 1;
        // This static flag of the game's script survives scene loads and tests alike, so it is
        // reset by hand.
        PlayUI.Isnextbutton = false;
        // The writer is set before Start, so lines printed from Awake and Start are captured too.
        Console.SetOut(output);
        Program.Start();
    }

    // Opens a level from the menu, as a player who has reached it.
    void Play(int level)
    {
        Boot(level);
        // "wait 3" is 96 frames of 1/32 s, exactly the three seconds the menu waits before loading
        // GamePlay.
        Run("press levelselection " + level, "wait 3");
    }

    static void Run(params string[] lines)
    {
        foreach (var line in lines) Program.Run(line);
    }

    static GameObject Get(string name)
    {
        return EngineLoop.Find(name);
    }

    static bool Shown(params string[] names)
    {
        // activeSelf ignores the parents, so a child counts as shown even while its parent is
        // hidden.
        return names.All(n => Get(n).activeSelf);
    }

    static bool Hidden(params string[] names)
    {
        return names.All(n => !Get(n).activeSelf);
    }

    static string[] Names(string prefix, int from, int to)
    {
        // Names("lockbtn", 2, 4) gives lockbtn2, lockbtn3 and lockbtn4.
        return Enumerable.Range(from, to - from + 1).Select(i => prefix + i).ToArray();
    }

    static string Message()
    {
        return Get("message").GetComponent<Text>().text;
    }

    // MainMenu

    [Fact]
    public void PlayOpensTheLevelPanelWithAnAdAndBackCloses()
    {
        Boot();
        Run("press OnPlay");
        Assert.True(Shown("levelpanel") && Hidden("playpanel"));
        Assert.Contains("interstitial", output.ToString());
        Run("press OnBack");
        Assert.True(Shown("playpanel") && Hidden("levelpanel"));
    }

    [Fact]
    public void SoundMutesAndRestores()
    {
        Boot();
        Run("press OnSound");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Shown("soundoff") && Hidden("soundon"));
        Run("press OnSound");
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Shown("soundon") && Hidden("soundoff"));
    }

    [Fact]
    public void CashTextFollowsThePrefs()
    {
        Boot();
        PlayerPrefs.SetInt("cash", 120);
        // 0.1 s rounds to 3 frames, enough for an Update to copy the new cash into the text.
        Run("wait 0.1");
        Assert.Equal("120", Get("CashText").GetComponent<Text>().text);
    }

    [Fact]
    public void PrivacyNoticeOpensClosesAndLinks()
    {
        Boot();
        Run("press dison");
        Assert.True(Shown("img"));
        Run("press disoff", "press policy");
        Assert.True(Hidden("img"));
        Assert.Equal(1, PlayerPrefs.GetInt("DIS"));
        Assert.Contains("open https://privacy.example/privacy-policy.html", output.ToString());
    }

    [Fact]
    public void RateAndMoreGamesOpenTheirPages()
    {
        Boot();
        Run("press OnRate", "press moregames");
        Assert.Contains("open market://details?id=com.example.roadwork", output.ToString());
        Assert.Contains("open https://play.google.com/store/apps/developer?id=", output.ToString());
    }

    [Fact]
    public void LocksFollowProgressAcrossMenuReloads()
    {
        // With level 4 reached, lockCity becomes 4 and the locks of levels 2 to 4 are hidden. The
        // same must hold after GamePlay returns to a freshly built menu.
        Boot(4);
        Assert.Equal(4, PlayerPrefs.GetInt("lockCity"));
        Assert.True(Hidden(Names("lockbtn", 2, 4)) && Shown(Names("lockbtn", 5, 12)));
        Run("press levelselection 1", "wait 3", "press OnHome");
        Assert.Equal("MainMenu", EngineLoop.sceneName);
        Assert.True(Hidden(Names("lockbtn", 2, 4)) && Shown(Names("lockbtn", 5, 12)));

        // After the last level.
        Boot(13);
        Assert.True(Hidden(Names("lockbtn", 2, 12)));
        // A script's exception is printed as "exception in …", so this checks that level 13 breaks
        // no script.
        Assert.DoesNotContain("exception", output.ToString());
    }

    [Fact]
    public void OpenLevelLoadsTheGameAfterThreeSeconds()
    {
        Boot();
        Run("press levelselection 1");
        Assert.Equal(1, PlayerPrefs.GetInt("level_number"));
        Assert.True(Shown("loadingpanel"));
        // 2.9 s rounds to 93 frames, about 2.906 s, short of 3 s. The next 0.1 s adds 3 frames,
        // reaching exactly 3.0, which is when the scene loads.
        Run("wait 2.9");
        Assert.Equal("MainMenu", EngineLoop.sceneName);
        Run("wait 0.1");
        Assert.Equal("GamePlay", EngineLoop.sceneName);
    }

    [Fact]
    public void LockedLevelUnlocksThroughTheRewardedVideo()
    {
        Boot();
        Run("press levelselection 5");
        // The stub's rewarded video calls its done action at once, so the unlock happens inside
        // the press.
        Assert.Contains("toast: ", output.ToString());
        Assert.Equal(5, PlayerPrefs.GetInt("level_number"));
        Assert.Equal(5, PlayerPrefs.GetInt("lockCity"));
        Assert.True(Hidden(Names("lockbtn", 2, 5)) && Shown("lockbtn6"));
        Run("wait 3");
        Assert.Equal("MainMenu", EngineLoop.sceneName);
        Run("press levelselection 5", "wait 3");
        Assert.Equal("GamePlay", EngineLoop.sceneName);
        Assert.True(Shown("level5", "Truck"));
    }

    // GamePlay: PlayUI

    [Theory]
    [InlineData(1, 50, "Truck crane cube rock_bndl", "roller")]
    [InlineData(2, 40, "roller", "Truck")]
    [InlineData(3, 60, "water_tanker water_cube water_pipe", "road_painter")]
    [InlineData(4, 60, "road_painter paint", "water_tanker")]
    [InlineData(8, 40, "road_painter", "paint")]
    public void LevelSetupTurnsOnTheLevelsObjectsAndBudget(int level, int cash, string shown, string hidden)
    {
        Play(level);
        Assert.True(Shown(shown.Split(' ')) && Shown("level" + level, "instructionpanel"));
        Assert.True(Hidden(hidden.Split(' ')));
        Assert.Equal(cash, PlayerPrefs.GetInt("cash"));
        // The instruction message ends with the level's budget, for example "= 50元" on level 1.
        Assert.EndsWith("= " + cash + "元", Message());
    }

    [Fact]
    public void CountdownFailsTheLevelAtZero()
    {
        Play(2);
        Run("wait 1");
        // One second after the start the countdown reads 299, so it started at 300. It reaches
        // zero after 299 more seconds, and the fail panel appears only then.
        Assert.Equal("299", Get("Timetext").GetComponent<Text>().text);
        Run("wait 298");
        Assert.True(Hidden("levelfail"));
        Run("wait 1");
        Assert.True(Shown("levelfail"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(1, Time.timeScale);
        Run("wait 1.3");
        // At this time scale a frame moves game time by 1/32 × 0.0001 s, so a one-second wait
        // would need 320000 frames.
        Assert.Equal(0.0001f, Time.timeScale);
    }

    [Fact]
    public void PauseAndResumeGiveBackOnlyWhatWasShown()
    {
        Play(2);
        Run("press OnPause");
        Assert.True(Shown("levelpause") && Hidden("playpanel"));
        Run("wait 1.5");
        Assert.Equal(0.0001f, Time.timeScale);
        Run("press OnResume");
        Assert.True(Hidden("levelpause") && Shown("playpanel"));
        Assert.Equal(1, Time.timeScale);
        // The second pause sees the play panel already hidden. Resume must then leave it hidden,
        // and no delayed pause may still lower the time scale.
        Run("press OnPause", "press OnPause", "press OnResume");
        Assert.True(Hidden("levelpause", "playpanel"));
        Run("wait 1.5");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CameraButtonSwapsTheCameras()
    {
        Play(2);
        // The method name is written as the script declares it.
        Run("press OnCahngeCamera");
        Assert.True(Shown("camera") && Hidden("rcc_camera"));
        Run("press OnCahngeCamera");
        Assert.True(Shown("rcc_camera") && Hidden("camera"));
    }

    [Fact]
    public void CraneLevelsShowASecondTipOthersOne()
    {
        Play(1);
        string first = Message();
        Run("press OnCloseTip");
        Assert.True(Shown("instructionpanel"));
        Assert.NotEqual(first, Message());
        Run("wait 0.1");
        Assert.Equal(0.0001f, Time.timeScale);
        Run("press OnCloseTip");
        Assert.True(Hidden("instructionpanel"));
        Assert.Equal(1, Time.timeScale);

        Play(2);
        Run("press OnCloseTip", "wait 0.1");
        Assert.True(Hidden("instructionpanel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PaintAndWaterButtonsToggle()
    {
        Play(4);
        Run("press OnPaint");
        Assert.True(PlayUI.ispaint && Get("left_painter").GetComponent<Animator>().GetBool("start") && Get("right_painter").GetComponent<Animator>().GetBool("start"));
        Run("press OnPaint");
        Assert.False(PlayUI.ispaint || Get("left_painter").GetComponent<Animator>().GetBool("start"));

        Play(3);
        Run("press onwater");
        Assert.True(PlayUI.iswater && Shown("waterspary"));
        Run("press onwater");
        Assert.False(PlayUI.iswater || Shown("waterspary"));
    }

    [Fact]
    public void LeavingButtonsLoadTheRightScene()
    {
        Play(2);
        var before = Get("PlayUI");
        Run("press OnReplay");
        Assert.NotSame(before, Get("PlayUI"));
        Assert.True(Shown("level2", "roller"));

        Run("press OnHome");
        Assert.True(EngineLoop.sceneName == "MainMenu" && Shown("playpanel"));

        Play(2);
        // This sets the paused state by hand, to check that leaving through the next-level button
        // gives the game back its normal speed.
        Time.timeScale = 0.0001f;
        Run("press OnNextLevel");
        Assert.True(Shown("levelpanel") && Hidden("playpanel"));
        Assert.Equal(1, Time.timeScale);

        Play(3);
        // This test expects the replay from the level-complete panel to show level 2 and the
        // roller.
        Run("press OnLEvelCompleteReplay");
        Assert.Equal("GamePlay", EngineLoop.sceneName);
        Assert.True(Shown("level2", "roller"));
    }

    [Fact]
    public void HomeFromPauseStillLetsALevelLoad()
    {
        Play(2);
        // Pressing Home while paused must not leave the menu's three-second loading wait stalled
        // by the tiny time scale.
        Run("press OnPause", "wait 1.5", "press OnHome", "press levelselection 1", "wait 3");
        Assert.Equal("GamePlay", EngineLoop.sceneName);
    }

    // GamePlay: the vehicles, the crane and the road

    [Fact]
    public void CraneSlidersTurnTheirParts()
    {
        Play(1);
        // "wait 0.05" rounds to 2 frames. A 30 degree turn about y gives y = sin 15° ≈ 0.2588, and
        // about x gives x = 0.2588, hence the range 0.25 to 0.27.
        Run("slide crane_slider1 30", "slide crane_slider2 30", "slide crane_slider3 30", "slide crane_slider4 30", "wait 0.05");
        var turn = Get("crane_base").transform.localRotation;
        Assert.InRange(turn.y, 0.25f, 0.27f);
        Assert.Equal(0, turn.x);
        foreach (var part in new[] { "lowerarm", "toparm", "hand" })
        {
            turn = Get(part).transform.localRotation;
            Assert.InRange(turn.x, 0.25f, 0.27f);
            Assert.Equal(0, turn.y);
        }
    }

    [Fact]
    public void FiveDropsLoadTheTruckAndStartItsPhase()
    {
        Play(1);
        // Touching the trolly with an empty hand must load nothing.
        Run("touch hand trolly");
        Assert.True(Hidden("s1"));
        for (int i = 1; i <= 5; i++)
        {
            // Taking stone i fills the hand; dropping it at the trolly empties the hand and shows
            // load s1, s2 and so on in turn.
            Run("touch hand stone" + i);
            Assert.True(Shown("hand_stone"));
            Run("touch hand trolly");
            Assert.True(Hidden("hand_stone") && Shown("s" + i));
        }
        // The truck phase starts two seconds after the fifth drop.
        Run("wait 2");
        Assert.False(Get("Truck").GetComponent<Rigidbody>().isKinematic);
        Assert.True(Shown("rcc_camera", "playpanel", "trolly_slider", "instructionpanel"));
        Assert.True(Hidden(Names("crane_slider", 1, 4)) && Hidden("camera"));
        Assert.Equal("通过大桥运送到城市中", Message());
        Assert.Equal(1, Time.timeScale);
        Run("wait 1.3");
        Assert.Equal(0.0001f, Time.timeScale);
    }

    [Fact]
    public void TruckAtTheWinFinishesTheLevelOnce()
    {
        Play(1);
        Run("touch Truck win1");
        var camera = Get("camera").GetComponent<Animator>();
        Assert.True(Get("Truck").GetComponent<Rigidbody>().isKinematic && camera.GetBool("camera_anim"));
        Assert.True(Shown("camera", "OnCompleteimg"));
        // A second contact with the win must not finish the level again: level_number stays 2
        // after the eight-second completion wait.
        Run("touch Truck win1", "wait 8");
        Assert.Equal(2, PlayerPrefs.GetInt("level_number"));
        Assert.False(camera.GetBool("camera_anim") || Get("Truck").GetComponent<Rigidbody>().isKinematic);
        Assert.True(Shown("levelcomplete"));
        Run("wait 1.3");
        Assert.Equal(0.0001f, Time.timeScale);
        Run("press OnNextLevel");
        Assert.True(Shown("levelpanel") && Hidden("lockbtn2"));
    }

    [Fact]
    public void RollerCrushesRubbleRaisesRoadAndFinishes()
    {
        Play(2);
        // The roller hides the rubble it touches, and two contacts with road1 leave it raised to
        // 0.7.
        Run("touch roller rubble1", "touch road1 roller", "touch road1 roller");
        Assert.True(Hidden("rubble1"));
        Assert.Equal(0.7f, Get("road1").transform.position.y);
        Run("touch roller win2", "wait 8");
        Assert.Equal(3, PlayerPrefs.GetInt("level_number"));
        Assert.True(Shown("levelcomplete"));
    }

    [Fact]
    public void WaterCountsOnlyWhileSprayingAndOpensTheWin()
    {
        Play(3);
        // A contact before the spray is switched on must neither count nor raise the road.
        Run("touch road1 water_tanker", "wait 0.1");
        Assert.Equal(0, PlayUI.count);
        Assert.Equal(0, Get("road1").transform.position.y);
        Run("press onwater");
        // Contacts are counted, not distinct pieces: 32 contacts keep win3 hidden, and touching
        // road1 again makes 33 and opens it.
        Run(Names("road", 1, 32).Select(r => "touch " + r + " water_tanker").ToArray());
        Run("wait 0.1");
        Assert.True(Hidden("win3"));
        Run("touch road1 water_tanker", "wait 0.1");
        Assert.Equal(33, PlayUI.count);
        Assert.True(Shown("win3"));
        Assert.Equal(0.3f, Get("road1").transform.position.y);
        Run("touch water_tanker win3", "wait 8");
        Assert.Equal(4, PlayerPrefs.GetInt("level_number"));
    }

    [Fact]
    public void PaintRaisesTheRoadOpensTheWinAndWaterFails()
    {
        Play(4);
        Run("press OnPaint");
        // Twenty-nine painted pieces keep win4 hidden, and the thirtieth opens it. Painting leaves
        // road1 at 0.7.
        Run(Names("road", 1, 29).Select(r => "touch " + r + " road_painter").ToArray());
        Run("wait 0.1");
        Assert.True(Hidden("win4"));
        Assert.Equal(0.7f, Get("road1").transform.position.y);
        Run("touch road30 road_painter", "wait 0.1");
        Assert.True(Shown("win4"));
        Run("touch road_painter win4");
        Assert.True(Shown("levelcomplete"));
        Assert.Equal(0.0001f, Time.timeScale);
        Assert.Equal(5, PlayerPrefs.GetInt("level_number"));

        Play(4);
        // The painter touching the water tag fails the level and pauses it at once.
        Run("touch road_painter water");
        Assert.True(Shown("levelfail"));
        Assert.Equal(0.0001f, Time.timeScale);
    }

    [Fact]
    public void PaintInstructionShowsOnlyOnPaintLevels()
    {
        Play(8);
        // On level 8 the instruction contact shows the paint hint and the paint button, and the
        // hint closes itself within three seconds.
        Run("press OnCloseTip", "touch road_painter instruction");
        Assert.True(Shown("instructionpanel", "paint"));
        Assert.StartsWith("Press The Paint Button", Message());
        Run("wait 3");
        Assert.True(Hidden("instructionpanel"));

        Play(1);
        // Level 1 needs two tip closes. After them, the instruction contact must show neither the
        // hint nor the paint button.
        Run("press OnCloseTip", "press OnCloseTip", "touch Truck instruction");
        Assert.True(Hidden("instructionpanel", "paint"));
    }
}
