/*
 * Drives a boss that sinks into view, then patrols sideways between x -4 and 4 and splits its
 * fight at half health. At half or more, only the weapon named w1boss_1 fires, with its animation.
 * Below half, helicopters drop from above every few seconds and every other ready weapon fires
 * instead.
 */
using UnityEngine;
// boss #3
public class boss_helicopter_script : MonoBehaviour {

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
        // World y of the top edge of the camera view plus 2, so dropped helicopters start above
        // the screen.
        mobSpawnY = mainCamera.GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (0, mainCamera.GetComponent<Camera> ().pixelHeight, 0)).y + 2f;

        // Health at Awake counts as full; the half limit in Update is taken from it.
        fullHp = health.getHp ();
        GetComponent<Rigidbody2D>().velocity =  new Vector2 (0f, -1f);

        if(w1){
            w1anim = w1.GetComponent<Animator>();// thanks
        }

        if(w2){
            w2anim = w2.GetComponent<Animator>();// thanks
        }
    }// start

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update () {
        // take position
        if(!onPosition){
            // if time to take position
            if(timeToAttackPos > 0){
                timeToAttackPos -= Time.deltaTime;
            }else{
                GetComponent<Rigidbody2D>().velocity =  new Vector2 (1f, 0f);
                onPosition = true;
            }
        }else{
           
            // bounce
            if(transform.position.x > 4f){
                // Velocity only changes past a limit, so inside the band the current direction
                // carries on.
                GetComponent<Rigidbody2D>().velocity =  new Vector2 (-1f, 0f);
            }else if(transform.position.x < -4f){
                GetComponent<Rigidbody2D>().velocity =  new Vector2 (1f, 0f);
            }

            // With fullHp 100, integer division puts the limit at 50, so this phase starts at 49.
            actualHp = health.getHp ();

            // hp limit
            if(actualHp < fullHp/2){
                // drop a helicopter from the sky
                if(timeToSpawnMob>0){
                    timeToSpawnMob -= Time.deltaTime;
                }else{
                    // Integer Range excludes its maximum: the next helicopter comes after 2, 3 or
                    // 4 seconds, at a whole x from -4 to 3.
                    timeToSpawnMob = UnityEngine.Random.Range(2,5);
                    GameObject go = Instantiate (Resources.Load ("helicopter1")) as GameObject;
                    go.transform.position = new Vector3(UnityEngine.Random.Range(-4,4),mobSpawnY,0);
                }

                // fire
                    foreach(WeaponScript weapon in weapons)
                    {
                        if (weapon != null)
                        {

                            // Every ready weapon except w1boss_1 fires, so the two phases never
                            // share a weapon.
                            if (weapon.CanAttack && weapon.name != "w1boss_1")
                            {
                                weapon.Attack(true);
                            }
                        }
                    }
                // second hp limit
            }else {
                // giant laser
                foreach (WeaponScript weapon in weapons) {
                    if (weapon != null) {
                                               // auto-fire
                        if (weapon.CanAttack && weapon.name == "w1boss_1") {
                            if(w1anim){
                                w1anim.SetTrigger("shot");// thanks
                            }
                            weapon.Attack (true);
                        }
                    }
                }
            }

        }// if onpos
    }//update

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    void OnDestroy()
    {
    }
}
