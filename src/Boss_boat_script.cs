/*
 * Drives a boss that sinks into view, then patrols sideways and picks its attack by how much
 * health is left. Awake takes the starting health as full and computes a spawn height above the
 * screen. Update counts down the entry time, then each frame bounces between x -4 and 4, rereads
 * health and runs one of three phases.
 */
using UnityEngine;

/// <summary>
/// Boss 1.
/// </summary>
public class Boss_boat_script : MonoBehaviour {

    /// <summary>
    /// Replaced in Awake by the health read at spawn; the phase limits in Update are fractions of
    /// it.
    /// </summary>
    private int fullHp = 100;
    private int actualHp = 100;

    private WeaponScript[] weapons;
    private HealthScript health;

    private float timeToSpawnMob = 3f;
    /// <summary>
    /// Seconds spent moving down at speed 1 before the sideways patrol begins.
    /// </summary>
    public float timeToAttackPos = 5f;
    private bool onPosition = false;

    /// <summary>
    /// Set when the two helper boats are spawned, so later frames in the middle band spawn no more.
    /// </summary>
    private bool phase2start = false;

    private float mobSpawnY; 
    private GameObject mainCamera;

    public GameObject w1;// thanks
    private Animator w1anim;// thanks

    public GameObject w2;// thanks
    private Animator w2anim;// thanks
    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake () {
        weapons = GetComponentsInChildren<WeaponScript> ();
        health = GetComponentInChildren<HealthScript> ();

        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        // World y of the top edge of the camera view plus 2, so dropped rockets start just above
        // the screen.
        mobSpawnY = mainCamera.GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (0, mainCamera.GetComponent<Camera> ().pixelHeight, 0)).y + 2f;

        fullHp = health.getHp ();

        // Straight down at speed 1 until timeToAttackPos runs out in Update.
        GetComponent<Rigidbody2D>().velocity =  new Vector2 (0f, -1f);

        if(w1){
            w1anim = w1.GetComponent<Animator>();// thanks
        }

        if(w2){
            w2anim = w2.GetComponent<Animator>();// thanks
        }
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
            }
        }else{

            // Velocity only changes past a limit, so between -4 and 4 the current direction
            // carries on.
            if(transform.position.x > 4f){
                GetComponent<Rigidbody2D>().velocity =  new Vector2 (-1f, 0f);
            }else if(transform.position.x < -4f){
                GetComponent<Rigidbody2D>().velocity =  new Vector2 (1f, 0f);
            }

            actualHp = health.getHp ();

            // Integer division: with fullHp 100 the limit is 33, so this branch takes 32 or less.
            // It is checked first, so the middle band below effectively covers 33 to 59.
            if(actualHp < fullHp/3){
                if(timeToSpawnMob>0){
                    timeToSpawnMob -= Time.deltaTime;
                }else{
                    // Integer Range excludes its maximum, so the next rocket comes 2, 3 or 4
                    // seconds later, at a whole x from -4 to 3.
                    timeToSpawnMob = UnityEngine.Random.Range(2,5);
                    GameObject go = Instantiate (Resources.Load ("fly_rocket_boss")) as GameObject;
                    // Every weapon that is ready fires here, whatever its name.
                    go.transform.position = new Vector3(UnityEngine.Random.Range(-4,4),mobSpawnY,0);
                }

                // fire1
                foreach(WeaponScript weapon in weapons)
                {
                    if (weapon != null)
                    {
                        // auto-fire
                        if (weapon.CanAttack)
                        {
                            weapon.Attack(true);
                        }
                    }
                }
            }else if(actualHp >= fullHp*0.3  && actualHp< fullHp*0.6 ){
                if(!phase2start){
                    phase2start = true;
                    // The two boats spawn off screen at either side; their own script slides them
                    // in to x -3 and 3.
                    GameObject go = Instantiate (Resources.Load ("boss_1_help_boat")) as GameObject;
                    GameObject go1 = Instantiate (Resources.Load ("boss_1_help_boat")) as GameObject;
                    go.transform.position = new Vector3(-10f,-1.5f,0f);
                    go1.transform.position = new Vector3(10f,-1.5f,0f);

                }



                // fire
                foreach(WeaponScript weapon in weapons)
                {
                    if (weapon != null)
                    {
                        // auto-fire
                        if (weapon.CanAttack && weapon.name == "w2boss_1")
                        {
                            if(w2anim){
                                w2anim.SetTrigger("shot");// thanks
                            }
                            weapon.Attack(true);
                        }
                    }
                }
            }else{
                // Reached at 60 or more out of 100, since lower values are caught above; only the
                // weapon named w1boss_1 fires.
                foreach(WeaponScript weapon in weapons)
                {
                    if (weapon != null)
                    {
                        // auto-fire
                        if (weapon.CanAttack && weapon.name == "w1boss_1")
                        {
                            if(w1anim){
                                w1anim.SetTrigger("shot");// thanks
                            }
                            weapon.Attack(true);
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
