/*
 * Enemy that jumps once at the player. When the object tagged Player comes within radiusAgro, it
 * plays jumpSound if both an AudioSource and the clip exist, then pushes its Rigidbody2D toward
 * the player with jumpForce. Once it has been visible, it is destroyed as soon as it leaves every
 * camera's view.
 */
using UnityEngine;

public class Explosion_frog_script : MonoBehaviour 
{
    public float jumpForce = 10f;
    public float radiusAgro = 7f;

    GameObject player;
    bool isMoving = false;
    SpriteRenderer spriteRenderer;
    bool onScreen = false;

    public AudioClip jumpSound;

    // Use this for initialization
    void Start () 
    {
        player = GameObject.FindGameObjectWithTag("Player");
        spriteRenderer = GetComponent<SpriteRenderer>();
    }
 
    // Update is called once per frame
    void Update () 
    {
        if (spriteRenderer.isVisible) 
        {
            // Destruction needs one earlier visible frame, so an enemy placed off-screen survives
            // until the player gets close enough to see it.
            onScreen = true;
        } else 
        {
            if (onScreen) 
            {
                Destroy(gameObject);
            }
        }
        // isMoving is set first, so the jump fires only once; the direction is normalized, so the
        // push strength is exactly jumpForce.
        if (player && (!isMoving) && (Vector3.Magnitude(transform.position - player.transform.position) < radiusAgro)) 
        {
            isMoving = true;
            if (GetComponent<AudioSource>() && jumpSound) 
            {
                GetComponent<AudioSource>().clip = jumpSound;
                GetComponent<AudioSource>().Play();
            }
            GetComponent<Rigidbody2D>().AddForce(Vector3.Normalize(player.transform.position - transform.position) * jumpForce);
        }
    }
}
