using UnityEngine;

/// <summary>
/// Moves shots and the bosses' carriers along direction, in the object's own space, at speed units
/// per second.
/// </summary>
public class MoveScript : MonoBehaviour {

	public Vector2 speed = new Vector2(10, 10);
	public Vector2 direction = new Vector2(0, 1);

	void Update () {
		Vector3 move_velocity = new Vector3(speed.x * direction.x, speed.y * direction.y, 0);
		move_velocity *= Time.deltaTime;
		transform.Translate(move_velocity);
	}
}
