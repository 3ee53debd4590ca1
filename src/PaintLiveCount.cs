/*
 * Shows the Controller's Live value in this object's UI Text, refreshed every frame and also
 * whenever Controller.Live is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaintLiveCount : MonoBehaviour
{

    Text live_count_text;

    public GameObject Player;

    void Start()
    {
        live_count_text = gameObject.GetComponent<Text>();
        Player = GameObject.Find("Player");
    }

    public void Update()
    {
        live_count_text.text = Player.GetComponent<Controller>().Live.ToString();
    }
}
