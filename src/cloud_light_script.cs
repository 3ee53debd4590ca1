using UnityEngine;

/// <summary>
/// Cloud light script.
/// </summary>
public class cloud_light_script : MonoBehaviour {

	public float timeToDestroy = 1;
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		// Removes the cloud light after timeToDestroy seconds.
		Destroy (gameObject, timeToDestroy);
	}
}
