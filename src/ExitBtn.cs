/*
 * Loads the choose_level scene whenever ExitScene is called, without saving or wiping state.
 */
using UnityEngine;
public class ExitBtn : MonoBehaviour {
    void Start () 
	{
	
	}
    public void ExitScene() 
    {
            Application.LoadLevel("choose_level");
    }
}
