/*
 * Drives whole runs of the game and checks the scenes, panels, sounds and texts that each feature
 * leaves behind. Each test calls Start first, and most then send "wait 10" to get past the splash
 * before touching the game. Do takes command strings such as wait, click, tap, found, lost, swipe,
 * turn and key. It returns text that the asserts search for lines like "Controller: plays ...",
 * while Text, Find and Get read the objects afterwards. Where settings must carry over, the same
 * prefs file is passed to two Start calls.
 */
using System;
using System.IO;
using UnityEngine;
using Vuforia;
using Xunit;
using static Play;

/// <summary>One test for each thing the game does, run from the start.</summary>
public class GameplayTests
{
    [Fact]
    public void SplashShowsTheVersionThenLoadsTheGame()
    {
        Start();
        Assert.Equal("Build Version: " + Application.version, Text("Version"));
        // The splash must still be showing at 9.9 seconds and the game must be loaded by 10.1, so
        // the switch falls inside that 0.2 second window.
        Do("wait 9.9");
        Assert.Equal("Splash", Engine.SceneName);
        Do("wait 0.2");
        Assert.Equal("Game", Engine.SceneName);
    }

    [Fact]
    public void MainMenuButtonsShowPanelsPlayAndExit()
    {
        Start();
        Do("wait 10", "load MainMenu", "wait 2");
        Assert.Equal("Build Version: " + SaveData.buildVersion, Text("VersionText"));
        // The two figures agree, since 1000 / 40 = 25 ms per frame.
        Assert.Equal("25.0 ms (40 fps)", Text("FPSText"));
        // A click command names the object, the method to call and an optional argument, here the
        // panel to show.
        Do("click Menu switchShowPanel SettingsPopup");
        Assert.True(Find("SettingsPopup").activeSelf);
        Do("click CloseButton hide SettingsPopup");
        Assert.False(Find("SettingsPopup").activeSelf);
        Do("click Utility ChangeSize 3");
        Assert.Equal(3f, Find("Logo").transform.localScale.x);
        Do("click Utility ResetSize");
        // Vectors are compared as their printed strings, so the rounded printout decides equality
        // rather than exact floats.
        Assert.Equal(Vector3.one.ToString(), Find("Logo").transform.localScale.ToString());

        // The method is called directly so the loading panel can be checked before the frame in
        // which the scene switches.
        Get<UIEventHandler>("Menu").btnPlay_click("Game");
        Assert.True(Find("LoadingPanel").activeSelf);
        // One frame is enough for the game scene to replace the menu.
        Engine.Frame();
        Assert.Equal("Game", Engine.SceneName);
        Do("load MainMenu", "click Menu btnExit_clicked");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void SettingsSwitchTheMusicAndStaySavedForTheNextRun()
    {
        // A fresh temp file keeps this test's saved settings apart from other runs, and the second
        // Start reads it back.
        string prefs = Path.GetTempFileName();
        Start(prefs);
        Assert.Contains("Music: plays menu_music", Do("wait 10", "load MainMenu"));
        Do("click Menu switchShowPanel SettingsPopup");
        Assert.True(Find("MusicOn").activeSelf);
        // Switching music off both pauses the menu track and drops the listener volume to 0.
        Assert.Contains("Music: pauses menu_music", Do("click SettingsPopup switchMusic"));
        Assert.Equal(0f, AudioListener.volume);
        Do("click SettingsPopup switchVibrate");
        Assert.True(Find("MusicOff").activeSelf);
        Assert.True(Find("VibrateOff").activeSelf);
        Do("click CloseButton hide SettingsPopup");

        // The second run reads the same file, so music stays off: no menu_music is logged on load
        // and both Off markers show, until switching once more plays it again.
        Start(prefs);
        Assert.DoesNotContain("menu_music", Do("wait 10", "load MainMenu"));
        Do("click Menu switchShowPanel SettingsPopup");
        Assert.True(Find("MusicOff").activeSelf);
        Assert.True(Find("VibrateOff").activeSelf);
        Assert.Contains("Music: plays menu_music", Do("click SettingsPopup switchMusic"));
    }

    [Fact]
    public void BackKeyReachesTheNewestListener()
    {
        Start();
        // Escape in the game returns to the main menu. With settings open, the popup is the newer
        // listener, so it takes the next escape and closes without quitting.
        Do("wait 10", "key escape");
        Assert.Equal("MainMenu", Engine.SceneName);
        Do("click Menu switchShowPanel SettingsPopup", "key escape");
        Assert.False(Find("SettingsPopup").activeSelf);
        Assert.False(Engine.HasQuit);
        // Once the popup is closed, the menu's own back handling ends the run.
        Do("key backspace");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void ScannerSwitchesPanelsFocusesAndGoesToTheMenu()
    {
        Start();
        Do("wait 10", "click Controller scannerButtonClicked");
        Assert.True(Find("ScannerPanel").activeSelf);
        Assert.False(Find("PreScanPanel").activeSelf);
        Do("click Controller goBack");
        Assert.True(Find("PreScanPanel").activeSelf);
        Assert.False(Find("ScannerPanel").activeSelf);

        // A touch requests a one-shot autofocus, and one second later the camera is back on
        // continuous autofocus.
        Do("touch 0 0");
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO, CameraDevice.Instance.CurrentMode);
        Do("wait 1");
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.CurrentMode);

        Assert.Contains("Controller: plays back_button", Do("click Controller goBackToMenu"));
        Assert.Equal("MainMenu", Engine.SceneName);
    }

    [Fact]
    public void FoundSquareShowsAndSoundsUntilLost()
    {
        Start();
        Do("wait 10", "click Controller scannerButtonClicked");
        // The square's renderer stays off until its target is found, and goes off again when the
        // target is lost.
        Assert.False(Get<Renderer>("InnSquare").enabled);
        string found = Do("found InnTarget");
        Assert.True(Get<Renderer>("InnSquare").enabled);
        Assert.Contains("InnSquare: animate = True", found);
        Assert.Contains("Controller: plays inn_cassette", found);
        Assert.Contains("InnTarget: plays inn_song", found);
        // The song is still logged 3 seconds in, and nothing of it is logged in the 4 seconds
        // after the loss.
        Assert.Contains("InnTarget: plays inn_song", Do("wait 3"));
        string lost = Do("lost InnTarget");
        Assert.False(Get<Renderer>("InnSquare").enabled);
        Assert.Contains("InnTarget: stops", lost);
        Assert.DoesNotContain("inn_song", Do("wait 4"));

        // The wedding bells start between 1.9 and 2.1 seconds after their target is found.
        Assert.DoesNotContain("wedding_bells", Do("found TempPrefabMatrimonio", "wait 1.9"));
        Assert.Contains("TempPrefabMatrimonio: plays wedding_bells", Do("wait 0.2"));
    }

    [Fact]
    public void TappedSquareShowsAPenaltyUntilClosed()
    {
        Start();
        // The 4 second wait lets the sounds from finding the target pass before the tap.
        Do("wait 10", "click Controller scannerButtonClicked", "found InnTarget", "wait 4");
        string tap = Do("tap InnSquare");
        Assert.Contains("Controller: plays inn_cassette", tap);
        Assert.Contains("[vibrate]", tap);
        // The penalty text shown is one of the square's txts entries.
        Assert.Contains(Text("InnMessage"), Get<PosadaHandler>("InnSquare").txts);
        Assert.False(Find("ARCamera").activeSelf);
        // While the AR camera is off, a found target is only logged and not acted on.
        Assert.Contains("the AR camera is off", Do("found TempPrefabMatrimonio"));
        Do("click InnClose CloseTheParent");
        Assert.False(Find("InnPanel").activeSelf);
        Assert.True(Find("PreScanPanel").activeSelf);
        Assert.True(Find("ARCamera").activeSelf);

        Do("click Controller scannerButtonClicked", "found TempPrefabMatrimonio", "tap TempPrefabMatrimonio");
        var wedding = Get<PosadaHandlerBulkText>("TempPrefabMatrimonio");
        // subText and txts are parallel arrays, so the index of the shown subtext picks the
        // message expected.
        int i = Array.IndexOf(wedding.subText, Text("WeddingSubText"));
        Assert.Equal(wedding.txts[i], Text("WeddingMessage"));
        // The panel ignores the close until about 2 seconds after it was shown, hence wait 2.1
        // first.
        Do("wait 2.1", "click WeddingPanel DisableThisPanel");
        Assert.False(Find("WeddingPanel").activeSelf);
        Assert.True(Find("PreScanPanel").activeSelf);
    }

    [Fact]
    public void DiceAreThrownAndTheirFacesAdded()
    {
        Start();
        Do("wait 10", "click Controller scannerButtonClicked", "found DiceTarget", "wait 0.2");
        // The template die stays inactive, and its clone starts at the template's position.
        Assert.False(Find("d1").activeSelf);
        Assert.Equal(Find("d1").transform.position.ToString(), Find("d1(Clone)").transform.position.ToString());
        string tap = Do("tap DiceTarget");
        Assert.Contains("[vibrate]", tap);
        Assert.Contains("d1(Clone): force", tap);
        Assert.Contains("d2(Clone): force", tap);
        // Two landings after one throw sound only once, and a new throw allows exactly one more.
        string landings = Do("trigger DiceFloor", "trigger DiceFloor");
        Assert.Equal(1, Count(landings, "DiceFloor: plays dice_landing"));
        Do("tap DiceTarget");
        Assert.Equal(1, Count(Do("trigger DiceFloor"), "DiceFloor: plays dice_landing"));
        // By the face cases in RuleTests, d1 turned 90 on x shows 2 and d2 turned 90 on z shows 4,
        // so the result is 2 + 4 = 6.
        Do("turn d1 90 0 0", "turn d2 0 0 90");
        Assert.Equal("6", Text("DiceResult"));
        // Shown again, the dice throw one new pair.
        Find("DiceTarget").SetActive(false);
        Find("DiceTarget").SetActive(true);
        Do("wait 0.1");
        // Re-enabling the target must not leave a second clone of d1 behind.
        Assert.Single(Engine.Objects, go => go.name == "d1(Clone)");
        Assert.Contains("d1(Clone): force", Do("tap DiceTarget"));
    }

    [Fact]
    public void GooseTalksWhenFoundAndIdlesWhenLost()
    {
        Start();
        Do("wait 10");
        // Talk fires between 0.4 and 0.6 seconds after the goose is found, and a loss inside that
        // delay cancels it.
        Assert.DoesNotContain("Talk", Do("found GooseTarget", "wait 0.4"));
        Assert.Contains("Goose: trigger Talk", Do("wait 0.2"));
        Assert.Contains("Goose: trigger Idle", Do("lost GooseTarget"));
        Assert.DoesNotContain("Talk", Do("found GooseTarget", "lost GooseTarget", "wait 1"));
    }

    [Fact]
    public void WheelSpinsOnceAndOpensTheWaitingSquare()
    {
        Start();
        Do("wait 10", "click Controller scannerButtonClicked", "found WheelTarget");
        string tap = Do("tap Wheel");
        Assert.Contains("Wheel: spins at (0.0, 10.0, 0.0)", tap);
        Assert.Contains("Wheel: plays wheel_spin", tap);
        // A second tap while the wheel spins plays no new sound.
        Assert.DoesNotContain("wheel_spin", Do("tap Wheel"));
        // The waiting square's panel opens between 10.8 and 11.0 seconds after the spin.
        Do("wait 10.8");
        Assert.False(Find("WheelPanel").activeSelf);
        Do("wait 0.2");
        Assert.True(Find("WheelPanel").activeSelf);
        Assert.Contains(Text("WheelMessage"), Get<PosadaHandler>("WheelSquare").txts);
    }

    [Fact]
    public void SlotSquareOpensTheMiniGameWhereASwipeSpins()
    {
        Start();
        Do("wait 10", "click Controller scannerButtonClicked", "found SlotTarget", "tap SlotSquare");
        // activeInHierarchy is used because MiniGame counts as shown only when its parents are
        // active too.
        Assert.True(Find("MiniGame").activeInHierarchy);
        Assert.False(Find("ARCamera").activeSelf);
        var machine = Get<SlotMachineProgram>("SlotMachine");
        // The machine has its coin set before the downward swipe pulls the lever.
        Assert.True(machine.coin);
        Assert.Contains("SlotMachine: plays lever_pull", Do("swipe 100 400 100 100"));
        // After three e keys and 6 seconds, a result text and its panel are shown.
        Do("key e", "key e", "key e", "wait 6");
        Assert.NotEqual("", Text("SlotResult"));
        Assert.True(Find("SlotResultPanel").activeSelf);
        // Ending the mini game turns the AR camera back on, hides the played slot target and
        // closes the mini game.
        Do("click Controller OnMinigameEnds");
        Assert.True(Find("ARCamera").activeSelf);
        Assert.False(Find("SlotTarget").activeSelf);
        Assert.False(Find("MiniGame").activeInHierarchy);
    }

    [Fact]
    public void FocusAndChildSquaresStartTheirMachines()
    {
        Start();
        Do("wait 10", "click Controller scannerButtonClicked");
        Assert.Contains("FocusMachine: plays lever_pull", Do("found SlotFocusTarget"));
        Assert.Contains("ChildMachine: plays lever_pull", Do("found SlotChildTarget", "tap SlotChildSquare"));
    }

    [Fact]
    public void SoundHelpersPlayTheirClips()
    {
        Start();
        // Loading the game alone plays these three clips on the Controller.
        string load = Do("wait 10");
        Assert.Contains("Controller: plays awake_cassette", load);
        Assert.Contains("Controller: plays controller_clip", load);
        Assert.Contains("Controller: plays camera_clip", load);
        Assert.Contains("Controller: plays click_cassette", Do("tap ClickAndCassette"));
        Assert.Contains("Controller: plays controller_clip", Do("click ClipOnController PlayOnSoundController"));
        Assert.Contains("ARCamera: plays default_clip", Do("click ButtonPlayOnCamera PlayOnCameraDefault"));
        Assert.Contains("PreloadedSound: plays preloaded_clip", Do("click PreloadedSound playPreloadedSound"));
        Assert.Contains("PreloadedSoundOnClick: plays preloaded_click_clip", Do("tap PreloadedSoundOnClick"));
        // playSound logs a position after the clip name, so only the start of the line is matched.
        Assert.Contains("plays dice_landing at", Do("click SoundFX playSound dice_landing"));
        Assert.Contains("Controller: plays inn_cassette (loop)", Do("click Controller PlayLoopCassette InnTarget"));
    }

    [Fact]
    public void SwipeReportsItsDirectionAndTouchLogsTheObject()
    {
        Start();
        // A drag of 300 right and 10 down reads as Right, the larger axis.
        Do("wait 10", "swipe 100 100 400 110");
        Assert.Equal("Right", Text("SwipeText"));
        // The touch log names the GameObject hit at that screen point.
        Assert.Contains("ClickAndCassette (UnityEngine.GameObject)", Do("touch 100 500"));
    }

    [Fact]
    public void DisplayFitsTheScreenTurnsTheMeshAndKeepsObjects()
    {
        Start();
        Do("wait 0.1");
        // At the default 1080 by 1920 resolution, the main camera's size is 6.4 once the first
        // frame has run.
        Assert.Equal(6.4f, Get<Camera>("Main Camera").orthographicSize);
        GameObject save = Find("SaveData");
        Do("wait 10");
        // The SaveData object survives the scene load as the very same instance.
        Assert.Same(save, Find("SaveData"));
        Assert.Same(Get<DigitalEyewearBehaviour>("ARCamera"), DigitalEyewearBehaviour.Instance);
        Mesh mesh = Get<MeshFilter>("Sphere").mesh;
        // The sphere's mesh is turned inside out: its first normal points down and its first
        // triangles are wound as listed.
        Assert.Equal((-Vector3.up).ToString(), mesh.normals[0].ToString());
        Assert.Equal(new[] { 1, 0, 2, 3, 2, 0 }, mesh.GetTriangles(0));
        // The collider is given that same mesh object rather than a separate one.
        Assert.Same(mesh, Get<MeshCollider>("Sphere").sharedMesh);
    }
}
