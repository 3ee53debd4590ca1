/*
 * Tests WeaponScript firing and EnemyScript aiming, flipping and reloading by stepping the
 * simulated Engine and counting spawned shots. Fire calls Attack once per frame for a span of
 * time. Take renames every object found under a clone name to taken, so each count holds only
 * shots made since the previous call, and a test can later find a shot by the name taken. Gun
 * builds a bare weapon that fires Bullet. Shooter builds an enemy body with a rotating weapon arm
 * and registers Bullet at the given rate.
 */
using UnityEngine;
using Xunit;

public class WeaponTests : SceneTest
{
    [Fact]
    public void WeaponFiresMarkedShotsAtThePrefabRateAlongItsUp()
    {
        ShotPrefab("Bullet", rate: 0.5f);
        WeaponScript gun = Gun(0, 0);
        // A 180-degree turn about z points the gun's up downward, so its shots travel toward
        // negative y.
        gun.transform.rotation = Quaternion.AngleAxis(180, Vector3.forward);

        int shots = Fire(gun, 0.9f);

        // With a 0.5 s rate over 0.9 s, two shots fit: the first at once and one after 0.5 s.
        Assert.Equal(2, shots);
        GameObject shot = GameObject.Find("taken");
        Assert.True(shot.GetComponent<ShotScript>().isEnemyShot);
        Assert.True(shot.transform.position.y < -4);
        Assert.Equal(0f, shot.transform.position.x, 3);
    }

    [Fact]
    public void ForcedRateMagazineReloadAndSetWeaponChangeTheRate()
    {
        ShotPrefab("Bullet", rate: 0.5f);
        ShotPrefab("Rapid", rate: 0.21f);
        WeaponScript forced = Gun(0, 0);
        // shootingRateForce overrides the prefab's 0.5 s rate, so 0.11 s over one second is
        // expected to give 9 shots.
        forced.shootingRateForce = 0.11f;
        WeaponScript magazine = Gun(1, 0);
        magazine.shootingRateForce = 0.11f;
        magazine.canReload = true;
        // The magazine gun fires its 3 shots within 1.1 s, then waits out the 1 s reloadTime; the
        // following 0.2 s window yields one more shot.
        magazine.magazineSize = 3;
        magazine.reloadTime = 1f;
        Engine.Frame();

        Assert.Equal(9, Fire(forced, 1f));
        Assert.Equal(3, Fire(magazine, 1.1f));
        Assert.Equal(1, Fire(magazine, 0.2f));

        // Five Rapid shots in one second match Rapid's own 0.21 s rate rather than the forced 0.11
        // s, which would give 9.
        forced.setWeapon("Rapid");
        Assert.Equal("Rapid", forced.shotName);
        Assert.Equal(5, Fire(forced, 1f, "Rapid(Clone)"));
    }

    [Fact]
    public void RotatedWeaponAimsItsShotsAtThePlayer()
    {
        ShotPrefab("Bullet");
        // The target sits at x -2, left of the gun, so with rotateLikeWeapon the shot's up is
        // expected to be (-1, 0).
        Body("Target", "Player", -2, 0);
        WeaponScript gun = Gun(0, 0);
        gun.rotateLikeWeapon = true;

        // With enemy false, Attack marks the shot as a player shot; 0.02 s is enough for the first
        // shot.
        Fire(gun, 0.02f, enemy: false);

        Transform shot = GameObject.Find("taken").transform;
        Assert.Equal(-1f, shot.up.x, 3);
        Assert.Equal(0f, shot.up.y, 3);
        Engine.Run(0.1f);
        Assert.True(shot.position.x < -0.5f);
        Assert.False(shot.GetComponent<ShotScript>().isEnemyShot);
    }

    [Fact]
    public void EnemyOnScreenAimsAtThePlayerAndShootsItAfterItsDelay()
    {
        ShotPrefab("FireShoot1");
        Stage();
        HealthScript player = Player(0, -3);
        // (2, 2) lies inside the camera view of x -3..3, y -5..5; the shooter at (0, 8) is above
        // it, and its Far shots are expected never to appear.
        EnemyScript enemy = Shooter(2, 2, 0.3f);
        ShotPrefab("Far");
        Shooter(0, 8, 0.3f).GetComponentInChildren<WeaponScript>().shotName = "Far";

        // No Bullet appears in the first 0.9 s. By 1.9 s the enemy has fired and hit the player
        // for 1 to 3 damage.
        Engine.Run(0.9f);
        Assert.Equal(0, Take("Bullet(Clone)"));
        Engine.Run(1f);

        Assert.True(Take("Bullet(Clone)") > 0);
        Assert.InRange(player.hp, 7, 9);
        Transform gun = enemy.GetComponentInChildren<WeaponScript>().transform;
        // The weapon's up must equal the normalized vector from the gun to the player.
        Vector3 aim = Vector3.Normalize(player.transform.position - gun.position);
        Assert.Equal(aim.x, gun.up.x, 3);
        Assert.Equal(aim.y, gun.up.y, 3);
        Assert.Equal(0, Take("Far(Clone)"));
    }

    [Fact]
    public void EnemyFlipsPastFortyDegreesAndKeepsItsFlipChildFacing()
    {
        Stage();
        EnemyScript enemy = Shooter(0, 0);
        enemy.canFlip = true;
        enemy.isLookRight = true;
        GameObject child = Make("Arm", "Untagged", 0, 0, enemy.gameObject);
        child.AddComponent<flipLikeParentScript>();
        GameObject player = Make("Target", "Player", -1, 2);

        // From the enemy at the origin, (-1, 2) is about 27 degrees left of straight up and (2, 1)
        // is to the right, so a right-facing enemy keeps facing right. (-2, 1) is about 63 degrees
        // left of up and is expected to flip it.
        foreach (Vector3 at in new[] { new Vector3(-1, 2, 0), new Vector3(2, 1, 0) })
        {
            player.transform.position = at;
            Engine.Run(0.1f);
            Assert.True(enemy.isLookRight);
            Assert.Equal(1f, enemy.transform.localScale.x);
        }

        player.transform.position = new Vector3(-2, 1, 0);
        Engine.Run(0.1f);
        Assert.False(enemy.isLookRight);
        Assert.Equal(-1f, enemy.transform.localScale.x);
        // The parent's x scale is -1 while the child's world x scale stays 1, so
        // flipLikeParentScript cancels the parent's flip.
        Assert.Equal(1f, child.transform.lossyScale.x);

        player.transform.position = new Vector3(2, 1, 0);
        Engine.Run(0.1f);
        Assert.True(enemy.isLookRight);
    }

    [Fact]
    public void EnemyWaitsItsReloadBeforeEachMagazine()
    {
        Stage();
        // timeToCanAttack 0 leaves the 0.5 s reload as the only delay before each volley of 3.
        EnemyScript Reloading(float rate)
        {
            EnemyScript shooter = Shooter(0, 0, rate);
            shooter.timeToCanAttack = 0;
            shooter.canReload = true;
            shooter.magazine = 3;
            shooter.reloadTime = 0.5f;
            return shooter;
        }
        EnemyScript enemy = Reloading(0.01f);

        // There are no shots by 0.45 s and three by 0.65 s. None follow in the next 0.3 s, then
        // three more by 1.25 s, so each magazine comes after a 0.5 s wait.
        Engine.Run(0.45f);
        Assert.Equal(0, Take("Bullet(Clone)"));
        Engine.Run(0.2f);
        Assert.Equal(3, Take("Bullet(Clone)"));
        Engine.Run(0.3f);
        Assert.Equal(0, Take("Bullet(Clone)"));
        Engine.Run(0.3f);
        Assert.Equal(3, Take("Bullet(Clone)"));

        // A slower weapon still fires the whole magazine: it counts volleys, not frames.
        GameObject.Destroy(enemy.gameObject);
        // At a 0.1 s rate, three shots after the 0.5 s wait end near 0.7 s, inside the 0.8 s run.
        Reloading(0.1f);
        Engine.Run(0.8f);
        Assert.Equal(3, Take("Bullet(Clone)"));
    }

    /// <summary>
    /// Callers register a Bullet prefab before building a Gun.
    /// </summary>
    private static WeaponScript Gun(float x, float y)
    {
        WeaponScript gun = Make("Gun", "Untagged", x, y).AddComponent<WeaponScript>();
        gun.shotName = "Bullet";
        return gun;
    }

    /// <summary>An enemy on screen with a weapon that turns to the player and fires a fast shot.</summary>
    private static EnemyScript Shooter(float x, float y, float rate = 0.01f)
    {
        // Bullet is registered on every call, with that call's rate.
        ShotPrefab("Bullet", rate: rate);
        GameObject body = Body("Shooter", "Enemy", x, y);
        EnemyScript enemy = body.AddComponent<EnemyScript>();
        // The arm is a child of the body, so GetComponentInChildren on the enemy finds its
        // WeaponScript.
        GameObject arm = Make("Weapon", "Untagged", x, y, body);
        arm.AddComponent<EnemyWeaponRotation>();
        arm.AddComponent<WeaponScript>().shotName = "Bullet";
        return enemy;
    }

    /// <summary>Calls Attack each frame as a firing script does and counts the new shots.</summary>
    private static int Fire(WeaponScript gun, float seconds, string shot = "Bullet(Clone)", bool enemy = true)
    {
        int count = 0;
        // Stepping t by Engine.frameTime gives about seconds divided by the frame time Attack
        // calls.
        for (float t = 0; t < seconds; t += Engine.frameTime)
        {
            Engine.Frame();
            gun.Attack(enemy);
            // Taking after each Attack counts and renames that pass's new shots, so none is
            // counted twice.
            count += Take(shot);
        }
        return count;
    }

    private static int Take(string name)
    {
        int n = 0;
        // Renaming each found object to taken keeps Find from returning it again. That ends the
        // loop and leaves only newer shots for the next call.
        for (GameObject go; (go = GameObject.Find(name)) != null; n++) go.name = "taken";
        return n;
    }
}
