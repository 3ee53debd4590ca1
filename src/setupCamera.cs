/*
 * Sets the orthographic view to 10.2 units wide on any screen and moves the DeathZone object to 2
 * units below the bottom edge.
 */
using UnityEngine;

/// <summary>
/// Setup camera.
/// </summary>
public class setupCamera : MonoBehaviour {

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
			// orthographicSize is half the view height, so height 5.1 times the aspect makes half
			// the width 5.1.
			GetComponent<Camera>().orthographicSize = 5.1f/Screen.width * Screen.height;

			GameObject dead = GameObject.FindGameObjectWithTag("DeathZone");
			dead.transform.position = new Vector3(dead.transform.position.x , GetComponent<Camera>().ScreenToWorldPoint (new Vector3(0,0,0)).y-2, dead.transform.position.z);
	}
}
