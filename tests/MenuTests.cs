/*
 * Tests of the menu scripts: buttons that load scenes, StateController's score and life texts, and
 * SystemFunction's cursor and time-scale controls. The menu scene builder stores the created
 * button and exit components in fields. After reopens that scene, runs a click, advances one frame
 * and returns the loaded scene name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    private ButtonEvents buttons;
    private ExitBtn exit;

    [Fact]
    public void MenuButtonsLoadTheirScenes()
    {
        Engine.RegisterScene("menu", () =>
        {
            buttons = Make("Buttons").AddComponent<ButtonEvents>();
            exit = Make("Exit").AddComponent<ExitBtn>();
            Make("GameOver").AddComponent<GameOverScript>();
        });
        // player_live is preset to 2 so the wipe to -1 after loading settings is visible.
        PlayerPrefs.SetInt("player_live", 2);

        Assert.Equal("settings", After(() => buttons.loadLevel("settings")));
        Assert.Equal(-1, PlayerPrefs.GetInt("player_live"));
        Assert.Equal("choose_level", After(() => exit.ExitScene()));
        // Clicks at these GUI positions on the game-over screen load Stage1 and main_menu.
        Assert.Equal("Stage1", After(() => GUI.click = new Vector2(240, 266)));
        Assert.Equal("main_menu", After(() => GUI.click = new Vector2(240, 533)));
    }

    [Fact]
    public void StateControllerWritesScoreAndLivesAndSkipsAnUnsetText()
    {
        StateController state = Make("State").AddComponent<StateController>();
        state.score_text = state.gameObject.AddComponent<Text>();
        GameManager.Instance.score = 120;
        GameManager.Instance.LiveCount = 2;

        state.updateScoreText();
        // live_count_text is still unassigned here, so this call must do nothing without failing.
        // After assignment the same call writes "2".
        state.updateLiveText();
        Assert.Equal("120", state.score_text.text);
        state.live_count_text = state.gameObject.AddComponent<Text>();
        state.updateLiveText();
        Assert.Equal("2", state.live_count_text.text);
    }

    [Fact]
    public void SystemFunctionHidesTheCursorStopsTimeAndPlayTimeCancelsADelayedStop()
    {
        SystemFunction system = Make("System").AddComponent<SystemFunction>();
        Engine.Frame();

        system.HideCursor();
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        system.ShowCursor();
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);

        system.StopTime();
        Assert.Equal(0f, Time.timeScale);
        system.PlayTime();
        Assert.Equal(1f, Time.timeScale);

        // Calling PlayTime halfway through a delayed stop cancels it, so time is still 1 after 1.5
        // seconds. A delayed stop left alone takes effect within 1.1 seconds.
        system.StopTimeInvoke(1);
        Engine.Run(0.5f);
        system.PlayTime();
        Engine.Run(1f);
        Assert.Equal(1f, Time.timeScale);
        system.StopTimeInvoke(1);
        Engine.Run(1.1f);
        Assert.True(Time.timeScale < 1);
    }

    private static string After(Action click)
    {
        OpenScene("menu");
        click();
        Engine.Frame();
        return Application.loadedLevelName;
    }
}
