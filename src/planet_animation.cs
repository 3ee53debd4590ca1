/*
 * Drives a boss whose Animator gets a random attack trigger, with a matching sound, first after
 * ten seconds and then every three or four seconds. Start caches the WeaponScript components found
 * under whichever tentacle, mouth, eyes and spawn objects are assigned. The four attack methods
 * then fire the cached weapons whose CanAttack is true.
 */
using UnityEngine;

public class planet_animation : MonoBehaviour
{
		Animator myAnim;
		public GameObject tent1;
		WeaponScript t1w;
		public GameObject tent2;
		WeaponScript t2w;
		public GameObject tent3;
		WeaponScript t3w;

		public GameObject mouth;
		WeaponScript[] mouthw;

		public GameObject eyes;
		WeaponScript[] eyesw;

		public GameObject ufo_spawn;
		WeaponScript ufo_spawn_weapon;

		AudioSource audioSource;
		public AudioClip clip1;
		public AudioClip clip2;
		public AudioClip clip3;
		public AudioClip clip4;
		public AudioClip clip5;

		/// <summary>
		/// Seconds until the next trigger; the first fires after 10 seconds, and later ones after
		/// the random interval set in Update.
		/// </summary>
		float timeToSetTrigger = 10.0f;

		// Use this for initialization
		void Start ()
	    {
				myAnim = GetComponent<Animator>();
				if(tent1){t1w = tent1.GetComponentInChildren<WeaponScript>();}
				if(tent2){t2w = tent2.GetComponentInChildren<WeaponScript>();}
				if(tent3){t3w = tent3.GetComponentInChildren<WeaponScript>();}

				if (mouth) {
						mouthw = mouth.GetComponentsInChildren<WeaponScript> ();
				}

				if (eyes) {
						eyesw = eyes.GetComponentsInChildren<WeaponScript>();
				};
				if (ufo_spawn) {
						ufo_spawn_weapon = ufo_spawn.GetComponentInChildren<WeaponScript>();
				}
				audioSource = GetComponent<AudioSource> ();
		}
	
		// Update is called once per frame
		void Update ()
	    {
				timeToSetTrigger -= Time.deltaTime;
				if(timeToSetTrigger <= 0)
				{
						// Integer Random.Range excludes its upper bound, so the interval is 3 or 4
						// seconds and triggerType runs from 1 to 4, each case pairing one trigger
						// name with one clip.
						timeToSetTrigger = Random.Range(3, 5);
						int triggerType = Random.Range(1, 5);
						switch (triggerType)
						{
							case 1:
							if(myAnim){myAnim.SetTrigger("fire");};
							if(audioSource){
								audioSource.clip = clip1;
								audioSource.Play();
							}
							break;

							case 2:
							if(myAnim){myAnim.SetTrigger("eyes");};
							if(audioSource){
								audioSource.clip = clip2;
								audioSource.Play();
							}
							break;

							case 3:
							if(myAnim){myAnim.SetTrigger("tent");};
							if(audioSource){
								audioSource.clip = clip3;
								audioSource.Play();
							}
							break;

							case 4:
							if(myAnim){myAnim.SetTrigger("body");};
							if(audioSource){
								audioSource.clip = clip4;
								audioSource.Play();
							}
							break;

							default:
							if(myAnim){myAnim.SetTrigger("fire");};
							if(audioSource){
								audioSource.clip = clip1;
								audioSource.Play();
							}
							break;
						}
				}
	    }

		/// <summary>
		/// Each tentacle weapon is checked on its own, so an unassigned tentacle or one that is not
		/// ready does not stop the others.
		/// </summary>
		void tent_attack()
	    {
				if (t1w != null && t1w.CanAttack)
				{
						t1w.Attack(true);
				}

				if (t2w != null && t2w.CanAttack)
				{
						t2w.Attack(true);
				}

				if (t3w != null && t3w.CanAttack)
				{
						t3w.Attack(true);
				}
		}

		/// <summary>
		/// mouthw is filled in Start only when mouth is assigned; every non-null mouth weapon that
		/// is ready fires.
		/// </summary>
		void mouth1_attack()
	    {
				foreach(WeaponScript w in mouthw)
				{
						if (w != null && w.CanAttack)
						{
								w.Attack(true);
						}
				}
		}

		/// <summary>
		/// Works like the mouth attack, over the weapons found under eyes.
		/// </summary>
		void eyes_attack()
	    {
				foreach(WeaponScript w in eyesw)
				{
						if (w != null && w.CanAttack)
						{
								w.Attack(true);
						}
				}
		}

		void spawn_ufo()
	    {
				if (ufo_spawn_weapon != null && ufo_spawn_weapon.CanAttack)
				{
						ufo_spawn_weapon.Attack(true);
				}
		}
		
}
