/*
 * Tracks hp and armor for the player or an enemy and reacts to 2D trigger contacts. A shot from
 * the other side takes hp, or takes armor first when the target is the player. It spawns effects
 * and deactivates the shot, then either kills the enemy through deathEnemy or updates the bar and
 * applies shock, freeze and loss of a life to the player. The player also picks up health, armor
 * and weapon boxes and cloud boxes. Enemies that touch a DeathZone are destroyed.
 */
using UnityEngine;
using System;

public class HealthScript : MonoBehaviour {
	public int hp;
	public int armor;
	public bool isBoss;

    public UnityEngine.UI.Text live_count_text;

    private HealthBarScript healthBar;

	public int DefaultHPValue;
	private int DefaultArmorValue;

	public string fireEffect;

	public int getScore;

	private PlayerScript playerScript;
	private SoundScript soundScript;
	private Renderer myRend;

	public bool isEnemy = true;

	ShotScript shot;

	public string smokeEffect = "smoke_particle";

	// Use this for initialization
	void Start () {


		healthBar = GetComponentInChildren<HealthBarScript>();

		if (gameObject.tag == "Player") {
			// For the player the scene hp becomes the maximum, used as the cap for health boxes
			// and as the hp after a respawn.
			DefaultHPValue = hp;

			GameManager.Instance.loadState ();
			GetComponentInChildren<WeaponScript>().setWeapon(GameManager.Instance.actualWeapon); 
			playerScript = gameObject.GetComponent<PlayerScript>();
		}

		// An empty value, "2" or "." all fall back to the default smoke resource.
		if (smokeEffect == string.Empty || smokeEffect == "2" || smokeEffect == ".") {
			smokeEffect = "smoke_particle";
		}

		myRend = GetComponent<Renderer>();
		soundScript = GetComponent<SoundScript>();
	}

	void OnTriggerEnter2D (Collider2D collider){
		shot = collider.gameObject.GetComponent<ShotScript>();

		if (shot != null) {
			// && binds tighter than ||, so this reads as (player with no damage cooldown left) or
			// any other object.
			if (gameObject.tag == "Player" && playerScript.timeToCanGetDamage <= 0 || gameObject.tag != "Player") {
				// Damage needs opposite sides, so shots never hurt their own side.
				if(shot.isEnemyShot != isEnemy){
				 

					// Damage counts only while a camera renders this object; the effects and the
					// shot deactivation below still happen offscreen.
					if(myRend.isVisible){
						// Other objects always lose hp. The player loses hp only once armor is at
						// or below 0, and only hp damage plays the damage sound.
						if(gameObject.tag != "Player" || gameObject.tag == "Player" && armor <= 0){

							hp -= shot.damage;
							if(soundScript){
								soundScript.playGetDamageSound();//Proigrivanie zvuka dmg
							}
						}else{
							armor -= shot.damage;
							// Leftover damage carries into hp: armor 3 hit for 5 gives -2, so hp
							// drops by 2 and armor resets to 0.
							if(armor < 0){//perenos reshtka
								hp += armor;
								armor = 0;
							}
						}
					}

					// Any exception while loading or placing the effect is caught and ignored, so
					// hit handling goes on without it.
					if(shot.spark != string.Empty){
						//get the particle effect
						try {
							GameObject effect = Instantiate(Resources.Load(shot.spark) as GameObject);
							effect.transform.position = new Vector3(
								shot.transform.position.x,
								shot.transform.position.y,
								0f);
						}catch{
							
						} 					
					}

					if(shot.fire_effect != string.Empty){
						//get the particle effect
						try {
							GameObject effect = Instantiate(Resources.Load(shot.fire_effect) as GameObject);
							effect.transform.position = new Vector3(
								shot.transform.position.x,
								shot.transform.position.y,
								0f);
						}catch{
							
						} 					
					}


					// The shot is deactivated, not destroyed.
					shot.gameObject.SetActive(false);//disable shot

					// A player at or below 0 hp takes the else branch, so the bar, shock and
					// freeze still apply before the loss of a life is handled.
					if(hp <= 0 && gameObject.tag != "Player"){
						deathEnemy();
					}else{
						if(healthBar){
							healthBar.barUpdate();
						}

						if(gameObject.tag == "Player" && shot.shocker == true){
							playerScript.canControl = false;
							playerScript.timeToCanControl = shot.shockerTime;
						}                   
						
						if(gameObject.tag == "Player" && shot.freeze == true){
							playerScript.timeToUnfreezing = shot.freezeTime;
						}                   
						// On player death the death is counted, the weapon resets to the first
						// list entry and one life is spent; hp is restored only when addLiveCount
						// returns true.
						if(hp <= 0 && gameObject.tag == "Player"){

							GooglePlay.Instance.AchievementIncrement(GooglePlay.Instance.achievement2,1);
							GooglePlay.Instance.AchievementIncrement(GooglePlay.Instance.achievement3,1);

							GameManager.Instance.addTotalDeaths();

							string[] weaponList = GameManager.Instance.getWeaponList();
							GameManager.Instance.actualWeapon = weaponList[0];
							gameObject.GetComponentInChildren<WeaponScript>().setWeapon(weaponList[0]);

							bool plus_live = GameManager.Instance.addLiveCount(-1);
							if(plus_live){
								hp = DefaultHPValue;
								playerScript.playerAlive();
								if(healthBar){
									healthBar.barUpdate();
								}
							}
						}
					}
				}
			}
		}


		healthBoxScript healthBox = collider.gameObject.GetComponent<healthBoxScript>();

		if(healthBox != null && gameObject.tag == "Player"){

			// Capped at the maximum: with a maximum of 100, hp 90 plus 30 ends at 100.
			hp += healthBox.plusHp;
			if(hp > DefaultHPValue){
				hp = DefaultHPValue;
			}
			
			if(healthBar){
				healthBar.barUpdate();
			}

			// Hiding the box and disabling its collider at once prevents a second pickup; the
			// object is destroyed only 0.5 s later, after playSound has started.
			healthBox.gameObject.GetComponent<SpriteRenderer>().enabled = false;
			healthBox.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			healthBox.playSound();
			Destroy(healthBox.gameObject, 0.5f);
		}





		armorBoxScript armorBox = collider.gameObject.GetComponent<armorBoxScript>();
		
		if(armorBox != null && gameObject.tag == "Player"){
			
			// Unlike hp, armor has no cap.
			armor += armorBox.plusArmor;

			if(healthBar){
				healthBar.barUpdate();
			}
			
			armorBox.gameObject.GetComponent<SpriteRenderer>().enabled = false;
			armorBox.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			armorBox.playSound();
			Destroy(armorBox.gameObject, 0.7f);
		}

		WeaponBox weaponBox = collider.gameObject.GetComponent<WeaponBox>();
		
		if(weaponBox != null && gameObject.tag == "Player"){
			
			string[] weaponList = GameManager.Instance.getWeaponList();
			// Draws again while the pick matches the current weapon, so the new weapon differs
			// from actualWeapon.
			int index = UnityEngine.Random.Range(0, weaponList.Length);
			while(weaponList[index] == GameManager.Instance.actualWeapon){
				index = UnityEngine.Random.Range(0, weaponList.Length);	
			}

			GameManager.Instance.actualWeapon = weaponList[index];
			gameObject.GetComponentInChildren<WeaponScript>().setWeapon(weaponList[index]);
			
			weaponBox.gameObject.GetComponent<SpriteRenderer>().enabled = false;
			weaponBox.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			weaponBox.playSound();
			Destroy(weaponBox.gameObject, 1.7f);
		}

		if (collider.tag == "cloudBox" && gameObject.tag == "Player"){//Cloud state
			gameObject.GetComponent<PlayerScript>().changeState("cloud");
			Destroy(collider.gameObject);
		}

        if (collider.tag == "DeathZone" && gameObject.tag == "Enemy")
        {//Kill enemy, if he in collider DeathZone
            Destroy(gameObject);
        }
    }

	public int getHp(){return hp;}
	public int getArmor(){return armor;}

	/// <summary>
	/// Places the bonus at this object's position.
	/// </summary>
	void spawnBonus(Transform _transform){
		string[] bonusList = GameManager.Instance.getBonusList();

		//probability pring Bonus
		int index = UnityEngine.Random.Range(0,100);
		if(index < 20){

			index = UnityEngine.Random.Range(0,bonusList.Length);	
			GameObject bonus = Instantiate(Resources.Load(bonusList[index]) as GameObject);
			bonus.transform.position = new Vector3(
				transform.position.x,
				transform.position.y,
				0f);
		}
	}

	/// <summary>
	/// Credits a frag, the score and achievement progress, may drop a bonus, plays the death
	/// effects, destroys the object and, for a boss, loads the next level.
	/// </summary>
	public void deathEnemy(){
		GameManager.Instance.addTotalFrags ();

		GooglePlay.Instance.AchievementIncrement (GooglePlay.Instance.achievement11, 1);
		GooglePlay.Instance.AchievementIncrement (GooglePlay.Instance.achievement12, 1);
		GooglePlay.Instance.AchievementIncrement (GooglePlay.Instance.achievement13, 1);
		GooglePlay.Instance.AchievementIncrement (GooglePlay.Instance.achievement14, 1);
		GooglePlay.Instance.AchievementIncrement (GooglePlay.Instance.achievement15, 1);

		GameManager.Instance.addScore (getScore);
		GooglePlay.Instance.AchievementIncrement (GooglePlay.Instance.achievement19, getScore);
		GooglePlay.Instance.AchievementIncrement (GooglePlay.Instance.achievement20, getScore);

		spawnBonus(transform);
		
		if(fireEffect != string.Empty){
			//get the particle effect
			try {
				// Placed at the shot last stored by OnTriggerEnter2D, not at this object.
				GameObject effect = Instantiate(Resources.Load(fireEffect) as GameObject);
				effect.transform.position = new Vector3(
					shot.transform.position.x,
					shot.transform.position.y,
					0f);
			}catch{
				
			} 					
		}
		
		if (gameObject.tag != "Player" && smokeEffect == string.Empty) {
			smokeEffect = "smoke_particle";
		}

		if(smokeEffect != string.Empty){
			//get the particle effect
			try {
				GameObject effect = Instantiate(Resources.Load(smokeEffect) as GameObject);
				effect.transform.position = new Vector3(
					transform.position.x,
					transform.position.y,
					0f);
			}catch{
				
			} 					
		}


		// Unity defers Destroy to the end of the frame, so the boss check below still runs.
		Destroy(gameObject);

		if (isBoss) {
			GameManager.Instance.loadNextLevel();
		}
	}
}
