/*
 * Moves the object along its local direction at a speed that grows by acceleration each second,
 * while turning it by a small random angle every frame so its path wanders.
 */
using UnityEngine;

public class rocketRandomMoveScript : MonoBehaviour
{

    public Vector2 speed = new Vector2(1, 1);
    public Vector2 acceleration = new Vector2(0.1f, 0.1f);

    public Vector2 direction = new Vector2(0, -1);

    public bool RemoveOnVisible;

    float timeToChangeAngle = 0.1f;
    float rotateAngle;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Vector3 move_velocity = new Vector3(speed.x * direction.x, speed.y * direction.y, 0);
        move_velocity *= Time.deltaTime;
        transform.Translate(move_velocity);

        speed += acceleration * Time.deltaTime;

        transform.Rotate(new Vector3(0, 0, rotateAngle));
        if (timeToChangeAngle > 0)
        {
            timeToChangeAngle -= Time.deltaTime;
        }
        else
        {
            // Integer Random.Range gives 0 to 9, so the turn is -5 to 4 degrees per frame, held
            // for up to half a second.
            rotateAngle = Random.Range(0, 10) - 5;
            timeToChangeAngle = Random.Range(0f, 0.5f);
        }
    }
}
