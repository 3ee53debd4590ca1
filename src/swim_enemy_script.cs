/*
 * Runs an enemy that acts only while its renderer is visible, alternating stand and run stages of
 * random length. Standing, it keeps its collider on and, after an initial delay, fires each ready
 * child weapon. Running, it turns the collider off and slides along local x toward random targets.
 */
using UnityEngine;

public class swim_enemy_script : MonoBehaviour
{
		public float timeToCanAttack = 1.0f;
		public float rangeX = 8.0f;
		public float speed = 1.0f;
		WeaponScript[] weapons;

		bool stageRun;
		float moveToX;
		float timeToChangeStage = 1.0f;
		BoxCollider2D boxCollider;

		void Awake ()
	    {
				weapons = GetComponentsInChildren<WeaponScript>();
				// This is the float Random.Range, so with rangeX 8 the targets fall in [-4, 4]
				// around the local origin.
				moveToX = (Random.Range(0, rangeX) - rangeX / 2);
				boxCollider = GetComponent<BoxCollider2D>();
		}

		void Update ()
	    {
				if (GetComponent<Renderer>().isVisible) {
						if (!stageRun) {
								boxCollider.enabled = true;
								// timeToCanAttack counts down only during visible stand stages.
								if (timeToCanAttack <= 0) {
										foreach (WeaponScript w in weapons) {
												if (w != null && w.CanAttack) {
														w.Attack (true);
												}
										}
								} else {
										timeToCanAttack -= Time.deltaTime;
								}

								if (timeToChangeStage <= 0) {
										timeToChangeStage = Random.Range (0f, 1.5f);
										stageRun = true;
										moveToX = (Random.Range (0, rangeX) - rangeX / 2);
								} else {
										timeToChangeStage -= Time.deltaTime;
								}
						} else {
								boxCollider.enabled = false;
								// Within one step of the target it snaps there and picks a new
								// one, so it never overshoots; the step below then heads for the
								// new target.
								if (Mathf.Abs (transform.localPosition.x - moveToX) < speed * Time.deltaTime) {
										transform.localPosition = new Vector3 (moveToX, transform.localPosition.y, 0);
										moveToX = (Random.Range (0, rangeX) - rangeX / 2);
								}
								if (transform.localPosition.x > moveToX) {
										transform.localPosition -= new Vector3 (speed * Time.deltaTime, 0, 0);
								} else {
										transform.localPosition += new Vector3 (speed * Time.deltaTime, 0, 0);
								}

								if (timeToChangeStage <= 0) {
										timeToChangeStage = Random.Range (0f, 1.5f);
										stageRun = false;
								} else {
										timeToChangeStage -= Time.deltaTime;
								}
						}
				}
		}
}
