/*
 * Drives a boss that sinks into view, plays its sound on arrival, then patrols sideways between x
 * -4 and 4. It chooses weapons by remaining health: only w1boss_1 fires at 60 percent or more. In
 * the middle band the addMob prefab spawns twice once and w2boss_1 fires. Below a third, squirrels
 * drop from above and w3boss_1 fires.
 */
using UnityEngine;

/// <summary>
/// Boss bus script.
/// </summary>
public class boss_bus_script : MonoBehaviour {

    private int fullHp = 100;
    private int actualHp = 100;
    /// <summary>
    /// Resource name of the helper spawned in the middle band; an empty string spawns nothing.
    /// </summary>
    public string addMob;


    private WeaponScript[] weapons;
    private HealthScript health;

    private float timeToSpawnMob = 3f;
    public float timeToAttackPos = 5f;
    private bool onPosition = false;

    private bool phase2start = false;

    private float mobSpawnY; 
    private GameObject mainCamera;

    public GameObject cannon;// thanks
    public GameObject gun; // thanks
    private Animator cannonAnim;// thanks
    private Animator gunAnim;// thanks
    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake () {
        weapons = GetComponentsInChildren<WeaponScript> ();
        health = GetComponentInChildren<HealthScript> ();

        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        // World y of the top edge of the camera view plus 2, so dropped mobs start above the
        // screen.
        mobSpawnY = mainCamera.GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (0, mainCamera.GetComponent<Camera> ().pixelHeight, 0)).y + 2f;

        fullHp = health.getHp ();

        GetComponent<Rigidbody2D>().velocity =  new Vector2 (0f, -1f);

        // Both cannon and gun must be assigned, since their animators are read without a check.
        cannonAnim = cannon.GetComponent<Animator>();
        gunAnim = gun.GetComponent<Animator>();
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update () {
        if(!onPosition){

            if(timeToAttackPos > 0){
                timeToAttackPos -= Time.deltaTime;
            }else{
                GetComponent<Rigidbody2D>().velocity =  new Vector2 (1f, 0f);
                onPosition = true;
                // The sound plays once, on the frame the boss switches from sinking to patrolling.
                if (GetComponent<AudioSource>())
                {
                    GetComponent<AudioSource>().Play();
                }
            }
        }else{

            // Velocity only changes past a limit, so inside the band the current direction carries
            // on.
            if(transform.position.x > 4f){
                GetComponent<Rigidbody2D>().velocity =  new Vector2 (-1f, 0f);
            }else if(transform.position.x < -4f){
                GetComponent<Rigidbody2D>().velocity =  new Vector2 (1f, 0f);
            }

            actualHp = health.getHp ();

            // With fullHp 100 integer division gives 33, so this branch takes 32 or less; the
            // middle band then covers 33 to 59.
            if(actualHp < fullHp/3){
                if(timeToSpawnMob>0){
                    timeToSpawnMob -= Time.deltaTime;
                }else{
                    // Integer Range excludes its maximum: the next squirrel comes after 2, 3 or 4
                    // seconds, at a whole x from -4 to 3.
                    timeToSpawnMob = UnityEngine.Random.Range(2,5);
                    GameObject go = Instantiate (Resources.Load ("fly_squirrel_l2")) as GameObject;
                    go.transform.position = new Vector3(UnityEngine.Random.Range(-4,4),mobSpawnY,0);
                }

				foreach(WeaponScript weapon in weapons)
				{
					if (weapon != null)
					{
						// auto-fire
						if (weapon.CanAttack && weapon.name == "w3boss_1")
						{
							weapon.Attack(true);
						}
					}
				}

            }else if(actualHp >= fullHp*0.3  && actualHp< fullHp*0.6 ){
                if(!phase2start){
                    phase2start = true;
                    // Two copies go off screen at x -10 and 10, and phase2start keeps this to one
                    // pair.
                    if(addMob != string.Empty){
                        GameObject go = Instantiate (Resources.Load (addMob)) as GameObject;
                        GameObject go1 = Instantiate (Resources.Load (addMob)) as GameObject;
                        go.transform.position = new Vector3(-10f,-1.5f,0f);
                        go1.transform.position = new Vector3(10f,-1.5f,0f);
                    }
                }



                // fire
                    foreach(WeaponScript weapon in weapons)
                    {
                        if (weapon != null)
                        {

                            // The gun trigger is set after the shot is spawned, and only when the
                            // weapon named w2boss_1 was ready.
                            if (weapon.CanAttack && weapon.name == "w2boss_1")
                            {
                                weapon.Attack(true);

                                if(gunAnim){
                                    gunAnim.SetTrigger("shot");
                                }
                            }
                        }
                    }

            }else{
                 // Reached at 60 or more out of 100, where only w1boss_1 fires and the cannon
                 // animation plays.
                 foreach(WeaponScript weapon in weapons)
                {
                    if (weapon != null)
                    {
                        // auto-fire
                        if (weapon.CanAttack && weapon.name == "w1boss_1")
                        {
                            weapon.Attack(true);
                            if(cannonAnim){
                                cannonAnim.SetTrigger("shot");
                            }
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    void OnDestroy()
    {
    }
}
