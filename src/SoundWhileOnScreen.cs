/*
 * Plays the AudioSource while a renderer is visible and stops it when that renderer goes off
 * screen.
 */
using UnityEngine;

public class SoundWhileOnScreen : MonoBehaviour {
	AudioSource audioSource;
	Renderer myRend;

	public bool isMotor;
	void Start () {
		// With isMotor set, the renderer is taken from the parent.
		if(isMotor)
			myRend=GetComponentInParent<Renderer>();
		else
			myRend=GetComponent<Renderer>();
		audioSource=GetComponent<AudioSource>();
	}
	
	void Update () {
		if(audioSource)
			if(!audioSource.isPlaying && myRend.isVisible)
				audioSource.Play();
		else if(audioSource)
			if(audioSource.isPlaying && !myRend.isVisible)
				audioSource.Stop();
	}
}
