using UnityEngine;

/// <summary>
/// Boss move script.
/// </summary>
public class boss_move_script : MonoBehaviour {

	private float moveToX;
	private float moveToY;
	public float speed = 5;
	private float boxForMoveX;
	private float boxForMoveY;
	private float standTime;

	private int phase = 1;

	private WeaponScript[] weapons;
	private MoveScript moveScript;

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start () {
	    
		// Needs a boxForMoveSize on this object or a parent.
		boxForMoveX = GetComponentInParent<boxForMoveSize> ().boxForMoveX;
		boxForMoveY = GetComponentInParent<boxForMoveSize> ().boxForMoveY;

		changeDirection ();

		moveScript = GetComponentInParent<MoveScript> ();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
			// first step: find
			if(phase == 1){
				// Stays still until the parent's renderer has been seen by a camera.
				if(moveScript.GetComponent<Renderer>().isVisible){
					phase = 2;
				}
			}else{
			// The next step is tested before moving. Local x must stay within half of boxForMoveX
			// either side of 0, and local y between -boxForMoveY and -1. A step that would leave
			// the box does not move; it picks a new direction instead.
			if(transform.localPosition.x + moveToX*speed * Time.deltaTime <= boxForMoveX/2
			   && transform.localPosition.x + moveToX*speed * Time.deltaTime >= -1f*boxForMoveX/2
			   && transform.localPosition.y + moveToY*speed * Time.deltaTime <= -1
			   &&transform.localPosition.y + moveToY*speed * Time.deltaTime >= -1f*boxForMoveY){

			   	transform.Translate (new Vector3(moveToX*speed * Time.deltaTime,moveToY*speed * Time.deltaTime,0));

				// random stand
				if (UnityEngine.Random.Range(0,100) == 10){
					// About one frame in a hundred also picks a new direction at random.
					standTime = UnityEngine.Random.Range(2, 5);
					changeDirection();
				}
			}else{
				changeDirection();
			}
			}// phase 1
	}
	/// <summary>
	/// Changes the direction.
	/// </summary>
	private void changeDirection(){
		// Integer Range gives 1 to 8. Diagonal moves go at speed on both axes, about 1.41 times
		// faster than straight ones.
		int randomMove = UnityEngine.Random.Range(1, 9);
		if(randomMove == 1){
			moveToX = 0;
			moveToY = 1;
		}else if(randomMove == 2){
			moveToX = 1;
			moveToY = 1;
		}else if(randomMove == 3){
			moveToX = 1;
			moveToY = 0;
		}else if(randomMove == 4){
			moveToX = 1;
			moveToY = -1;
		}else if(randomMove == 5){
			moveToX = 0;
			moveToY = -1;
		}else if(randomMove == 6){
			moveToX = -1;
			moveToY = -1;
		}else if(randomMove == 7){
			moveToX = -1;
			moveToY = 0;
		}else {
			moveToX = -1;
			moveToY = 1;
		}
	
	}// changeDirection
}// class
