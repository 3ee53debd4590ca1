/*
 * Jolts an object up by amplitude for 0.1 s, then back down, repeating every 0.7–3 s after an
 * initial 3 s wait.
 */
using UnityEngine;

public class joltScript : MonoBehaviour {
	
	public  float amplitude = 0.2f; //Амплитуда
	private float timeToJolt = 3; //через какое время встрясти
	private bool isJoltPhase1 = true;
	
	
		void Update () {
		
			if (timeToJolt <= 0) {
				
					if (isJoltPhase1) {
							transform.position += new Vector3 (0, amplitude, 0);
							timeToJolt = 0.1f;
					} else {
							// Undoing the exact same offset keeps the object's resting position
							// from drifting.
							transform.position -= new Vector3 (0, amplitude, 0);
							timeToJolt = Random.Range(0.7f,3);
					}
					isJoltPhase1 = !isJoltPhase1;
			} else {
					timeToJolt -= Time.deltaTime;
			}
	}
}
