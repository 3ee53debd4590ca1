/*
 * Tests of the player ship and the simpler Controller and Health set. They cover pointer movement,
 * shooting an enemy for score, freeze and shocker hits, the cloud box that blocks shots for a
 * while, and taking lives until death. Ship registers the shot prefab, builds a stage with the
 * player at (0, -3), runs 0.05 seconds and returns its health. EnemyShot drops an enemy shot on
 * the ship's row at the given x.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void HeldPointerMovesTheShipWhoseShotsKillAnEnemyForScore()
    {
        ShotPrefab("FireShoot1");
        Engine.RegisterScene("Stage1_1", () =>
        {
            Stage();
            Player(0, -3);
            Enemy(-1.5f, 3, hp: 2);
        });
        Engine.LoadScene("Stage1_1");
        // Holding the pointer under the enemy's column moves the ship there. Its shots kill the
        // 2-hp enemy and add 10 to both the score and total_score.
        HoldPointer(-1.5f, -3);

        Engine.Run(2f);

        Assert.Equal(-1.5f, PlayerScript.Instance.transform.position.x, 3);
        Assert.Null(GameObject.FindGameObjectWithTag("Enemy"));
        Assert.Equal(10, GameManager.Instance.score);
        Assert.Equal(10, PlayerPrefs.GetInt("total_score"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void FreezeStopsOnlyTheMovingAndShockerStopsTheShipForTheirTime()
    {
        HealthScript ship = Ship();
        // A freeze shot stops movement for about a second while shooting goes on: the ship stays
        // at x 0 after 0.9 seconds but moves after 1.1.
        EnemyShot(0).freeze = true;
        Engine.Run(0.05f);
        HoldPointer(2, -3);
        Engine.Run(0.9f);
        Assert.Equal(0f, ship.transform.position.x);
        Assert.NotNull(GameObject.Find("FireShoot1(Clone)"));
        Engine.Run(0.2f);
        Assert.True(ship.transform.position.x > 0.5f);

        // The pointer is released and the ship gets 0.3 seconds to settle before its x is
        // recorded.
        Input.mouseHeld = false;
        Engine.Run(0.3f);
        float x = ship.transform.position.x;
        // A shocker shot also blocks control. Two one-point hits leave the ship at 8 of 10 hp.
        EnemyShot(x).shocker = true;
        Engine.Run(0.05f);
        HoldPointer(-2, -3);
        Engine.Run(0.9f);
        Assert.Equal(x, ship.transform.position.x);
        Assert.False(PlayerScript.Instance.canControl);
        Engine.Run(0.2f);
        Assert.True(ship.transform.position.x < x - 0.5f);
        Assert.Equal(8, ship.hp);
    }

    [Fact]
    public void CloudBoxKeepsShotsOffUntilCloudTimeRunsOut()
    {
        HealthScript ship = Ship();
        // Touching the cloud box consumes it within 0.05 seconds. A shot about 4.9 seconds later
        // does no harm, while one about 0.35 seconds after that takes 1 hp.
        GameObject cloud = Body("CloudBox", "cloudBox", 0, -3);
        Engine.Run(0.05f);
        Assert.True(cloud == null);
        Engine.Run(4.8f);
        EnemyShot(0);
        Engine.Run(0.05f);
        Assert.Equal(10, ship.hp);
        Engine.Run(0.3f);
        EnemyShot(0);
        Engine.Run(0.05f);
        Assert.Equal(9, ship.hp);

        // DestroyPlayer removes the Player-tagged object within 0.05 seconds.
        PlayerScript.Instance.DestroyPlayer();
        Engine.Run(0.05f);
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
    }

    [Fact]
    public void SimpleHpTakesALifeAndRefillsThenDestroysThePlayerAtZeroBoth()
    {
        GameObject player = Body("Player");
        // The starting x scale of 2 lets the health bar's scaling be measured: hp 5 of 10 halves
        // it to 1.
        player.transform.localScale = new Vector3(2, 1, 1);
        Controller controller = player.AddComponent<Controller>();
        controller.default_hp = 10;
        controller.default_live = 1;
        Health health = player.AddComponent<Health>();
        player.AddComponent<PaintHealthBar>();
        player.AddComponent<Text>();
        player.AddComponent<PaintLiveCount>();
        Engine.Run(0.05f);

        health.Hp = 5;
        Assert.Equal(1f, player.transform.localScale.x, 3);
        Assert.Equal(-1f, player.GetComponent<Renderer>().bounds.min.x, 3);
        // At half hp the green channel drops to 0.5.
        Assert.Equal(0.5f, player.GetComponent<SpriteRenderer>().color.g, 3);

        // Hitting 0 with one life left uses that life, refills hp to 10, writes "0" to the life
        // text and restores the full scale.
        health.Hp = 0;
        Engine.Run(0.05f);
        Assert.Equal(10, controller.Hp);
        Assert.Equal(0, controller.Live);
        Assert.Equal("0", player.GetComponent<Text>().text);
        Assert.Equal(2f, player.transform.localScale.x, 3);

        // Hitting 0 again with no lives left marks death and destroys the player object.
        health.Hp = 0;
        Engine.Run(0.1f);
        Assert.True(controller.is_death);
        Assert.Null(GameObject.Find("Player"));
        Assert.Empty(Engine.errors);
    }

    private static HealthScript Ship()
    {
        ShotPrefab("FireShoot1");
        Stage();
        HealthScript ship = Player(0, -3);
        Engine.Run(0.05f);
        return ship;
    }

    private static ShotScript EnemyShot(float x)
    {
        ShotScript shot = Body("EnemyShot", "Untagged", x, -3).AddComponent<ShotScript>();
        shot.isEnemyShot = true;
        return shot;
    }
}
