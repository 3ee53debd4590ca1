/*
 * Alternates a visible soldier between a standing stage and a running stage. In the standing stage
 * it fires its child weapons after an initial delay. In the running stage it heads for random x
 * targets within ±rangeX/2 of local zero. timeToChangeStage counts down in both stages and, on
 * expiry, switches stageRun and draws a new 0–1.5 s duration. An optional legs Animator gets a
 * "velo" value from per-frame displacement and is turned toward each new stage target through
 * legsFlip. Nothing runs while the renderer is off screen.
 */
using UnityEngine;

public class enemySoldierRunScript : MonoBehaviour {
	public float timeToCanAttack = 1f;
	private WeaponScript[] weapons;
	public float rangeX = 8;
	public float speed = 1;
	private float timeToChangeStage = 1;
	private bool stageRun = false;
	private float moveToX;
	private Animator myAnim;
	public GameObject legs;
	private Animator legsAnim;
	private Vector3 oldPos;
	private bool legsLookRight = false;
	
	private Vector3 legsLeftPos = new Vector3 (0, -1f, 0);
	private Vector3 legsRightPos = new Vector3 (0.109f, -1f, 0);
	
	
	
	
	void Awake () {
		weapons = GetComponentsInChildren<WeaponScript> ();
		// With rangeX 8, the target falls in -4..4 local x.
		moveToX = Random.Range (0, rangeX) - rangeX/2;
		myAnim = GetComponent <Animator>();
			if (legs) 
			legsAnim = legs.GetComponent <Animator>();
			// Seeding oldPos makes the first running frame's velo measure real movement.
			oldPos = transform.localPosition;
	}
	
	void Update () {

		if (GetComponent<Renderer> ().isVisible) {
				
				if (!stageRun) {

			// обновляем время на таймер атаки если оно больше 0
						if (timeToCanAttack <= 0) {
								// The attack delay counts down only while standing. Once it
								// reaches zero, every weapon that reports CanAttack fires.
								foreach (WeaponScript weapon in weapons) {
										if (weapon != null && weapon.CanAttack) {
												weapon.Attack (isEnemy: true); //стреляем
												if (myAnim)
														myAnim.SetTrigger ("shot");
										}
								}
						} else
								timeToCanAttack -= Time.deltaTime;
				
				
				
		
				if (timeToChangeStage <= 0) {
						timeToChangeStage = Random.Range (0, 1.5f);
						stageRun = true;
						
						moveToX = Random.Range (0, rangeX) - rangeX/2;
							if (legsAnim)
								if ((legsLookRight && moveToX < transform.localPosition.x) || (!legsLookRight && moveToX > transform.localPosition.x))
									legsFlip ();
						
						
						
				} else
						timeToChangeStage -= Time.deltaTime;		
		
				if (legsAnim)
					legsAnim.SetFloat ("velo", 0);
				
			} else {
				// идем
				if (Mathf.Abs (transform.localPosition.x - moveToX) < speed * Time.deltaTime ) {
						transform.localPosition = new Vector3(moveToX,transform.localPosition.y,0);
						moveToX = Random.Range (0, rangeX) - rangeX/2;
				}
				
				if (transform.localPosition.x > moveToX) {
						transform.localPosition -= new Vector3 (speed * Time.deltaTime, 0, 0);
				} else {
						transform.localPosition += new Vector3 (speed * Time.deltaTime, 0, 0);
				}
				
				if (timeToChangeStage <= 0) {
                timeToChangeStage = Random.Range (0, 1.5f);
                stageRun = false;
        		} else
                timeToChangeStage -= Time.deltaTime;
				
				
				if (legsAnim)
				legsAnim.SetFloat ("velo", Mathf.Abs (oldPos.x - transform.localPosition.x));
				oldPos = transform.localPosition;

			}
		
		}
	} //End Update
	void legsFlip () {
			// A 180° turn about Y mirrors the whole body. The extra local 180° on the
			// flipLikeParentScript child cancels the parent's turn, so that child keeps its world
			// facing.
			transform.Rotate (0, 180, 0); // сразу поворот тела
			flipLikeParentScript fS = GetComponentInChildren<flipLikeParentScript> ();
			if (fS)
					fS.transform.Rotate (0, 180, 0);
			
			legsLookRight =!legsLookRight;
	} //end legsFlip
}
