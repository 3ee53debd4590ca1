/*
 * Tests for damage, pickups, the health bar, lives, the death zone and bonus drops, built from the
 * shared scene helpers. Ship registers the default shot prefab and puts a player at (0, −3), where
 * each helper-made shot or box lands on it. Bar adds a health-bar child two units wide. Shot
 * builds a body with a ShotScript of given damage and side. Take counts live copies of a name by
 * renaming each one found, so a later count skips them.
 */
using UnityEngine;
using Xunit;

public class DamageTests : SceneTest
{
    [Fact]
    public void PlayerShotHurtsAnEnemyAndIsSpent()
    {
        Stage();
        HealthScript enemy = Enemy(0, 3);
        ShotScript shot = Shot(0, 3, 2, enemyShot: false);

        Engine.Run(0.05f);

        // The helper enemy starts with 3 hp, so a 2-damage player shot leaves 3 − 2 = 1. The spent
        // shot is deactivated, not destroyed.
        Assert.Equal(1, enemy.hp);
        Assert.False(shot.gameObject.activeSelf);
    }

    [Fact]
    public void OwnSideShotsDoNoHarmOffScreenShotsAreSpentAndEnemyArmourIsIgnored()
    {
        Stage();
        HealthScript enemy = Enemy(0, 3);
        enemy.armor = 5;
        // This shot is on the enemy's own side: it must do nothing and stay active.
        ShotScript own = Shot(0, 3, 1, enemyShot: true);
        // At y 7 the enemy is out of view. The player shot there is spent without harming it.
        HealthScript away = Enemy(0, 7);
        ShotScript spent = Shot(0, 7, 1, enemyShot: false);
        Engine.Run(0.05f);
        Assert.Equal(3, enemy.hp);
        Assert.True(own.gameObject.activeSelf);
        Assert.Equal(3, away.hp);
        Assert.False(spent.gameObject.activeSelf);

        // A 1-damage player shot then takes hp from 3 to 2 with the enemy's 5 armour left
        // untouched.
        Shot(0, 3, 1, enemyShot: false);
        Engine.Run(0.05f);
        Assert.Equal(2, enemy.hp);
        Assert.Equal(5, enemy.armor);
    }

    [Fact]
    public void KillsAddScoreAndFragsAndSometimesDropABonus()
    {
        Engine.RegisterPrefab("HealthBox", Make("HealthBox"));
        Engine.RegisterPrefab("WeaponBox", Make("WeaponBox"));
        Stage();
        int health = 0, weapon = 0;
        // Sixty one-hp enemies are killed one at a time. Take renames each drop after counting it,
        // so later passes don't count it again.
        for (int i = 0; i < 60; i++)
        {
            Enemy(0, 0, hp: 1);
            Shot(0, 0, 1, enemyShot: false);
            Engine.Run(0.05f);
            health += Take("HealthBox(Clone)");
            weapon += Take("WeaponBox(Clone)");
        }
        // 60 kills giving 600 points means 10 score per kill; each kill also adds one to the saved
        // total_frags.
        Assert.Equal(600, GameManager.Instance.score);
        Assert.Equal(60, PlayerPrefs.GetInt("total_frags"));
        // Between 6 and 20 drops from 60 kills, with both kinds seen at least once.
        Assert.InRange(health + weapon, 6, 20);
        Assert.True(health > 0 && weapon > 0);
    }

    [Fact]
    public void HealthBoxHealsUpToTheStartingHpAndWeaponBoxAlwaysSwitchesWeapon()
    {
        // These two shot prefabs, along with FireShoot1 from Ship, are weapons a weapon box can
        // switch to.
        ShotPrefab("fractionShot", rate: 0.5f);
        ShotPrefab("frostFireShoot1", rate: 0.1f);
        HealthScript ship = Ship();
        Engine.Run(0.05f);
        ship.hp = 9;
        GameObject box = Body("HealthBox", "Untagged", 0, -3);
        box.AddComponent<healthBoxScript>().plusHp = 2;
        Engine.Run(0.05f);
        // Hp 9 plus 2 is capped at the starting 10. The used box turns its collider off at once
        // and is gone half a second later.
        Assert.Equal(10, ship.hp);
        Assert.False(box.GetComponent<BoxCollider2D>().enabled);
        ship.hp = 5;
        Body("HealthBox", "Untagged", 0, -3).AddComponent<healthBoxScript>().plusHp = 2;
        Engine.Run(0.5f);
        Assert.Equal(7, ship.hp);
        Assert.True(box == null);

        WeaponScript gun = ship.GetComponentInChildren<WeaponScript>();
        // Sixteen pickups in a row must each change actualWeapon and set the player's gun to the
        // new shot.
        for (int i = 0; i < 16; i++)
        {
            string before = GameManager.Instance.actualWeapon;
            Body("WeaponBox", "Untagged", 0, -3).AddComponent<WeaponBox>();
            Engine.Run(0.05f);
            Assert.NotEqual(before, GameManager.Instance.actualWeapon);
            Assert.Equal(GameManager.Instance.actualWeapon, gun.shotName);
        }
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void ArmourBoxArmourTakesHitsPassesTheRestOnAndShowsOnTheBar()
    {
        HealthScript ship = Ship();
        HealthBarScript bar = Bar(ship);
        GameObject icon = Make("ArmorIcon", "Untagged", 1, -2, bar.gameObject);
        icon.AddComponent<SpriteRenderer>();
        GameObject number = Make("ArmorText", "Untagged", 1, -2, bar.gameObject);
        number.AddComponent<MeshRenderer>();
        TextMesh text = number.AddComponent<TextMesh>();
        bar.armorGameObject = icon;
        bar.armorTextGameObject = number;
        Engine.Run(0.05f);
        // With no armour at the start, the armour icon is hidden.
        Assert.False(icon.GetComponent<SpriteRenderer>().enabled);

        Body("ArmorBox", "Untagged", 0, -3).AddComponent<armorBoxScript>().plusArmor = 5;
        Engine.Run(0.05f);
        Assert.Equal(5, ship.armor);
        Assert.True(icon.GetComponent<SpriteRenderer>().enabled && number.GetComponent<MeshRenderer>().enabled);
        Assert.Equal("5", text.text);

        // A 3-damage hit is fully absorbed by 5 armour, leaving 2 armour and hp 10.
        Shot(0, -3, 3);
        Engine.Run(0.05f);
        Assert.Equal(2, ship.armor);
        Assert.Equal(10, ship.hp);
        // A 4-damage hit uses up the last 2 armour and passes 4 − 2 = 2 to hp, leaving 8; at zero
        // armour the icon and number hide again and the text reads "0".
        Shot(0, -3, 4);
        Engine.Run(0.05f);
        Assert.Equal(0, ship.armor);
        Assert.Equal(8, ship.hp);
        Assert.False(icon.GetComponent<SpriteRenderer>().enabled || number.GetComponent<MeshRenderer>().enabled);
        Assert.Equal("0", text.text);
    }

    [Fact]
    public void HitShrinksTheBarTowardItsLeftEdgeAndTurnsItRed()
    {
        HealthScript ship = Ship();
        HealthBarScript bar = Bar(ship);
        Engine.Run(0.05f);

        Shot(0, -3, 5);
        Engine.Run(0.05f);

        // The bar is 2 wide. After a 5-damage hit on the 10 hp ship its x scale halves to 1 and
        // its left edge stays at −1. At half hp both red and green read 0.5.
        Assert.Equal(1f, bar.transform.localScale.x, 3);
        Assert.Equal(-1f, bar.GetComponent<Renderer>().bounds.min.x, 3);
        Color color = bar.GetComponent<SpriteRenderer>().color;
        Assert.Equal(0.5f, color.r, 3);
        Assert.Equal(0.5f, color.g, 3);
    }

    [Fact]
    public void LostLifeRefillsHpAndShieldsUntilNoLifeIsLeft()
    {
        HealthScript ship = Ship();
        Engine.Run(0.05f);
        ship.hp = 1;
        // The weapon is switched first, so after the lost life the gun's shot can be checked
        // against actualWeapon.
        GameManager.Instance.actualWeapon = "fractionShot";
        Shot(0, -3, 1);
        Engine.Run(0.05f);
        // A fatal hit with lives left refills hp to 10, leaves one life and counts a death in the
        // saved total.
        Assert.Equal(10, ship.hp);
        Assert.Equal(ship.GetComponentInChildren<WeaponScript>().shotName, GameManager.Instance.actualWeapon);
        Assert.Equal(1, GameManager.Instance.LiveCount);
        Assert.Equal(1, PlayerPrefs.GetInt("total_deaths"));
        Engine.Run(1.8f);
        // A hit 1.8 s after the lost life does no damage. Another 0.3 s later, hits land again.
        Shot(0, -3, 1);
        Engine.Run(0.05f);
        Assert.Equal(10, ship.hp);

        Engine.Run(0.3f);
        GameManager.Instance.LiveCount = 0;
        ship.hp = 1;
        Shot(0, -3, 1);
        Engine.Run(0.05f);
        // With no lives left, a fatal hit pushes LiveCount below zero and hp stays at 0.
        Assert.True(GameManager.Instance.LiveCount < 0);
        Assert.Equal(0, ship.hp);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void DeathZoneRemovesEnemiesOnly()
    {
        Stage();
        HealthScript enemy = Enemy(0, 20);
        HealthScript other = Enemy(0.5f, 20);
        // Same zone, different tag: only the object tagged Enemy is removed.
        other.tag = "Untagged";
        Body("DeathZone", "DeathZone", 0, 20);

        Engine.Run(0.05f);

        Assert.True(enemy == null);
        Assert.True(other != null);
    }

    [Fact]
    public void BonusDropGivesHealthAndWeaponBoxesOneFifthOfTheTimeEach()
    {
        BonusDropScript drop = Make("Drop").AddComponent<BonusDropScript>();
        string[] names = { "healthBox_1", "healthBox_2", "healthBox_3", "weaponBox_1", "weaponBox_2", "weaponBox_3", "weaponBox_4", "weaponBox_5" };
        foreach (string name in names)
        {
            GameObject box = Make(name);
            Engine.RegisterPrefab(name, box);
            // Reflection fills the public field named after each box with its transform, so each
            // of the eight names needs a field of exactly that name.
            typeof(BonusDropScript).GetField(name).SetValue(drop, box.transform);
        }
        Transform at = Make("At", "Untagged", 1, 2).transform;
        for (int i = 0; i < 1000; i++) drop.spawnBonus(at);

        int[] counts = new int[names.Length];
        for (int i = 0; i < names.Length; i++) counts[i] = Take(names[i] + "(Clone)");
        Assert.All(counts, c => Assert.True(c > 10));
        // Out of 1000 drops, each group should land near 200, one fifth, with 170..230 allowed;
        // every single box must still show up more than 10 times.
        Assert.InRange(counts[0] + counts[1] + counts[2], 170, 230);
        Assert.InRange(counts[3] + counts[4] + counts[5] + counts[6] + counts[7], 170, 230);
        // Take has renamed every copy to "taken", and any one of them must sit at the spawn point
        // (1, 2, 0).
        Assert.Equal(new Vector3(1, 2, 0), GameObject.Find("taken").transform.position);
    }

    private static HealthScript Ship()
    {
        ShotPrefab("FireShoot1");
        Stage();
        return Player(0, -3);
    }

    private static HealthBarScript Bar(HealthScript owner)
    {
        GameObject bar = Make("Bar", "Untagged", 0, -2, owner.gameObject);
        bar.AddComponent<SpriteRenderer>();
        bar.transform.localScale = new Vector3(2, 0.2f, 1);
        return bar.AddComponent<HealthBarScript>();
    }

    private static ShotScript Shot(float x, float y, int damage, bool enemyShot = true)
    {
        ShotScript shot = Body("Shot", "Untagged", x, y).AddComponent<ShotScript>();
        shot.damage = damage;
        shot.isEnemyShot = enemyShot;
        return shot;
    }

    /// <summary>Counts the live objects of that name and renames them so they count once.</summary>
    private static int Take(string name)
    {
        int n = 0;
        // Find returns one live object of that name; renaming it makes the next Find move on, and
        // the loop ends when none is left.
        for (GameObject go; (go = GameObject.Find(name)) != null; n++) go.name = "taken";
        return n;
    }
}
