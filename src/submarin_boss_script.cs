/*
 * Runs a boss that stays at alpha 90 until it passes below the upper screen border given by
 * GameManager. It then alternates between two states. Submerged, it is translucent, has its
 * collider off and roams a box sized by its parent's boxForMoveSize. Surfaced for 2 to 4 seconds,
 * it is opaque and collidable and fires its child weapons. standTime holds the surfaced time left
 * and picks the state each frame.
 */
using UnityEngine;

public class submarin_boss_script : MonoBehaviour
{
		float moveToX;
		float moveToY;
		public float speed = 5.0f;
		float boxForMoveX;
		float boxForMoveY;
		float standTime = 0.0f;
		int phase = 1;
		BoxCollider2D mycollider;
		
		WeaponScript[] weapons;
		
		MoveScript moveScript;

		Animator myAnim;
		SpriteRenderer myRend;

		public AudioClip upperClip;
		public AudioClip underClip;
		public AudioClip changeClip;
		AudioSource audioSource;

		void Start ()
	    {
				boxForMoveX = GetComponentInParent<boxForMoveSize>().boxForMoveX;
				boxForMoveY = GetComponentInParent<boxForMoveSize>().boxForMoveY;
				myAnim = GetComponent<Animator>();
				myRend = GetComponent<SpriteRenderer>();

				changeDirection();

				moveScript = GetComponentInParent<MoveScript>();
	        weapons = GetComponentsInChildren<WeaponScript>();
				mycollider = GetComponent<BoxCollider2D>();
				audioSource = GetComponent<AudioSource> ();
		}

		void Update ()
	    {
				if (phase == 1)
				{
						if (myRend) {
								myRend.color = new Color32(255, 255, 255, 90);
						}
						// phase never goes back to 1, so this check runs only until the first
						// crossing.
						if (GameManager.Instance.getUpperBorderScreen() > transform.position.y) {
								phase = 2;
						}
				}
				else
				{
						if(standTime > 0){
								if(myRend){
									myRend.color = new Color32(255, 255, 255, 255);
								}
								foreach(WeaponScript weapon in weapons)
								{
										if (weapon != null && weapon.CanAttack)
										{
												if (myAnim) {
														myAnim.SetTrigger("shot");
												}
												weapon.Attack(true);
										}
								}
						}
						// Submerged: underClip restarts whenever the audio source is idle, so it
						// keeps repeating while the boss roams.
						if (standTime <= 0)
						{
								mycollider.enabled = false;
								if(audioSource && !audioSource.isPlaying) {
									audioSource.clip = underClip;
									audioSource.Play();
								}
								if(myRend){
									myRend.color = new Color32(255, 255, 255, 90);
								}
								// The next step must keep local x within ±boxForMoveX/2 and y
								// between -boxForMoveY and -1; a 10 by 6 box gives x in [-5, 5]
								// and y in [-6, -1]. Otherwise no step is taken and a new heading
								// is drawn, which can repeat over several frames.
								if (transform.localPosition.x + moveToX * speed * Time.deltaTime <= boxForMoveX / 2)
								{
										if (transform.localPosition.x + moveToX * speed * Time.deltaTime >= -1 * boxForMoveX / 2)
										{
												if (transform.localPosition.y + moveToY * speed * Time.deltaTime <= -1)
												{
														if (transform.localPosition.y + moveToY * speed * Time.deltaTime >= -1 * boxForMoveY)
														{
																transform.Translate(new Vector3(moveToX * speed * Time.deltaTime, moveToY * speed * Time.deltaTime, 0));

																// About one moved frame in a hundred surfaces the
																// boss for 2, 3 or 4 seconds with a new heading.
																if (Random.Range(0, 100) == 10)
																{ 
																		if(audioSource){
																			audioSource.clip = changeClip;
																			audioSource.Play();
																		}
																		standTime = Random.Range(2, 5);
																		changeDirection();
																}
																// Returning skips the changeDirection below, which
																// is reached only when the step would leave the box.
																return;
														}
												}
										}
								}
								changeDirection();
						}
						else
						{
								mycollider.enabled = true;
								standTime -= Time.deltaTime;
								// changeClip marks both surfacing and diving.
								if(standTime <= 0){
									if(audioSource) {
										audioSource.clip = changeClip;
										audioSource.Play();
									}
								}
						}
				}
		}

		/// <summary>
		/// Integer Random.Range excludes 9, so values run 1 to 8. Diagonals are not normalised:
		/// (1,1) at speed 5 covers about 7.07 units per second.
		/// </summary>
		void changeDirection()
	    {
				int randomDirection = Random.Range(1, 9);
				// Values step clockwise from straight up at 1 in 45-degree turns, so 8, the else
				// branch, is up-left.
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
