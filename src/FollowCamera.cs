using UnityEngine;

public class FollowCamera : MonoBehaviour 
{
	public float leftLimit;
	public float rightLimit;

    // Update is called once per frame
	void Update () 
    {
        // Only clamps x into [leftLimit, rightLimit]; the movement itself comes from elsewhere.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, leftLimit, rightLimit),  transform.position.y, transform.position.z);
	}
}
