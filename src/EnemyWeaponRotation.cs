/*
 * Turns this object every physics step to face the object tagged Player, retrying the lookup while
 * no target is set. It hands the angle to an EnemyScript in its parents or, failing that, a
 * HideEnemyScript, which use it to flip or animate.
 */
using UnityEngine;

public class EnemyWeaponRotation : MonoBehaviour
{
    public Transform target;
	public int moveSpeed;
	public int rotationSpeed;
	public int additionalAngle;
	private EnemyScript enemyScript;
	private HideEnemyScript hideEnemyScript;
	
    private Transform myTransform;
	private Vector3 moveDirection;
	private float angle;

    void Awake()
    {
        myTransform = transform;

		enemyScript = GetComponentInParent<EnemyScript>();
		hideEnemyScript = GetComponentInParent<HideEnemyScript>();
    }

    void Start()
    {
		try{
			GameObject go = GameObject.FindGameObjectWithTag ("Player");
			target = go.transform;
		}catch{

		}

    }

    void FixedUpdate()
    {
		if(!target){
			try{
				target = GameObject.FindGameObjectWithTag ("Player").transform;
			}catch{
				
			}
		}
		try{
			moveDirection = target.position - myTransform.position;
			if (moveDirection != Vector3.zero)
			{
				// Atan2(-x, y) puts 0 straight up and turns counter-clockwise; additionalAngle
				// offsets the sprite's own facing.
				angle = Mathf.Atan2(-moveDirection.x, moveDirection.y) * Mathf.Rad2Deg +additionalAngle;
				myTransform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
				if(enemyScript){
					enemyScript.angelToPlayer = angle;

				}else if(hideEnemyScript){
					hideEnemyScript.angelToPlayer = angle;
				}
			}
		}catch{

		}
    }


}
