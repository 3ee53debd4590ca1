/*
 * Tests that enemy movement scripts move, hide, fire and stand the way they should, driven frame
 * by frame through the scene engine. Each test builds a fresh stage and puts bodies with mover
 * components at set coordinates. It then advances the engine by frames or seconds, records
 * extremes or per-frame counts, and asserts on positions, collider states and spawned shots. Tests
 * that look for "FireShoot1(Clone)" first register a shot prefab under that name, so the spawned
 * shot can be found by its clone name.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyMoverTests : SceneTest
{
    [Fact]
    public void HidingEnemyPopsOutToFireAndHidesAgainWithItsColliderOff()
    {
        Stage();
        ShotPrefab("FireShoot1");
        // The hider sits at world y 2 under a cover that is also at y 2, so its local y starts at
        // 0. The loop below treats local y 0 as the hidden position.
        GameObject hider = Body("Hider", "Enemy", 0, 2, Make("Cover", y: 2));
        hider.AddComponent<HideEnemyScript>();
        Make("Gun", parent: hider).AddComponent<WeaponScript>();
        BoxCollider2D box = hider.GetComponent<BoxCollider2D>();
        // A fresh copy is checked before any frame runs, to prove the collider is already off when
        // the hider is created. The copy is then destroyed so it cannot move or fire during the
        // run.
        GameObject copy = GameObject.Instantiate(hider);
        Assert.False(copy.GetComponent<BoxCollider2D>().enabled);
        GameObject.Destroy(copy);

        // For the first 2.5 seconds the hider must stay hidden, with its collider off and no shot
        // spawned.
        Engine.Run(2.5f);
        Assert.False(box.enabled);
        Assert.Null(GameObject.Find("FireShoot1(Clone)"));

        bool wasOut = false, hidAgain = false;
        // Across 600 frames, any frame with the collider off must have local y 0 to four decimals,
        // so the hider can only be hit while it is out.
        for (int i = 0; i < 600; i++)
        {
            Engine.Frame();
            float y = hider.transform.localPosition.y;
            if (!box.enabled) Assert.Equal(0f, y, 4);
            // The 0.4999 threshold counts the hider as out once it has risen about half a unit.
            // hidAgain becomes true only on a later frame with the collider off, which proves a
            // full out-and-back cycle.
            wasOut |= y > 0.4999f;
            hidAgain |= wasOut && !box.enabled;
        }
        Assert.True(hidAgain);
        // The spawned shot must carry the enemy flag, which shows the gun under the hider fired
        // it.
        Assert.True(GameObject.Find("FireShoot1(Clone)").GetComponent<ShotScript>().isEnemyShot);
    }

    [Fact]
    public void RunnersStayWithinTheirRangeAndStandBetweenRuns()
    {
        Stage();
        ShotPrefab("FireShoot1");
        // All three runners start at x 0, one per row, so each one's range can be checked against
        // the same bounds.
        GameObject[] runners = { Body("Soldier", "Enemy", 0, 2), Body("Swimmer", "Enemy", 0, 0), Body("Hunter", "Enemy", 0, -2) };
        // A rangeX of 4 paired with the ±2.001 bound below means the range is checked as a total
        // width centred on the start. The hunter's moveX 2 must keep it within the same ±2.
        runners[0].AddComponent<enemySoldierRunScript>().rangeX = 4;
        runners[1].AddComponent<swim_enemy_script>().rangeX = 4;
        RunHunterScript hunter = runners[2].AddComponent<RunHunterScript>();
        hunter.moveX = 2;
        hunter.speed = 2;
        Make("Gun", parent: runners[1]).AddComponent<WeaponScript>();
        BoxCollider2D swimBox = runners[1].GetComponent<BoxCollider2D>();
        // Per runner, moved counts frames where x changed and stood counts frames where it did
        // not.
        int[] moved = new int[3], stood = new int[3];
        bool swimmerHittable = false;
        float left = 0, right = 0;

        for (int i = 0; i < 1200; i++)
        {
            // Positions are captured before the frame so each runner's change can be compared
            // after it.
            float[] before = Array.ConvertAll(runners, r => r.transform.position.x);
            Engine.Frame();
            for (int r = 0; r < 3; r++)
            {
                float x = runners[r].transform.position.x;
                // The extra 0.001 allows float error at the range edges.
                Assert.InRange(x, -2.001f, 2.001f);
                if (x != before[r]) moved[r]++; else stood[r]++;
                // The swimmer's collider must be off on every frame in which it moved.
                if (r == 1 && x != before[r]) Assert.False(swimBox.enabled);
            }
            swimmerHittable |= swimBox.enabled;
            left = Math.Min(left, runners[2].transform.position.x);
            right = Math.Max(right, runners[2].transform.position.x);
        }
        // Each of the six counts must exceed 60 of the 1200 frames, so every runner both runs and
        // stands for a noticeable share of the time.
        Assert.All(moved.Concat(stood), n => Assert.True(n > 60));
        // The hunter must reach past ±1.5 on both sides and spend more frames moving than
        // standing.
        Assert.True(left < -1.5f && right > 1.5f && moved[2] > stood[2]);
        Assert.True(swimmerHittable);
        Assert.True(GameObject.Find("FireShoot1(Clone)").GetComponent<ShotScript>().isEnemyShot);
    }

    [Fact]
    public void EachMoverMovesItsOwnWay()
    {
        Stage();
        Body("Player", "Player", 0, -4);
        // The near frog and a frog 20 units up show different behaviour: the near one starts
        // moving on the first frame and is gone by the end, while the far one keeps zero velocity.
        GameObject frog = Body("Frog", "Enemy", 0, 1), farFrog = Body("FarFrog", "Enemy", 0, 20);
        foreach (GameObject f in new[] { frog, farFrog })
        {
            f.AddComponent<Rigidbody2D>();
            f.AddComponent<Explosion_frog_script>().jumpForce = 500;
        }
        // The floater at y 0 must swing between -0.5 and 0.5. The one at y 8 must not move at all.
        Transform floater = Make("Float", x: 2).transform, highFloater = Make("HighFloat", y: 8).transform;
        floater.gameObject.AddComponent<float_script>();
        highFloater.gameObject.AddComponent<float_script>();
        // The jolt is checked at two moments: y 0.2 at frame 185 and back to 0 at frame 195.
        Transform jolt = Make("Jolt", x: -2).transform;
        jolt.gameObject.AddComponent<joltScript>();
        // The chain's swing is tracked as its largest |x|, which must end between 1.9 and 2. Its y
        // must drop from 3 to about -2.
        Transform chain = Body("Chain", y: 3).transform;
        chain.gameObject.AddComponent<helicopterChainScript>();
        // By frame 60 the rocket's vertical speed must read 1.1, and by the end it must have left
        // the origin.
        rocketRandomMoveScript rocket = Make("Rocket").AddComponent<rocketRandomMoveScript>();
        // The outer boats at x ±10 must come in to about ±3, with the right one also lowered to y
        // -1.5. The boat starting at x 1 must stay exactly where it is.
        Transform[] boats = { Make("BoatL", x: -10).transform, Make("BoatR", x: 10).transform, Make("BoatIn", x: 1).transform };
        foreach (Transform b in boats) b.gameObject.AddComponent<boss_1_help_boat_script>();
        // At frame 60 the ufo at (2, 2) must have timeToStart counted down to 2, while the ufo at
        // y 9 keeps 3.
        ufo_circle_move_script ufo = Body("Ufo", x: 2, y: 2).AddComponent<ufo_circle_move_script>();
        ufo_circle_move_script farUfo = Body("FarUfo", y: 9).AddComponent<ufo_circle_move_script>();
        float low = 0, high = 0, swing = 0;

        for (int i = 1; i <= 300; i++)
        {
            Engine.Frame();
            low = Math.Min(low, floater.position.y);
            high = Math.Max(high, floater.position.y);
            swing = Math.Max(swing, Math.Abs(chain.position.x));
            // After the first frame the near frog's velocity must be exactly (0, -10).
            if (i == 1) Assert.Equal(new Vector2(0, -10), frog.GetComponent<Rigidbody2D>().velocity);
            if (i == 60)
            {
                Assert.Equal(1.1f, rocket.speed.y, 3);
                Assert.Equal(2f, ufo.timeToStart, 2);
                Assert.Equal(3f, farUfo.timeToStart);
            }
            if (i == 185) Assert.Equal(0.2f, jolt.position.y, 4);
            if (i == 195) Assert.Equal(0f, jolt.position.y, 4);
        }

        // Comparing with null uses Unity's destroyed-object equality, so this checks that the frog
        // was destroyed.
        Assert.True(frog == null);
        Assert.Equal(new Vector2(0, 0), farFrog.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(-0.5f, low, 3);
        Assert.Equal(0.5f, high, 3);
        Assert.Equal(8f, highFloater.position.y);
        Assert.InRange(swing, 1.9f, 2f);
        Assert.Equal(3f - 5f, chain.position.y, 1);
        Assert.NotEqual(Vector3.zero, rocket.transform.position);
        Assert.InRange(boats[0].position.x, -3.01f, -3f);
        Assert.InRange(boats[1].position.x, 3f, 3.01f);
        Assert.Equal(-1.5f, boats[1].position.y, 2);
        Assert.Equal(new Vector3(1, 0, 0), boats[2].position);
    }
}
