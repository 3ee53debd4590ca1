/*
 * Draws two immediate-mode buttons, centred horizontally at one third and two thirds of screen
 * height: Retry loads Stage1, and the other loads main_menu.
 */
using UnityEngine;
public class GameOverScript : MonoBehaviour {
	
	public GameOverScript()
	{

	}

	
	void OnGUI()
	{
		if (GUI.Button (new Rect (Screen.width / 2 - 60, 1 * Screen.height / 3 - 30, 120, 60), "Retry!")) {
			Application.LoadLevel("Stage1");
		}
		if (GUI.Button (new Rect (Screen.width / 2 - 60, 2 * Screen.height / 3 - 30, 120, 60), "Back to menu")) {
			Application.LoadLevel("main_menu");
		}
	}
}
