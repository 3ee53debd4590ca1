/*
 * Drives the welcome, final, language-selection and cut-scene screens through the simulated Engine
 * and checks their texts, fades, scene loads and stored preferences. Each test builds its objects
 * with the SceneTest helpers, advances time with Engine.Frame or Engine.Run, then asserts on
 * screen fields, LanguageManager, PlayerPrefs and Application.loadedLevelName. Video assembles the
 * stage, loading screen, language objects, music and an animated controller for a cut scene. Click
 * releases the held pointer and lets 0.1 seconds of frames pass.
 */
using System;
using System.IO;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : SceneTest
{
    /// <summary>
    /// Fill supplies the Text and other widget fields the screen reads, as the editor would.
    /// </summary>
    static WelcomeScreen Welcome() { return Fill(W<WelcomeScreen>("Welcome")); }

    /// <summary>
    /// With english true, a SelectLang set to English is created before Langs; with false, no
    /// SelectLang exists at all. The closing Engine.Frame runs the first frame before the test
    /// asserts anything.
    /// </summary>
    static VideoController Video(bool english)
    {
        Stage();
        Loading();
        if (english) W<SelectLang>("Select").curLang = Langs.CurrentLang.English;
        W<Langs>("Langs");
        // VideoPlaysUntilALateClick finds this source by the name Music and expects VideoPlay to
        // stop it.
        Source("Music", 60).tag = "AudioManager";
        W<AudioSource>("Player").tag = "Player";
        GameObject go = W<Animator>("VideoController").gameObject;
        go.AddComponent<SpriteRenderer>();
        VideoController video = Fill(go.AddComponent<VideoController>());
        // Both video tests expect this scene to be loaded once the video ends.
        video.NextSceneName = "Stage1_1";
        Engine.Frame();
        return video;
    }

    static void Click()
    {
        // The pointer is released, then 0.1 seconds of frames run so the controller can see the
        // release.
        Input.ReleaseMouse();
        Engine.Run(0.1f);
    }

    [Fact]
    public void WelcomeFlashesThenLoadsTheScene()
    {
        WelcomeScreen welcome = Welcome();
        Engine.Frame();
        Text text = welcome.WelcomeText;
        Assert.Equal("Tap to start", text.text);
        // Building the welcome screen and running one frame already stores intro_login as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("intro_login"));

        Engine.Run(1f);
        // One second in, the text alpha is expected between 0.65 and 0.75, partway through its
        // flash; loadLevel then resets it to fully opaque.
        Assert.InRange(text.color.a, 0.65f, 0.75f);
        welcome.loadLevel("choose_level");
        Assert.Equal(1f, text.color.a);
        Engine.Frame();

        Assert.Equal("Loading 0%", text.text);
        Assert.Equal("choose_level", Application.loadedLevelName);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void FinalScreenShowsTheTotals()
    {
        // The totals are stored before the first frame, which is when the stat texts are checked.
        PlayerPrefs.SetInt("total_deaths", 3);
        PlayerPrefs.SetInt("total_frags", 12);
        PlayerPrefs.SetInt("total_score", 450);
        FinalScreen final = Fill(W<FinalScreen>("Final"));
        Engine.Frame();

        Assert.Equal("Thank you for playing!", final.FinalText.text);
        Assert.Equal("Victory!", final.Label.text);
        // Each stat is split between a label text and a number text, so the test joins the two.
        Assert.Equal("Deaths: 3", final.StatText1.text + final.StatNumber1.text);
        Assert.Equal("Kills: 12", final.StatText2.text + final.StatNumber2.text);
        Assert.Equal("Score: 450", final.StatText3.text + final.StatNumber3.text);

        // Over 400 frames the lowest and highest alpha of FinalText are tracked; they are expected
        // near 0.1 and 1.2, so the fade goes past 1.
        float low = 1, high = 0;
        for (int i = 0; i < 400; i++)
        {
            Engine.Frame();
            low = Math.Min(low, final.FinalText.color.a);
            high = Math.Max(high, final.FinalText.color.a);
        }
        Assert.InRange(low, 0.09f, 0.11f);
        Assert.InRange(high, 1.19f, 1.21f);

        final.loadLevel("choose_level");
        Engine.Frame();
        Assert.Equal("choose_level", Application.loadedLevelName);
        // Loading a level from the final screen sets player_live to -1.
        Assert.Equal(-1, PlayerPrefs.GetInt("player_live"));
    }

    [Fact]
    public void ChosenLanguageLocalizesTheWelcome()
    {
        W<SelectLang>("Select").curLang = Langs.CurrentLang.German;
        W<Langs>("Langs");
        WelcomeScreen welcome = Welcome();
        Engine.Frame();
        Assert.Equal("Tippen zum Starten", welcome.WelcomeText.text);
    }

    [Fact]
    public void EachChoiceLoadsItsLanguageFile()
    {
        // codes[i] is the file name for CurrentLang value i, so this array must follow the enum's
        // order.
        string[] codes = { "en", "ru", "es-ES", "pt-BR", "zh-CN", "ar", "de-DE", "fr-FR", "ko-KR", "ja-JP" };
        var seen = new System.Collections.Generic.HashSet<string>();
        for (int i = 0; i < 10; i++)
        {
            Engine.LoadScene("lang");
            W<SelectLang>("Select").curLang = (Langs.CurrentLang)i;
            Langs langs = W<Langs>("Langs");
            Engine.Frame();
            Assert.Equal((Langs.CurrentLang)i, langs.currentLang);
            string[] file = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization", codes[i] + ".txt"));
            foreach (string key in new[] { "loading=", "WinLabel1=" })
            {
                // The key followed by its translated value must appear as a whole line of that
                // language's file.
                string line = key + LanguageManager.Instance.GetTextValue(key.TrimEnd('='));
                Assert.Contains(line, file);
                seen.Add(line);
            }
        }
        // 20 distinct lines means no two of the ten languages share a loading or WinLabel1 text.
        Assert.Equal(20, seen.Count);
        // The last pass loaded ja-JP; DefineLang with the undefined value 42 is expected to leave
        // that language's loading text in place.
        Langs.Instance.DefineLang((Langs.CurrentLang)42);
        Assert.Equal("読み込み中", LanguageManager.Instance.GetTextValue("loading"));
    }

    [Fact]
    public void CutSceneLoadsOnAfterTwoSeconds()
    {
        // Video1 is loaded before the objects are built, and the controller is expected to show
        // that scene name in TestText.
        Engine.LoadScene("Video1");
        VideoController video = Video(false);
        Assert.Equal("Video1", video.TestText.text);
        Assert.False(video.GetComponent<Renderer>().enabled);

        // Just before two seconds the load screen is not showing yet. VideoPlay(2) switches the
        // animator to Video2 without scheduling DialogsPlay.
        Engine.Run(1.9f);
        Assert.False(LoadScreen.Instance.isShowScreen);
        video.VideoPlay(2);
        Assert.Equal("Video2", video.GetComponent<Animator>().state);
        Assert.False(video.IsInvoking("DialogsPlay"));
        // Crossing two seconds shows the load screen, and 3.6 more seconds finish loading
        // Stage1_1.
        Engine.Run(0.2f);
        Assert.True(LoadScreen.Instance.isShowScreen);
        Engine.Run(3.6f);
        Assert.Equal("Stage1_1", Application.loadedLevelName);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void VideoPlaysUntilALateClick()
    {
        VideoController video = Video(true);
        AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
        music.Play();
        // VideoPlay(1) shows the renderer and blackout, stops the music and schedules DialogsPlay.
        video.VideoPlay(1);

        Assert.Equal("Video1", video.GetComponent<Animator>().state);
        Assert.True(video.GetComponent<Renderer>().enabled && video.BlackoutImage.enabled);
        Assert.False(music.isPlaying);
        Assert.True(video.IsInvoking("DialogsPlay"));
        // A click at 2.5 seconds leaves the video playing; a click 0.5 seconds later stops it,
        // cancels DialogsPlay and hides the renderer.
        Engine.Run(2.5f);
        Click();
        Assert.True(video.isVideoPlay);
        Engine.Run(0.5f);
        Click();
        Assert.False(video.isVideoPlay);
        Assert.False(video.IsInvoking("DialogsPlay"));
        Assert.False(video.GetComponent<Renderer>().enabled);
        Engine.Run(3f);
        Assert.Equal("Stage1_1", Application.loadedLevelName);
        Assert.Empty(Engine.errors);
    }
}
