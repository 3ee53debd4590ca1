/*
 * Eases a helper boat spawned off to one side toward x -3 or 3 at y -1.5, closing part of the gap
 * each frame so it slows near the spot.
 */
using UnityEngine;

/// <summary>
/// Boss 1_help_boat_script.
/// </summary>
public class boss_1_help_boat_script : MonoBehaviour {

    private Transform myTrans;
    void Start () {
        myTrans = transform;
    }
    void Update () {
	    if(myTrans.position.x < 0){
	        if(myTrans.position.x < -3){
	            myTrans.position = Vector3.Lerp (myTrans.position, new Vector3(-3f,-1.5f,0), 1.5f* Time.deltaTime);
	        }
	    }else{
	        if(myTrans.position.x > 3){
	            myTrans.position = Vector3.Lerp (myTrans.position, new Vector3(3f,-1.5f,0), 1.5f* Time.deltaTime);
	        }
	    }
	}
}
