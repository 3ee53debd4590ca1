/*
 * Drives the level-select menu. At Start it builds the isLevelOpen flags from SaveManager's
 * completion list, saves each icon's scene sprite, then gives locked icons a lock sprite for their
 * group of five, disables their buttons and picks an art image from the furthest group opened. In
 * free mode without the PREMIUM pref, icons past OpenInFree are hidden. SelectLevel and
 * SelectVideo store CurrentLevel and a scene name in LevelName. SelectLevel then calls
 * LoadScreen.FakeLoading, which later reads LevelName back through Instance; SelectVideo starts
 * LoadScreen's launchLevel coroutine directly.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelsController : MonoBehaviour
{
	public Image FonImage;
	public Image ArtImage;
	public GameObject ExitBtn;
	public GameObject AchiveBtn;
	public GameObject RatingsBtn;

	public GameObject AllLevelsIcons;
	public GameObject[] LevelsIcons;
	public GameObject[] ClosedLevelsIcons;
	
	/// <summary>
	/// Count of leading icons (1..OpenInFree) left visible in free mode without premium; with 6,
	/// icons 7 and up are deactivated.
	/// </summary>
	public int OpenInFree = 6;

	public string LevelName;

	public int CurrentLevel;
	public int LevelsAll;
	/// <summary>
	/// Per-level flags indexed by level number, 1 meaning open and 0 locked; RestartData sizes it
	/// to LevelsAll (22).
	/// </summary>
	public int[] isLevelOpen ;
	/// <summary>
	/// The sprite each icon had in the scene, saved before OpennessOfLevels overwrites locked
	/// icons, so open icons can get it back.
	/// </summary>
	private Sprite[] LevelIconsTexture;
	
	public Sprite LevelLockTexture1;
	public Sprite LevelLockTexture2;
	public Sprite LevelLockTexture3;
	public Sprite LevelLockTexture4;
	
	public Sprite ArtImage1;
	public Sprite ArtImage2;
	public Sprite ArtImage3;
	public Sprite ArtImage4;

	private int IconIndex;
	private int iteration;
	
	private static LevelsController myInstance;
	
	/// <summary>
	/// Found once with FindObjectOfType and cached; it is null in scenes without a
	/// LevelsController, which LoadScreen checks to choose what to load.
	/// </summary>
	public static LevelsController Instance 
	{
		get
		{
			if( myInstance == null)
			{
				myInstance = FindObjectOfType(typeof(LevelsController)) as LevelsController;
			}
			return myInstance;
		}
	}
	
	/// <summary>
	/// Levels 1–20 map to Stage{group}_{n} with five per group, e.g. 7 gives group 2, position 2,
	/// "Stage2_2"; any other number keeps the old LevelName and only prints.
	/// </summary>
	public void SelectLevel(int LevelNumber)
	{
		CurrentLevel = LevelNumber;
		
		switch (LevelNumber)
		{
		case 1:
			LevelName = "Stage1_1";
			break;
		case 2:
			LevelName = "Stage1_2";
			break;
		case 3:
			LevelName = "Stage1_3";
			break;
		case 4:
			LevelName = "Stage1_4";
			break;
		case 5:
			LevelName = "Stage1_5";
			break;
		case 6:
			LevelName = "Stage2_1";
			break;
		case 7:
			LevelName = "Stage2_2";
			break;
		case 8:
			LevelName = "Stage2_3";
			break;
		case 9:
			LevelName = "Stage2_4";
			break;
		case 10:
			LevelName = "Stage2_5";
			break;
		case 11:
			LevelName = "Stage3_1";
			break;
		case 12:
			LevelName = "Stage3_2";
			break;
		case 13:
			LevelName = "Stage3_3";
			break;
		case 14:
			LevelName = "Stage3_4";
			break;
		case 15:
			LevelName = "Stage3_5";
			break;
		case 16:
			LevelName = "Stage4_1";
			break;
		case 17:
			LevelName = "Stage4_2";
			break;
		case 18:
			LevelName = "Stage4_3";
			break;
		case 19:
			LevelName = "Stage4_4";
			break;
		case 20:
			LevelName = "Stage4_5";
			break;
			
		default:
			print("default");
			break;
		}
		
		
		// Loading starts even after the default branch; the load screen later launches whatever
		// LevelName holds.
		LoadScreen.Instance.FakeLoading();
	}
	
	public void SelectVideo(int VideoNumber)
	{
		// CurrentLevel becomes the first level of the video's group, e.g. video 3 gives 1 + 2 × 5
		// = 11.
		CurrentLevel = 1 + (VideoNumber - 1) * 5;
		
		switch (VideoNumber)
		{
		case 1:
			LevelName = "Video1";
			break;
		case 2:
			LevelName = "Video2";
			break;
		case 3:
			LevelName = "Video3";
			break;
		case 4:
			LevelName = "Video4";
			break;
		case 5:
			LevelName = "Video5";
			break;
			
		default:
			print("default video");
			break;
		}
		
		
		// Started by name on LoadScreen, so the scene loads at once, with no fake progress or ads.
		LoadScreen.Instance.StartCoroutine("launchLevel", LevelName);
	}

	/// <summary>
	/// Walks icons from index 1; isLevelOpen must be at least as long as LevelsIcons, and indexes
	/// 6, 11 and 16 must exist for the art choice.
	/// </summary>
	private void OpennessOfLevels()
	{
		// Index 0 is skipped so icon indexes match level numbers.
		IconIndex = 1;
		
		while (IconIndex < LevelsIcons.Length)
		{
			if (isLevelOpen[IconIndex] == 1)
			{
				// An open icon gets back the sprite saved in RestartData.
				LevelsIcons[IconIndex].GetComponent<Image>().sprite = LevelIconsTexture[IconIndex];
			}
			
			if (isLevelOpen[IconIndex] == 1)
			{
				LevelsIcons[IconIndex].GetComponent<Button>().interactable = true;
			}
			
			
			
			// The art depends only on the first level of groups 4, 3 and 2, checked highest first,
			// so the furthest opened group wins; it gives the same result on each pass.
			if (isLevelOpen[16] == 1)
			{
				ArtImage.sprite = ArtImage4;
			}
			else if (isLevelOpen[11] == 1)
			{
				ArtImage.sprite = ArtImage3;
			}
			else if (isLevelOpen[6] == 1)
			{
				ArtImage.sprite = ArtImage2;
			}
			else
			{
				ArtImage.sprite = ArtImage1;
			}
			
			// Locked icons get the lock sprite of their group of five, e.g. a locked index 12 gets
			// LevelLockTexture3; indexes above 20 get no lock sprite but still lose interactivity
			// below.
			if (IconIndex >= 1 && IconIndex <= 5 && isLevelOpen[IconIndex] == 0)
			{
				LevelsIcons[IconIndex].GetComponent<Image>().sprite = LevelLockTexture1;
				
			}
			if (IconIndex >= 6 && IconIndex <= 10 && isLevelOpen[IconIndex] == 0)
			{
				LevelsIcons[IconIndex].GetComponent<Image>().sprite = LevelLockTexture2;
				
			}
			if (IconIndex >= 11 && IconIndex <= 15 && isLevelOpen[IconIndex] == 0)
			{
				LevelsIcons[IconIndex].GetComponent<Image>().sprite = LevelLockTexture3;
				
			}
			if (IconIndex >= 16 && IconIndex <= 20 && isLevelOpen[IconIndex] == 0)
			{
				LevelsIcons[IconIndex].GetComponent<Image>().sprite = LevelLockTexture4;
				
			}
			
			if (isLevelOpen[IconIndex] == 0) LevelsIcons[IconIndex].GetComponent<Button>().interactable = false;
			
			IconIndex++;
		}
		
		
		
	}

	
	/// <summary>
	/// Order matters: flags are reset and merged with saves, and sprites are saved before
	/// OpennessOfLevels replaces the locked ones.
	/// </summary>
	void RestartData()
	{
		CurrentLevel = 0;
		LevelsAll = 22;
		isLevelOpen = new int [LevelsAll];
		
		for (int i = 1; i < isLevelOpen.Length; i++)
		{
			isLevelOpen[i] = 0;
		}
		
		// Levels 0 and 1 are always open, whatever the save data says.
		isLevelOpen[0] = 1;
		isLevelOpen[1] = 1;
		// This only raises flags to 1, so save data can open levels but never lock the first one.
		CheckingLevelsOpening();
		LevelIconsTexture = new Sprite[LevelsIcons.Length];
		
		for (iteration = 1; iteration < LevelsIcons.Length; iteration++)
		{
			LevelIconsTexture[iteration] = LevelsIcons[iteration].GetComponent<Image>().sprite;
		}
		
		OpennessOfLevels();
		
		int prem = PlayerPrefs.GetInt("PREMIUM", 0);
		
		// Free mode without the purchased pref hides every icon after OpenInFree.
		if (ModesManager.Instance.gameMode == ModesManager.GameMode.Free && prem != 1)
		for (iteration = OpenInFree + 1; iteration < LevelsIcons.Length; iteration++) LevelsIcons[iteration].SetActive (false);
		// In free mode the closed overlay is removed from the first OpenInFree icons only.
		if (ModesManager.Instance.gameMode == ModesManager.GameMode.Free) for (iteration = 1; iteration <OpenInFree + 1; iteration++) ClosedLevelsIcons[iteration].GetComponent<Image>().enabled =false;
		
		// Premium mode or the purchased pref removes the closed overlay from every icon.
		if (ModesManager.Instance.gameMode == ModesManager.GameMode.Premium || prem ==1) for (iteration = 1; iteration < LevelsIcons.Length; iteration++) ClosedLevelsIcons[iteration].GetComponent<Image>().enabled =false;
		
		
		
	}
	
	void Start()
	{
		RestartData();
	}
	
	/// <summary>
	/// Public so it can be run again, but it updates only the flags and not the icons.
	/// </summary>
	public void CheckingLevelsOpening()
	{		
		for (int iteration = 1; iteration < isLevelOpen.Length; iteration++)
		{
			// Level i opens once level i-1 is done, e.g. isLevelDone[4] == 1 opens level 5;
			// isLevelDone must have at least LevelsAll - 1 entries.
			if (SaveManager.Instance.isLevelDone[iteration-1] == 1)
			{
				isLevelOpen[iteration] = 1;
			}
		}
	}
	
	/// <summary>
	/// BuyPremium and GooglePlay are shut down before Application.Quit.
	/// </summary>
	public void ExitScene()
	{
		BuyPremium.Instance.ExitIab();
		GooglePlay.Instance.SignOut();
		Application.Quit();
		print ("quit");
	}
	
	
	public void Achives()
	{
		GooglePlay.Instance.ShowAchives();
	}
	
	public void Ratings()
	{
		GooglePlay.Instance.ShowLeaderboardTotal();
	}
	
	
	/// <summary>
	/// Undoes ModesManager.ChangeMode: free mode, PREMIUM pref 0, ads back on, then GameManager
	/// reloads its state.
	/// </summary>
	public void DeletePremium()
	{
		ModesManager.Instance.gameMode = ModesManager.GameMode.Free;
		PlayerPrefs.SetInt("PREMIUM", 0);
		LoadScreen.Instance.AdsOn = true;
		GameManager.Instance.loadState();
	}
}
