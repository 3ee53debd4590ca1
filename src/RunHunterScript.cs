using UnityEngine;

public class RunHunterScript : MonoBehaviour {

	/// <summary>
	/// Signed speed factor; the walk stays within -moveX..moveX.
	/// </summary>
	private float moveToX; //куда будим двигаться.
	private float standTime;
	public float speed = 0.02f;
	public float moveX = 4;
	


	void Start () {
		// Float overload. With moveX 4 the value falls in -4..4, giving both direction and speed.
		moveToX = Random.Range (0, moveX * 2) - moveX;
	}
	
	// Update is called once per frame
	void Update () {


		if (standTime < 0) {
			if (transform.localPosition.x != moveX) {
				if (transform.localPosition.x + moveToX * speed * Time.deltaTime <= moveX
					&& transform.localPosition.x + moveToX * speed * Time.deltaTime >= -1 * moveX) {
						transform.Translate (new Vector3 (moveToX * speed * Time.deltaTime, 0, 0));
						
						if (Random.Range (0, 100) == 10) {
							standTime = Random.Range (0, 2); //время на которое останавливается
							moveToX = Random.Range (0, moveX * 2) - moveX; //обновляем направление
						}
					} else {
						standTime = Random.Range (0, 2); //время на которое останавливается
						moveToX = Random.Range (0, moveX * 2) - moveX; //обновляем направление
					}
					
			} else {
			
				standTime = Random.Range (0, 2); //время на которое останавливается
				moveToX = Random.Range (0, moveX * 2) - moveX; //обновляем направление
				
			}
			
		
			
		} else { //stan time >0
			standTime -= Time.deltaTime;
		}
	

	}
}
