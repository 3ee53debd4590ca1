/*
 * Fades the sprite in and then asks GameManager for the next level. Without a SpriteRenderer it
 * does so at once.
 */
using UnityEngine;

public class levelEndScript : MonoBehaviour {

	
	private SpriteRenderer colorChange;
	private float alpha = 0;
	
		void Start () {
			colorChange = GetComponent<SpriteRenderer>();
	}

		void Update () {
		
		
			if (colorChange) {
				alpha += 100 * Time.deltaTime;
				// alpha/255 maps the counter to 0..1, reaching full opacity after about 2.55 s at
				// 100 per second.
				colorChange.color = new Color (255, 255, 255, alpha / 255);
					if (alpha > 255) {
			    			GameManager.Instance.loadNextLevel ();
						// Disabling stops Update, so loadNextLevel is requested only once.
						enabled = false;
					}
			} else {
						GameManager.Instance.loadNextLevel ();
						enabled = false;
			}
	}
}
