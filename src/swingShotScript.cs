/*
 * Swings the object along local x as amplitude × cos(angle); starting near π/2 places it at the
 * centre, moving toward negative x first.
 */
using UnityEngine;

public class swingShotScript : MonoBehaviour
{
    public float swingSpeed = 2;
    public float amplitude = 2;
    float angle = 1.571f;

    // Update is called once per frame
    void Update()
    {
        angle += Time.deltaTime * swingSpeed;
        transform.localPosition = new Vector3(Mathf.Cos(angle) * amplitude, 0, 0);
    }
}
