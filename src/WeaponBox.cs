/*
 * Names a shot prefab and plays the object's AudioSource on request, if it has one.
 */
using UnityEngine;

public class WeaponBox : MonoBehaviour
{
	public	string	shotPrefab = "FireShoot1";

	// ------------------ SOUND --------------------------
	public	void	playSound()
	{
		if(GetComponent<AudioSource>()){
			GetComponent<AudioSource>().Play();
		}
	}
}
