/*
 * Runs a boss that waits until it passes below GameManager's upper screen border, then roams a box
 * sized by its parent's boxForMoveSize while cycling between shown and hidden. While shown, it
 * fires its ready weapons each frame, spawns a cloud_green prefab after timeToLost, and disables
 * its sprites and collider after lostingTime more. While hidden for hideTime, it spawns another
 * cloud, waits lostingTime again, and reappears with the timers restored from the copies saved in
 * Start.
 */
using UnityEngine;

public class ufo_super_script : MonoBehaviour
{
		float moveToX;
		float moveToY;
		public float speed = 5.0f;
		float boxForMoveX;
		float boxForMoveY;
		float standTime = 0.0f;
		int phase = 1;
		
		public float timeToLost = 7.0f;
		float timeToLostSave;
		public float lostingTime = 1.0f;
		float lostingTimeSave;
		public float hideTime = 3.0f;
		float hideTimeSave;
		/// <summary>
		/// This is not Renderer.isVisible: the flag tracks the shown and hidden cycle.
		/// </summary>
		bool isVisible = true;
		
		BoxCollider2D boxCollider;
		WeaponScript[] weapons;
		SpriteRenderer[] spriteRenderers;
		SpriteRenderer spriteRenderer;
		
		MoveScript moveScript;

		public GameObject laser;
	    Animator laserAnim;
		Animator myAnim;
		
	    void Start ()
	    {
				boxForMoveX = GetComponentInParent<boxForMoveSize>().boxForMoveX;
				boxForMoveY = GetComponentInParent<boxForMoveSize>().boxForMoveY;
				timeToLostSave = timeToLost;
				lostingTimeSave = lostingTime;
				hideTimeSave = hideTime;

				changeDirection();

				moveScript = GetComponentInParent<MoveScript>();
	        weapons = GetComponentsInChildren<WeaponScript>();
		    boxCollider = GetComponent<BoxCollider2D>();
		    spriteRenderer = GetComponent<SpriteRenderer>();
		    spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
			if (laser) {
				laserAnim = laser.GetComponent<Animator>();
			}
			myAnim = GetComponent<Animator>();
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
						if(isVisible)
						{
								Attack();

								// With the defaults: 7 s shown and firing, a cloud, 1 s more, then
								// hide; 3 s hidden, a cloud, 1 s, then reappear, for a 12-second
								// cycle.
								if (timeToLost > 0) {
										timeToLost -= Time.deltaTime;
										if (timeToLost <= 0)
										{
												// The cloud is spawned only on the frame the timer
												// crosses zero; it is parented to the boss and
												// placed at its local origin, so it follows the
												// boss.
												Transform cloud = Instantiate(Resources.Load("cloud_green") as GameObject).transform;
												cloud.SetParent(transform);
												cloud.transform.position = transform.position;
												cloud.transform.localPosition = new Vector3(0, 0, 0);
										}
								} else if (lostingTime > 0) {
										lostingTime -= Time.deltaTime;
								} else {
										isVisible = false;
										spriteRenderer.enabled = false;
										boxCollider.enabled = false;
										// GetComponentsInChildren includes this object's own
										// SpriteRenderer, so every sprite in the hierarchy is
										// switched.
										foreach(SpriteRenderer sr in spriteRenderers)
										{
												if (sr != null) {
														sr.enabled = false;
												}
										}
										hideTime = hideTimeSave;
								}
						}
						else
						{
								if (hideTime > 0) {
										hideTime -= Time.deltaTime;
										if (hideTime <= 0)
										{
												// lostingTime was used up on the shown side, so it
												// is reset here before the hidden-side wait.
												lostingTime = lostingTimeSave;
												Transform cloud = Instantiate(Resources.Load("cloud_green") as GameObject).transform;
												cloud.SetParent(transform);
												cloud.transform.position = transform.position;
												cloud.transform.localPosition = new Vector3(0, 0, 0);
										}
								} else if (lostingTime > 0) {
										lostingTime -= Time.deltaTime;
								} else {
										isVisible = true;
										spriteRenderer.enabled = true;
										boxCollider.enabled = true;
										foreach(SpriteRenderer sr in spriteRenderers)
										{
												if (sr != null) {
														sr.enabled = true;
												}
										}
										timeToLost = timeToLostSave;
										lostingTime = lostingTimeSave;
								}
						}
						

						// Movement continues while hidden; steps that would leave local x
						// ±boxForMoveX/2 or y [-boxForMoveY, -1] are skipped and a new heading is
						// drawn.
						if (transform.localPosition.x + moveToX * speed * Time.deltaTime <= boxForMoveX/2)
						{
								if (transform.localPosition.x + moveToX * speed * Time.deltaTime >= -1 * boxForMoveX/2)
								{
										if (transform.localPosition.y + moveToY * speed * Time.deltaTime <= -1)
										{
												if (transform.localPosition.y + moveToY * speed * Time.deltaTime >= -1 * boxForMoveY)
												{
														transform.Translate(new Vector3(moveToX * speed * Time.deltaTime, moveToY * speed * Time.deltaTime, 0));

														// About one moved frame in 100 picks a new heading
														// at random.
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
						changeDirection();
				}
		}

		/// <summary>
		/// 1 is straight up and each next value turns 45 degrees clockwise, ending at up-left for
		/// 8.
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

		/// <summary>
		/// Weapons tagged laser set laser_shot on the laser's Animator, and all others set shot on
		/// this object's Animator; a missing animator is skipped, but the weapon still fires.
		/// </summary>
		void Attack ()
		{
				foreach(WeaponScript weapon in weapons)
				{
						if (weapon != null && weapon.CanAttack) {
								if (weapon.tag == "laser") {
										if (laserAnim) {
												laserAnim.SetTrigger("laser_shot");
										}
								} else {
										if (myAnim) {
												myAnim.SetTrigger("shot");
										}
								}
								weapon.Attack (true);
						}
				}
		}
}
