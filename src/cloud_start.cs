using UnityEngine;

/// <summary>
/// Cloud start.
/// </summary>
public class cloud_start : MonoBehaviour {

	/// <summary>
	/// Destroy this instance.
	/// </summary>
	public void destroy(){
		// Removes the whole GameObject, not just this component.
		Destroy (gameObject);
	}
}
