using UnityEngine;

/// <summary>
/// Roams inside a box below its parent, firing on every ready weapon.
/// </summary>
public class Miniboss_2_airship : MonoBehaviour {

	private float moveToX;				//куда параметр движения
	private float moveToY;				//куда параметр движения
	private float boxForMoveX;				//куда параметр движения
	private float boxForMoveY;				//куда параметр движения
	private float standTime;
	private WeaponScript[] weapons;
	private MoveScript moveScript;

	public float speed = 5f;				//скорость перемещения
	private int phase = 1;
	
	
	void Start () {//запускается при создании
		
		// Needs a boxForMoveSize on a parent.
		boxForMoveX = GetComponentInParent<boxForMoveSize> ().boxForMoveX;				//куда параметр движения
		boxForMoveY = GetComponentInParent<boxForMoveSize> ().boxForMoveY;				//куда параметр движения

		changeDirection ();
		moveScript = GetComponentInParent<MoveScript> ();
		weapons = GetComponentsInChildren<WeaponScript> ();	
	}
	
	
	
	
	
		void Update () { //каждый кадр 

		// Stays idle until the parent's renderer becomes visible, then stays active.
		if (phase == 1) {
			if (moveScript.GetComponent<Renderer> ().isVisible)
				phase = 2;
		} else {

		
				foreach (WeaponScript weapon in weapons) {
						if (weapon != null && weapon.CanAttack) {
								weapon.Attack (isEnemy: true); //стреляем
						}
				}

		
				if (standTime <= 0) {

						// Checks the position after the next step, so it never leaves the box.
						// With a 4 by 4 box, x stays in -2..2 and y stays in -4..-1. Any edge
						// starts a pause and a new direction.
						if (transform.localPosition.x + moveToX * speed * Time.deltaTime <= boxForMoveX / 2) 
								if (transform.localPosition.x + moveToX * speed * Time.deltaTime >= -1 * boxForMoveX / 2) 
										if (transform.localPosition.y + moveToY * speed * Time.deltaTime <= -1f) 
												if (transform.localPosition.y + moveToY * speed * Time.deltaTime >= -1 * boxForMoveY) {
														// Diagonal steps have length √2, so they move about
														// 1.41 times faster.
														transform.Translate (new Vector3 (moveToX * speed * Time.deltaTime, moveToY * speed * Time.deltaTime, 0));
														
														// Integer range 0..99, so this is a 1-in-100 chance
														// per frame of a random pause.
														if (Random.Range (0, 100) == 10) {
																// Integer overload, so the pause is 0 or 1 second.
																standTime = Random.Range (0, 2); //время на которое останавливается
																changeDirection (); //обновляем направление
														}
														
														
												} else {
														standTime = Random.Range (0, 2); //время на которое останавливается
														changeDirection (); //обновляем направление
												}
												else {
														standTime = Random.Range (0, 2); //время на которое останавливается
														changeDirection (); //обновляем направление
												}
										else {
												standTime = Random.Range (0, 2); //время на которое останавливается
												changeDirection (); //обновляем направление
										}
								else {
										standTime = Random.Range (0, 2); //время на которое останавливается
										changeDirection (); //обновляем направление
								}
				} else
						standTime -= Time.deltaTime;

		}
		//конец else
		}// конец update



		void changeDirection () {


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
		} else if (direction == 8) {
			moveToX = -1;
			moveToY = 1;
		}
		
		
	} //конец change direction

	void OnDestroy () {
	}//конец onDestroy

}
