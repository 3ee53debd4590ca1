using UnityEngine;

public class fractionChildShotScript : MonoBehaviour {
	
	public float rotateAnge; //какой угол повернуть
	public float reduceSpeed = 0.1f; //скорость сенижения масштба
	private GameObject target;
	// Use this for initialization
	void Start () {
				// An enemy shard first aims its up axis at the player. If no player is found, the
				// catch keeps its spawn rotation.
				if (GetComponent<ShotScript> ().isEnemyShot) { //если враг то делаем поворот относительно игрока
						try {
								target = GameObject.FindGameObjectWithTag ("Player");
								
								Vector3 direction = target.transform.position - transform.position;
								if (direction != Vector3.zero) {
										float angle = Mathf.Atan2 (-direction.x, direction.y) * Mathf.Rad2Deg;
										transform.rotation = Quaternion.AngleAxis (angle, Vector3.forward);
								}
						} catch {
						}
				}
				// Adds the fan offset on top of the aim.
				transform.Rotate (new Vector3 (0, 0, rotateAnge));
				
				
		}
		
		// Update is called once per frame
		void Update () {
				
				// Shrinks by reduceSpeed per second. From scale 1 at 0.1 it lasts about 9 seconds.
				transform.localScale = new Vector3 (transform.localScale.x - reduceSpeed * Time.deltaTime, transform.localScale.y
			- reduceSpeed * Time.deltaTime ,1); //- масштаб
				if (transform.localScale.x < 0.1f)
						Destroy (gameObject); //укладка
	}
	

}
