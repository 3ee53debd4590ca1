using UnityEngine;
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
        HoldPointer(-1.5f, -3);

        Engine.Run(2f);

        Assert.Equal(-1.5f, PlayerScript.Instance.transform.position.x, 3);
        Assert.Null(GameObject.FindGameObjectWithTag("Enemy"));
        Assert.Equal(10, GameManager.Instance.score);
        Assert.Equal(10, PlayerPrefs.GetInt("total_score"));
        Assert.Empty(Engine.errors);
    }
}
