using System.Linq;
using System;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: empties the engine, the settings and the game's singletons before each test,
/// and builds the pieces of a scene the tests share.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(7);
        GameManager game = GameManager.Instance;
        game.hp = 10;
        game.LiveCount = 3;
        game.score = 0;
        game.levelScore = 0;
        game.actualWeapon = game.defaultWeapon;
        SaveManager.Instance.isLevelDone = new int[21];
        LanguageManager.Instance.ChangeLanguage("en");
        GooglePlay.Instance.increments.Clear();
        GooglePlay.Instance.unlocked.Clear();
        BuyPremium.Instance.windowShown = false;
        AdMobPlugin.Instance.visible = false;
        UnityEngine.Advertisements.Advertisement.gameId = null;
        UnityEngine.Advertisements.Advertisement.shown = 0;
    }

    public void Dispose() { Engine.Reset(); }

    protected static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>An object that can be seen and hit: a sprite and a box collider.</summary>
    protected static GameObject Body(string name, string tag = "Untagged", float x = 0, float y = 0, GameObject parent = null)
    {
        GameObject go = Make(name, tag, x, y, parent);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    /// <summary>The main camera at the origin (view x -3..3, y -5..5) and the ModesManager.</summary>
    protected static Camera Stage()
    {
        Make("ModesManager").AddComponent<ModesManager>();
        GameObject cam = Make("Main Camera", "MainCamera");
        cam.transform.position = new Vector3(0, 0, -10);
        return cam.AddComponent<Camera>();
    }

    /// <summary>Registers a shot prefab with a ShotScript and a MoveScript.</summary>
    protected static ShotScript ShotPrefab(string name, int damage = 1, float rate = 0.25f)
    {
        GameObject go = Body(name);
        go.transform.localScale = new Vector3(0.2f, 0.2f, 1);
        go.AddComponent<MoveScript>();
        ShotScript shot = go.AddComponent<ShotScript>();
        shot.damage = damage;
        shot.shootingRate = rate;
        Engine.RegisterPrefab(name, go);
        return shot;
    }

    protected static HealthScript Enemy(float x, float y, int hp = 3)
    {
        GameObject enemy = Body("Enemy", "Enemy", x, y);
        HealthScript health = enemy.AddComponent<HealthScript>();
        health.hp = hp;
        health.getScore = 10;
        return health;
    }

    protected static HealthScript Player(float x = 0, float y = -3, int hp = 10)
    {
        GameObject ship = Body("Player", "Player", x, y);
        ship.AddComponent<PlayerScript>();
        HealthScript health = ship.AddComponent<HealthScript>();
        health.hp = hp;
        health.isEnemy = false;
        Make("PlayerWeapon", "Untagged", x, y + 0.6f, ship).AddComponent<WeaponScript>();
        return health;
    }

    protected static T W<T>(string name) where T : Component, new() { return Make(name).AddComponent<T>(); }

    /// <summary>A selectable with its image.</summary>
    protected static T Widget<T>(string name) where T : Component, new() { return W<Image>(name).gameObject.AddComponent<T>(); }

    protected static AudioSource Source(string name, float clip) { return Fill(W<AudioSource>(name), clip); }

    /// <summary>Fills the public widget, sound, clip, sprite and object fields, as the editor would.</summary>
    protected static T Fill<T>(T script, float clip = 3) where T : Component
    {
        foreach (System.Reflection.FieldInfo f in typeof(T).GetFields())
        {
            object value = f.FieldType.Name switch
            {
                "Text" => W<Text>(f.Name),
                "Image" => W<Image>(f.Name),
                "Image[]" => Enumerable.Range(0, 5).Select(i => W<Image>("Heart")).ToArray(),
                "Button" => Widget<Button>(f.Name),
                "Scrollbar" => Widget<Scrollbar>(f.Name),
                "AudioSource" => Source(f.Name, clip),
                "AudioClip" => new AudioClip(f.Name, clip),
                "Sprite" => new Sprite(),
                "GameObject" => Make(f.Name),
                _ => null
            };
            if (value != null) f.SetValue(script, value);
        }
        return script;
    }

    protected static LoadScreen Loading()
    {
        return Fill(W<Canvas>("LoadScreen").gameObject.AddComponent<LoadScreen>());
    }

    /// <summary>A stage with the HUD, loading screen, music, ship, death sprites and the prefabs they load.</summary>
    protected static LoadScreen HudStage()
    {
        ShotPrefab("FireShoot1");
        foreach (string bonus in new[] { "HealthBox", "WeaponBox" }) Engine.RegisterPrefab(bonus, Make(bonus));
        Stage();
        W<SystemFunction>("System");
        W<AudioManager>("Music").tag = "AudioManager";
        LoadScreen loading = Loading();
        Fill(W<UI>("UI"));
        Player();
        foreach (string tag in new[] { "playerHead", "HealthBar", "PlayerDeath" })
            Make(tag, tag).AddComponent<SpriteRenderer>().enabled = tag != "PlayerDeath";
        GameObject.FindWithTag("PlayerDeath").AddComponent<Animator>();
        return loading;
    }

    /// <summary>Loads the scene and runs its first frame.</summary>
    protected static UI OpenScene(string scene)
    {
        Engine.LoadScene(scene);
        Engine.Frame();
        return UI.Instance;
    }

    /// <summary>Holds the pointer over a world point of the stage's camera view.</summary>
    protected static void HoldPointer(float x, float y)
    {
        Input.mousePosition = new Vector3((x / 3f + 1f) / 2f * Screen.width, (y / 5f + 1f) / 2f * Screen.height, 0);
        Input.mouseHeld = true;
    }
}
