using UnityEngine;


/// <summary>
/// Weapon Script
/// --------------------
/// This script is attached to each weapon and controls fire rate, magazine reloading
/// and projectile instantiation. Projectile prefabs are loaded from Resources by name
/// and spawned at the weapon's position.
/// </summary>

public class WeaponScript : MonoBehaviour 
{
	//**********************************************************************************
	//**********************************************************************************
	//
	//	PUBLIC VARIABLES
	//
	//**********************************************************************************
	//**********************************************************************************
	public bool canReload;
	/// <summary>
	/// When above zero, this overrides the fire rate read from the shot prefab.
	/// </summary>
	public float shootingRateForce;

	//**********************************************************************************
	//**********************************************************************************
	//
	//	PRIVATE VARIABLES
	//
	//**********************************************************************************
	//**********************************************************************************
	// Inventory, ammo, and reloading 
	public string shotName = "FireShoot1";

	private int magazine = 5;
	public int magazineSize = 5;
	public float reloadTime = 2f;

	public float timeBeforeCanShoot;
	private bool attackStart;
	
    // SpriteWeaponRotation
	public bool rotateLikeWeapon;
	public int additionalAngle;

	/// <summary>
	/// Seconds until the next shot. CanAttack turns true once it is zero or below.
	/// </summary>
	private float shootCooldown;

	private float shootingRate = 0.25f;
	
	//**********************************************************************************
	//**********************************************************************************
	//
	//	PRIVATE METHODS
	//
	//**********************************************************************************
	//**********************************************************************************
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		magazine = magazineSize;
		shootCooldown = 0;
		if(shotName == string.Empty){
			shotName = "FireShoot1";
		}

		// The prefab is spawned only to read its ShotScript fire rate, then destroyed at once.
		// Priority: shootingRateForce above zero, else the prefab's rate, else 0.25 when the
		// result is zero.
		GameObject _shotGO = Instantiate(Resources.Load(shotName)) as GameObject;
		if(_shotGO.GetComponent<ShotScript> ()&&shootingRateForce == 0) {
			shootingRate = _shotGO.GetComponent<ShotScript> ().shootingRate;
		}else if(shootingRateForce>0){
			shootingRate = shootingRateForce;
		}
		
		if(shootingRate==0){
			shootingRate=0.25f;
		}
		Destroy(_shotGO);
	}
	
    /// <summary>
    /// Update this instance.
    /// </summary>
	void Update()
	{

		// The cooldown only runs once the start delay is over. The start delay only counts down
		// after the first Attack call, so it is measured from the first attack request, not from
		// spawn.
		if(timeBeforeCanShoot<=0){
			if(shootCooldown>0)
				shootCooldown -= Time.deltaTime;

		}else{
			if(attackStart)
				timeBeforeCanShoot-=Time.deltaTime;
		}
	}
	
	//**********************************************************************************
	//**********************************************************************************
	//
	//	PUBLIC METHODS
	//
	//**********************************************************************************
	//**********************************************************************************
	/// <summary>
	/// Attack the specified isEnemy.
	/// </summary>
	/// <param name="isEnemy">If set to <c>true</c> is enemy.</param>
	public void Attack(bool isEnemy)
	{	
		attackStart = true;
		if(CanAttack&&timeBeforeCanShoot<=0)
		{
			if(canReload){

				// With magazineSize 5, shots one to four wait shootingRate, and the fifth waits
				// reloadTime while the magazine refills.
				magazine--;
				if(magazine<=0){
					magazine = magazineSize;
					shootCooldown = reloadTime;
				}else{
					shootCooldown = shootingRate;
				}
			}else{
				shootCooldown = shootingRate;
			}

			Transform trans = (Instantiate(Resources.Load(shotName)) as GameObject).transform;
			trans.position = transform.position;
			if(rotateLikeWeapon){
				// Without an object tagged "Player", the exception is swallowed and the shot keeps
				// its prefab rotation.
				try{
					Transform target = GameObject.FindGameObjectWithTag("Player").transform;
					Vector3 moveDirection = target.position - trans.position;
					if (moveDirection != Vector3.zero) {
						// Atan2(-x, y) makes 0 point up and positive angles turn counter-clockwise, so a
						// player straight to the left gives 90.
						float angle = Mathf.Atan2(-moveDirection.x, moveDirection.y) * Mathf.Rad2Deg +additionalAngle;
						trans.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
					}
				}catch{
				}
			}else{
				MoveScript shootMS = trans.gameObject.GetComponent<MoveScript> ();
				if(shootMS!=null){
					// A shot that is not rotated travels along the weapon's own up direction.
					shootMS.direction =  transform.up;
				}
			}

			ShotScript shotScript = trans.gameObject.GetComponent<ShotScript>();
			if(shotScript!=null){
				shotScript.isEnemyShot = isEnemy;
			}
		}
	}
	/// <summary>
	/// Gets a value indicating whether this instance can attack.
	/// </summary>
	/// <value><c>true</c> if this instance can attack; otherwise, <c>false</c>.</value>
	public bool CanAttack {
		get {
				return  shootCooldown <=0;
		}
	}
	/// <summary>
	/// Sets the weapon.
	/// </summary>
	/// <param name="weapon">Weapon.</param>
	public void setWeapon(string weapon){
		shotName = weapon;

		// Unlike Start, this takes the rate straight from the prefab's ShotScript, with no
		// shootingRateForce override and no 0.25 fallback.
		GameObject _shotGO = Instantiate(Resources.Load(weapon)) as GameObject;
		shootingRate = _shotGO.GetComponent<ShotScript> ().shootingRate;
		Destroy(_shotGO);
	}
}
