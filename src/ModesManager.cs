/*
 * Holds the game mode and build language type, read by other components through Instance. Start
 * sets Premium when the PREMIUM pref is 1. ChangeMode sets the given mode, turns off LoadScreen
 * ads, reloads GameManager state and restarts UI when present.
 */
using UnityEngine;

public class ModesManager : MonoBehaviour {
	
	// Build Type
	public TypeBuild typeBuild = TypeBuild.MultiLang;
	// Variables Mode
	public GameMode gameMode;
	private int premium;
	
	
	// Singleton
	private static ModesManager myInstance;
	
	public static ModesManager Instance 
	{
		get
		{
			if( myInstance == null)
			{
				myInstance = FindObjectOfType(typeof(ModesManager)) as ModesManager;
			}
			return myInstance;
		}
	}
	
	void Start()
	{
		premium = PlayerPrefs.GetInt("PREMIUM", 0);
		if (premium == 1)
		{
			gameMode = GameMode.Premium;	
		}
	}
	
	public void ChangeMode(GameMode mode)
	{
		
		gameMode = mode;
		
		// Writes 1 for whichever mode is passed; LevelsController.DeletePremium writes 0.
		PlayerPrefs.SetInt("PREMIUM", 1);
		
		if (LoadScreen.Instance) LoadScreen.Instance.AdsOn = false;
		
		
		GameManager.Instance.loadState();
		
		if (UI.Instance)UI.Instance.Restart();
		
	}
	
	
	// Mode Enums
    public enum GameMode
    {
        Free,
		Premium
    }
	public enum TypeBuild
    {
		SingleLang,
        MultiLang
    }
	
}
