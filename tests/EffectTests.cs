/*
 * Tests for shot effects, the level-end sequence and the camera, each built in its own stage.
 * Angle reduces an object's rotation to one number so aim and sweep can be checked. The level-end
 * tests run a HUD scene from HudTests and step time through the fade, the one-off win and the load
 * of the next stage. The last test puts several effect scripts in one scene and checks the camera
 * fit and the order in which the effects go away.
 */
using System;
using UnityEngine;
using Xunit;

public class EffectTests : SceneTest
{
    /// <summary>The angle of the object's up axis, counter-clockwise from straight up, in 0..360.</summary>
    private static float Angle(Transform t)
    {
        // Atan2(−up.x, up.y) measures counter-clockwise from straight up. Adding 360 and taking
        // the remainder maps −180..180 onto 0..360. For example, up = (−1, 0) gives Atan2(1, 0) =
        // 90.
        return ((float)(Math.Atan2(-t.up.x, t.up.y) * 180 / Math.PI) + 360f) % 360f;
    }

    [Fact]
    public void BurstSpreadsSixShardsThatAimPastThePlayerAndShrinkAway()
    {
        Stage();
        // The player is due left of the burst at y 2, which is 90° by Angle. Each shard is
        // expected at 90 + 30 = 120°.
        Body("Player", "Player", -3, 2);
        ShotScript shard = ShotPrefab("shard");
        shard.isEnemyShot = true;
        shard.gameObject.AddComponent<fractionChildShotScript>().rotateAnge = 30;
        GameObject burst = Make("Burst", y: 2);
        burst.AddComponent<fractionShotScript>().fractionShotPrefab = shard.transform;

        Engine.Run(0.1f);
        int shards = 0;
        // Each shard is renamed once counted, so Find reaches the next one; six must be found.
        for (GameObject g; (g = GameObject.Find("shard(Clone)")) != null; shards++)
        {
            Assert.Equal(120f, Angle(g.transform), 2);
            g.name = "counted";
        }
        Assert.Equal(6, shards);

        Engine.Run(1.1f);
        // After another 1.1 s the burst and every counted shard are gone.
        Assert.True(burst == null);
        Assert.Null(GameObject.Find("counted"));
    }

    [Fact]
    public void CirclingSwingingAndSweepingShotsKeepToTheirPaths()
    {
        Stage();
        Transform centre = Make("Centre").transform;
        centrifugeShotScript centrifuge = Make("Centrifuge", parent: centre.gameObject).AddComponent<centrifugeShotScript>();
        Transform swing = Make("Swing").transform;
        swing.gameObject.AddComponent<swingShotScript>();
        Transform sweep = Make("Sweep").transform;
        sweep.rotation = Quaternion.AngleAxis(150, Vector3.forward);
        sweep.gameObject.AddComponent<weaponRotationAmplScript>().step = 30;
        // left and right start at 0, and low and high at 180, so each can only widen from those
        // values.
        float left = 0, right = 0, low = 180, high = 180;

        for (int i = 1; i <= 300; i++)
        {
            Engine.Frame();
            left = Math.Min(left, swing.localPosition.x);
            right = Math.Max(right, swing.localPosition.x);
            low = Math.Min(low, Angle(sweep));
            high = Math.Max(high, Angle(sweep));
            // After 60 frames the circling shot is 1.1 from its centre, and after 300 frames
            // between 3 and 3.02.
            if (i == 60) Assert.Equal(1.1f, centrifuge.transform.localPosition.magnitude, 2);
        }

        Assert.InRange(centrifuge.transform.localPosition.magnitude, 3f, 3.02f);
        Assert.InRange(left, -2f, -1.99f);
        Assert.InRange(right, 1.99f, 2f);
        // Starting at 150° with a step of 30, the sweep stays between about 150° and 210°. The
        // swinging shot reaches ±2 on x.
        Assert.InRange(low, 149.4f, 150.6f);
        Assert.InRange(high, 209.4f, 210.6f);
    }

    [Fact]
    public void LevelEndFadesInThenWinsOnceAndTheNextStageLoads()
    {
        HudTests.Hud("Stage1_2", "Stage1_3");
        UI ui = OpenScene("Stage1_2");
        SpriteRenderer fade = Body("LevelEnd").GetComponent<SpriteRenderer>();
        fade.gameObject.AddComponent<levelEndScript>();

        // By 2.5 s the fade is nearly opaque, but the player still has control and the level is
        // not yet saved as done.
        Engine.Run(2.5f);
        Assert.InRange(fade.color.a, 0.95f, 1f);
        Assert.True(PlayerScript.Instance.enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("level_done_2"));

        Engine.Run(0.1f);
        Assert.False(PlayerScript.Instance.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("level_done_2"));
        // The label is read once the win has happened; it must not change in the next 0.05 s, so
        // the win is applied only once.
        string label = ui.LabelText.text;
        Engine.Run(0.05f);
        Assert.Equal(label, ui.LabelText.text);
        Engine.Run(1f);
        // A second later the win sound plays and time is nearly stopped.
        Assert.True(ui.winSound.isPlaying && Time.timeScale < 0.1f);

        ui.ResumeOrNextlevel();
        // Stage1_3 was registered with the HUD as well, so ResumeOrNextlevel can load it within 4
        // s.
        Engine.Run(4f);
        Assert.Equal("Stage1_3", Application.loadedLevelName);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void LevelEndWithoutASpriteWinsAtOnce()
    {
        HudTests.Hud("Stage1_2");
        UI ui = OpenScene("Stage1_2");
        Make("LevelEnd").AddComponent<levelEndScript>();

        // With no SpriteRenderer there is no fade, so the level counts as done after one frame.
        Engine.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("level_done_2"));
        string label = ui.LabelText.text;
        Engine.Run(0.05f);
        Assert.Equal(label, ui.LabelText.text);
    }

    [Fact]
    public void CameraFitsTheScreenAndEffectsGoAway()
    {
        Camera cam = Stage();
        cam.gameObject.AddComponent<setupCamera>();
        FollowCamera follow = cam.gameObject.AddComponent<FollowCamera>();
        follow.leftLimit = -1;
        follow.rightLimit = 1;
        cam.transform.position = new Vector3(4, 0, -10);
        // The death zone starts at x 2. The camera starts at x 4, outside the follow limits of
        // −1..1.
        Transform deathZone = Make("DeathZone", "DeathZone", 2, 0).transform;
        GameObject flash = Body("Flash");
        flash.AddComponent<LightingScript>();
        GameObject cloudLight = Make("CloudLight");
        cloudLight.AddComponent<cloud_light_script>().timeToDestroy = 0.5f;
        GameObject cloud = Make("Cloud");
        cloud.AddComponent<cloud_start>();
        Renderer particles = Body("Particles").GetComponent<Renderer>();
        particles.gameObject.AddComponent<particleSortScript>();

        Engine.Run(0.15f);
        Assert.Equal(8.5f, cam.orthographicSize, 3);
        // The camera's half-height becomes 8.5. The death zone is moved to y −10.5, which is 2
        // below the bottom edge at −8.5, keeping its x of 2. The camera x is held at the right
        // limit, 1.
        Assert.Equal(new Vector3(2, -10.5f, 0), deathZone.position);
        Assert.Equal(1f, cam.transform.position.x);
        Assert.False(flash.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal("particleSystem", particles.sortingLayerName);

        // Sending "destroy" to the cloud removes it within 0.5 s. The cloud light, with a 0.5 s
        // timer, goes too. The flash outlasts both and is gone only after 8 more seconds.
        cloud.SendMessage("destroy");
        Engine.Run(0.5f);
        Assert.True(cloud == null && cloudLight == null && flash != null);
        Engine.Run(8f);
        Assert.True(flash == null);
    }
}
