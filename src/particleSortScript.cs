using UnityEngine;

public class particleSortScript : MonoBehaviour {

	void Start () {
		// A sorting layer with this name must exist in the project.
		GetComponent<Renderer>().sortingLayerName = "particleSystem";
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
