using UnityEngine;

public class helicopterChainScript : MonoBehaviour {
	
	public float verticalSpeed = 1;
	public float swingSpeed = 2;  //1–5
	public float amplitude = 2;  //0.2–2
	
	
	/// <summary>
	/// Roughly π/2, so cos starts at 0 and the swing begins centred on local x 0.
	/// </summary>
	private float angle = 1.571f;
	
	void Update () {
		if (GetComponent<Renderer> ().isVisible) {
			angle += Time.deltaTime * swingSpeed;
			// x swings ±amplitude about 0 while y sinks verticalSpeed units per second, and only
			// while the renderer is visible.
			transform.localPosition = new Vector3 (Mathf.Cos (angle) * amplitude, transform.localPosition.y - verticalSpeed * Time.deltaTime , 0);
					
		}
	} //BIG END
}
