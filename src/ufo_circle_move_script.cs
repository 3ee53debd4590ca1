/*
 * Counts timeToStart down by frame time, only while the renderer is visible, until it drops below
 * zero.
 */
using UnityEngine;

public class ufo_circle_move_script : MonoBehaviour
{
		public float timeToStart = 3.0f;
		private Renderer myRender;

		void Start ()
	    {
				myRender = GetComponent<Renderer>();
		}

		void Update ()
	    {
				if (myRender.isVisible && timeToStart < 0)
				{
				}
				else if (myRender.isVisible)
				{
						timeToStart -= Time.deltaTime;
				}
		}
}
