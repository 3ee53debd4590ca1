/*
 * Moves a boss down at 1 unit/s for timeToAttackPos seconds, then sends it right and keeps it
 * bouncing between world x -2 and 2 through Rigidbody2D velocity. Awake caches the child weapons,
 * the child HealthScript and, if the tentacle objects are assigned, their WeaponScripts. After
 * arriving, Update reads the current hp from HealthScript each frame.
 */
using UnityEngine;

public class final_boss_script : MonoBehaviour {
	
	private WeaponScript[] weapons;
	private HealthScript health;
	private bool onPosition = false;
	public float timeToAttackPos = 5;
	private int fullHp = 100;
	private int actualHp = 100;
		private bool phase2start = false;
	private float timeToSpawnMob = 3; //время на спавн белочки деньгомолки
	private float mobSpawnY;
	private GameObject mainCamera;
	
	

	public GameObject tent1;
	private WeaponScript t1w;
	public GameObject tent2;
	private WeaponScript t2w;
	public GameObject tent3;
	private WeaponScript t3w;
	
	

	
	
	
	void Awake () {
		weapons = GetComponentsInChildren<WeaponScript> ();
		health = GetComponentInChildren<HealthScript> ();
				mainCamera = GameObject.FindGameObjectWithTag ("MainCamera");
				// World y of the screen's top edge, plus 2 units, so the point lies above the
				// view.
				mobSpawnY = mainCamera.GetComponent <Camera> ().ScreenToWorldPoint (new Vector3 (0, mainCamera.GetComponent <Camera> ().pixelHeight, 0)).y +2;
				// Replaces the default 100 with the real starting hp, so later thresholds scale
				// with it.
				fullHp = health.getHp ();
		
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, -1);
		
		
		if (tent1)
			t1w = tent1.GetComponentInChildren<WeaponScript> ();
		
		if (tent2)
			t2w = tent2.GetComponentInChildren<WeaponScript> ();
		
		if (tent3)
			t3w = tent3.GetComponentInChildren<WeaponScript> ();
		
		
		
	}
	
	void Update () {
		
		if (!onPosition) {
			
			if (timeToAttackPos > 0)
				timeToAttackPos -= Time.deltaTime;
			else {
			    GetComponent<Rigidbody2D> ().velocity = new Vector2 (1, 0);
				onPosition = true;
			}
		} else {
			// Velocity changes only after x leaves ±2. Inside that band it keeps its sign,
			// starting rightward from the switch above.
			if (transform.position.x> 2)
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (-1, 0);
			else if(transform.position.x < -2)
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (1, 0);

			actualHp = health.getHp ();

				if (actualHp < fullHp / 3) {
				}
			else if (actualHp >= fullHp * 0.3 && actualHp < fullHp * 0.6) {
			   }
		}
	}//конец update
	
	/// <summary>
	/// Fires one weapon if it exists and reports it can attack.
	/// </summary>
	void weapon_attack (WeaponScript weapon) {
		if (weapon!= null && weapon.CanAttack) 
			weapon.Attack (isEnemy: true); //стреляем
	}
	
	void OnDestroy () {
	} //конец onDestroy
}
