/*
 * Tests of the level-select screen. Which icons are open, locked, hidden or overlaid depends on
 * SaveManager.isLevelDone and the premium flag, and so do the art and lock sprites shown. The
 * tests also cover how picking a level or video loads a scene, and how deleting premium returns to
 * free mode. Levels builds a controller whose sprites are named so the tests can compare names.
 * Open re-registers choose_level with that controller and a loading screen, then returns the
 * LevelsController singleton.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : SceneTest
{
    [Fact]
    public void DoneStagesOpenTheirIconsLockedOnesShowTheirGroupLockAndFreeModeHidesTheRest()
    {
        // With levels 1 to 3 done, icon 4 shows its own sprite and is clickable, and icon 5 shows
        // lock1 and is not.
        for (int i = 1; i <= 3; i++) SaveManager.Instance.isLevelDone[i] = 1;
        LevelsController levels = Open();

        Assert.Equal("icon4", Icon(levels, 4).sprite.name);
        Assert.True(levels.LevelsIcons[4].GetComponent<Button>().interactable);
        Assert.Equal("lock1", Icon(levels, 5).sprite.name);
        Assert.False(levels.LevelsIcons[5].GetComponent<Button>().interactable);
        // Icon 6 stays visible with lock2 and no closed overlay. In free mode icon 7 is hidden and
        // its overlay is shown.
        Assert.Equal("lock2", Icon(levels, 6).sprite.name);
        Assert.True(levels.LevelsIcons[6].activeSelf);
        Assert.False(levels.LevelsIcons[7].activeSelf);
        Assert.False(levels.ClosedLevelsIcons[6].GetComponent<Image>().enabled);
        Assert.True(levels.ClosedLevelsIcons[7].GetComponent<Image>().enabled);
        Assert.Equal("art1", levels.ArtImage.sprite.name);
    }

    [Fact]
    public void ArtAndLocksFollowTheGroupReachedAndPremiumShowsEveryIcon()
    {
        // Each row gives the number of done levels, the expected art and one icon with its
        // expected lock sprite. For example, 10 done gives art3 and lock3 on icon 12. The done
        // flags carry over between rows, since each row only sets more of them.
        foreach ((int done, string art, int locked, string lockSprite) in new[] { (4, "art1", 6, "lock2"), (5, "art2", 7, "lock2"), (10, "art3", 12, "lock3"), (15, "art4", 17, "lock4") })
        {
            for (int i = 1; i <= done; i++) SaveManager.Instance.isLevelDone[i] = 1;
            LevelsController levels = Open();
            Assert.Equal(art, levels.ArtImage.sprite.name);
            Assert.Equal(lockSprite, Icon(levels, locked).sprite.name);
        }

        // In premium even icon 20 is shown, without a closed overlay.
        PlayerPrefs.SetInt("PREMIUM", 1);
        LevelsController premium = Open();
        Assert.True(premium.LevelsIcons[20].activeSelf);
        Assert.False(premium.ClosedLevelsIcons[20].GetComponent<Image>().enabled);
    }

    [Fact]
    public void SelectLevelLoadsTheStageAfterTheLoadingBarAndSelectVideoItsVideo()
    {
        // SelectLevel hides the canvas at once. The target scene Stage2_2 loads between 3.5 and 4
        // seconds later.
        Open().SelectLevel(7);
        Assert.False(LevelsController.Instance.GetComponent<Canvas>().enabled);
        Engine.Run(3.5f);
        Assert.Equal("choose_level", Application.loadedLevelName);
        Engine.Run(0.5f);
        Assert.Equal("Stage2_2", Application.loadedLevelName);

        LevelsController levels = Open();
        // SelectVideo(3) sets CurrentLevel to 11 and loads Video3 on the next frame.
        levels.SelectVideo(3);
        Assert.Equal(11, levels.CurrentLevel);
        Engine.Frame();
        Assert.Equal("Video3", Application.loadedLevelName);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void DeletePremiumGoesBackToFreeWithAdsOn()
    {
        LevelsController levels = Open();
        ModesManager.Instance.ChangeMode(ModesManager.GameMode.Premium);

        // Deleting premium returns to free mode, clears the pref, turns ads back on and restores 2
        // lives.
        levels.DeletePremium();
        Assert.Equal(ModesManager.GameMode.Free, ModesManager.Instance.gameMode);
        Assert.Equal(0, PlayerPrefs.GetInt("PREMIUM"));
        Assert.True(LoadScreen.Instance.AdsOn);
        Assert.Equal(2, GameManager.Instance.LiveCount);
    }

    /// <summary>21 icons (0 unused) with closed overlays; named sprites.</summary>
    internal static LevelsController Levels()
    {
        GameObject go = Make("LevelsController");
        go.AddComponent<Canvas>();
        LevelsController levels = go.AddComponent<LevelsController>();
        levels.ArtImage = go.AddComponent<Image>();
        // The arrays have 21 slots so an index equals its level number 1 to 20.
        levels.LevelsIcons = new GameObject[21];
        levels.ClosedLevelsIcons = new GameObject[21];
        for (int i = 0; i < 21; i++)
        {
            levels.LevelsIcons[i] = Make("Level" + i, parent: go);
            // Each icon's sprite is named "icon" + i, so a test can tell an icon's own sprite from
            // a lock sprite.
            levels.LevelsIcons[i].AddComponent<Image>().sprite = new Sprite { name = "icon" + i };
            levels.LevelsIcons[i].AddComponent<Button>();
            levels.ClosedLevelsIcons[i] = Make("Closed" + i, parent: go);
            levels.ClosedLevelsIcons[i].AddComponent<Image>();
        }
        (levels.LevelLockTexture1, levels.LevelLockTexture2, levels.LevelLockTexture3, levels.LevelLockTexture4) = (Named("lock1"), Named("lock2"), Named("lock3"), Named("lock4"));
        (levels.ArtImage1, levels.ArtImage2, levels.ArtImage3, levels.ArtImage4) = (Named("art1"), Named("art2"), Named("art3"), Named("art4"));
        return levels;
    }

    private static Sprite Named(string name) { return new Sprite { name = name }; }

    private static Image Icon(LevelsController levels, int n) { return levels.LevelsIcons[n].GetComponent<Image>(); }

    /// <summary>
    /// The scene is re-registered on each call, so every open builds a fresh controller.
    /// </summary>
    private static LevelsController Open()
    {
        Engine.RegisterScene("choose_level", () => { Stage(); Levels(); Loading(); });
        OpenScene("choose_level");
        return LevelsController.Instance;
    }
}
