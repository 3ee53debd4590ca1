/*
 * Drives a boss that starts faded and cannot be hit until it drops below the screen's upper
 * border. After that it switches between roaming and standing. While roaming it stays faded with
 * its collider off, fires only the weapon named superWeapon, and moves in one of eight directions
 * inside a box under its parent. While standing it is opaque and fires the other weapons. A
 * separate countdown triggers a super attack that fires every weapon.
 */
using UnityEngine;

public class Submarin_super_boss_script : MonoBehaviour {

	public float speed=5;
	/// <summary>
	/// standTime above zero means the boss is standing still; zero or below means it is roaming.
	/// </summary>
	float moveToX,moveToY,boxForMoveX,boxForMoveY,standTime;
	int phase=1;
	public float timeToSuperAttack = 15, timeToSuperAttackLost;
	public float prepareSuperWeapon = 3, prepareSuperWeaponLost;
	public bool controlWeapon=true;
	bool isSuper;
	BoxCollider2D boxCollider;
	WeaponScript[] weapons;
	MoveScript moveScript;
	Animator myAnim;
	SpriteRenderer myRend;
	public AudioClip upperClip,underClip,changeClip;
	AudioSource audioSource;

	void Start () {
		timeToSuperAttackLost=timeToSuperAttack;
		prepareSuperWeaponLost=prepareSuperWeapon;
		boxForMoveX=GetComponentInParent<boxForMoveSize>().boxForMoveX;
		boxForMoveY=GetComponentInParent<boxForMoveSize>().boxForMoveY;
		changeDirection();
		moveScript=GetComponentInParent<MoveScript>();
		// An empty array makes every weapon loop below do nothing.
		if(controlWeapon)
			weapons=GetComponentsInChildren<WeaponScript>();
		else
			weapons=new WeaponScript[0];
		boxCollider=GetComponent<BoxCollider2D>();
		myRend=GetComponent<SpriteRenderer>();
		myAnim=GetComponent<Animator>();
		audioSource=GetComponent<AudioSource>();
	}
	

	void Update () {
		if(phase==1)
		{	
			myRend.color=new Color32(255,255,255,90);
			boxCollider.enabled=false;
			
			// Phase 2 is never left once entered.
			if(GameManager.Instance.getUpperBorderScreen() > transform.position.y)
				phase=2;
		}
		else 
		{

			boxCollider.enabled=true;

			// When the countdown drops below zero, the boss enters super mode each frame with its
			// collider off. It does not move until the prepare delay also drops below zero.
			if(timeToSuperAttackLost<0)
			{	
				isSuper=true;
				boxCollider.enabled=false;
			}
			else
			{	
				boxCollider.enabled=true;
				isSuper=false;
			}

			if(isSuper)
			{
				if(prepareSuperWeaponLost<0)
				{	
					foreach(WeaponScript weap in weapons)
					{
						if(weap != null && weap.CanAttack)
							weap.Attack(true);
					}
					// Resetting both timers ends super mode on the next frame.
					timeToSuperAttackLost=timeToSuperAttack;
					prepareSuperWeaponLost =prepareSuperWeapon;
					boxCollider.enabled=true;
				}
				else
				{
					prepareSuperWeaponLost-=Time.deltaTime;
				}
			}
			else
			{

				timeToSuperAttackLost-=Time.deltaTime;

				if(standTime>0)
				{	myRend.color=new Color32(255,255,255,255);
					foreach(WeaponScript weap in weapons)
					{
						if(weap != null && weap.CanAttack && weap.name!="superWeapon")
							weap.Attack(true);
					}
				}

				if(standTime<=0)
				{
					myRend.color=new Color32(255,255,255,90);
					boxCollider.enabled=false;

					// underClip plays only when nothing else is playing, so it does not cut off
					// changeClip.
					if(audioSource)	
						if(!audioSource.isPlaying)
						{
							audioSource.clip=underClip;
							audioSource.Play();
						}

					foreach(WeaponScript weap in weapons)
					{
						if(weap != null && weap.CanAttack && weap.name=="superWeapon")
							weap.Attack(true);
					}

				// The next step is tested before moving, which keeps local x within plus or minus
				// boxForMoveX/2 and y between -1 and -boxForMoveY. For example, boxForMoveX = 10
				// allows x from -5 to 5. If the step would leave the box, the boss picks a new
				// direction instead of moving.
				if((transform.localPosition.x+(moveToX*speed*Time.deltaTime))<=boxForMoveX/2
					&& (transform.localPosition.x+(moveToX*speed*Time.deltaTime))>=(-1*boxForMoveX)/2
					&& (transform.localPosition.y+(moveToY*speed*Time.deltaTime))<= (-1)
					&& (transform.localPosition.y+(moveToY*speed*Time.deltaTime)) >= ((-1)*boxForMoveY))
				{


					transform.Translate(	new Vector3 (
					(moveToX*speed*Time.deltaTime),
					(moveToY*speed*Time.deltaTime),
					0));
					
				// This is roughly a one-in-100 chance per frame, since the result is 0 to 99. On a
				// hit, standTime becomes 2, 3 or 4 seconds and a new direction is chosen for when
				// roaming resumes.
				if(Random.Range(0,100)==10)
				{	
					if(audioSource)
					{
						audioSource.clip=changeClip;
						audioSource.Play();
					}
					standTime=Random.Range(2,5);
					changeDirection();
				}
				}
				else
					changeDirection();
				}
				else
				{
					// While standing, the collider is on. When standTime runs out, changeClip
					// marks the return to roaming.
					boxCollider.enabled=true;
					standTime-=Time.deltaTime;
					if(standTime<=0)
						if(audioSource)
					{
						audioSource.clip=changeClip;
						audioSource.Play();
					}
					}

			}

		}
	}
	void changeDirection ()
	{
		// Random.Range(1,9) yields 1..8. Diagonal steps move about 1.41 × speed because the vector
		// is not normalised.
		int rand=Random.Range(1,9);
		
		if(rand==1)
		{
			moveToX=0;
			moveToY=1;
		}else if(rand==2)
		{
			moveToX=1;
			moveToY=1;
		}else if(rand==3)
		{
			moveToX=1;
			moveToY=0;
		}else if(rand==4)
		{
			moveToX=1;
			moveToY=-1;
		}else if(rand==5)
		{
			moveToX=0;
			moveToY=-1;
		}else if(rand==6)
		{
			moveToX=-1;
			moveToY=-1;
		}else if(rand==7)
		{
			moveToX=-1;
			moveToY=0;
		}else
		{
			moveToX=-1;
			moveToY=1;
		}
	}

	void OnDestroy()
	{
		
	}
}
