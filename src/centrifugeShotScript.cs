/*
 * Moves this object on an outward spiral about its parent. The radius grows from 0.1 until it
 * passes 3, and the angle in radians wraps after a turn. The object also spins 10 degrees each
 * frame.
 */
using UnityEngine;

/// <summary>
/// Centrifuge shot script.
/// </summary>
public class centrifugeShotScript : MonoBehaviour {

	private float radius = 0.1f;
	public float angle = 0f;
	public float speedRotation = 1;
	public float speedIncRadius = 1;
	void Update () {

		if (radius < 3f) {
			radius += Time.deltaTime*speedIncRadius;
			
		}
		transform.localPosition = new Vector3(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius, 0);
		
		transform.Rotate(new Vector3(0,0,10));
		
		if (angle > Mathf.PI * 2)
		{
			angle = 0;
		}
		else
			angle += Time.deltaTime*speedRotation;
		
		
	}// upd
}
