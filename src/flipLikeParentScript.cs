using UnityEngine;

/// <summary>
/// A child that keeps its facing when its parent flips: the parent calls Flip, which mirrors the
/// child back.
/// </summary>
public class flipLikeParentScript : MonoBehaviour {

	public void Flip () {
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}
}
