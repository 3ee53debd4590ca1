/*
 * Pops the enemy out from its hidden local position to ShootingPos and back on a random timer.
 * While fully out it fires its child weapons, and it keeps the animator and its facing in step
 * with the public angelToPlayer, which nothing in this class changes. Awake records the hide
 * position and turns the collider off. Update counts the timer down only while the renderer is
 * visible, then sets isMoving. The Lerp branch runs until the target is reached, then swaps isHide
 * and, on hiding, turns the collider off again.
 */
using UnityEngine;

public class HideEnemyScript : MonoBehaviour {
	private WeaponScript[] weapons;
	private bool isMoving;

	private bool isHide = true;
	public float angelToPlayer = 180;
	public bool canRotate = true;
	public bool canFlip;
	public bool isLookRight;
	private float timeToChangeState = 3;
	public Vector2 ShootingPos = new Vector2(0, 0.5f);
	private Vector2 HidePos;

	private BoxCollider2D SelfCollider;
	private Animator myAnim;
	
	void Awake () {
		weapons = GetComponentsInChildren<WeaponScript> ();
		HidePos = transform.localPosition;
		SelfCollider = GetComponent<BoxCollider2D> ();
		// The collider stays off while hidden. It is enabled once movement starts and disabled
		// again only on arriving back at HidePos.
		SelfCollider.enabled = false;
		myAnim = GetComponent<Animator> ();
	}
	
	void Update () {

		if (GetComponent<Renderer> ().isVisible) {
			if (myAnim && canRotate)
				myAnim.SetFloat ("angel", angelToPlayer);


			//flip
			if (canFlip) {
				//для правой половины
				if (angelToPlayer > -90.99f && angelToPlayer < 90.99f) {
					// In the right half, facing changes only once the angle passes ±40. For
					// example, at -30 a right-facing enemy keeps its facing and at -45 it flips,
					// so small swings around 0 don't cause repeated flips.
					if (isLookRight && angelToPlayer < -40)
						Flip ();
					if (!isLookRight && angelToPlayer > 40)
						Flip ();
				}  //левой
				else {
					
					// Outside the -90.99..90.99 range, a right-facing enemy flips for angles in
					// (0, 150), such as 120, and a left-facing one flips for (-150, 0).
					if (isLookRight && angelToPlayer < 150 && angelToPlayer > 0)
						Flip ();
					
					if (!isLookRight && angelToPlayer > -150 && angelToPlayer < 0)
						Flip ();
				}
			}


			if (!isHide && !isMoving)
			foreach (WeaponScript weapon in weapons) {
				if (weapon != null && weapon.CanAttack) 
				{
					if (myAnim)
						myAnim.SetTrigger("shot");

					weapon.Attack (isEnemy: true); //стреляем
				}
			}

			
			// The countdown runs only while visible, so an off-screen enemy never starts a pop-up,
			// though a move already under way still finishes.
			timeToChangeState -= Time.deltaTime;
		} //прячемся или появляемся
			
		        if (timeToChangeState <= 0 && !isMoving) {      
		                // The first stay lasts 3 s and later ones last 0.1–2 s.
		                timeToChangeState = Random.Range (0.1f, 2f);
		                isMoving = true;
		        }
		
		
		        if (isMoving) {
					SelfCollider.enabled = true;

		                if (isHide) {
		                        // Each frame covers a fixed fraction of the remaining distance:
		                        // 0.2 with the default 0.02 fixed step. Vector2 == compares within
		                        // a small tolerance, so the repeated Lerp eventually counts as
		                        // arrived.
		                        transform.localPosition = Vector2.Lerp (transform.localPosition, ShootingPos, 10 * Time.fixedDeltaTime);
		                        if ((Vector2)transform.localPosition == ShootingPos) {
		                                isMoving = false;
		                                isHide = false;

		                        }
		                } else {
		                        transform.localPosition = Vector2.Lerp (transform.localPosition, HidePos, 10 * Time.fixedDeltaTime);
		                        if ((Vector2)transform.localPosition == HidePos) {
		                                isMoving = false;
		                                isHide = true;
										SelfCollider.enabled = false;
		                        }// не двигаемся
		                }
		        }



	} //end update





	/// <summary>
	/// Toggles the facing flag, mirrors the x scale and also flips the first flipLikeParentScript
	/// found in the children, if any.
	/// </summary>
	void Flip () {
		isLookRight = !isLookRight;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;

		flipLikeParentScript fS = GetComponentInChildren<flipLikeParentScript> ();
		if (fS)
			fS.Flip ();

		transform.localScale = theScale;
	} //конец flip
}
