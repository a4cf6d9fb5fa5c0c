/*
 * Drives the title scene through the Play helper. Each test restarts with NewStart or ToHub,
 * issues tap and wait commands, and checks the active scene name, the background clip and objects
 * found by path. NewStart with keepSave: true restarts while keeping the save written just before,
 * which sets up the with-save cases. One test instead runs Program.Main, feeding it commands
 * through a swapped Console.In.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The start: title, new game, loading screen, credits, quit and tips.</summary>
public class StartTests
{
    private static string Scene()
    {
        return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    }

    private static string Music()
    {
        return GameFacade.Instance.AudioManager.BackgroundMusic.clip.name;
    }

    [Fact]
    public void TitleShowsFiveButtonsAndBgm1AndContinueOnlyWithASave()
    {
        Play.NewStart();
        Assert.Equal("login", Scene());
        foreach (string b in new[] { "startBtn", "setBtn", "quitBtn", "zhizuozheBtn" })
        {
            Assert.NotNull(Play.Find("LoginUI(Clone)/btns/" + b));
        }
        // Without a save jixuBtn is absent; after SaveData and a restart that keeps the save, it
        // must appear.
        Assert.Null(Play.Find("btns/jixuBtn"));
        Assert.Equal("Sounds/bgm1", Music());
        GameFacade.Instance.SaveManager.SaveData();
        Play.NewStart(keepSave: true);
        Assert.NotNull(Play.Find("btns/jixuBtn"));
    }

    [Fact]
    public void NewGameWithoutASaveLoadsTheHubThroughLoading()
    {
        Play.NewStart();
        Play.Do("tap btns/startBtn");
        Assert.Equal("loading", Scene());
        Play.Do("wait 3");
        Assert.Equal("wait", Scene());
        Assert.NotNull(Play.Find("hero2(Clone)"));
    }

    [Fact]
    public void NewGameWithASaveAsksThenClearsIt()
    {
        Play.NewStart();
        RoleProperty.Instance.Money.Value = 50;
        GameFacade.Instance.SaveManager.SaveData();
        Play.NewStart(keepSave: true);
        // The saved Money is already back at the title, before any button is tapped.
        Assert.Equal(50, RoleProperty.Instance.Money.Value);
        Play.Do("tap btns/startBtn");
        Assert.NotNull(Play.Find("MessageUI(Clone)/bg/okBtn"));
        // Declining closes the message, stays on login and keeps the save.
        Play.Do("tap bg/noBtn");
        Assert.Null(Play.Find("MessageUI(Clone)"));
        Assert.Equal("login", Scene());
        Assert.True(GameFacade.Instance.SaveManager.HasSaveData());
        // Accepting deletes the save and resets Money to 0 before the hub loads.
        Play.Do("tap btns/startBtn", "tap bg/okBtn", "wait 3");
        Assert.False(GameFacade.Instance.SaveManager.HasSaveData());
        Assert.Equal(0, RoleProperty.Instance.Money.Value);
        Assert.Equal("wait", Scene());
    }

    [Fact]
    public void LoadingShowsATipAndClimbsTo100ThenRunsTheHubSetUp()
    {
        Play.NewStart();
        Play.Do("tap btns/startBtn", "wait 0.2");
        // Assert.Contains with a string and a collection checks that the tip text is one of the
        // entries of Defines.randomMsg.
        Assert.Contains(Play.Find("LoadingUI/Text").GetComponent<Text>().text, Defines.randomMsg);
        float last = 0;
        bool full = false;
        // Polls the percent label every 0.1 s until the scene changes. Each reading must be no
        // lower than the last, and full records whether the text was ever exactly 100.0. Parsing
        // with the invariant culture reads the decimal point the same way on any machine locale.
        while (Scene() == "loading")
        {
            Text percent = Play.Find("LoadingUI/content/Text").GetComponent<Text>();
            float value = float.Parse(percent.text, System.Globalization.CultureInfo.InvariantCulture);
            Assert.True(value >= last);
            last = value;
            full |= percent.text == "100.0";
            Play.Do("wait 0.1");
        }
        Assert.True(full);
        Assert.Equal("wait", Scene());
        Assert.Equal("Sounds/Battle in the winter", Music());
        Assert.NotNull(Play.Find("ControllerUI(Clone)"));
        Assert.NotNull(Play.Find("FightUI(Clone)"));
        Assert.Same(Play.Find("hero2(Clone)").transform, Camera.main.GetComponent<CameraController>().target);
    }

    [Fact]
    public void CreditsScrollUpOverFiveSecondsAndClose()
    {
        Play.NewStart();
        Play.Do("tap btns/zhizuozheBtn");
        Transform grid = Play.Find("TeamUI(Clone)/grid").transform;
        float start = grid.localPosition.y;
        Assert.True(start < 0);
        Play.Do("wait 2.5");
        // Halfway through, the grid must have risen at least one unit and still be at least one
        // unit below zero; with a start of -500 that is -499 to -1. After 5.1 s in all it must sit
        // exactly at 0.
        Assert.InRange(grid.localPosition.y, start + 1, -1);
        Play.Do("wait 2.6");
        Assert.Equal(0, grid.localPosition.y);
        Play.Do("tap closeBtn");
        Assert.Null(Play.Find("TeamUI(Clone)"));
    }

    [Fact]
    public void QuitSavesAndEndsTheProgram()
    {
        Play.NewStart();
        // Tears down the managers, resets the engine and clears isLoaded so Program.Main starts
        // the game from nothing.
        GameFacade.Instance.OnDestroyAllManager();
        Engine.Reset();
        GameLoop.isLoaded = false;
        TextReader input = Console.In;
        TextWriter output = Console.Out;
        StringWriter printed = new StringWriter();
        try
        {
            // The scripted input taps quit and then sends show. Nothing containing scene may be
            // printed, so the program must end before acting on the second line, and the quit must
            // still leave a save.
            Console.SetIn(new StringReader("tap btns/quitBtn\nshow\n"));
            Console.SetOut(printed);
            Program.Main();
        }
        finally
        {
            // The console streams are put back even if Main throws, so later tests keep the real
            // console.
            Console.SetIn(input);
            Console.SetOut(output);
        }
        Assert.True(Engine.HasQuit);
        Assert.DoesNotContain("scene", printed.ToString());
        Assert.True(GameFacade.Instance.SaveManager.HasSaveData());
    }

    [Fact]
    public void TipRisesUnderDynamicCanvasAndIsGoneAfter1Point2Seconds()
    {
        Play.ToHub();
        GameFacade.Instance.UIManager.ShowTip("hello");
        GameObject tip = Play.Find("DynamicCanvas/TipUI(Clone)");
        Assert.Equal("hello", tip.transform.Find("Text").GetComponent<Text>().text);
        Play.Do("wait 0.5");
        // At 0.5 s the tip is partway up, at 1.1 s it is exactly at 200, and by 1.3 s it is gone.
        Assert.InRange(tip.transform.localPosition.y, 1, 199);
        Play.Do("wait 0.6");
        Assert.Equal(200, tip.transform.localPosition.y);
        Play.Do("wait 0.2");
        // Unity's overloaded == reports a destroyed object as null, which Assert.Null, comparing
        // the raw reference, would not.
        Assert.True(tip == null);
    }
}
