/*
 * Sizes and tints a sprite bar to show the parent HealthScript's hp as a percentage, and shows the
 * armor icon and number only while armor is above zero. Start takes the starting hp and bar width
 * as 100%, and barUpdate is called again after each hp or armor change.
 */
using UnityEngine;

public class HealthBarScript : MonoBehaviour {

	private HealthScript health;
	private Vector3 scale;
	private float originalValue;
	private TextMesh armorText;




	public GameObject armorTextGameObject;
	public GameObject armorGameObject;

	private float countHpToPercent = 1;
	private float scaleToPercent = 1;


	// Use this for initialization
	void Start () {
		health = GetComponentInParent<HealthScript>();
		// Sets hp per percent point: a starting hp of 200 gives 2, so a later hp of 100 reads as
		// 50%.
		countHpToPercent =  health.hp / 100f;
		scaleToPercent = transform.localScale.x / 100;


		scale = transform.localScale;
		if (armorTextGameObject) {
			armorText = armorTextGameObject.GetComponent<TextMesh>();	
		}
		armorTextUpdate ();
	}

	public void barUpdate(){
		// Measures the left edge before and after rescaling, then moves the bar back by the
		// difference, so the bar shrinks toward its left end.
		originalValue = GetComponent<Renderer>().bounds.min.x;
		transform.localScale = new Vector3 ((health.hp / countHpToPercent) * scaleToPercent, scale.y, scale.z);
		float newValue = GetComponent<Renderer>().bounds.min.x;
		float move = newValue - originalValue;
		transform.Translate (new Vector3(-move,0,0));



		SpriteRenderer mySprite = GetComponent<SpriteRenderer> ();
		// Red grows as green falls: 100% gives (0,1,0), 50% gives (0.5,0.5,0).
		mySprite.color = new Color(1 - ((health.hp / countHpToPercent) / 100), (health.hp / countHpToPercent) / 100, 0f);
		armorTextUpdate ();
	}
	
	void armorTextUpdate(){
		if (armorGameObject) {
			if(health.getArmor() <= 0){
				armorGameObject.GetComponent<SpriteRenderer>().enabled = false;
				armorTextGameObject.GetComponent<MeshRenderer>().enabled = false;
			}else{
				armorGameObject.GetComponent<SpriteRenderer>().enabled = true;
				armorTextGameObject.GetComponent<MeshRenderer>().enabled = true;
			}
			if (armorText) {
				armorText.text = health.getArmor().ToString();
			}
		}
	}
}
