/*
 * Shows the sprite for 0.1 seconds of frame time, then hides it, and destroys the object 8.3
 * seconds after Start.
 */
using UnityEngine;

public class LightingScript : MonoBehaviour {
	
	private float showingTime = 0.1f;
	
	void Start () {
		Destroy (gameObject, 8.3f);
	}
	
	void Update () {
		if(showingTime > 0)  {
			showingTime -= Time.deltaTime;
			if (showingTime <= 0) GetComponent<SpriteRenderer>().enabled = false;	
		}
	}	
}
