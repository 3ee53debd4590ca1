/*
 * Tests of the game-wide singletons: scoring, lives and defeat, the level table, next-level
 * routing by mode, saving and reloading state, premium switching, the fake loading bar and ad
 * choice. Scenes are registered with builder lambdas and opened by name. Each test then calls
 * GameManager, ModesManager, LoadScreen or SaveManager directly and advances the engine so
 * deferred work such as scene loads lands before the asserts. The asserts read PlayerPrefs, UI
 * state and the loaded level name.
 */
using System;
using System.Linq;
using SmartLocalization;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class GameStateTests : SceneTest
{
    [Fact]
    public void ScoreAddsUpAndALifeLostBelowZeroWipesTheStateAndRunsTheDefeat()
    {
        HudTests.Hud("Stage1_2");
        OpenScene("Stage1_2");
        GameManager game = GameManager.Instance;
        // total_score is preset to 100 so the test can show that addScore also adds to the stored
        // total: 100 + 15 = 115.
        PlayerPrefs.SetInt("total_score", 100);

        game.addScore(15);
        // Starting from one life, the first loss leaves 0, returns true and keeps the player
        // enabled. The second loss drops below zero, returns false and starts the defeat.
        game.LiveCount = 1;
        Assert.True(game.addLiveCount(-1));
        Assert.True(PlayerScript.Instance.enabled);
        Assert.False(game.addLiveCount(-1));
        // One frame lets the defeat's deferred steps run before they are checked.
        Engine.Frame();

        Assert.Equal(15, game.levelScore);
        Assert.Equal(115, PlayerPrefs.GetInt("total_score"));
        // A value of -1 in player_live and score marks the saved state as wiped.
        Assert.Equal(-1, PlayerPrefs.GetInt("player_live"));
        Assert.Equal(-1, PlayerPrefs.GetInt("score"));
        UI ui = UI.Instance;
        // The defeat label must be one of the five localized variants DefeatLabel1 to
        // DefeatLabel5.
        Assert.Contains(ui.LabelText.text, Enumerable.Range(1, 5).Select(i => LanguageManager.Instance.GetTextValue("DefeatLabel" + i)));
        Assert.False(ui.ResumeBtn.interactable);
        Assert.True(ui.looseSound.isPlaying);
        GameObject death = GameObject.FindGameObjectWithTag("PlayerDeath");
        Assert.True(death.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal("player_death", death.GetComponent<Animator>().state);
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
        // The defeat only slows time and does not need to stop it here, so the check is just below
        // 1.
        Assert.True(Time.timeScale < 1);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void LevelTableGivesTheNextSceneAndTheStageGivesTheWeaponAndBonusSets()
    {
        GameManager game = GameManager.Instance;
        // The last stage of group 1 leads to the first stage of group 2, and Stage4_5 leads to
        // "Final". A name that is not in the table comes back unchanged.
        Assert.Equal("Stage2_1", game.getNextLevelName("Stage1_5"));
        Assert.Equal("Final", game.getNextLevelName("Stage4_5"));
        Assert.Equal("main_menu", game.getNextLevelName("main_menu"));
        // Each loaded scene fixes the first weapon and the bonus count. The non-stage "settings"
        // scene gets FireShoot1 and 2 bonuses.
        foreach ((string scene, string weapon, int bonuses) in new[] { ("Stage2_4", "frostFireShoot1", 3), ("Stage3_2", "centrifuge", 4), ("Stage4_1", "lazershot", 4), ("settings", "FireShoot1", 2) })
        {
            Engine.LoadScene(scene);
            Assert.Equal(weapon, game.getWeaponList()[0]);
            Assert.Equal(bonuses, game.getBonusList().Length);
        }
    }

    [Fact]
    public void LoadNextLevelGoesOnInFreeModeBelowStage6ElseToBuyPremiumButAlwaysInPremium()
    {
        // Minimal scenes with a SystemFunction are registered for each source stage so NextFrom
        // can open them.
        foreach (string scene in new[] { "Stage1_5", "Stage2_1", "Stage4_5" })
            Engine.RegisterScene(scene, () => { Stage(); Make("System").AddComponent<SystemFunction>(); });

        // In free mode the game goes on from Stage1_5 but sends Stage2_1 to BuyPremium. Setting
        // the PREMIUM pref to 1 lets Stage2_1 continue to Stage2_2.
        Assert.Equal("Stage2_1", NextFrom("Stage1_5", () => { }));
        Assert.Equal("BuyPremium", NextFrom("Stage2_1", () => { }));
        Assert.Equal("Stage2_2", NextFrom("Stage2_1", () => PlayerPrefs.SetInt("PREMIUM", 1)));
        // The pref is cleared so the last case reaches premium only through
        // ModesManager.ChangeMode.
        PlayerPrefs.SetInt("PREMIUM", 0);
        Assert.Equal("Final", NextFrom("Stage4_5", () => ModesManager.Instance.ChangeMode(ModesManager.GameMode.Premium)));
    }

    [Fact]
    public void SaveStateWritesTheSettingsAndLoadSceneWipesThemOnlyForAnotherScene()
    {
        Engine.LoadScene("Stage2_3");
        GameManager game = GameManager.Instance;
        game.addScore(40);
        game.LiveCount = 2;
        game.actualWeapon = "swingShot";

        // saveState must clear levelScore. The saved values are then checked through a reload of
        // the same scene.
        game.saveState();
        Assert.Equal(0, game.levelScore);
        // Reloading the same scene keeps the saved lives, score, weapon and level name.
        game.loadScene("Stage2_3");
        Engine.Frame();
        Assert.Equal(2, PlayerPrefs.GetInt("player_live"));
        Assert.Equal(40, PlayerPrefs.GetInt("score"));
        Assert.Equal("swingShot", PlayerPrefs.GetString("weapon"));
        Assert.Equal("Stage2_3", PlayerPrefs.GetString("level"));

        // Loading a different scene wipes lives and score to -1 and sets the weapon back to
        // FireShoot1.
        game.loadScene("Stage2_4");
        Engine.Frame();
        Assert.Equal("Stage2_4", Application.loadedLevelName);
        Assert.Equal(-1, PlayerPrefs.GetInt("player_live"));
        Assert.Equal(-1, PlayerPrefs.GetInt("score"));
        Assert.Equal("FireShoot1", PlayerPrefs.GetString("weapon"));
    }

    [Fact]
    public void WinningAStageMarksItDoneForGoodAndOpensTheNextStage()
    {
        // Stage1_3 gets a levelEndScript, so a second of running is enough to win the stage.
        Engine.RegisterScene("Stage1_3", () => { HudStage(); Make("LevelEnd").AddComponent<levelEndScript>(); });
        Engine.LoadScene("Stage1_3");
        Engine.Run(1f);

        Assert.False(PlayerScript.Instance.enabled);
        Assert.True(UI.Instance.winSound.isPlaying);
        Assert.Equal(1, SaveManager.Instance.isLevelDone[3]);
        // A new SaveManager reads the same done flag, which shows the win was persisted and not
        // only held in memory.
        Assert.Equal(1, new SaveManager().isLevelDone[3]);
        Engine.RegisterScene("choose_level", () => { Stage(); LevelSelectTests.Levels(); });
        OpenScene("choose_level");
        // With stage 3 done, icon 4 opens and icon 5 stays locked.
        Assert.True(LevelsController.Instance.LevelsIcons[4].GetComponent<Button>().interactable);
        Assert.False(LevelsController.Instance.LevelsIcons[5].GetComponent<Button>().interactable);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void SavedPremiumFlagSetsPremiumAndChangeModeSavesItWithAdsOffAndAFreshState()
    {
        // AdsOn is switched on in the scene builder so the test can show that the premium change
        // turns it off.
        Engine.RegisterScene("Stage1_1", () => HudStage().AdsOn = true);
        OpenScene("Stage1_1");
        GameManager game = GameManager.Instance;
        // A fresh game is in free mode with 2 lives.
        Assert.Equal(ModesManager.GameMode.Free, ModesManager.Instance.gameMode);
        Assert.Equal(2, game.LiveCount);
        game.addScore(30);
        game.actualWeapon = "swingShot";

        // ChangeMode to premium saves PREMIUM as 1, turns ads off and restarts the state with 3
        // lives, score 0 and the default weapon.
        ModesManager.Instance.ChangeMode(ModesManager.GameMode.Premium);
        Assert.Equal(1, PlayerPrefs.GetInt("PREMIUM"));
        Assert.False(LoadScreen.Instance.AdsOn);
        Assert.Equal(3, game.LiveCount);
        Assert.Equal(0, game.score);
        Assert.Equal("FireShoot1", game.actualWeapon);

        // Two more frames check that the mode and ads-off setting hold after the change.
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(ModesManager.GameMode.Premium, ModesManager.Instance.gameMode);
        Assert.False(LoadScreen.Instance.AdsOn);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void FakeLoadingShowsTheScreenAndStartsTheNextStageAt48Percent()
    {
        HudTests.Hud("Stage1_2");
        OpenScene("Stage1_2");
        LoadScreen screen = LoadScreen.Instance;
        Assert.False(screen.FonImage.enabled);

        // FakeLoading shows the background and one of nine tips LoadScreenTip1 to LoadScreenTip9.
        // After one second the bar reads 12%.
        screen.FakeLoading();
        Assert.True(screen.FonImage.enabled && screen.TipsText.enabled);
        Assert.Contains(screen.TipsText.text, Enumerable.Range(1, 9).Select(i => LanguageManager.Instance.GetTextValue("LoadScreenTip" + i)));
        Engine.Run(1f);
        Assert.Equal("Loading 12%", screen.LoadingText.text);
        // The loop stops as soon as the bar shows 46%, with 600 frames as a cap. At that point the
        // old stage is still loaded, and the next stage must load within another 0.2 seconds.
        for (int i = 0; i < 600 && screen.LoadingText.text != "Loading 46%"; i++) Engine.Frame();
        Assert.Equal("Stage1_2", Application.loadedLevelName);
        Engine.Run(0.2f);
        Assert.Equal("Stage1_3", Application.loadedLevelName);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void QuittingToTheMenuLoadsChooseLevelAfterTheBar()
    {
        HudTests.Hud("Stage1_2");
        OpenScene("Stage1_2");

        // Exit shows the load screen and pauses audio. After 4 seconds choose_level is loaded.
        UI.Instance.Exit();
        Assert.True(LoadScreen.Instance.isShowScreen);
        Assert.True(AudioListener.pause);
        Engine.Run(4f);
        Assert.Equal("choose_level", Application.loadedLevelName);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void LoadingShowsAnInterstitialOrABannerByLevelParityAndNoAdInPremium()
    {
        // Each row gives the scene, quit-to-menu flag, PREMIUM pref, expected interstitial count
        // and expected banner state. In free mode Stage1_2 shows an interstitial and Stage1_3
        // shows a banner, unless it is a quit to menu. Premium shows no ad.
        foreach ((string scene, bool quit, int premium, int shown, bool banner) in new[] {
            ("Stage1_2", false, 0, 1, false), ("Stage1_3", false, 0, 0, true), ("Stage1_3", true, 0, 1, false), ("Stage1_2", false, 1, 0, false) })
        {
            // Ad counters and banner visibility are reset before each row so its expectations
            // count only that row's loading.
            Advertisement.gameId = null;
            Advertisement.shown = 0;
            AdMobPlugin.Instance.visible = false;
            PlayerPrefs.SetInt("PREMIUM", premium);
            Engine.RegisterScene(scene, () => { Stage(); Loading().AdsOn = true; Make("AdMob", "admob"); });
            OpenScene(scene);

            LoadScreen.Instance.ThisIsQuitToMenu = quit;
            LoadScreen.Instance.FakeLoading();
            Assert.Equal(shown, Advertisement.shown);
            Assert.Equal(banner, AdMobPlugin.Instance.visible);
        }
    }

    /// <summary>
    /// Opens the scene, applies the mode setup, calls LoadNextLevel and runs one frame so the load
    /// lands, then returns the name of the loaded scene.
    /// </summary>
    private static string NextFrom(string scene, Action mode)
    {
        OpenScene(scene);
        mode();
        GameManager.Instance.LoadNextLevel();
        Engine.Frame();
        return Application.loadedLevelName;
    }
}
