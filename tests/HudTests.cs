/*
 * Tests of the in-game HUD built by HudStage. They cover hearts, score and stage caption, pause
 * with resume, restart and exit, Escape toggling, achievements unlocked by finishing stages,
 * random win and defeat texts, a boss win and a defeat. Hud registers named scenes with that
 * builder and is reused by other test classes. Texts collects the five localized variants of a
 * key, and Escape releases the Escape button and runs one frame so the UI reacts.
 */
using System.Linq;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : SceneTest
{
    /// <summary>Stages with the HUD, loading screen, music, ship and death sprites.</summary>
    internal static void Hud(params string[] scenes)
    {
        // Every listed scene name gets the same HudStage builder.
        foreach (string scene in scenes) Engine.RegisterScene(scene, () => HudStage());
    }

    /// <summary>
    /// Keys are numbered 1 to 5, for example "WinLabel" yields WinLabel1 to WinLabel5.
    /// </summary>
    static string[] Texts(string key) { return Enumerable.Range(1, 5).Select(i => LanguageManager.Instance.GetTextValue(key + i)).ToArray(); }

    static void Escape()
    {
        Input.ReleaseButton("Escape");
        Engine.Frame();
    }

    [Fact]
    public void HudShowsLivesScoreCaptionAndPausesAndResumes()
    {
        Hud("Stage1_2");
        UI ui = OpenScene("Stage1_2");
        // Lives and score are set before the first frame so the HUD draws them.
        GameManager.Instance.LiveCount = 1;
        GameManager.Instance.score = 40;

        Engine.Run(0.5f);

        Assert.Equal("Score: 40", ui.ScoreText.text);
        // With one life, heart 2 is opaque, heart 3 is dimmed to alpha 0.2 and heart 4 is hidden
        // in free mode. The premium test shows heart 4 enabled.
        Assert.Equal(1f, ui.Hearts[2].color.a);
        Assert.Equal(0.2f, ui.Hearts[3].color.a, 3);
        Assert.False(ui.Hearts[4].enabled);
        // The caption is built from the scene name Stage1_2. It starts above y 2, settles at 0
        // after three more seconds and then hides.
        Assert.Equal("Stage 1 : 2", ui.LabelText.text);
        Assert.True(ui.LabelObject.transform.position.y > 2);
        Engine.Run(3f);
        Assert.Equal(0f, ui.LabelObject.transform.position.y);
        Assert.False(ui.LabelText.enabled);

        // In free mode, pausing slows time below 0.1, enables Resume and shows the buy-premium
        // window. Resuming undoes all three.
        ui.Pause();
        Assert.True(Time.timeScale < 0.1f);
        Assert.True(ui.ResumeBtn.interactable);
        Assert.True(BuyPremium.Instance.windowShown);
        ui.ResumeOrNextlevel();
        Assert.True(Time.timeScale == 1 && !LoadScreen.Instance.isShowScreen);
        Assert.False(ui.ResumeBtn.interactable || BuyPremium.Instance.windowShown);

        // The first Escape pauses with Restart available, and the second resumes at full time
        // scale.
        Escape();
        Assert.True(ui.RestartBtn.interactable && Time.timeScale < 0.1f);
        Escape();
        Assert.False(ui.RestartBtn.interactable);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void PremiumPauseThenRestartAndExit()
    {
        Hud("Stage1_2");
        Engine.LoadScene("Stage1_2");
        // The mode is set after the load so this run's pause behaves as premium.
        ModesManager.Instance.gameMode = ModesManager.GameMode.Premium;
        Engine.Run(0.1f);
        UI ui = UI.Instance;
        ui.Pause();
        Assert.True(ui.Hearts[4].enabled);
        Assert.False(BuyPremium.Instance.windowShown);

        // After Restart and one frame the old UI is destroyed, which the null comparison detects,
        // and the time scale is back to 1.
        ui.Restart();
        Engine.Frame();
        Assert.True(ui == null);
        Assert.Equal(1f, Time.timeScale);

        // One more frame lets the reloaded scene's UI become UI.Instance before it is used.
        Engine.Frame();
        UI.Instance.Pause();
        UI.Instance.Exit();
        Assert.True(LoadScreen.Instance.isShowScreen && AudioListener.pause);
        Engine.Run(4f);
        Assert.Equal("choose_level", Application.loadedLevelName);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void FinishedStagesUnlockTheirAchievements()
    {
        // The first column of levelList gives the scene names of levels 1 to 20.
        string[] scenes = Enumerable.Range(0, 20).Select(i => GameManager.Instance.levelList[i, 0]).ToArray();
        Hud(scenes);
        // The position k of a level in this list maps to "achievement" + (k + 4), so level 10 at
        // index 4 unlocks achievement8. Other levels unlock none of these.
        int[] unlocking = { 1, 2, 3, 5, 10, 15, 20 };
        for (int level = 1; level <= 20; level++)
        {
            UI ui = OpenScene(scenes[level - 1]);
            GooglePlay.Instance.unlocked.Clear();
            // SetPauseMenu(true, true) is used as the finished-stage menu that grants the level's
            // achievement.
            ui.SetPauseMenu(true, true);
            int k = System.Array.IndexOf(unlocking, level);
            Assert.Equal(k < 0 ? new string[0] : new[] { "achievement" + (k + 4) }, GooglePlay.Instance.unlocked.Except(new[] { "achievement21" }));
            // Every fifth level shows one of the boss descriptions, and other levels show a plain
            // stage description.
            Assert.Contains(ui.DescriptionText.text, Texts(level % 5 == 0 ? "StageBossDesc" : "StageDesc"));
        }
        // achievement21 is left out of the per-level check and is asserted separately. It was
        // unlocked during the loop but is not unlocked once total_score is set to 50.
        Assert.Contains("achievement21", GooglePlay.Instance.unlocked);
        PlayerPrefs.SetInt("total_score", 50);
        GooglePlay.Instance.unlocked.Clear();
        UI.Instance.SetPauseMenu(true, true);
        Assert.DoesNotContain("achievement21", GooglePlay.Instance.unlocked);
    }

    [Fact]
    public void WinAndDefeatLabelsAndDescriptionsDrawAllFiveTexts()
    {
        Hud("Stage1_2");
        UI ui = OpenScene("Stage1_2");
        foreach ((string kind, string label, string desc) in new[] { ("win", "WinLabel", "WinDesc"), ("defeat", "DefeatLabel", "DefeatDesc") })
        {
            // Over 200 draws, each of getLabel and getDesc must produce exactly its five localized
            // texts and nothing else.
            Assert.Equal(Texts(label).OrderBy(t => t), Enumerable.Range(0, 200).Select(i => ui.getLabel(kind)).Distinct().OrderBy(t => t));
            Assert.Equal(Texts(desc).OrderBy(t => t), Enumerable.Range(0, 200).Select(i => ui.getDesc(kind)).Distinct().OrderBy(t => t));
        }
        // An unknown kind gives the "..." label.
        Assert.Equal("...", ui.getLabel("other"));
    }

    [Fact]
    public void KilledBossShowsTheWinAndSavesTheStage()
    {
        Hud("Stage1_2", "Stage1_3");
        UI ui = OpenScene("Stage1_2");
        // A one-hp boss with the pointer held below it must die within 1.5 seconds.
        HealthScript boss = Enemy(0, 3, hp: 1);
        boss.isBoss = true;
        HoldPointer(0, -3);

        Engine.Run(1.5f);

        Assert.True(boss == null);
        Assert.Contains(ui.LabelText.text, Texts("WinLabel"));
        // The resume button switches to the next-level sprite, and level_done_2 records Stage1_2
        // as done.
        Assert.Same(ui.NextLevelImage, ui.ResumeImage.sprite);
        Assert.True(ui.ResumeBtn.interactable && ui.winSound.isPlaying);
        Assert.True(Time.timeScale < 0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("level_done_2"));

        // Escape must not close the win menu: Resume stays available.
        Escape();
        Assert.True(ui.ResumeBtn.interactable);
        // ResumeOrNextlevel on the win menu loads Stage1_3 after the loading bar.
        ui.ResumeOrNextlevel();
        Engine.Run(4f);
        Assert.Equal("Stage1_3", Application.loadedLevelName);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void LosingTheLastLifeShowsTheDefeat()
    {
        Hud("Stage1_2");
        UI ui = OpenScene("Stage1_2");
        // With no lives left, a 10-damage enemy shot placed on the ship ends the game.
        GameManager.Instance.LiveCount = 0;
        GameObject death = GameObject.FindWithTag("PlayerDeath");
        ShotScript shot = Body("Bullet", "Untagged", 0, -3).AddComponent<ShotScript>();
        shot.isEnemyShot = true;
        shot.damage = 10;

        Engine.Run(0.1f);

        Assert.True(PlayerScript.Instance == null);
        Assert.Contains(ui.LabelText.text, Texts("DefeatLabel"));
        Assert.False(ui.ResumeBtn.interactable);
        Assert.True(ui.RestartBtn.interactable && ui.looseSound.isPlaying);
        Assert.Equal("player_death", death.GetComponent<Animator>().state);
        // Time is checked after 1.2 seconds more, since the stop below 0.1 comes later than the
        // defeat menu.
        Engine.Run(1.2f);
        Assert.True(Time.timeScale < 0.1f);
        Assert.Empty(Engine.errors);
    }
}
