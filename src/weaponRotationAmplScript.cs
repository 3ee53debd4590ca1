/*
 * Sweeps the object about z, back and forth, at step degrees per second. angle tracks the rotation
 * added since Start, not the real orientation, so the sweep spans maxAngle - minAngle from
 * wherever the object began.
 */
using UnityEngine;

public class weaponRotationAmplScript : MonoBehaviour
{
    public bool isInc = true;
    public float minAngle = 150.0f;
    public float maxAngle = 210.0f;
    public float step = 5.0f;
    float angle;
    Transform myTrans;

    void Start ()
    {
        myTrans = GetComponent<Transform>();
        if (isInc)
        {
            angle = minAngle;
        }
        else
        {
            angle = maxAngle;
        }
    }

    void Update ()
    {
        if (isInc)
        {
            myTrans.Rotate(new Vector3(0, 0, step * Time.deltaTime));
            angle += step * Time.deltaTime;
            // The direction flips only after passing the limit, so it can overshoot by one frame's
            // step; the defaults sweep 60 degrees in 12 seconds.
            if (angle >= maxAngle)
            {
                isInc = !isInc;
            }
        }
        else
        {
            myTrans.Rotate(new Vector3(0, 0, -step * Time.deltaTime));
            angle -= step * Time.deltaTime;
            if (angle <= minAngle)
            {
                isInc = !isInc;
            }
        }
    }
}
