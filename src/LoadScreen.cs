/*
 * Runs a loading overlay with a fake progress counter. FakeLoading shows the overlay, hides the
 * menu and game canvases, may show a Unity Ads video or an AdMob banner, then repeats
 * PercentIncrease on a timer. At exactly 48% it starts the async scene load, from
 * LevelsController, VideoController, GameManager or "choose_level" when quitting to the menu. At
 * 99 or above it stops the timer and shows 100. Tips and win, defeat and stage labels are random
 * localized strings from LanguageManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using SmartLocalization;

public class LoadScreen : MonoBehaviour
{
	
	/// <summary>
	/// Cleared in Start for premium and by ModesManager.ChangeMode; LevelsController.DeletePremium
	/// sets it again.
	/// </summary>
	public bool AdsOn;
	public bool isShowScreen;

	public Image FonImage;
	public Image ArtImage;
	public Text LoadingText;
	public Image BlackoutImage;
	public Text TipsText;


	
	/// <summary>
	/// Shown percentage; FakePercentStep is added every FakePercentTime seconds by PercentIncrease.
	/// </summary>
	private float FakePercent;
	private float FakePercentStep;
	private float FakePercentTime;

	public bool ThisIsIntro;
	[HideInInspector]
	public bool ThisIsQuit;
	[HideInInspector]
	public bool ThisIsQuitToMenu;

	private GameObject admob;

	[HideInInspector]
	public bool disablePause;


	[HideInInspector]
	public string zoneID = string.Empty;

	private float timeout = 5.0f;
	private float _yieldTime = 1.0f;
	private float _startTime;


	string AdsAndroidID = "YOUR_UNITY_ADS_GAME_ID";
	[HideInInspector]
	public int UnityAdsCount;
	
	private static LoadScreen myInstance;
	
	public static LoadScreen Instance
	{
		get
		{
			if (myInstance == null)
			{
				myInstance = FindObjectOfType(typeof(LoadScreen)) as LoadScreen;
			}
			return myInstance;
		}
	}
	
	/// <summary>
	/// Sorting order 500 draws the overlay above lower-ordered canvases; InvokeStart is delayed by
	/// one frame's deltaTime.
	/// </summary>
	void Start()
	{
		
		int prem = PlayerPrefs.GetInt("PREMIUM", 0);
		if (ModesManager.Instance.gameMode == ModesManager.GameMode.Premium || prem ==1)
		{
			AdsOn = false;
		}
		
		ShowingScreen(false);
		
		if (GameObject.FindWithTag ("admob"))
		{
			admob = GameObject.FindWithTag ("admob");
		}
		
		
		LoadCentralBanner();
		HideBanner();
		
		GetComponent<Canvas>().sortingOrder = 500;
		Invoke ("InvokeStart", Time.deltaTime);

		TipsText.text = getTip();
	}
	
	string getTip(string str = "")
	{
		// The integer Range excludes its maximum, giving 1–9, so each of the nine tips can appear.
		int tipNumber = Random.Range (1,10);
		switch (tipNumber)
		{
		case 1:
			str = LanguageManager.Instance.GetTextValue("LoadScreenTip1");
			break;
		case 2:
			str = LanguageManager.Instance.GetTextValue("LoadScreenTip2");
			break;
		case 3:
			str = LanguageManager.Instance.GetTextValue("LoadScreenTip3");
			break;
		case 4:
			str = LanguageManager.Instance.GetTextValue("LoadScreenTip4");
			break;
		case 5:
			str = LanguageManager.Instance.GetTextValue("LoadScreenTip5");
			break;
		case 6:
			str = LanguageManager.Instance.GetTextValue("LoadScreenTip6");
			break;
		case 7:
			str = LanguageManager.Instance.GetTextValue("LoadScreenTip7");
			break;
		case 8:
			str = LanguageManager.Instance.GetTextValue("LoadScreenTip8");
			break;
		case 9:
			str = LanguageManager.Instance.GetTextValue("LoadScreenTip9");
			break;
		default:
			str = LanguageManager.Instance.GetTextValue("LoadScreenTip1");
			break;
		}
		return str;
	}
	/// <summary>
	/// "win" and "defeat" pick one of five localized labels (Range gives 1–5); "stage" uses scene
	/// name characters 5 and 7, so "Stage2_4" gives "&lt;StageLabel&gt; 2 : 4"; any other input
	/// gives "...".
	/// </summary>
	public string getLabel(string curLabel)
	{
		int labelNumber = Random.Range (1,6);
		if (curLabel == "win")
		{
			switch (labelNumber)
			{
			case 1:
				curLabel = LanguageManager.Instance.GetTextValue("WinLabel1");
				break;
			case 2:
				curLabel = LanguageManager.Instance.GetTextValue("WinLabel2");
				break;
			case 3:
				curLabel = LanguageManager.Instance.GetTextValue("WinLabel3");
				break;
			case 4:
				curLabel = LanguageManager.Instance.GetTextValue("WinLabel4");
				break;
			case 5:
				curLabel = LanguageManager.Instance.GetTextValue("WinLabel5");
				break;
			}
		}
		else if (curLabel == "defeat")
		{
			switch (labelNumber)
			{
			case 1:
				curLabel = LanguageManager.Instance.GetTextValue("DefeatLabel1");
				break;
			case 2:
				curLabel = LanguageManager.Instance.GetTextValue("DefeatLabel2");
				break;
			case 3:
				curLabel = LanguageManager.Instance.GetTextValue("DefeatLabel3");
				break;
			case 4:
				curLabel = LanguageManager.Instance.GetTextValue("DefeatLabel4");
				break;
			case 5:
				curLabel = LanguageManager.Instance.GetTextValue("DefeatLabel5");
				break;
				
			}
		}
		else if (curLabel == "stage")
		{
			curLabel = LanguageManager.Instance.GetTextValue("StageLabel") + " " + Application.loadedLevelName.Substring(5,1) + " : " + Application.loadedLevelName.Substring(7,1);
		}
		
		else
		{
			curLabel = "...";
		}
		return curLabel;
	}
	
	void InvokeStart()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Resources.UnloadUnusedAssets ();
		
		
		if (AdsOn) Advertisement.Initialize(AdsAndroidID, false);
		
		if (UI.Instance)
		{
			UI.Instance.SetPauseMenu (false, false);
		}
		
		// Set to -1 so the first FakeLoading brings it to 0.
		UnityAdsCount = -1;
	}
	
	/// <summary>
	/// Asking for the scene already loaded loads GameManager's next level name instead; the
	/// coroutine yields each frame until the load is done.
	/// </summary>
	public IEnumerator launchLevel(string LevelName)
	{
  
        AsyncOperation async;
        if (LevelName != Application.loadedLevelName)
        {
            async = Application.LoadLevelAsync(LevelName);    
        }
        else
        {
            async = Application.LoadLevelAsync(GameManager.Instance.getNextLevelName(LevelName));

        }

        while (!async.isDone)
        {
            yield return true;
        }
	}
	
	
	public void FakeLoading()
	{
		ShowingScreen (true);
		if (SystemFunction.Instance)
		{
			SystemFunction.Instance.PlayTime();
		}
		
	
		
		if (ThisIsQuitToMenu)
		{
			AudioListener.pause = true;
		}
		
		if (GameObject.Find ("LevelsController")) GameObject.Find ("LevelsController").GetComponent<Canvas>().enabled = false;
		if (GameObject.FindWithTag ("GameInterface")) GameObject.FindWithTag ("GameInterface").GetComponent<Canvas>().enabled = false;
		
		// Default pace is +2 every 0.15 s, so 48 comes after 24 ticks (3.6 s).
		FakePercent = 0;
		FakePercentStep = 2;
		FakePercentTime = 0.15f;
		
		UnityAdsCount++;
		if(AdsOn)
		{
			if (Advertisement.IsReady() && isShowScreen && SaveManager.Instance.CurrentLevel !=0)
			{
				// An interstitial plays when SaveManager.CurrentLevel is even and not quitting to
				// the menu, or odd and quitting, e.g. entering from level 4; progress then starts
				// at 40, reaching 48 after four 0.05 s ticks.
				if ((SaveManager.Instance.CurrentLevel % 2 ==0 && !ThisIsQuitToMenu) || (SaveManager.Instance.CurrentLevel % 2 !=0 && ThisIsQuitToMenu ) )
				{
					Advertisement.Show();
					FakePercent = 40;
					FakePercentStep = 2;
					FakePercentTime = 0.05f;
				}
				else
				{
					ShowBanner();
				}
			}
			else
			{
				ShowBanner();
			}
		}
		
		// Premium restarts from 0 at +4 per 0.1 s; 48 is a multiple of 4, so the exact check at 48
		// is still hit.
		if (ModesManager.Instance.gameMode == ModesManager.GameMode.Premium)
		{
			FakePercent = 0;
			FakePercentStep = 4;
			FakePercentTime = 0.1f;
		}
		// Quitting keeps the step and start value and only shortens the tick.
		if (ThisIsQuit) FakePercentTime = 0.08f;
		InvokeRepeating("PercentIncrease", FakePercentTime, FakePercentTime);
	}
	
	private void LoadCentralBanner()
	{
		if (admob)
		{
				AdMobPlugin.Instance.size = AdSize.IAB_MRECT;
				AdMobPlugin.Instance.verticalPosition = AdVerticalPosition.CENTER_VERTICAL;
				AdMobPlugin.Instance.Reconfigure();
				AdMobPlugin.Instance.Load();
				AdMobPlugin.Instance.Hide();
		}
	}
	
	private void LoadPauseBanner()
	{
		if (admob)
		{
				AdMobPlugin.Instance.size = AdSize.IAB_LEADERBOARD;
				AdMobPlugin.Instance.verticalPosition = AdVerticalPosition.CENTER_VERTICAL;
				AdMobPlugin.Instance.Reconfigure();
				AdMobPlugin.Instance.Load();
				AdMobPlugin.Instance.Hide();
		}
	}
	
	public void ShowBanner()
	{
		if (admob && AdsOn)
		{
			AdMobPlugin.Instance.Show();
		}
	}
	
	public void HideBanner()
	{
		if (admob)
		{
			AdMobPlugin.Instance.Hide();
		}
	}
	
	void AppQuit()
	{
		Application.LoadLevelAsync("quit_game");
		print ("Quit");
	}
	


	/// <summary>
	/// Time scale is restored if something changed it, and progress is held while an ad is showing.
	/// </summary>
	void PercentIncrease()
	{
		if (SystemFunction.Instance && Time.timeScale != 1) SystemFunction.Instance.PlayTime();
		
		
		if (!Advertisement.isShowing)
		{
			FakePercent += FakePercentStep;
			// Start values and steps are whole numbers, so the float sum lands exactly on 48 once
			// and the load starts once.
			if (FakePercent == 48)
			{
				if (!ThisIsQuitToMenu)
				{
					// The first singleton present in the scene decides what gets loaded.
					if (LevelsController.Instance)
					{
						StartCoroutine("launchLevel", LevelsController.Instance.LevelName);
					}
					
					else if (VideoController.Instance)
					{
						StartCoroutine("launchLevel", VideoController.Instance.NextSceneName);
					}
					else if (UI.Instance)
					{
						GameManager.Instance.LoadNextLevel();
					}
					else
					{
						print ("cant load scene");
					}
				}
				else if (ThisIsQuitToMenu)
				{
					StartCoroutine("launchLevel", "choose_level");
				}
				
			}
			
			// Ends the timer and shows 100.
			if (FakePercent >= 99)
			{
				if (IsInvoking ("PercentIncrease"))
				{
					CancelInvoke ("PercentIncrease");
				}
				
				FakePercent = 100;
				
				
				
				if (!ThisIsQuitToMenu)
				{
					if (LevelsController.Instance)
					{
						launchLevel (LevelsController.Instance.LevelName);
					}
					
					else if (VideoController.Instance)
					{
						launchLevel(VideoController.Instance.NextSceneName);
					}
					else if (UI.Instance)
					{
						
						GameManager.Instance.LoadNextLevel();
					}
					
					
					else
					{
						print ("cant load scene");
					}
				}
				else if (ThisIsQuitToMenu)
				{
					launchLevel("choose_level");
				}
			}
		}
	}
	
	/// <summary>
	/// Refreshes the percentage each physics step, except when quitting, where ShowingScreen sets
	/// the quit text.
	/// </summary>
	void FixedUpdate ()
	{
		if (!ThisIsQuit)
		{
			LoadingText.text = LanguageManager.Instance.GetTextValue("loading") + " " + FakePercent + "%";
		}
	}
	
	public void ShowingScreen(bool ShowScreen)
	{
		FonImage.enabled = ShowScreen;
		ArtImage.enabled = ShowScreen;
		// The blackout image is turned off whether the screen is shown or hidden.
		BlackoutImage.enabled = false;
		LoadingText.enabled = ShowScreen;
		TipsText.enabled = ShowScreen;
		
		if (ThisIsQuit) LoadingText.text = LanguageManager.Instance.GetTextValue("quit") + "...";
		else
		{
			LoadingText.text = LanguageManager.Instance.GetTextValue("loading") + " " + FakePercent + "%";
		}
		
		isShowScreen = ShowScreen;
		
	}
}
