/*
 * Tracks hit points and lives starting from the defaults on the Player's Controller. Each frame it
 * spends a life to refill hp at zero, or sets Controller.is_death when no lives remain. Its
 * write-only setters copy every value into Controller, which redraws the UI.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
    int hp;
    int live_count;
    int default_hp;
    int default_live;

    GameObject Player;

    void Start()
    {
        Player = GameObject.Find("Player");
        default_hp = Player.GetComponent<Controller>().default_hp;
        default_live = Player.GetComponent<Controller>().default_live;
        hp = default_hp;
        live_count = default_live;
    }

    void Update()
    {
        if (live_count == 0 && hp == 0)
        {
						Player.GetComponent<Controller>().is_death = true;
        }
        else
        {
            // Only an hp of exactly 0 counts. With default_hp 100 and 3 lives, this leaves 2 lives
            // and 100 hp.
            if (hp == 0)
            {
                Live = live_count - 1;
                Hp = default_hp;
            }
        }
    }

    public int Hp
    {
        set
        {
            hp = value;
            Player.GetComponent<Controller>().Hp = value;
        }
    }


    public int Live
    {
        set
        {
            live_count = value;
            Player.GetComponent<Controller>().Live = value;
        }
    }
}
