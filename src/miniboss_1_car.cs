/*
 * Holds a miniboss inactive until its world y falls below GameManager's upper screen border,
 * optionally playing its sound at that moment. After that it fires ready child weapons when
 * shotControl is set and wanders in one of eight directions. Each step is taken only if it keeps
 * local x within ±boxForMoveX/2 and local y within -boxForMoveY..-1, both read once from a parent
 * boxForMoveSize. A blocked step picks a new direction without pausing. A taken step has a 1%
 * chance of a 0 or 1 s pause followed by a new direction.
 */
using UnityEngine;

public class miniboss_1_car : MonoBehaviour {
	
	private float moveToX;				//куда параметр движения
	private float moveToY;				//куда параметр движения
	private float boxForMoveX;				//куда параметр движения
	private float boxForMoveY;				//куда параметр движения
	private float standTime;
	public GameObject weapon1;
	private Animator weapon1Anim;
	public GameObject weapon2;
	private Animator weapon2Anim;
	private WeaponScript[] weapons;
	private MoveScript moveScript;
	public  bool shotControl = true;

	public float speed = 5f;				//скорость перемещения
	private int phase = 1;
	public bool soundControl = false;
	
	
	void Start () {//запускается при создании
		
		// The box size is read once, so later edits to boxForMoveSize are not seen.
		boxForMoveX = GetComponentInParent<boxForMoveSize> ().boxForMoveX;				//куда параметр движения
		boxForMoveY = GetComponentInParent<boxForMoveSize> ().boxForMoveY;				//куда параметр движения
		changeDirection ();

		moveScript = GetComponentInParent<MoveScript> ();
		weapons = GetComponentsInChildren<WeaponScript> ();	

		if (weapon1)
						weapon1Anim = weapon1.GetComponent<Animator> ();
		if (weapon2)
						weapon2Anim = weapon2.GetComponent<Animator> ();
	}
	
	
	
	
	
	void Update () { //каждый кадр 

				if (phase == 1) {
						// The switch to phase 2 is one-way, so the sound plays at most once.
						if (GameManager.Instance.getUpperBorderScreen () > transform.position.y) {
								phase = 2;
								if (soundControl && GetComponent<AudioSource> ())
										GetComponent<AudioSource> ().Play ();
						}
				} else {

						if (shotControl) {
								foreach (WeaponScript weapon in weapons) {
										if (weapon != null && weapon.CanAttack) {
												// weapon1Anim gets the trigger for every weapon that
												// fires, not only weapon1, and weapon2Anim is never
												// triggered here.
												if (weapon1Anim)
														weapon1Anim.SetTrigger ("shot");
												weapon.Attack (isEnemy: true); //стреляем

										}
								}
						}
						
						
						
						if (standTime <= 0) {
								
								// All four bounds test the position after the step. For example,
								// with a 4×4 box, x must stay in -2..2 and y in -4..-1. With speed
								// 5 and deltaTime 0.02, a diagonal step adds 0.1 on each axis.
								// Failing any bound rerolls the direction, which may be blocked
								// again and is retried next frame.
								if (transform.localPosition.x + moveToX * speed * Time.deltaTime <= boxForMoveX / 2) 
										if (transform.localPosition.x + moveToX * speed * Time.deltaTime >= -1 * boxForMoveX / 2) 
												if (transform.localPosition.y + moveToY * speed * Time.deltaTime <= -1f) 
														if (transform.localPosition.y + moveToY * speed * Time.deltaTime >= -1 * boxForMoveY) {
																// Translate moves along the object's own axes by
																// default, while the bounds above use localPosition.
																transform.Translate (new Vector3 (moveToX * speed * Time.deltaTime, moveToY * speed * Time.deltaTime, 0));
																
																// Integer Range returns 0..99, so this pause happens
																// on about 1% of moving frames. standTime is then 0
																// or 1.
																if (Random.Range (0, 100) == 10) {
																		standTime = Random.Range (0, 2); //время на которое останавливается
																		changeDirection (); //обновляем направление
																}
																
																
														} 
														else 
																changeDirection (); //обновляем направление
												else 
														changeDirection (); //обновляем направление
										else 
												changeDirection (); //обновляем направление
								else 
										changeDirection (); //обновляем направление
								
								
						} else
								standTime -= Time.deltaTime;
				}
		} // конец update
	
	


	
	void changeDirection () {
		
		
		// Integer Range gives 1..8, and the final else covers 8. Diagonal moves have length √2, so
		// they run about 1.41 times faster.
		int direction = Random.Range (1, 9);
		if (direction == 1) {
			moveToX = 0;
			moveToY = 1;
		} else if (direction == 2) {
			moveToX = 1;
			moveToY = 1;
		} else if (direction == 3) {
			moveToX = 1;
			moveToY = 0;
		} else if (direction == 4) {
			moveToX = 1;
			moveToY = -1;
		} else if (direction == 5) {
			moveToX = 0;
			moveToY = -1;
		} else if (direction == 6) {
			moveToX = -1;
			moveToY = -1;
		} else if (direction == 7) {
			moveToX = -1;
			moveToY = 0;
		} else {
			moveToX = -1;
			moveToY = 1;
		}
		
		
	} //конец change direction
	
	void OnDestroy () {
	}//конец onDestroy
	
}
