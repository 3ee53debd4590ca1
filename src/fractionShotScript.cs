/*
 * Spawns six copies of fractionShotPrefab at this position, each turned by a random angle, then
 * removes this object after one second.
 */
using UnityEngine;

public class fractionShotScript : MonoBehaviour {
	
	
	public Transform fractionShotPrefab;
	
	
	
	
	
	
	
		void Start () {
	
				
				
				for (int i=1; i<=6; i++) {
						Transform shotTransform = Instantiate (fractionShotPrefab);
			shotTransform.position = transform.position; 
			
			// Integer Range gives whole degrees from -15 to 14.
			float _randAngle = Random.Range (-15, 15); 
			shotTransform.transform.Rotate(new Vector3 (0, 0, _randAngle)); 
				}
				
				
				
				Destroy (gameObject, 1); //укладка
		
	}
	
}
