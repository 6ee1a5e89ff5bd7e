/*
 * Checks the smaller rules under the gameplay: back key order, event listener removal, default
 * settings, the slot payout table, screen fitting, swipe reading, landing sounds, autofocus
 * fallback, dice faces and the wedding texts. Tests that change shared static state restore it in
 * a finally block, so later tests start from the usual setup. That state includes the screen
 * resolution, the camera's supported focus modes and the TouchManager.Swipe event. Some rules are
 * reached directly on components, such as SlotMachineProgram's private Options through reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using Vuforia;
using Xunit;
using static Play;

/// <summary>The rules, branches and error paths that the gameplay rests on.</summary>
public class RuleTests
{
    [Fact]
    public void BackKeyStackKeepsItsOrderAndAnEmptyStackOnlyLogs()
    {
        Start();
        // The scene registers three back key loaders in the order A, B, C. Inactive ones are
        // skipped, so escape goes to the newest one still active.
        Engine.RegisterScene("Keys", () => {
            new GameObject("Keys").AddComponent<KeyInputManager>();
            foreach (string level in new[] { "A", "B", "C" })
                new GameObject(level).AddComponent<BackKeyLoadLevel>().levelName = level;
        });
        Do("load Keys");
        Find("B").SetActive(false);
        Assert.Contains("Loading Level: C", Do("key escape"));
        Find("C").SetActive(false);
        Assert.Contains("Loading Level: A", Do("key escape"));
        Find("A").SetActive(false);
        // With every listener inactive, the manager only logs and loads nothing.
        Assert.Contains("No more items in the list!!", Do("key escape"));
    }

    [Fact]
    public void EventManagerCallsItsListenersUntilTheyStop()
    {
        Start();
        int calls = 0;
        UnityAction listener = () => calls++;
        EventManager.StartListening(Events.backKeyPressed, listener);
        EventManager.TriggerEvent(Events.backKeyPressed);
        EventManager.StopListening(Events.backKeyPressed, listener);
        EventManager.TriggerEvent(Events.backKeyPressed);
        // Triggering an event that has no listeners does nothing, leaving calls at 1.
        EventManager.TriggerEvent(Events.savedFileToSD);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void MissingSettingsReadAsDefaultsAndOnlyAStoredOneIsOn()
    {
        string prefs = Path.GetTempFileName();
        // Only isMusicOn is stored, with 2, and it still reads as off, while every missing key
        // takes its default.
        File.WriteAllText(prefs, "int isMusicOn 2\n");
        Start(prefs);
        SaveData.GameData data = SaveData.Instance.data;
        Assert.False(data.isMusicOn);
        Assert.True(data.isSoundOn);
        Assert.True(data.isVibrateOn);
        Assert.Equal("1.0.0", data.buildVersion);
        Assert.Equal(1f, data.soundVolume);
        Assert.Equal(0, data.bestScore);
    }

    /// <summary>
    /// Three 06_n pay 150.000, two pay 50.000 and one pays 20.000, or 10.000 beside a 07_bomb.
    /// 07_bomb loses on the same scale, 03 03 03 is the only row that returns the coin, and other
    /// mixes get the consolation text.
    /// </summary>
    [Theory]
    [InlineData("06_n 06_n 06_n", "Gana $150.000", false)]
    [InlineData("06_n 06_n 01", "Gana $50.000", false)]
    [InlineData("06_n 07_bomb 01", "Gana $10.000", false)]
    [InlineData("06_n 01 02", "Gana $20.000", false)]
    [InlineData("07_bomb 07_bomb 07_bomb", "Perdiste $150.000", false)]
    [InlineData("07_bomb 07_bomb 01", "Perdiste $50.000", false)]
    [InlineData("07_bomb 01 02", "Perdiste $20.000", false)]
    [InlineData("03 03 03", "Tira de nuevo", true)]
    [InlineData("01 02 03", "Mejor suerte la próxima", false)]
    public void SlotResultFollowsTheReels(string reels, string result, bool coinBack)
    {
        Start();
        Do("wait 10");
        var machine = Get<SlotMachineProgram>("FocusMachine");
        // coin is cleared first so the assert shows whether this result gives it back.
        machine.coin = false;
        string[] faces = reels.Split(' ');
        for (int i = 0; i < 3; i++)
        {
            // Each reel child, roll_1 to roll_3, gets the icon texture named by its face before
            // Options judges them.
            Transform reel = machine.transform.Cast<Transform>().First(t => t.name == "roll_" + (i + 1));
            reel.GetComponent<Renderer>().material.mainTexture = machine.icons.First(t => t.name == faces[i]);
        }
        // Options is private, so it is reached through reflection.
        typeof(SlotMachineProgram).GetMethod("Options", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(machine, null);
        Assert.Equal(result, machine.text.text);
        Assert.Equal(coinBack, machine.coin);
        // The result panel is shown within 0.6 seconds of the judgement.
        Do("wait 0.6");
        Assert.True(machine.panel.activeSelf);
    }

    [Fact]
    public void ASwipeSpinsTheLiveMachineAfterPlayingAgain()
    {
        Start();
        // Going back to the menu and playing again must still hand swipes to the new slot machine.
        Do("wait 10", "key escape", "click Menu btnPlay_click Game", "wait 1");
        Do("click Controller scannerButtonClicked", "found SlotTarget", "tap SlotSquare");
        Assert.Contains("SlotMachine: plays lever_pull", Do("swipe 200 600 200 100"));
    }

    [Fact]
    public void WideScreensGetTheTargetSize()
    {
        // The resolution is set before Start so the first frame fits to it; 6.4 at 1080 by 1920
        // becomes 4.8 at 1200 by 1600.
        Screen.currentResolution = new Resolution { width = 1200, height = 1600 };
        try
        {
            Start();
            Do("wait 0.1");
            Assert.Equal(4.8f, Get<Camera>("Main Camera").orthographicSize);
        }
        finally { Screen.currentResolution = new Resolution { width = 1080, height = 1920 }; }
    }

    [Fact]
    public void TouchManagerReportsTheLargerAxisOncePerDrag()
    {
        Start();
        Do("wait 10");
        int events = 0;
        Action<TouchManager.SwipeDirection> count = direction => events++;
        TouchManager.Swipe += count;
        try
        {
            // Drags of (-300, +10), (-10, -300) and (+300, +300) read as Left, Down and, on a tie,
            // UP.
            Do("swipe 400 100 100 110");
            Assert.Equal("Left", Text("SwipeText"));
            Do("swipe 400 400 390 100");
            Assert.Equal("Down", Text("SwipeText"));
            Do("swipe 100 100 400 400");
            Assert.Equal("UP", Text("SwipeText"));
            // Each drag raises the event once, so three drags give 3.
            Assert.Equal(3, events);
        }
        finally { TouchManager.Swipe -= count; }
    }

    [Fact]
    public void OnlyALongDownwardSwipeCounts()
    {
        Start();
        Do("wait 10", "click Controller scannerButtonClicked", "found SlotTarget", "tap SlotSquare");
        int swipes = 0;
        Swipe.OnSwiped += () => swipes++;
        // An upward drag and a downward drag of only 50 are both ignored, while a 300 downward
        // drag counts once.
        Do("swipe 100 100 100 400", "swipe 100 400 100 350");
        Assert.Equal(0, swipes);
        Do("swipe 100 400 100 100");
        Assert.Equal(1, swipes);
    }

    [Fact]
    public void LandingSoundPlaysEveryTimeWithoutPlayOnceAndADieResets()
    {
        Start();
        Do("wait 10", "click Controller scannerButtonClicked", "found DiceTarget", "wait 0.2");
        // With playOnce off, every landing plays its sound, so two triggers give 2.
        Get<PlaySFX>("DiceFloor").playOnce = false;
        Assert.Equal(2, Count(Do("trigger DiceFloor", "trigger DiceFloor"), "plays dice_landing"));

        GameObject die = Find("d1(Clone)");
        Vector3 start = die.transform.position;
        die.transform.position = Vector3.zero;
        die.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        // reset puts the moved and tilted die back at its starting position, upright.
        die.GetComponent<RandomRoll>().reset();
        Assert.Equal(start.ToString(), die.transform.position.ToString());
        Assert.Equal(Vector3.up.ToString(), die.transform.up.ToString());
    }

    [Fact]
    public void RefusedTriggerAutofocusFallsBackAndIsReportedOnce()
    {
        // Supporting only continuous autofocus makes the one-shot request fail.
        CameraDevice.Instance.SupportedModes = new[] { CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO };
        try
        {
            Start();
            Do("wait 10");
            // The refusal is reported once as a non-fatal, and the mode falls back to continuous.
            Assert.Contains("[crashlytics] non-fatal", Do("touch 0 0"));
            Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.CurrentMode);
            Assert.DoesNotContain("crashlytics", Do("touch 0 0"));
        }
        finally { CameraDevice.Instance.SupportedModes = Enum.GetValues<CameraDevice.FocusMode>(); }
    }

    /// <summary>
    /// Only d1 is turned and the untouched d2 reads 6, so the text is face + 6. At 45 degrees no
    /// face is within eight degrees of up, so d1 counts 0.
    /// </summary>
    [Theory]
    [InlineData(0f, 0f, 0f, 6)]
    [InlineData(180f, 0f, 0f, 1)]
    [InlineData(90f, 0f, 0f, 2)]
    [InlineData(-90f, 0f, 0f, 5)]
    [InlineData(0f, 0f, 90f, 4)]
    [InlineData(0f, 0f, -90f, 3)]
    [InlineData(45f, 0f, 0f, 0)]
    public void FaceUpIsTheOneWithinEightDegreesOfUp(float x, float y, float z, int face)
    {
        Start();
        Do("wait 10", "turn d1 " + x + " " + y + " " + z);
        Assert.Equal((face + 6).ToString(), Text("DiceResult"));
    }

    [Fact]
    public void WeddingPanelClosesOnlyAfterItsDelayFromShowing()
    {
        Start();
        Do("wait 10", "click Controller scannerButtonClicked", "found TempPrefabMatrimonio", "tap TempPrefabMatrimonio");
        // A close right after showing is ignored, a close after 2.1 seconds works, and showing
        // again restarts the delay.
        Do("click WeddingPanel DisableThisPanel");
        Assert.True(Find("WeddingPanel").activeSelf);
        Do("wait 2.1", "click WeddingPanel DisableThisPanel");
        Assert.False(Find("WeddingPanel").activeSelf);
        Do("click Controller scannerButtonClicked", "tap TempPrefabMatrimonio", "click WeddingPanel DisableThisPanel");
        Assert.True(Find("WeddingPanel").activeSelf);
    }

    [Fact]
    public void WeddingHidesItsMessageOnlyForResultsOneAndFour()
    {
        Start();
        Do("wait 10");
        var wedding = Get<PosadaHandlerBulkText>("TempPrefabMatrimonio");
        // Repeated draws check that the message always matches txts at the shown subtext's index,
        // and that it is hidden only for indexes 1 and 4.
        for (int n = 0; n < 60; n++)
        {
            wedding.DoAction();
            int i = Array.IndexOf(wedding.subText, wedding.SubText.text);
            Assert.Equal(wedding.txts[i], wedding.msg.text);
            Assert.Equal(i != 1 && i != 4, wedding.msg.gameObject.activeSelf);
        }
    }
}
