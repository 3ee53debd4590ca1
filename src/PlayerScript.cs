using UnityEngine;

/// <summary>
/// The player's ship. While the pointer is held it moves toward the pointer and fires its weapons.
/// A shocker hit takes control away for timeToCanControl seconds, a freeze hit stops the moving for
/// timeToUnfreezing seconds, and HealthScript ignores shots while timeToCanGetDamage is above 0.
/// </summary>
public class PlayerScript : MonoBehaviour {

	public float speed = 10f;

	public bool canControl = true;
	public float timeToCanControl;
	public float timeToUnfreezing;
	public float timeToCanGetDamage;

	// seconds without damage after a lost life and in the cloud state
	public float timeWithoutDamageAfterDeath = 2f;
	public float cloudTime = 5f;

	private WeaponScript[] weapons;

	private static PlayerScript myInstance;

	public static PlayerScript Instance
	{
		get
		{
			if (myInstance == null)
				myInstance = FindObjectOfType(typeof(PlayerScript)) as PlayerScript;
			return myInstance;
		}
	}

	void Start () {
		weapons = GetComponentsInChildren<WeaponScript>();
	}

	void Update () {
		if (timeToCanGetDamage > 0)
			timeToCanGetDamage -= Time.deltaTime;

		if (!canControl) {
			timeToCanControl -= Time.deltaTime;
			if (timeToCanControl > 0)
				return;
			canControl = true;
		}

		if (timeToUnfreezing > 0)
			timeToUnfreezing -= Time.deltaTime;

		if (Input.GetMouseButton(0)) {
			if (timeToUnfreezing <= 0) {
				Vector3 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				target.z = transform.position.z;
				transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
			}

			foreach (WeaponScript weapon in weapons) {
				if (weapon != null && weapon.CanAttack)
					weapon.Attack(false);
			}
		}
	}

	/// <summary>
	/// After a lost life: control comes back and a short spell without damage starts.
	/// </summary>
	public void playerAlive () {
		canControl = true;
		timeToCanControl = 0;
		timeToUnfreezing = 0;
		timeToCanGetDamage = timeWithoutDamageAfterDeath;
	}

	/// <summary>
	/// "cloud" (the CloudBox pickup) starts a spell without damage.
	/// </summary>
	public void changeState (string state) {
		if (state == "cloud")
			timeToCanGetDamage = cloudTime;
	}

	public void DestroyPlayer () {
		Destroy(gameObject);
	}
}
