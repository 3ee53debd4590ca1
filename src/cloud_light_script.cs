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
		// Removes only this component after timeToDestroy seconds; the GameObject stays.
		Destroy (this, timeToDestroy);
	}
}
