/*
 * Tests for the music manager and the sound scripts, driven frame by frame through the simulated
 * engine. Music registers scenes whose factory builds a music source with an AudioManager. Load
 * opens a scene and hands back the source of whichever manager became AudioManager.Instance.
 * Sounding places a sprite with a looping source and a sound script at a chosen height. The tests
 * read the source's clip and play state and the global AudioListener volume and pause. The on/off
 * and volume tests depend on state that survives reloading a scene, so a second Load of the same
 * scene starts from what the first left.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AudioTests : SceneTest
{
    /// <summary>
    /// Every listed scene gets the same factory, so each load of any of them builds a fresh "Music"
    /// object with its own AudioManager; scenes must be registered before Load opens them.
    /// </summary>
    static void Music(params string[] scenes)
    {
        foreach (string scene in scenes)
            Engine.RegisterScene(scene, () => Fill(Source("Music", 60).gameObject.AddComponent<AudioManager>()));
    }

    static AudioSource Load(string scene)
    {
        OpenScene(scene);
        // The source is reached through the Instance singleton rather than by name, so this fails
        // if the opened scene's manager never set itself as instance.
        return AudioManager.Instance.GetComponent<AudioSource>();
    }

    /// <summary>A sprite at height y with a source and the sound script T.</summary>
    static T Sounding<T>(float y, float clip = 0.2f) where T : MonoBehaviour, new()
    {
        AudioSource source = Source("Loop", 60);
        source.transform.position = new Vector3(0, y, 0);
        source.gameObject.AddComponent<SpriteRenderer>();
        // The script is added last, after the sprite renderer exists, and Fill is given the clip
        // value for its setup.
        return Fill(source.gameObject.AddComponent<T>(), clip);
    }

    [Fact]
    public void MusicKeepsTheSavedSwitchAndVolume()
    {
        Music("Stage4_5");
        AudioSource source = Load("Stage4_5");
        AudioManager music = AudioManager.Instance;
        Assert.Equal("SongGame7", source.clip.name);
        Assert.True(source.isPlaying);
        // Nothing has been saved yet in this test, so 0.5 is the starting listener volume the
        // manager is expected to apply.
        Assert.Equal(0.5f, AudioListener.volume);

        // The scrollbar value is only taken up when changeAudioLevel is called, so the order
        // matters; the toggle then stops the music and swaps the button's sprite to the off image.
        music.scrollbar.value = 0.3f;
        music.changeAudioLevel();
        music.changeAudioOnOff();
        Assert.False(source.isPlaying);
        Assert.Same(music.musicOffSprite, music.buttonOnOff.image.sprite);

        // Reloading builds a new manager with default fields, yet it must come up still switched
        // off, with the listener paused and 0.3 pushed into both the listener and its own
        // scrollbar.
        source = Load("Stage4_5");
        Assert.False(source.isPlaying);
        Assert.True(AudioListener.pause);
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(0.3f, AudioManager.Instance.scrollbar.value);
        // A second toggle undoes the first: the music plays again and the listener is unpaused.
        AudioManager.Instance.changeAudioOnOff();
        Assert.True(source.isPlaying && !AudioListener.pause);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void EachSceneHasItsSongs()
    {
        Music("choose_level", "Stage2_1", "Stage3_4", "settings");
        Assert.Equal("SongGame1", Load("choose_level").clip.name);
        // The settings scene keeps the clip the source was built with, so no song is chosen there.
        Assert.Equal("clip", Load("settings").clip.name);
        var first = new SortedSet<string>();
        var second = new SortedSet<string>();
        // These two stages pick their song at random, so 40 loads are used to see every candidate.
        // With three songs, the odds of one never showing are about 3 × (2/3)^40, roughly 3 in ten
        // million.
        for (int i = 0; i < 40; i++)
        {
            first.Add(Load("Stage2_1").clip.name);
            second.Add(Load("Stage3_4").clip.name);
        }
        Assert.Equal(new[] { "SongGame2", "SongGame3" }, first);
        Assert.Equal(new[] { "SongGame4", "SongGame5", "SongGame6" }, second);
    }

    [Fact]
    public void PauseReappliesTheSavedVolume()
    {
        // The volume is saved after the scene loads but before its first frame, and the listener
        // is then set to 0.9 by hand.
        HudTests.Hud("Stage1_2");
        Engine.LoadScene("Stage1_2");
        PlayerPrefs.SetFloat("VolumeLevel", 0.3f);
        Engine.Frame();
        AudioListener.volume = 0.9f;
        Engine.Run(0.5f);
        // Half a second later it is still 0.9, so nothing rewrites the volume each frame; only
        // opening the pause menu brings back the saved 0.3 and stops time.
        Assert.Equal(0.9f, AudioListener.volume);
        UI.Instance.SetPauseMenu(true, false);
        Engine.Run(2f);
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void EnemyRoarsOnScreenAndCriesWhenHit()
    {
        // The shot prefab is registered and the player is built so that holding the pointer fires
        // at the enemy above.
        ShotPrefab("FireShoot1");
        Stage();
        Player(0, -3);
        // The source at y 8 is expected never to sound, while the one at y 3 does, so its clip
        // name stays "clip".
        AudioSource hidden = Sounding<SoundScript>(8).GetComponent<AudioSource>();
        AudioSource seen = Sounding<SoundScript>(3).GetComponent<AudioSource>();
        seen.gameObject.AddComponent<BoxCollider2D>();
        seen.gameObject.AddComponent<HealthScript>().hp = 20;
        HoldPointer(0, -3);

        Engine.Run(0.05f);
        // StartsWith allows any of the numbered roar variants; the hearing range is also expected
        // to be cut to 2.
        Assert.StartsWith("arrSound", seen.clip.name);
        Assert.True(seen.isPlaying);
        Assert.Equal(2f, seen.maxDistance);
        Engine.Run(1f);
        Assert.True(seen.GetComponent<HealthScript>().hp < 20);
        // After a second of held fire, the hp has dropped and the roar has been replaced by a
        // damage clip.
        Assert.StartsWith("getDamage", seen.clip.name);
        Assert.Equal("clip", hidden.clip.name);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void RoarsComeEvery7To19Seconds()
    {
        Stage();
        // Thirty sources at the origin, so every one is on screen and roars on its own random
        // schedule.
        AudioSource[] sources = Enumerable.Range(0, 30).Select(i => Sounding<SoundScript>(0, 0.1f).GetComponent<AudioSource>()).ToArray();
        int[] starts = new int[30];
        float[] last = new float[30];
        var names = new HashSet<string>();
        // Each frame compares play state before and after, so a source counts as starting only on
        // the frame it goes from silent to playing.
        for (float t = 0; t < 19.5f; t += Engine.frameTime)
        {
            bool[] was = sources.Select(s => s.isPlaying).ToArray();
            Engine.Frame();
            for (int i = 0; i < 30; i++)
                if (sources[i].isPlaying && !was[i])
                {
                    // The post-increment skips the gap check on a source's first start, since
                    // there is no earlier start to measure from. Later starts must come 7.1 to
                    // 19.2 seconds after the previous one.
                    if (starts[i]++ > 0) Assert.InRange(Time.time - last[i], 7.1f, 19.2f);
                    last[i] = Time.time;
                    names.Add(sources[i].clip.name);
                }
        }
        // At least two starts per source within 19.5 s means the first roar cannot be held off for
        // a full interval.
        Assert.All(starts, n => Assert.True(n >= 2));
        foreach (AudioSource s in sources) s.GetComponent<SoundScript>().playGetDamageSound();
        names.UnionWith(sources.Select(s => s.clip.name));
        // Seven distinct names are expected between the roar clips seen above and the damage clips
        // set by the forced damage call.
        Assert.Equal(7, names.Count);
        Engine.Frame();
        // The time is read straight after the call, with no frame between, so the second damage
        // call must leave the playback position above zero.
        sources[0].GetComponent<SoundScript>().playGetDamageSound();
        Assert.True(sources[0].time > 0);
    }

    [Fact]
    public void ScreenSoundsAndAttachedAudio()
    {
        Stage();
        // It starts at y 8, where it must stay silent. The motor source hangs under a car with its
        // own sprite and plays from the start.
        AudioSource loop = Sounding<SoundWhileOnScreen>(8).GetComponent<AudioSource>();
        GameObject car = Make("Car");
        car.AddComponent<SpriteRenderer>();
        AudioSource engine = Source("Motor", 60);
        engine.transform.SetParent(car.transform);
        engine.gameObject.AddComponent<SoundWhileOnScreen>().isMotor = true;

        Engine.Run(0.1f);
        Assert.False(loop.isPlaying);
        Assert.True(engine.isPlaying);
        // Moving the looping sprite onto the screen starts its sound within one frame, and moving
        // it back stops it within one frame.
        loop.transform.position = Vector3.zero;
        Engine.Frame();
        Assert.True(loop.isPlaying);
        loop.transform.position = new Vector3(0, 8, 0);
        Engine.Frame();
        Assert.False(loop.isPlaying);

        // frameIndex 48 at 24 fps stands for 48 / 24 = 2 seconds into the clip.
        AttachedAudio attached = new AttachedAudio { attachedAudioSource = engine, frameIndex = 48, fps = 24 };
        attached.Play();
        Assert.True(engine.time > 0);
        engine.Stop();
        // After Stop, Play must start the source again, not only move its position.
        attached.Play();
        Assert.True(engine.isPlaying);
        attached.Sync();
        // Sync sets the source time to frameIndex / fps, here exactly 2.
        Assert.Equal(2f, engine.time);
    }
}
