// The engine's part for one stage, and no more: registers the prefabs the stage loads by name,
// builds the scene Stage1_1 on the engine stand-in, holds the pointer and steps time, then prints
// what the scripts computed.
using System;
using System.Collections.Generic;
using UnityEngine;

internal static class Program
{
    /// <summary>
    /// Filled by BuildStage with the two enemies' HealthScripts, left to right, and read by Main
    /// after each simulated second. An entry whose object is gone fails Main's truth test and is
    /// printed as destroyed.
    /// </summary>
    private static readonly List<HealthScript> enemies = new List<HealthScript>();
    private static HealthScript player;

    /// <summary>
    /// The parent is set before the position, so x and y are world coordinates even for a child.
    /// For example, the enemy gun at (x, 2.5) sits half a unit below its enemy at (x, 3).
    /// </summary>
    private static GameObject Make(string name, string tag, float x, float y, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Each prefab is untagged, sits at the origin and has a 0.3 by 0.5 box collider.
    /// RegisterPrefab then takes it out of the live objects, so the prefab itself never updates or
    /// collides.
    /// </summary>
    private static GameObject Prefab(string name)
    {
        GameObject go = Make(name, "Untagged", 0, 0);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.5f);
        return go;
    }

    private static GameObject Shot(string name)
    {
        GameObject go = Prefab(name);
        go.AddComponent<ShotScript>();
        go.AddComponent<MoveScript>();
        return go;
    }

    private static void RegisterPrefabs()
    {
        Engine.RegisterPrefab("FireShoot1", Shot("FireShoot1"));
        GameObject frost = Shot("frostFireShoot1");
        // The frost shot is FireShoot1 with freeze set, so its hit stops the player's moving for
        // freezeTime.
        frost.GetComponent<ShotScript>().freeze = true;
        Engine.RegisterPrefab("frostFireShoot1", frost);
        GameObject shard = Shot("fractionChildShot");
        shard.AddComponent<fractionChildShotScript>();
        Engine.RegisterPrefab("fractionChildShot", shard);
        GameObject fraction = Prefab("fractionShot");
        // The fraction shot gets no MoveScript, unlike the shots built by Shot.
        fraction.AddComponent<ShotScript>().shootingRate = 0.5f;
        // The shard is registered separately and is not a child of the fraction shot. A clone of
        // the fraction shot therefore still points at the registered shard.
        fraction.AddComponent<fractionShotScript>().fractionShotPrefab = shard.transform;
        Engine.RegisterPrefab("fractionShot", fraction);
        GameObject health = Prefab("HealthBox");
        health.AddComponent<healthBoxScript>();
        Engine.RegisterPrefab("HealthBox", health);
        GameObject weapon = Prefab("WeaponBox");
        weapon.AddComponent<WeaponBox>();
        Engine.RegisterPrefab("WeaponBox", weapon);
    }

    private static void BuildStage()
    {
        GameObject cam = Make("Main Camera", "MainCamera", 0, 0);
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        Make("ModesManager", "Untagged", 0, 0).AddComponent<ModesManager>();

        GameObject ship = Make("Player", "Player", 0, -3);
        ship.AddComponent<SpriteRenderer>();
        ship.AddComponent<BoxCollider2D>();
        ship.AddComponent<PlayerScript>();
        player = ship.AddComponent<HealthScript>();
        player.hp = 10;
        player.isEnemy = false;
        // The weapon is a child of the ship, so PlayerScript.Start finds it with
        // GetComponentsInChildren.
        Make("PlayerWeapon", "Untagged", 0, -2.5f, ship).AddComponent<WeaponScript>();

        // The list is cleared so that loading the stage again keeps only the new enemies.
        enemies.Clear();
        foreach (float x in new[] { -1.5f, 1.5f })
        {
            GameObject enemy = Make("Enemy", "Enemy", x, 3);
            enemy.AddComponent<SpriteRenderer>();
            enemy.AddComponent<BoxCollider2D>();
            enemy.AddComponent<EnemyScript>();
            HealthScript health = enemy.AddComponent<HealthScript>();
            health.hp = 5;
            health.getScore = 10;
            enemies.Add(health);
            GameObject gun = Make("EnemyWeapon", "Untagged", x, 2.5f, enemy);
            gun.AddComponent<WeaponScript>().shootingRateForce = 1f;
            gun.AddComponent<EnemyWeaponRotation>();
        }
    }

    /// <summary>Holds the pointer over the world point, in screen pixels.</summary>
    private static void HoldPointer(float x, float y)
    {
        // This maps world x in -3..3 and y in -5..5 to pixels. It relies on the camera sitting at
        // x = y = 0 with orthographicSize 5 on the 480 by 800 screen, which gives a half width of
        // 3. For example, (-1.5, -3) gives pixels (120, 160), and ScreenToWorldPoint turns these
        // back into -1.5 and -3.
        Input.mousePosition = new Vector3((x / 3f + 1f) / 2f * Screen.width, (y / 5f + 1f) / 2f * Screen.height, 0);
        Input.mouseHeld = true;
    }

    private static void Main()
    {
        Engine.Reset();
        RegisterPrefabs();
        Engine.RegisterScene("Stage1_1", BuildStage);
        Engine.LoadScene("Stage1_1");
        for (int second = 1; second <= 6; second++)
        {
            // For the first three seconds the pointer sits under the left enemy at the player's
            // starting height, then under the right one.
            HoldPointer(second <= 3 ? -1.5f : 1.5f, -3);
            // At the default frame time of 1/60 s, one second is about 60 frames.
            Engine.Run(1f);
            string hp = string.Join(", ", enemies.ConvertAll(e => e ? e.getHp().ToString() : "destroyed"));
            Console.WriteLine("t={0}s  enemies hp: [{1}]  score: {2}  player hp: {3}  lives: {4}  player at {5}",
                second, hp, GameManager.Instance.score, player ? player.getHp().ToString() : "destroyed",
                GameManager.Instance.LiveCount, player ? player.transform.position.ToString() : "-");
        }
        // These are the exceptions the engine caught from scripts during frames and from
        // coroutines.
        foreach (Exception e in Engine.errors) Console.WriteLine("script error: " + e.Message);
    }
}
