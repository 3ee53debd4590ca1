/*
 * Runs a boss that waits until it passes below GameManager's upper screen border. It then roams a
 * box sized by its parent's boxForMoveSize and fires one randomly chosen child weapon at a time,
 * switching weapons every three or four seconds.
 */
using UnityEngine;

public class truck_super_script : MonoBehaviour
{
		float moveToX;
		float moveToY;
		public float speed = 5.0f;
		float boxForMoveX;
		float boxForMoveY;
		float standTime = 0.0f;
		int phase = 1;
		float timeToChangeWeapon = 0.0f;

		WeaponScript[] weapons;

		MoveScript moveScript;

		/// <summary>
		/// This is an index into weapons; Random.Range(0, 3) gives 0 to 2, so at least three child
		/// WeaponScripts are needed.
		/// </summary>
		int weapon = 1;

	    void Start ()
	    {
				boxForMoveX = GetComponentInParent<boxForMoveSize>().boxForMoveX;
				boxForMoveY = GetComponentInParent<boxForMoveSize>().boxForMoveY;

				changeDirection();

				moveScript = GetComponentInParent<MoveScript>();
	        weapons = GetComponentsInChildren<WeaponScript>();
		}

		void Update ()
	    {
				// This also counts down in phase 1, so the first phase-2 frame already picks a
				// weapon.
				timeToChangeWeapon -= Time.deltaTime;
				if (phase == 1)
				{
						if (GameManager.Instance.getUpperBorderScreen() > transform.position.y) {
								phase = 2;
						}
				}
				else
				{
						// No weapon fires on a frame that picks a new one.
						if (timeToChangeWeapon <= 0) {
								weapon = Random.Range(0, 3);
								timeToChangeWeapon = Random.Range(3, 5);
						} else {
								if (weapons[weapon] != null && weapons[weapon].CanAttack) {
										weapons[weapon].Attack(true);
								}
						}

						
						if (transform.localPosition.x + moveToX * speed * Time.deltaTime <= boxForMoveX/2)
						{
								if (transform.localPosition.x + moveToX * speed * Time.deltaTime >= -1 * boxForMoveX/2)
								{
										if (transform.localPosition.y + moveToY * speed * Time.deltaTime <= -1)
										{
												if (transform.localPosition.y + moveToY * speed * Time.deltaTime >= -1*boxForMoveY)
												{
														transform.Translate(new Vector3(moveToX * speed * Time.deltaTime, moveToY * speed * Time.deltaTime, 0));

														// Here standTime times heading changes while the
														// truck keeps moving: Random.Range(0, 2) gives 0 or
														// 1, so the heading changes again on the next frame
														// or after about a second.
														if (standTime <= 0)
														{
																standTime = Random.Range(0, 2);
																changeDirection();
														}
														else
														{
																standTime -= Time.deltaTime;
														}
														return;
												}
										}
								}
						}
						// Reached only when the step would leave the box; the truck stays put this
						// frame and tries a new heading.
						changeDirection();
				}
		}

		void changeDirection()
	    {
				int randomDirection = Random.Range(1, 9);
				if (randomDirection == 1)
				{
						moveToX = 0;
						moveToY = 1;
				}
				else if (randomDirection == 2)
				{
						moveToX = 1;
						moveToY = 1;
				}
				else if (randomDirection == 3)
				{
						moveToX = 1;
						moveToY = 0;
				}
				else if (randomDirection == 4)
				{
						moveToX = 1;
						moveToY = -1;
				}
				else if (randomDirection == 5)
				{
						moveToX = 0;
						moveToY = -1;
				}
				else if (randomDirection == 6)
				{
						moveToX = -1;
						moveToY = -1;
				}
				else if (randomDirection == 7)
				{
						moveToX = -1;
						moveToY = 0;
				}
				else
				{
						moveToX = -1;
						moveToY = 1;
				}
		}
	void OnDestroy ()
	{
	}
}
