using System;
using SmartLocalization;
using UnityEngine;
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

    /// <summary>Holds the pointer over a world point of the stage's camera view.</summary>
    protected static void HoldPointer(float x, float y)
    {
        Input.mousePosition = new Vector3((x / 3f + 1f) / 2f * Screen.width, (y / 5f + 1f) / 2f * Screen.height, 0);
        Input.mouseHeld = true;
    }
}
