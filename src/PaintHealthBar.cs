/*
 * Resizes and recolours this sprite to show Controller.Hp as a fraction of the Hp read in Start,
 * while keeping the sprite's left edge in place.
 */
using UnityEngine;

public class PaintHealthBar : MonoBehaviour
{
    GameObject Player;
    Vector3 scale;
    float originalValue;
    float countHpToPercent = 1.0f;
    float scaleToPercent = 1.0f;

	void Start ()
    {
        Player= GameObject.Find("Player");
        // A starting Hp of 50 and an x scale of 2 give 0.5 and 0.02, so a later Hp of 25 yields a
        // width of 25 / 0.5 * 0.02 = 1, half the bar, with red and green at 0.5 each.
        countHpToPercent = Player.GetComponent<Controller>().Hp/ 100f;
        scaleToPercent = transform.localScale.x / 100;
        scale = transform.localScale;
    }

    public void barUpdate()
    {
				originalValue = GetComponent<Renderer>().bounds.min.x;

				transform.localScale = new Vector3(Player.GetComponent<Controller>().Hp / countHpToPercent * scaleToPercent, scale.y, scale.z);
        float currentValue = GetComponent<Renderer>().bounds.min.x;

        float differenceValue = currentValue - originalValue;
				
				transform.Translate(new Vector3(-differenceValue, 0, 0));

				SpriteRenderer spriteRend = GetComponent<SpriteRenderer>();
				spriteRend.color = new Color(1-Player.GetComponent<Controller>().Hp/ countHpToPercent /100, Player.GetComponent<Controller>().Hp / countHpToPercent/ 100, 0);
				
		}
}
