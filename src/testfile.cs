using UnityEngine;

/// <summary>
/// Both methods are empty, so this component does nothing.
/// </summary>
public class testfile : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
