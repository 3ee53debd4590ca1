/*
 * Runs a boss that waits until it passes below GameManager's upper screen border. Each frame after
 * that, it fires every ready child weapon while shotControl is true and roams a box sized by its
 * parent's boxForMoveSize. It draws a new heading at random, or when the next step would leave the
 * box.
 */
using UnityEngine;

public class ufo_boss_script : MonoBehaviour
{
		float moveToX;
		float moveToY;
		public float speed = 5.0f;
		float boxForMoveX;
		float boxForMoveY;
		float standTime = 0.0f;
		int phase = 1;
		/// <summary>
		/// This is public, so other code or the Inspector can stop the firing without stopping the
		/// movement.
		/// </summary>
		public bool shotControl = true;
		
		WeaponScript[] weapons;
		
		MoveScript moveScript;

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
				if (phase == 1)
				{
						if (GameManager.Instance.getUpperBorderScreen() > transform.position.y) {
								phase = 2;
						}
				}
				else
				{
						if (shotControl)
						{
								foreach(WeaponScript weapon in weapons)
								{
										if (weapon != null && weapon.CanAttack)
										{
												weapon.Attack(true);
										}
								}
						}

						// The allowed region is local x within ±boxForMoveX/2 and y from
						// -boxForMoveY up to -1; a 10 by 6 box gives x in [-5, 5] and y in [-6,
						// -1].
						if (transform.localPosition.x + moveToX * speed * Time.deltaTime <= boxForMoveX / 2)
						{
								if (transform.localPosition.x + moveToX * speed * Time.deltaTime >= -1 * boxForMoveX / 2)
								{
										if (transform.localPosition.y + moveToY * speed * Time.deltaTime <= -1)
										{
												if (transform.localPosition.y + moveToY * speed * Time.deltaTime >= -1 * boxForMoveY)
												{
														transform.Translate(new Vector3(moveToX * speed * Time.deltaTime, moveToY * speed * Time.deltaTime, 0));

														// Random.Range(0, 100) gives 0 to 99, so about one
														// moved frame in 100 turns; at 60 frames per second
														// that averages under two seconds.
														if (Random.Range(0, 100) == 10)
														{
																standTime = Random.Range(2, 5);
																changeDirection();
														}
														return;
												}
										}
								}
						}
						// Steps that would leave the box are skipped, not clamped, so the boss
						// holds still until a heading that fits is drawn.
						changeDirection();
				}
		}

		/// <summary>
		/// Integer Random.Range excludes 9, so values run 1 to 8.
		/// </summary>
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
