/*
 * Holds the player's hit points and lives, seeding both from GameManager.Instance in Start. Its
 * setters push each change into the PaintHealthBar and PaintLiveCount components on the Player
 * object, and Update destroys that object once is_death is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Controller : MonoBehaviour 
{
    int hp;
    int live_count;
    public int default_hp;
    public int default_live;
    public bool is_death=false;

    GameObject Player;

    // Use this for initialization
    void Start()
    {
        Player = GameObject.Find("Player");

        hp = GameManager.Instance.hp;
        live_count = GameManager.Instance.LiveCount;
    }
    
    // Update is called once per frame
    void Update()
    {
        if (is_death)
        {
						Destroy(Player);
				}
		}

	public int Hp
    {
        
        // The bar reads Hp back, so hp must be stored before barUpdate runs; a PaintHealthBar must
        // sit on the Player object.
        set
        {
            hp = value;
            Player.GetComponent<PaintHealthBar>().barUpdate();
        }

        get
        {
            return hp;
        }
    }


	public int Live
    {
        set
        {
            live_count = value;
            Player.GetComponent<PaintLiveCount>().Update();
        }
        get
        {
            return live_count;
        }
    }

    private bool isGameOver()
    {
        return is_death;
    }
}
