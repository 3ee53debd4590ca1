/*
 * Boss behaviour tests that count what each boss spawns by name across hp phases. They also check
 * how far it moves. Every registered prefab carries a Tally, which counts each copy that starts
 * and can remove itself at once. Boss and Roamer build a boss whose weapons fire shots named after
 * themselves, so the names in Tally show which weapons fired. Phase and Roam then step the engine
 * while checking position limits. Tally.seen, minX and maxX are static and shared by all helpers.
 * The constructor resets them, and xUnit builds a new instance for each test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : SceneTest
{
    /// <summary>Counts the copies of a registered prefab that came to life, by prefab name; a shot then goes.</summary>
    private class Tally : MonoBehaviour
    {
        /// <summary>
        /// Keyed by prefab name with the "(Clone)" suffix removed, so every copy of one prefab adds
        /// to the same entry.
        /// </summary>
        public static readonly Dictionary<string, int> seen = new Dictionary<string, int>();
        public bool shot;

        void Start()
        {
            string key = name.Replace("(Clone)", "");
            seen[key] = seen.GetValueOrDefault(key) + 1;
            // Shot copies destroy themselves in Start, so only the fact that they were created is
            // recorded and they never hit anything. Helpers registered with shot false stay in the
            // scene and can be found later.
            if (shot) Destroy(gameObject);
        }
    }

    private static float minX, maxX;

    public BossTests()
    {
        Tally.seen.Clear();
        minX = maxX = 0;
    }

    private static void Prefab(string name, bool shot = true)
    {
        GameObject prefab = Make(name);
        prefab.AddComponent<Tally>().shot = shot;
        Engine.RegisterPrefab(name, prefab);
    }

    /// <summary>
    /// Names come out sorted and joined with spaces, so a test can compare a whole phase with one
    /// string. No spawns gives "".
    /// </summary>
    private static string Seen() { return string.Join(" ", Tally.seen.Keys.OrderBy(k => k)); }

    /// <summary>A boss at (0, 4) with hp, a body, and the weapons w1boss_1..w3boss_1 firing shots of their own names.</summary>
    private static T Boss<T>(int hp) where T : MonoBehaviour, new()
    {
        // The body starts at (0, 4); the weapons are children at the same point.
        GameObject boss = Body("Boss", "Enemy", 0, 4);
        boss.AddComponent<Rigidbody2D>();
        boss.AddComponent<HealthScript>().hp = hp;
        foreach (string w in new[] { "w1boss_1", "w2boss_1", "w3boss_1" })
        {
            GameObject gun = Make(w, "Untagged", 0, 4, boss);
            gun.AddComponent<WeaponScript>().shotName = w;
            gun.AddComponent<Animator>();
            // Each weapon's shotName equals its own name and a prefab of that name is registered,
            // so a shot from w2boss_1 is tallied as "w2boss_1".
            Prefab(w);
        }
        // The boss script is added only after all three weapons exist as children.
        return boss.AddComponent<T>();
    }

    /// <summary>Sets the hp and runs 5 s, checking the patrol stays within ±limit; returns what came to life.</summary>
    private static string Phase(MonoBehaviour boss, int hp, float limit)
    {
        // The tally is cleared first so the result only covers this phase's 300 frames, which the
        // summary counts as 5 s.
        Tally.seen.Clear();
        boss.GetComponent<HealthScript>().hp = hp;
        for (int i = 0; i < 300; i++)
        {
            Engine.Frame();
            float x = boss.transform.position.x;
            // The 0.05 slack lets the patrol touch the limit with rounding error. minX and maxX
            // keep the widest reach across every phase of the test.
            Assert.InRange(x, -limit - 0.05f, limit + 0.05f);
            minX = Math.Min(minX, x);
            maxX = Math.Max(maxX, x);
        }
        return Seen();
    }

    [Fact]
    public void BoatBossDescendsPatrolsAndFiresEachPhaseWithItsHelpers()
    {
        Stage();
        Prefab("boss_1_help_boat", false);
        Prefab("fly_rocket_boss", false);
        Boss_boat_script boat = Boss<Boss_boat_script>(100);
        // With two seconds to its attack position, the boat has gone from y 4 to about y 2 and
        // fired nothing yet.
        boat.timeToAttackPos = 2;

        Engine.Run(2f);
        Assert.InRange(boat.transform.position.y, 1.95f, 2.05f);
        Assert.Equal("", Seen());

        Assert.Equal("w1boss_1", Phase(boat, 100, 4));
        // At half hp a second weapon takes over and two helper boats appear within the 5 s phase.
        Assert.Equal("boss_1_help_boat w2boss_1", Phase(boat, 50, 4));
        Assert.Equal(2, Tally.seen["boss_1_help_boat"]);
        Assert.Equal("fly_rocket_boss w1boss_1 w2boss_1 w3boss_1", Phase(boat, 20, 4));
        // The rocket helper appears at y 7, above the boss's y of about 2.
        Assert.Equal(7f, GameObject.Find("fly_rocket_boss(Clone)").transform.position.y);
        Assert.True(minX < -3.9f && maxX > 3.9f);
        Assert.InRange(boat.transform.position.y, 1.95f, 2.05f);
    }

    [Fact]
    public void BusHelicopterAndFinalBossFireAndDropByTheirOwnPhases()
    {
        Stage();
        Prefab("fly_squirrel_l2", false);
        Prefab("mob", false);
        boss_bus_script bus = Boss<boss_bus_script>(90);
        Animator[] guns = bus.GetComponentsInChildren<Animator>();
        // The Animators are taken in the order the children were added, so guns[0] belongs to
        // w1boss_1 and guns[1] to w2boss_1.
        bus.cannon = guns[0].gameObject;
        bus.gun = guns[1].gameObject;
        bus.addMob = "mob";
        bus.timeToAttackPos = 0;
        Assert.Equal("w1boss_1", Phase(bus, 90, 4));
        // Only the cannon's animator got the "shot" trigger in the first phase; the gun's has no
        // triggers at all.
        Assert.Equal("shot", guns[0].lastTrigger);
        Assert.Empty(guns[1].triggers);
        Assert.Equal("mob w2boss_1", Phase(bus, 40, 4));
        Assert.Equal(2, Tally.seen["mob"]);
        Assert.Equal("shot", guns[1].lastTrigger);
        Assert.Equal("fly_squirrel_l2 w3boss_1", Phase(bus, 20, 4));

        // Loading another scene clears the bus before the helicopter is built in a fresh stage.
        Engine.LoadScene("next");
        Stage();
        Prefab("helicopter1", false);
        boss_helicopter_script heli = Boss<boss_helicopter_script>(100);
        heli.timeToAttackPos = 0;
        Assert.Equal("w1boss_1", Phase(heli, 100, 4));
        // 49 is just under half of the starting 100. There the helicopter adds its helper and
        // fires both of its other weapons.
        Assert.Equal("helicopter1 w2boss_1 w3boss_1", Phase(heli, 49, 4));

        Engine.LoadScene("last");
        Stage();
        final_boss_script final = Boss<final_boss_script>(100);
        final.timeToAttackPos = 1;
        // The final boss patrols within ±2 rather than ±4. What it spawns is not checked, only its
        // reach across both phases and its resting height near y 3.
        Phase(final, 100, 2);
        Phase(final, 20, 2);
        Assert.True(minX < -1.95f && maxX > 1.95f);
        Assert.InRange(final.transform.position.y, 2.95f, 3.05f);
    }

    /// <summary>A roaming boss at local (0, -2) under a still carrier at y 9 that has a renderer and a 2 x 2 move box.</summary>
    private static GameObject Roamer<T>() where T : MonoBehaviour, new()
    {
        // MoveScript with zero speed keeps the carrier still at y 9; the move box gives the boss
        // its roaming limits.
        GameObject carrier = Make("Carrier", y: 9);
        carrier.AddComponent<MoveScript>().speed = Vector2.zero;
        carrier.AddComponent<SpriteRenderer>();
        boxForMoveSize box = carrier.AddComponent<boxForMoveSize>();
        box.boxForMoveX = 2;
        box.boxForMoveY = 2;
        // Placed at world y 7 under a carrier at y 9, the boss sits at local (0, 7 − 9) = (0, −2).
        GameObject boss = Body("Boss", "Enemy", 0, 7, carrier);
        for (int i = 0; i < 3; i++)
        {
            // Weapon w0 fires s0 and so on, with matching prefabs, so Seen reports which of the
            // three fired.
            Make("w" + i, parent: boss).AddComponent<WeaponScript>().shotName = "s" + i;
            Prefab("s" + i);
        }
        boss.AddComponent<T>();
        return boss;
    }

    /// <summary>Holds the boss above the screen for 1 s, brings it down, then roams 60 s inside the box. Returns
    /// the directions it moved in and, per frame, whether it moved, its collider was on, its sprite shown.</summary>
    private static (HashSet<(int, int)>, HashSet<(bool, bool, bool)>) Roam(GameObject boss)
    {
        // For the first second, with the carrier at y 9, the boss must not move from its local
        // spot and must fire nothing.
        Engine.Run(1f);
        Assert.Equal(new Vector3(0, -2, 0), boss.transform.localPosition);
        Assert.Equal("", Seen());
        // Moving the carrier to y 3 brings the boss to world y 1, on screen, which starts the
        // roaming.
        boss.transform.parent.position = new Vector3(0, 3, 0);
        var directions = new HashSet<(int, int)>();
        var states = new HashSet<(bool, bool, bool)>();
        // 3600 frames is the 60 s of roaming. The local position must stay within x −1..1 and y
        // −2..−1, with 0.0001 of slack.
        for (int i = 0; i < 3600; i++)
        {
            Vector3 before = boss.transform.localPosition;
            Engine.Frame();
            Vector3 p = boss.transform.localPosition;
            Assert.InRange(p.x, -1.0001f, 1.0001f);
            Assert.InRange(p.y, -2.0001f, -0.9999f);
            // Each component of a step is rounded to three decimals before its sign is taken, so
            // rounding drift does not count as a move along that axis.
            if (p != before) directions.Add((Math.Sign(Math.Round(p.x - before.x, 3)), Math.Sign(Math.Round(p.y - before.y, 3))));
            // Every frame records a triple: whether the boss moved, whether its collider was
            // enabled and whether its sprite was shown. The tests then check which combinations
            // ever happen.
            states.Add((p != before, boss.GetComponent<BoxCollider2D>().enabled, boss.GetComponent<SpriteRenderer>().enabled));
        }
        return (directions, states);
    }

    [Fact]
    public void AirshipWakesOnScreenThenRoamsItsBoxInEveryDirectionFiring()
    {
        Stage();
        var (directions, _) = Roam(Roamer<Miniboss_2_airship>());

        // Eight distinct sign pairs over 60 s means the airship stepped in every compass
        // direction, diagonals included.
        Assert.Equal(8, directions.Count);
        Assert.Equal("s0 s1 s2", Seen());
    }

    [Fact]
    public void RoamingBossesKeepToTheirBoxAndTheirOwnRules()
    {
        Func<GameObject>[] roamers =
        {
            Roamer<boss_move_script>, Roamer<miniboss_1_car>, Roamer<ufo_boss_script>, Roamer<truck_super_script>,
            Roamer<submarin_boss_script>, Roamer<Submarin_super_boss_script>, Roamer<ufo_super_script>,
            () => { GameObject b = Roamer<Submarin_super_boss_script>(); b.GetComponent<Submarin_super_boss_script>().controlWeapon = false; return b; },
        };
        foreach (Func<GameObject> roamer in roamers)
        {
            // Each boss gets a freshly loaded scene with the tally cleared and the cloud prefab
            // registered, so nothing leaks between the eight cases.
            Engine.LoadScene("next");
            Tally.seen.Clear();
            Stage();
            Prefab("cloud_green", false);
            GameObject boss = roamer();
            var (directions, states) = Roam(boss);

            Assert.Equal(8, directions.Count);
            Submarin_super_boss_script sub = boss.GetComponent<Submarin_super_boss_script>();
            // Every roamer except boss_move_script must have fired at least one of s0..s2. The
            // only exception is the submarine with weapon control off, whose Seen must be empty,
            // matching "^$".
            if (boss.GetComponent<boss_move_script>() == null) Assert.Matches(sub?.controlWeapon == false ? "^$" : "s[0-2]", Seen());
            if (boss.GetComponent<truck_super_script>() != null)
            {
                Assert.True(Tally.seen.Count >= 2);
                Assert.InRange(Tally.seen.Values.Sum(), 60, 60 * 4 + 1); // one weapon at a time, one shot per 0.25 s
            }
            if (boss.GetComponent<submarin_boss_script>() != null || boss.GetComponent<Submarin_super_boss_script>() != null)
            {
                // A submarine never moves while its collider is on, and at some point it sits
                // still with both collider and sprite on.
                Assert.DoesNotContain(states, s => s.Item1 && s.Item2);
                Assert.Contains((false, true, true), states);
            }
            if (sub?.controlWeapon == true)
            {
                // A negative timer is forced and the tally cleared after one frame. The loop then
                // waits until the script makes the timer non-negative again. One frame after that,
                // all three weapons must have fired.
                sub.timeToSuperAttackLost = -1;
                Engine.Frame();
                Tally.seen.Clear();
                while (sub.timeToSuperAttackLost < 0) Engine.Frame();
                Engine.Frame();
                Assert.Equal("s0 s1 s2", Seen());
            }
            if (boss.GetComponent<ufo_super_script>() != null)
            {
                // The super UFO is seen moving while both hidden and without its collider, and
                // also moving while shown with it.
                Assert.Contains((true, false, false), states);
                Assert.Contains((true, true, true), states);
                Assert.True(Tally.seen["cloud_green"] >= 2);
                // Its clouds spawn at least twice and are parented to the boss itself.
                Assert.Same(boss.transform, GameObject.Find("cloud_green(Clone)").transform.parent);
            }
        }
    }

    [Fact]
    public void PlanetSetsItsTriggersAndItsAnimationEventsFireItsParts()
    {
        Stage();
        GameObject planet = Body("Planet", "Enemy", 0, 2);
        Animator anim = planet.AddComponent<Animator>();
        planet_animation script = planet.AddComponent<planet_animation>();
        // Each part is a child weapon whose shot and prefab share its name, so a fired part
        // appears in Seen under that name.
        GameObject Part(string name)
        {
            GameObject part = Make(name, parent: planet);
            part.AddComponent<WeaponScript>().shotName = name;
            Prefab(name);
            return part;
        }
        script.tent1 = Part("tent1");
        script.tent2 = Part("tent2");
        script.tent3 = Part("tent3");
        script.mouth = Part("mouth");
        script.eyes = Part("eyes");
        script.ufo_spawn = Part("ufo");

        // No animator trigger may be set in the first 9.9 s. Over the next 80 s the planet must
        // have set all four distinct triggers.
        Engine.Run(9.9f);
        Assert.Empty(anim.triggers);
        Engine.Run(80f);
        Assert.Equal(new[] { "body", "eyes", "fire", "tent" }, anim.triggers.Distinct().OrderBy(t => t));
        // The triggers on their own fire nothing; only the animation events below make the parts
        // shoot.
        Assert.Equal("", Seen());

        // The event messages are sent by hand, as the animator would send them. The tentacle event
        // alone fires all three tentacles.
        foreach (string e in new[] { "tent_attack", "mouth1_attack", "eyes_attack", "spawn_ufo" }) planet.SendMessage(e);
        Engine.Frame();
        Assert.Equal("eyes mouth tent1 tent2 tent3 ufo", Seen());
        Assert.Empty(Engine.errors);
    }
}
