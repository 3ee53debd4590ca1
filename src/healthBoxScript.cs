/*
 * Holds the hp a pickup grants and plays the attached AudioSource if one exists.
 */
using UnityEngine;

public class healthBoxScript : MonoBehaviour {

	public int plusHp = 2; //сколько хп выдаем
	
	public void playSound () {
			if (GetComponent<AudioSource> ())
					GetComponent<AudioSource> ().Play ();
	}

}
