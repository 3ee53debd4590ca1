/*
 * Makes an object bob vertically between its start local y ± wave_amplitude. Bobbing starts once
 * its world y is below the top screen edge measured in Start. isMoveUp swaps each time the current
 * target, upY or downY, is reached.
 */
using UnityEngine;

public class float_script : MonoBehaviour {
	
	public float wave_amplitude = 0.5f;
	public float amplitude = 0.5f;
	
	public float speed = 0.5f;
    private float upperDotScreen;
	private Transform myTrans;
    private bool isFloating = false;
	private float upY,downY;
	private bool isMoveUp = true;
	
	void Start () {
	
			upperDotScreen = Camera.main.GetComponent <Camera> ().ScreenToWorldPoint (new Vector3 (0, Camera.main.pixelHeight, 0)).y;
			myTrans = this.transform;
			upY = myTrans.localPosition.y + wave_amplitude;
			downY = myTrans.localPosition.y - wave_amplitude;
	}

	
	void Update () {
			// isFloating is never reset, so once bobbing starts it continues.
			if (upperDotScreen > myTrans.position.y)
                isFloating = true;

			if (isFloating) {
					if (isMoveUp) {
							// speed is a per-frame Lerp fraction, not units per second: at 0.5
							// half the gap closes each frame. Vector3 == compares approximately,
							// so the target counts as reached after a few dozen frames.
							myTrans.localPosition = Vector3.Lerp (myTrans.localPosition, new Vector3 (myTrans.localPosition.x, upY, 0), speed);
							if (myTrans.localPosition == new Vector3 (myTrans.localPosition.x, upY, 0))
									isMoveUp = !isMoveUp;
					} else {
							myTrans.localPosition = Vector3.Lerp (myTrans.localPosition, new Vector3 (myTrans.localPosition.x, downY, 0), speed);
							if (myTrans.localPosition == new Vector3 (myTrans.localPosition.x, downY, 0))
									isMoveUp = !isMoveUp;
					}
			}
	}
}
