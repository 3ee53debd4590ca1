/*
 * Keeps an audio source with a frame position and rate: Play starts it if idle, and Sync seeks it
 * to frameIndex / fps seconds.
 */
using UnityEngine;

public class AttachedAudio
{

	public AudioSource attachedAudioSource;
	public float frameIndex;
	public float fps;
	public bool togglePlay = true;

	public	void	Play()
	{
		if(attachedAudioSource && !attachedAudioSource.isPlaying) {
			attachedAudioSource.Play();
		}
	}

	public	void	Sync()
	{
		if(attachedAudioSource) {
			attachedAudioSource.time =  frameIndex /fps;
		}
	}
}
