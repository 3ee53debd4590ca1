using UnityEngine;

/// <summary>
/// The data of a shot prefab: which side fired it, how often a weapon may fire it, its damage and
/// the effects and stuns of its hit. WeaponScript and HealthScript read it.
/// </summary>
public class ShotScript : MonoBehaviour {

	public bool isEnemyShot;
	public float shootingRate = 0.25f;
	public int damage = 1;

	// names of effect prefabs spawned where the shot hits
	public string spark = string.Empty;
	public string fire_effect = string.Empty;

	// a shocker hit takes the player's control away for shockerTime seconds
	public bool shocker;
	public float shockerTime = 1f;

	// a freeze hit stops the player's moving for freezeTime seconds
	public bool freeze;
	public float freezeTime = 1f;
}
