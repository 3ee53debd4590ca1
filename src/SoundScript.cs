/*
 * Plays a random ambient clip at random intervals while the object is on screen, and a random
 * damage clip when asked. Both kinds share one AudioSource, so neither starts while a clip is
 * already playing.
 */
using UnityEngine;

public class SoundScript : MonoBehaviour {

	public AudioClip arrSound1, arrSound2, arrSound3, arrSound4;
	float timeToArr;
	int numArrSound;

	public AudioClip getDamageSound1, getDamageSound2, getDamageSound3;
	int numDamageSound;

	int godOfRandom;
	AudioSource audioSource;
	Renderer myRend;
	void Start () {
		myRend=GetComponent<Renderer>();
		audioSource=GetComponent<AudioSource>();
		audioSource.maxDistance=2;
		// These counts set how many slots, counted from the first, each random pick draws from.
		if(arrSound1)
			numArrSound++;
		if(arrSound2)
			numArrSound++;
		if(arrSound3)
			numArrSound++;
		if(arrSound4)
			numArrSound++;

		if(getDamageSound1)
			numDamageSound++;
		if(getDamageSound2)
			numDamageSound++;
		if(getDamageSound3)
			numDamageSound++;
		timeToArr=0;
	}

	public void playGetDamageSound()
	{
		if(audioSource)
			if(!audioSource.isPlaying && numDamageSound>0)
			{
				// The integer Random.Range excludes its maximum, so three damage clips give 0, 1
				// or 2, which map to clips 1, 2 and 3.
				godOfRandom=Random.Range(0,numDamageSound);
				if(godOfRandom<1)
					audioSource.clip=getDamageSound1;
				if(godOfRandom>=1 && godOfRandom<2)
					audioSource.clip=getDamageSound2;
				if(godOfRandom>=2)
					audioSource.clip=getDamageSound3;
				audioSource.Play();
			}
	}
	
	void FixedUpdate () {
		if(numArrSound>0)
		if(audioSource)
			if(!audioSource.isPlaying && myRend.isVisible)
			{
					// timeToArr starts at 0, so the first ambient clip plays as soon as the object
					// is visible and silent. The wait before the next clip is then 7 to 19 whole
					// seconds, counted down only while the object is visible and silent.
					if(timeToArr<=0)
					{
						godOfRandom=Random.Range(0,numArrSound);
						if(godOfRandom<1)
							audioSource.clip=arrSound1;
						if(godOfRandom>=1 && godOfRandom<2)
							audioSource.clip=arrSound2;
						if(godOfRandom>=2 && godOfRandom<3)
							audioSource.clip=arrSound3;
						if(godOfRandom>=3)
							audioSource.clip=arrSound4;
						audioSource.Play();
						timeToArr=Random.Range(7,20);
					}
					else
						timeToArr-=Time.deltaTime;
			}
	}
}
