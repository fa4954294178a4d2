/*
 * Plays the game through Game.Run command lines and checks saved prefs, active objects, texts and
 * printed output, with one scenario per test. Each test begins from cleared prefs and a scene
 * chosen by Game.Start. Its commands then advance the engine's shared clock and scene one frame at
 * a time. The helpers read Engine.objects directly, inactive objects included, unlike the Find
 * that the commands use. Printed captures the console while commands run.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: the tests of this one class run one at a time.
public class GameTests
{
    /// <summary>
    /// DeleteAll also rewrites the prefs file empty, so no test sees values saved by another test.
    /// </summary>
    public GameTests() => PlayerPrefs.DeleteAll();

    static void Play(params string[] lines)
    {
        // Run's result is ignored, so the lines after a quit are still carried out, but no frames
        // run while Engine.quit stays set.
        foreach (var line in lines) Game.Run(line);
    }

    static string Printed(params string[] lines)
    {
        var printed = new StringWriter();
        var console = Console.Out;
        // The console is restored in finally, so output after a failing command goes back to the
        // real console.
        Console.SetOut(printed);
        try { Play(lines); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }

    /// <summary>
    /// Includes inactive objects and throws when no object has the name; among equal names the
    /// first in creation order wins.
    /// </summary>
    static GameObject Object(string name) => Engine.objects.First(g => g.name == name);

    static bool Shown(string name) => Object(name).activeInHierarchy;

    static string[] ShownOf(string prefix) => Engine.objects.Where(g => g.activeInHierarchy && g.name.StartsWith(prefix)).Select(g => g.name).ToArray();

    static string Text(string name) => Object(name).GetComponent<Text>().text;

    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void Splash_SetsFirstRunDefaults_ThenOpensTheMainMenu()
    {
        // Volume starts at 0 so that the later check of 1 shows it was set during the run.
        AudioListener.volume = 0;
        Game.Start();
        // Start has already run one 0.02 s frame, so after wait 2.9 the game has advanced 2.92 s,
        // still short of the splash's 3 s; wait 0.2 crosses that mark.
        Play("wait 2.9");
        Assert.Equal("Splash", Scene);
        var printed = Printed("wait 0.2");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));
        Assert.Equal(1, PlayerPrefs.GetInt("ToggleSounds"));
        Assert.Contains("Ad banner asked for", printed);
        Assert.Equal("SoundOn", Object("SoundButton").GetComponent<Image>().sprite.name);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void Splash_KeepsASavedMute_AndTheMenuIsMuted()
    {
        // With FirstTime already 1, the saved ToggleSounds of 0 is expected to survive instead of
        // being reset to 1.
        PlayerPrefs.SetInt("FirstTime", 1);
        PlayerPrefs.SetInt("ToggleSounds", 0);
        AudioListener.volume = 1;
        Game.Start();
        Play("wait 4");
        Assert.Equal(0, PlayerPrefs.GetInt("ToggleSounds"));
        Assert.Equal("SoundOff", Object("SoundButton").GetComponent<Image>().sprite.name);
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void Menu_ToggleSound_FlipsThePrefTheIconAndTheVolume()
    {
        PlayerPrefs.SetInt("ToggleSounds", 1);
        // Loading scene 1 directly skips the splash.
        Game.Start(1);
        Play("click Menu ToggleSound");
        Assert.Equal(0, PlayerPrefs.GetInt("ToggleSounds"));
        Assert.Equal("SoundOff", Object("SoundButton").GetComponent<Image>().sprite.name);
        Assert.Equal(0, AudioListener.volume);
        Play("click Menu ToggleSound");
        Assert.Equal(1, PlayerPrefs.GetInt("ToggleSounds"));
        Assert.Equal("SoundOn", Object("SoundButton").GetComponent<Image>().sprite.name);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void Menu_Links_OpenTheirAddresses()
    {
        Game.Start(1);
        var printed = Printed("click Menu More", "click Menu RateUs", "click Menu Privacy");
        Assert.Contains("Open URL https://play.google.com/store/apps/developer?id=Example+Studio", printed);
        Assert.Contains("Open URL https://play.google.com/store/apps/details?id=com.example.app", printed);
        Assert.Contains("Open URL http://studio.example/privacy.html", printed);
    }

    [Fact]
    public void Menu_ExitAndEscape_EndTheRun()
    {
        Game.Start(1);
        // Exit ends the run through Application.Quit. Start clears the quit flag so the same test
        // can play on.
        Assert.False(Game.Run("click Menu Exit"));
        Game.Start(1);
        Assert.True(Game.Run("look"));
        // The Escape press is seen by the menu's Update in the frame this command runs.
        Assert.False(Game.Run("key Escape"));
    }

    [Fact]
    public void Menu_Play_ShowsTheLoadingScreen_AndLoadsCarSelection()
    {
        Game.Start(1);
        // The object is held before the click because the scene load at the end of that frame
        // clears Engine.objects, and the garage has its own LoadingScreen.
        var loading = Object("LoadingScreen");
        Play("click Menu Play");
        Assert.True(loading.activeSelf);
        Assert.Equal("CarSelection", Scene);
    }

    [Fact]
    public void Garage_NextAndBack_WrapAround_AndShowTheCarsPanelAndPrice()
    {
        Game.Start(2);
        Play("wait 0.1");
        Assert.Equal(new[] { "Car0" }, ShownOf("Car"));
        Assert.Equal("Unlocked", Text("Price"));
        Play("click Garage Next");
        Assert.Equal(new[] { "Car1" }, ShownOf("Car"));
        Assert.Equal(new[] { "Properties1" }, ShownOf("Properties"));
        Assert.Equal("500", Text("Price"));
        Assert.True(Shown("LockButton") && Shown("LockPicture") && !Shown("SelectButton"));
        Play("click Garage Back", "click Garage Back");
        // From Car1, Back goes to Car0 and then wraps to Car3, the last of the four.
        Assert.Equal(new[] { "Car3" }, ShownOf("Car"));
        Assert.Equal(new[] { "Properties3" }, ShownOf("Properties"));
        Assert.Equal("2000", Text("Price"));
    }

    [Fact]
    public void Garage_Unlock_BuysTheCar()
    {
        // 1200 coins less car 1's price of 500 leaves 700; the saved unlockedLevels of 3 is
        // expected to come back as 0.
        PlayerPrefs.SetInt("TotalScore", 1200);
        PlayerPrefs.SetInt("unlockedLevels", 3);
        Game.Start(2);
        Play("click Garage Next", "click Garage Unlock");
        Assert.Equal(700, PlayerPrefs.GetInt("TotalScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("Unlocked1"));
        Assert.Equal(0, PlayerPrefs.GetInt("unlockedLevels"));
        Assert.Equal("700", Text("TotalEarning"));
        Assert.Equal("Unlocked", Text("Price"));
        Assert.True(Shown("SelectButton") && !Shown("LockButton"));
    }

    [Fact]
    public void Garage_UnlockWithTooFewCoins_ChargesNothing_AndOkBringsTheCarBack()
    {
        // 499 is one short of car 1's price of 500.
        PlayerPrefs.SetInt("TotalScore", 499);
        Game.Start(2);
        Play("click Garage Next", "click Garage Unlock");
        Assert.Equal(499, PlayerPrefs.GetInt("TotalScore"));
        Assert.Equal(0, PlayerPrefs.GetInt("Unlocked1"));
        Assert.True(Shown("CashDialog"));
        // While the cash dialog is up, no car is active.
        Assert.Empty(ShownOf("Car"));
        Play("click Garage Ok");
        Assert.False(Shown("CashDialog"));
        Assert.Equal(new[] { "Car1" }, ShownOf("Car"));
    }

    [Fact]
    public void Garage_Select_StoresTheCar_AndLoadsTheLevel()
    {
        Game.Start(2);
        Play("click Garage Next", "click Garage Select");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedCar"));
        Assert.Equal("Level", Scene);
        // The level builds its own Car0 to Car3, and only the stored SelectedCar 1 is shown.
        Assert.Equal(new[] { "Car1" }, ShownOf("Car"));
    }

    [Fact]
    public void Garage_PreviousLevel_GoesBackToTheMainMenu()
    {
        Game.Start(2);
        Play("click Garage PreviousLevel");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void Level_ShowsTheSelectedCarAloneInTheSpawnBox_FollowedByTheCamera()
    {
        PlayerPrefs.SetInt("SelectedCar", 2);
        Game.Start(3);
        Assert.Equal(new[] { "Car2" }, ShownOf("Car"));
        var position = Object("Car2").transform.position;
        // The spawn height is exactly 1.35, while x and z only have to fall inside the box, since
        // the spot comes from Random.Range.
        Assert.Equal(1.35f, position.y);
        Assert.InRange(position.x, -250f, 250f);
        Assert.InRange(position.z, -300f, 300f);
        Assert.Same(Object("Car2"), Object("Camera").GetComponent<RCC_Camera>().playerCar);
    }

    [Fact]
    public void Level_LooksFollowDayOrNight_OnTheEnvironmentCopy()
    {
        Game.Start(3);
        // The source environment is not in the scene list, so Find gives null, and only its clone
        // is checked.
        Assert.Null(GameObject.Find("Buildings"));
        Assert.Equal("BuildingsDay", Object("Buildings(Clone)").GetComponent<Renderer>().material.mainTexture.name);
        Assert.Equal("SkyDay", RenderSettings.skybox.name);
        Assert.True(Shown("Sun"));
        // DayNightMode 1 should bring night textures, the night skybox and no sun on the next
        // load.
        PlayerPrefs.SetInt("DayNightMode", 1);
        Game.Start(3);
        Assert.Equal("BuildingsNight", Object("Buildings(Clone)").GetComponent<Renderer>().material.mainTexture.name);
        Assert.Equal("SkyNight", RenderSettings.skybox.name);
        Assert.False(Shown("Sun"));
    }

    [Fact]
    public void Rings_PayCoins_AndYellowCompletesMissionsOneAndSeven()
    {
        Game.Start(3);
        Assert.Contains("RingSound played its sound", Printed("enter YellowRing1 Car0"));
        Assert.Equal(50, PlayerPrefs.GetInt("TotalScore"));
        Assert.True(Shown("CoinsPanel"));
        Play("wait 1");
        Assert.False(Shown("CoinsPanel"));
        // Re-entering a ring already taken pays nothing: the total stays 50 and mission 1 stays
        // open until three different yellow rings are taken.
        Play("enter YellowRing1 Car0", "enter YellowRing1 Car0", "wait 2");
        Assert.Equal((50, 0), (PlayerPrefs.GetInt("TotalScore"), PlayerPrefs.GetInt("mission_1")));
        Play("enter YellowRing2 Car0", "enter YellowRing3 Car0");
        Assert.Equal(1, PlayerPrefs.GetInt("mission_1"));
        Assert.False(Shown("SuccessDialog"));
        // The success dialog is not shown in the frame of the third ring; it appears only after
        // this wait.
        Play("wait 2");
        Assert.True(Shown("SuccessDialog"));
        Assert.Equal("Three yellow rings collected", Text("MissionText"));
        Play("hide SuccessDialog", "enter YellowRing4 Car0");
        Assert.Equal(0, PlayerPrefs.GetInt("mission_7"));
        Play("enter YellowRing5 Car0", "wait 2");
        Assert.Equal(1, PlayerPrefs.GetInt("mission_7"));
        Assert.True(Shown("SuccessDialog"));
        Assert.Equal("Five yellow rings collected", Text("MissionText"));
        // Five rings at 50 coins each make 250.
        Assert.Equal(250, PlayerPrefs.GetInt("TotalScore"));
    }

    [Fact]
    public void Rings_OrangeAndGreen_CompleteTheirMissions()
    {
        Game.Start(3);
        foreach (var (ring, three, five) in new[] { ("Orange", "mission_2", "mission_8"), ("Green", "mission_3", "mission_9") })
        {
            Play($"enter {ring}Ring1 Car0", $"enter {ring}Ring2 Car0", $"enter {ring}Ring3 Car0");
            Assert.Equal((1, 0), (PlayerPrefs.GetInt(three), PlayerPrefs.GetInt(five)));
            Play($"enter {ring}Ring4 Car0", $"enter {ring}Ring5 Car0");
            Assert.Equal(1, PlayerPrefs.GetInt(five));
        }
        // Orange and green rings leave the yellow missions 1 and 7 undone.
        Assert.Equal(0, PlayerPrefs.GetInt("mission_1") + PlayerPrefs.GetInt("mission_7"));
    }

    [Fact]
    public void Missions_AlreadyDone_AreNotDoneAgain()
    {
        PlayerPrefs.SetInt("mission_1", 1);
        Game.Start(3);
        Play("enter YellowRing1 Car0", "enter YellowRing2 Car0", "enter YellowRing3 Car0", "wait 2");
        Assert.False(Shown("SuccessDialog"));
        // MissionText was never set, so its Text stays null.
        Assert.Null(Text("MissionText"));
    }

    [Fact]
    public void Fueling_CountsAcrossRuns_AndTheSeventhCompletesMissionFour()
    {
        // The count starts from a saved 5: Fuel1 makes it 6 and Fuel2 makes it 7, which completes
        // mission 4.
        PlayerPrefs.SetInt("Fueling", 5);
        Game.Start(3);
        Play("enter Fuel1 Car0");
        Assert.False(Shown("Fuel1"));
        Assert.Equal(6, PlayerPrefs.GetInt("Fueling"));
        Assert.Equal(0, PlayerPrefs.GetInt("mission_4"));
        Play("enter Fuel2 Car0", "wait 2");
        Assert.Equal(1, PlayerPrefs.GetInt("mission_4"));
        Assert.Equal("Fuel refilled 7 times", Text("MissionText"));
        Assert.True(Shown("SuccessDialog"));
    }

    [Fact]
    public void ThreeBalls_OnTheIsland_CompleteMissionFive()
    {
        Game.Start(3);
        Play("enter Island Football1", "enter Island Football2");
        Assert.Equal(0, PlayerPrefs.GetInt("mission_5"));
        Assert.False(Shown("Football1"));
        Play("enter Island Football3");
        Assert.Equal(1, PlayerPrefs.GetInt("mission_5"));
    }

    [Fact]
    public void ColoredBall_AtTheLightHouse_CompletesMissionSix()
    {
        Game.Start(3);
        // A car entering the lighthouse area counts for nothing; only the ball tagged colordBall
        // does.
        Play("enter LightHouse Car0");
        Assert.Equal(0, PlayerPrefs.GetInt("mission_6"));
        Play("enter LightHouse ColoredBall", "wait 2");
        Assert.Equal(1, PlayerPrefs.GetInt("mission_6"));
        Assert.False(Shown("LightHouse"));
        Assert.Equal("Colored Ball reached the light house area", Text("MissionText"));
    }

    [Fact]
    public void HighJump_ShowsTheHeight_CompletesMissionTen_AndHidesBelowThirty()
    {
        Game.Start(3);
        // At y 40 the height box shows 222 while mission 10 stays open; 46 completes it, and 29,
        // below 30, hides the box.
        Play("move Car0 0 40 0");
        Assert.True(Shown("HeightBox"));
        Assert.Equal("222", Text("HeightValue"));
        Assert.Equal(0, PlayerPrefs.GetInt("mission_10"));
        Play("move Car0 0 46 0");
        Assert.Equal(1, PlayerPrefs.GetInt("mission_10"));
        Play("move Car0 0 29 0");
        Assert.False(Shown("HeightBox"));
    }

    [Fact]
    public void HighJump_MissionTen_IsClearedOnEachLoad()
    {
        PlayerPrefs.SetInt("mission_10", 1);
        Game.Start(3);
        Assert.Equal(0, PlayerPrefs.GetInt("mission_10"));
    }

    [Fact]
    public void HitRider_TwiceCrashesTheRider_AndCompletesMissionEleven()
    {
        Game.Start(3);
        // The first hit leaves both rider and path. The second completes mission 11 and hides the
        // path at once, while the rider goes only after the wait.
        Play("hit Rider Car0");
        Assert.Equal(0, PlayerPrefs.GetInt("mission_11"));
        Assert.True(Shown("RiderPath"));
        Play("hit Rider Car0");
        Assert.Equal(1, PlayerPrefs.GetInt("mission_11"));
        Assert.False(Shown("RiderPath"));
        Assert.True(Shown("Rider"));
        Play("wait 2");
        Assert.False(Shown("Rider"));
        Assert.True(Shown("SuccessDialog"));
    }

    [Fact]
    public void MissionsPanel_HidesTheTickOfEveryMissionNotDone()
    {
        PlayerPrefs.SetInt("mission_2", 1);
        PlayerPrefs.SetInt("mission_11", 1);
        Game.Start(3);
        Play("show MissionsPanel");
        // Child 1 of each entry is TickBox and its child 0 is Tick, as Game.Level builds them;
        // only missions 2 and 11 were saved as done.
        var ticked = Enumerable.Range(1, 11).Where(m => Object("MissionEntry_" + m).transform.GetChild(1).GetChild(0).gameObject.activeSelf);
        Assert.Equal(new[] { 2, 11 }, ticked);
    }
}
