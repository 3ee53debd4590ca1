/*
 * Holds the player's run state (health, lives, score, current weapon) in a single static instance
 * and drives moving between scenes. The static constructor seeds that state from PlayerPrefs and
 * treats -1 as "no saved value". saveState writes real values, and wipeState writes -1 back so
 * that the defaults apply again. levelList is the shared table that the scene methods search by
 * the loaded scene's name to find the next scene, the weapon set and the bonus set. Lifetime
 * totals of deaths, kills and score sit under separate PlayerPrefs keys that wipeState never
 * touches.
 */
using System;
using UnityEngine;

internal class GameManager
{
    private static readonly GameManager _instance;

    public int hp;
    public int LiveCount;
    public int score;
    public int levelScore = 0;
    private float upperBorderScreen;

	/// <summary>
	/// Each row holds a scene name, the label returned by getLevelName, a weapon set index and a
	/// bonus set index. Rows are in play order, and the indices point into weaponList and
	/// bonusList.
	/// </summary>
	public string[,] levelList = { { "Stage1_1", "уровень", "0", "0" }, { "Stage1_2", "уровень", "0", "0" }, { "Stage1_3", "уровень", "0", "0" }, { "Stage1_4", "уровень", "0", "0" }, { "Stage1_5", "уровень", "0", "0" }, { "Stage2_1", "уровень", "1", "1" }, { "Stage2_2", "уровень", "1", "1" }, { "Stage2_3", "уровень", "1", "1" }, { "Stage2_4", "уровень", "1", "1" }, { "Stage2_5", "уровень", "1", "1" }, { "Stage3_1", "уровень", "2", "2" }, { "Stage3_2", "уровень", "2", "2" }, { "Stage3_3", "уровень", "2", "2" }, { "Stage3_4", "уровень", "2", "2" }, { "Stage3_5", "уровень", "2", "2" }, { "Stage4_1", "уровень", "3", "3" }, { "Stage4_2", "уровень", "3", "3" }, { "Stage4_3", "уровень", "3", "3" }, { "Stage4_4", "уровень", "3", "3" }, { "Stage4_5", "уровень", "3", "3" }, { "Final", string.Empty, "0", "0" } };
    /// <summary>
    /// Loops scan rows 0 to 19 only, so Final is never matched as the current scene but is still
    /// reached as the row after Stage4_5.
    /// </summary>
    private int countLevel = 20;

    public string defaultWeapon = "FireShoot1";
    public string actualWeapon = "FireShoot1";
    
    /**
     * Список используемых видов оружия на уровне 
     */
    private string[][] weaponList = new string[][]
                                       {
                                           // Для 1-го набора уровней
                                           new string[] { "FireShoot1", "fractionShot", "frostFireShoot1" },
                                           // Для 2-го набора уровней
                                           new string[] { "frostFireShoot1", "fractionShot", "swingShot" },
                                           // Для 3-го набора уровней
                                           new string[] { "centrifuge", "frostFireShoot1", "fractionShot", "swingShot", "centrifuge" },
                                           // Для 4-го набора уровней
                                           new string[] { "lazershot","frostFireShoot1", "fractionShot", "swingShot", "centrifuge" }
                                       };
    
    /**
     * Список бонусов на уровне 
     */
    private string[][] bonusList = new string[][]
                                       {
                                           // Для 1-го набора уровней
                                           new string[] { "HealthBox", "WeaponBox" },
                                           // Для 2-го набора уровней
                                           new string[] { "HealthBox", "WeaponBox", "CloudBox" },
                                           // Для 3-го набора уровней
                                           new string[] { "HealthBox", "WeaponBox", "ArmorBox", "CloudBox" },
                                           // Для 4-го набора уровней
                                           new string[] { "HealthBox", "WeaponBox", "ArmorBox", "CloudBox"  }
                                       };

	public GameManager()
	{

	}

	static GameManager()
	{ 
        _instance = new GameManager();
        // A missing key comes back as -1 and falls back to 10 health, 3 lives or 0 score. The -1
        // that wipeState writes leads to the same defaults the next time this constructor runs.
        Instance.hp = PlayerPrefs.GetInt("player_hp", -1);
        if (Instance.hp == -1)
        {
            Instance.hp = 10;
        }
        Instance.LiveCount = PlayerPrefs.GetInt("player_live", -1);
        if (Instance.LiveCount <= -1)
        {
            Instance.LiveCount = 3;
        }
        Instance.score = PlayerPrefs.GetInt("score", -1);
        if (Instance.score <= -1)
        {
            Instance.score = 0;
        }
	}

	public static GameManager Instance
	{
		get
		{
			return _instance;
		}
	}

	// Use this for initialization
	void Start()
	{
	    upperBorderScreen = Camera.main.ScreenToWorldPoint(new Vector3(0, Camera.main.pixelHeight, 0)).y;
	}

	
	// Update is called once per frame
	void Update()
	{
		
	}

    /// <summary>
    /// A loss clears the saved run; a win changes nothing here.
    /// </summary>
    public void gameOver( bool isWin )
    {
        if (false == isWin)
        {
            Instance.wipeState();
        } else
        {

        }
    }

    /// <summary>
    /// Handles a won level unless a load screen is showing: it disables player control and health,
    /// opens the pause menu with the win label and sound, and records completion. It does not
    /// change scenes; LoadNextLevel does that.
    /// </summary>
    public void loadNextLevel()
    {
        if ((UI.Instance) && (!LoadScreen.Instance.isShowScreen))
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>().enabled = false;
            GameObject.FindGameObjectWithTag("Player").GetComponent<HealthScript>().enabled = false;

			UI.Instance.publicInvokePauseMenu();
            UI.Instance.LabelShow(true, UI.Instance.getLabel("win"), UI.Instance.getDesc("win"));
            UI.Instance.playWinSound();
			SaveManager.Instance.DoneThisLevel();
        }
    }

    /// <summary>
    /// Acts only when UI exists and no load screen is up, and needs objects tagged Player,
    /// playerHead, HealthBar and PlayerDeath in the scene. The resume button is disabled, the
    /// player sprites are hidden, and the death sprite plays its animation before the player is
    /// destroyed.
    /// </summary>
    public void Defeat()
    {
        if ((UI.Instance) && (!LoadScreen.Instance.isShowScreen))
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>().enabled = false;
            SystemFunction.Instance.StopTimeInvoke( 1 );
            UI.Instance.SetPauseMenu(true, false);
			UI.Instance.ResumeBtn.interactable = false;
            UI.Instance.LabelShow(true, UI.Instance.getLabel("defeat"), UI.Instance.getDesc("defeat"));
            UI.Instance.playLooseSound();
            GameObject.FindGameObjectWithTag("Player").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.FindGameObjectWithTag("playerHead").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.FindGameObjectWithTag("HealthBar").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.FindGameObjectWithTag("PlayerDeath").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.FindGameObjectWithTag("PlayerDeath").GetComponent<Animator>().Play("player_death");
            PlayerScript.Instance.DestroyPlayer();
        }
    }

	/// <summary>
	/// Resumes time and saves progress, then loads the row after the current scene. This is allowed
	/// in premium mode, when the PREMIUM flag is 1, or in free mode with SaveManager.CurrentLevel
	/// below 6; free mode at 6 or more without the flag goes to BuyPremium instead. For example,
	/// Stage4_5 (row 19) leads to Final (row 20).
	/// </summary>
	public void LoadNextLevel()
	{
		SystemFunction.Instance.PlayTime();
		saveState ();
		for(int i = 0; i <= countLevel - 1; i++)
		{
			if (Application.loadedLevelName == levelList[i, 0])
			{
				if (i == levelList.GetUpperBound(0)) continue;
				int premium = PlayerPrefs.GetInt ("PREMIUM", 0);
				if ((ModesManager.Instance.gameMode == ModesManager.GameMode.Premium) || 
				    ((SaveManager.Instance.CurrentLevel < 6) && (ModesManager.Instance.gameMode == ModesManager.GameMode.Free)) || 
				    (premium == 1))
				{
					Application.LoadLevel(levelList[i + 1, 0]);
				} else if ((SaveManager.Instance.CurrentLevel >= 6) && (ModesManager.Instance.gameMode == ModesManager.GameMode.Free) && (premium != 1))
				{
					Application.LoadLevel("BuyPremium");
				}
			}
		}
	}

    /// <summary>
    /// Returns the scene after sceneName, or sceneName itself when it is not among the first 20
    /// rows: Stage1_5 gives Stage2_1, and Final gives Final.
    /// </summary>
    public string getNextLevelName(string sceneName)
    {
        for (int i = 0; i <= countLevel - 1; i++)
        {
            if (sceneName == levelList[i, 0])
            {
                if (i == levelList.GetUpperBound(0)) continue;
                sceneName = levelList[i + 1, 0];
                break;
            }
        }
        return sceneName;
    }

	/// <summary>
	/// Reloading the current scene keeps lives and score; switching to any other scene wipes them
	/// first.
	/// </summary>
	public void loadScene(string newScene)
	{
		if (Application.loadedLevelName != newScene)
		{
			wipeState();
		}
		Application.LoadLevel(newScene);
	}

	public void loadMainMenu()
	{
		Application.LoadLevel("main_menu");
	}

	public void loadLevelSelect()
	{
		Application.LoadLevel("choose_level");
	}

	public void loadSettingScene()
	{
		Application.LoadLevel("settings");
	}

	/// <summary>
	/// Zero lives still counts as alive; only a negative total wipes the run, triggers Defeat and
	/// returns false. For example, 0 lives plus -1 gives -1.
	/// </summary>
	public bool addLiveCount( int addCount )
	{
		LiveCount += addCount;
		if (LiveCount >= 0)
		{
			return true;
		} else
		{
			wipeState();
			Defeat();
			return false;
		}
	}

	/// <summary>
	/// Adds the points to the run score, to the per-level score that saveState resets, and to the
	/// lifetime total in PlayerPrefs.
	/// </summary>
	public void addScore(int addScore)
	{
		score += addScore;
        levelScore += addScore;
        addTotalScore( addScore );
	}

	/// <summary>
	/// Also records the loaded scene as the last level, and zeroes levelScore so the next level
	/// counts from zero.
	/// </summary>
	public void saveState()
	{
		PlayerPrefs.SetInt("player_live", LiveCount);
		PlayerPrefs.SetInt("score", score);
		PlayerPrefs.SetString("weapon", actualWeapon);
		PlayerPrefs.SetString("level", Application.loadedLevelName);
		levelScore = 0;
	}

	/// <summary>
	/// Starts a run with 2 lives in free mode, or 3 in premium mode or when the PREMIUM flag is 1.
	/// Score is set to 0 and the weapon to the first one in the current scene's set; saved lives
	/// and score are not read here.
	/// </summary>
	public void loadState()
	{
		int premium = PlayerPrefs.GetInt ("PREMIUM", 0);
		if (ModesManager.Instance.gameMode == ModesManager.GameMode.Free) LiveCount = 2;
		if ((ModesManager.Instance.gameMode == ModesManager.GameMode.Premium) || (premium == 1)) LiveCount = 3;
		if (LiveCount <= -1)
		{
			if (ModesManager.Instance.gameMode == ModesManager.GameMode.Free) LiveCount = 2;
			if ((ModesManager.Instance.gameMode == ModesManager.GameMode.Premium) || (premium == 1)) LiveCount = 3;
		}
		score = 0;
        actualWeapon = getWeaponList()[0];
    }

	/// <summary>
	/// Writes -1, the value the static constructor treats as unset, for lives and score, and resets
	/// the saved weapon to defaultWeapon. The in-memory lives and score also stay at -1 until
	/// loadState sets them again.
	/// </summary>
	public void wipeState()
	{
		PlayerPrefs.SetInt("player_live", -1);
		PlayerPrefs.SetInt("score", -1);
        PlayerPrefs.SetString("weapon", defaultWeapon);
		LiveCount = -1;
		score = -1;
		PlayerPrefs.SetString("level", Application.loadedLevelName);
	}

    /// <summary>
    /// Returns column 1 of the matching row, or an empty string for a scene outside the first 20
    /// rows.
    /// </summary>
    public string getLevelName()
    {
        string levelName = string.Empty;
        for (int i = 0; i <= countLevel - 1; i++)
        {
            if (Application.loadedLevelName == levelList[i, 0]) levelName = levelList[i, 1];
        }
        return levelName;
    }
    
    /// <summary>
    /// Computes the world y of the screen's top edge from the main camera and caches it; a value of
    /// zero or below is treated as not yet computed.
    /// </summary>
    public float getUpperBorderScreen()
    {
        if (upperBorderScreen <= 0)
        {
            upperBorderScreen = Camera.main.ScreenToWorldPoint(new Vector3(0, Camera.main.pixelHeight, 0)).y;
        }
        return upperBorderScreen;
    }

    /// <summary>
    /// Column 2 of the current scene's row selects the weapon set. TryParse leaves 0 on failure,
    /// and an unknown scene also keeps 0. For example, Stage3_2 holds 2, which selects the set that
    /// starts with centrifuge.
    /// </summary>
    public string[] getWeaponList()
    {
        int setIndex = 0;
        for (int i = 0; i <= countLevel - 1; i++)
        {
            if (Application.loadedLevelName == levelList[i, 0])
            {
                Int32.TryParse(levelList[i, 2], out setIndex);
            }
        }
        return weaponList[setIndex];
    }

    /// <summary>
    /// Same lookup as getWeaponList, but column 3 picks from bonusList.
    /// </summary>
    public string[] getBonusList()
    {
        int setIndex = 0;
        for (int i = 0; i <= countLevel - 1; i++)
        {
            if (Application.loadedLevelName == levelList[i, 0])
            {
                Int32.TryParse(levelList[i, 3], out setIndex);
            }
        }
        return bonusList[setIndex];
    }

    /// <summary>
    /// Lifetime counters are read, incremented and written back to PlayerPrefs; FinalScreen
    /// displays them.
    /// </summary>
    public void addTotalDeaths()
    {
        int total_deaths = PlayerPrefs.GetInt("total_deaths", 0) + 1;
        PlayerPrefs.SetInt( "total_deaths", total_deaths );
    }

    public void addTotalScore(int score)
    {
        int saveScore = PlayerPrefs.GetInt("total_score", 0) + score;
        PlayerPrefs.SetInt("total_score", saveScore);
    }

    public int getTotalScore()
    {
        return PlayerPrefs.GetInt("total_score", 0);
    }

    public void addTotalFrags()
    {
        int total_frags = PlayerPrefs.GetInt("total_frags", 0) + 1;
        PlayerPrefs.SetInt("total_frags", total_frags);
    }
}
