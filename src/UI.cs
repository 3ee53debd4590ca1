/*
 * Drives the in-game HUD: heart icons for lives, the score text, a rising stage, win or defeat
 * label, and the pause or finish menu. FixedUpdate refreshes the hearts and score every physics
 * step, and while the pause button is not interactable it reapplies the saved volume and calls
 * StopTime. The Escape button, the pause button and the finish path all open the menu through
 * SetPauseMenu. SetPauseMenu also records isLevelFinish and EscapeBlock, and those two flags
 * decide what Resume and Escape do next. Start has to run before SetPauseMenu is used, because
 * SetPauseMenu relies on VolumeBck, which Start caches.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class UI : MonoBehaviour
{
	/// <summary>
	/// Index 0 is never touched here. The loops use indices 1..maxLives, so the array needs at
	/// least maxLives + 1 elements (5 in Premium mode).
	/// </summary>
	public Image[] Hearts;
	public Text ScoreText;
	public Text LabelText;
	public Text DebugText;
	public Text DescriptionText;
	public GameObject LabelObject;
	public Button PauseBtn;
	public Button PauseBtnArea;
	public Image ResumeImage;
	public Button ResumeBtn;
	public Button RestartBtn;
	public Button ExitBtn;
	public Button MusicBtnOnOff;
	public GameObject RadiantSlider;
	public Scrollbar VolumeScrollbar;
	/// <summary>
	/// Background image of the volume scrollbar. SetPauseMenu sets its alpha to 0 when the menu is
	/// hidden and to 255 when it is shown.
	/// </summary>
	private Image VolumeBck;
	private AudioManager audioManager;

	// UI spirits
	public Sprite ContinueImage; // Время - деньги
	public Sprite NextLevelImage; // Кое-что новенькое
	/// <summary>
	/// While true, EscapeMenu ignores the Escape button. SetPauseMenu sets it true exactly when it
	/// is called with isFinish.
	/// </summary>
	public bool EscapeBlock;

	/// <summary>
	/// Chooses the ResumeOrNextlevel branch: false resumes play, true moves on to the next level
	/// through LoadScreen.
	/// </summary>
	private bool isLevelFinish; // полный финиш?;

	// Sounds
	public AudioSource winSound;
	public AudioSource looseSound;
	
	// Variables
	private int curLives;
	/// <summary>
	/// Set to 3 in Free mode and 4 in Premium mode. It stays 0 until the first ShowCurrentLives, so
	/// an earlier ShowInterface toggles no hearts.
	/// </summary>
	private int maxLives;

	/// <summary>
	/// The label moves up by LabelYStep every LabelPlayTime seconds. After LabelCallLim calls it
	/// has risen 100 × 0.3 = 30 units, over roughly 100 × 0.03 = 3 seconds of scaled time.
	/// </summary>
	private float LabelPlayTime = 0.03f;
	private float LabelYStep = 0.3f;

	/// <summary>
	/// Both heart colours copy Hearts[1]. The "off" copy gets alpha 0.2, so spent lives show as
	/// faint hearts.
	/// </summary>
	private Color HeartColorAlphaOff;
	private Color HeartColorAlphaOn;
	private Vector3 LabelVector;
	private int LabelCall;
	private int LabelCallLim = 100;
	/// <summary>
	/// Starting Y of the label. LabelStop restores it after every run.
	/// </summary>
	private float LabelY0;

	/// <summary>
	/// Cached by the Instance property on its first access.
	/// </summary>
	private static UI myInstance;
	
	void Start()
	{
		// Keeps the screen from dimming while this scene runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// heart transparancy
		HeartColorAlphaOn = Hearts[1].color;
		HeartColorAlphaOff = Hearts[1].color;
		HeartColorAlphaOff.a = 0.2f;

		// Установка начальных координат для подписи
		LabelY0 = LabelObject.transform.position.y;
		// The label position is captured before LabelShow starts the rise animation, so
		// LabelVector begins at the label's resting position.
		LabelVector = LabelObject.transform.position;
		// Shows the stage title and description when the scene starts. getLabel parses the stage
		// numbers from the scene name.
		LabelShow(true,getLabel("stage"),getDesc("stage"));

		// Must be cached before SetPauseMenu below, which writes VolumeBck.color.
		VolumeBck = VolumeScrollbar.GetComponent<Image>();

		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();

		// Starts with the menu hidden and the pause button usable. In Free mode this also hides
		// the buy window.
		SetPauseMenu(false, false);
	}

	// --------------- Active Interface (Start+Gameplay) ---------------
	public void ShowInterface(bool isShow)
	{
		// View Hearts
		for (int i = 1; i <= maxLives; i++) // -1 для оповещений в игре
		{
			// Only hearts 1..maxLives are toggled. Hearts that ShowCurrentLives disabled beyond
			// maxLives stay disabled.
			Hearts[i].enabled = isShow;
		}
		ScoreText.enabled = isShow;
		PauseBtn.gameObject.SetActive(isShow);
	}

	// --------------- Escape in Game ---------------
	void EscapeMenu()
	{
		// EscapeBlock is set after a level finish, so Escape cannot dismiss the finish menu.
		if(!EscapeBlock) {
			// A time scale of exactly 1 counts as running. Any other value counts as paused, so
			// the second branch resumes.
			if (Input.GetButtonUp("Escape") && Time.timeScale == 1)
			{
				SetPauseMenu(true, false);
				SystemFunction.Instance.StopTime();
			}
			else if (Input.GetButtonUp("Escape") && Time.timeScale != 1)
			{
				SetPauseMenu(false, false);
				SystemFunction.Instance.PlayTime();
			}
		}
	}

	// --------------- Pause in Game ---------------
	public void Pause()
	{
		// Opens the menu as a normal pause (isFinish false), which keeps Escape usable and Resume
		// pointing back into play.
		SetPauseMenu(true, false);
		SystemFunction.Instance.StopTime();
	}

	// --------------- OtherButtons ---------------
	public void ResumeOrNextlevel()
	{
		// isLevelFinish was set by the last SetPauseMenu call.
		if (!isLevelFinish) // отмена паузы
		{
			SetPauseMenu(false, false);
			SystemFunction.Instance.PlayTime();
		}
		else  // next level
		{
			// PlayTime runs first. Hiding the menu then clears isLevelFinish and EscapeBlock
			// before LoadScreen starts its loading sequence.
			SystemFunction.Instance.PlayTime();
			SetPauseMenu(false, false);
			LoadScreen.Instance.FakeLoading();
		}
	}
	public void Restart()
	{
		// Reloads the scene that is currently loaded, by name.
		Application.LoadLevel(Application.loadedLevelName);
		SetPauseMenu(false, false);
		SystemFunction.Instance.PlayTime();
	}
	public void Exit()
	{
		SystemFunction.Instance.PlayTime();
		// The flag is set before FakeLoading is called, so the loading sequence can read it.
		LoadScreen.Instance.ThisIsQuitToMenu = true;
		LoadScreen.Instance.FakeLoading();
		SetPauseMenu( false, false);
	}
	
	public void AudioSettingsView()
	{
		// Flips the volume slider between shown and hidden on each call.
		if(RadiantSlider.gameObject.active)
		{
			RadiantSlider.SetActive(false);
		}
		else
		{
			RadiantSlider.SetActive(true);
		}
	}

	// ==========================================================================================
	// ------------------------------ navigations and algorithms --------------------------------
	// ==========================================================================================
	public void publicInvokePauseMenu()
	{
		// Each IsInvoking guard keeps repeated calls from queuing duplicates. The level rating
		// fires at 0.3 s, the total rating at 0.4 s and the finish menu at 0.5 s, so both rating
		// calls come before time is stopped.
		if(!IsInvoking("InvokePauseMenu")) {
			Invoke ("InvokePauseMenu", 0.5f); // Provides to TimeScale 0 and save coins
		}

		if(!IsInvoking("InvokeRatingCurrentLevel")) {
			Invoke ("InvokeRatingCurrentLevel", 0.3f);
		}

		if(!IsInvoking("InvokeRatingTotal")) {
			Invoke ("InvokeRatingTotal", 0.4f);
		}
	}

	// --------------- Pause menu execute ---------------
	void InvokePauseMenu()
	{
		// Runs 0.5 s after publicInvokePauseMenu.
		SystemFunction.Instance.StopTimeInvoke(1); // Stop time.

		// Opens the menu in finish mode: the next-level sprite, Escape blocked, and Resume loading
		// the next level.
		Instance.SetPauseMenu(true, true); // Pause menu appearance
	}

	// --------------- Pause + Finish and activities---------------
	public void SetPauseMenu(bool isShow, bool isFinish)
	{
		// pause menu
		if (!isShow)
		{
			// Hidden state: every menu control is disabled, the slider is closed and the scrollbar
			// background is transparent. The pause button and its larger tap area come back.
			ResumeBtn.interactable = false;
			RestartBtn.interactable = false;
			ExitBtn.interactable = false;
			MusicBtnOnOff.interactable = false;

			RadiantSlider.SetActive(false);
			VolumeScrollbar.interactable = false;
			VolumeBck.color = new Color32 (255,255,255,0);

			PauseBtn.interactable = true;
			PauseBtnArea.interactable = true;
			PauseBtn.GetComponent<Image>().enabled = true;
			PauseBtnArea.GetComponent<Image>().enabled = true;
		}
		else
		{
			// Shown state is the mirror image: menu controls enabled, scrollbar opaque, pause
			// button and tap area disabled and invisible. CheckPauseTime detects the menu through
			// this.
			ResumeBtn.interactable = true;
			RestartBtn.interactable = true;
			ExitBtn.interactable = true;
			MusicBtnOnOff.interactable = true;

			VolumeScrollbar.interactable = true;
			VolumeBck.color = new Color32 (255,255,255,255);

			PauseBtn.interactable = false;
			PauseBtnArea.interactable = false;
			PauseBtn.GetComponent<Image>().enabled = false;
			PauseBtnArea.GetComponent<Image>().enabled = false;
		}

		// Runs for both show and hide. Every call with isFinish false, including plain hides,
		// clears isLevelFinish and EscapeBlock.
		if (isFinish) // View Label Next Level
		{
			ResumeImage.sprite = NextLevelImage;
			isLevelFinish = true; // Блокируем кнопку "Exit" (уже прошёл уровень)
			EscapeBlock = true; // блокировка казуального возврата при нажатии кнопки назад
		}
		else 
		{
			ResumeImage.sprite = ContinueImage; // View Label Continue to Game
			isLevelFinish = false;
			EscapeBlock = false;
		}
		
		// In Free mode the buy window follows the menu's visibility. In other modes it is left as
		// it is.
		if(ModesManager.Instance.gameMode == ModesManager.GameMode.Free) {
			if(isShow) {
				BuyPremium.Instance.BuyWindowShow(true);
			} else {
				BuyPremium.Instance.BuyWindowShow(false);
			}
		}
		
		// Achievements are keyed on SaveManager.CurrentLevel. Only levels 1, 2, 3, 5, 10, 15 and
		// 20 unlock one, so finishing level 4, for example, unlocks nothing.
		if(isFinish) {
			
			if(SaveManager.Instance.CurrentLevel==1) {
				GooglePlay.Instance.AchivementUnlock(GooglePlay.Instance.achievement4);
			}
			
			if(SaveManager.Instance.CurrentLevel==2) {
				GooglePlay.Instance.AchivementUnlock(GooglePlay.Instance.achievement5);
			}

			if(SaveManager.Instance.CurrentLevel==3) {
				GooglePlay.Instance.AchivementUnlock(GooglePlay.Instance.achievement6);
			}
			
			if(SaveManager.Instance.CurrentLevel==5) {
				GooglePlay.Instance.AchivementUnlock(GooglePlay.Instance.achievement7);
			}
			if(SaveManager.Instance.CurrentLevel==10) {
				GooglePlay.Instance.AchivementUnlock(GooglePlay.Instance.achievement8);
			}
			if(SaveManager.Instance.CurrentLevel==15) {
				GooglePlay.Instance.AchivementUnlock(GooglePlay.Instance.achievement9);
			}
			if(SaveManager.Instance.CurrentLevel==20) {
				GooglePlay.Instance.AchivementUnlock(GooglePlay.Instance.achievement10);
			}
			// At level 20 a second achievement is added when the stored total_score is below 50.
			// The default of 0 applies when the key is absent.
			if(SaveManager.Instance.CurrentLevel==20 && PlayerPrefs.GetInt("total_score", 0)<50) {
				GooglePlay.Instance.AchivementUnlock(GooglePlay.Instance.achievement21);
			}
		}
	}

	void InvokeRatingCurrentLevel() {
		// Scheduled 0.3 s after publicInvokePauseMenu.
		GooglePlay.Instance.CurrentLevelRatingPlus();
	}

	void InvokeRatingTotal() {
		// Scheduled 0.4 s after publicInvokePauseMenu.
		GooglePlay.Instance.TotalRatingPlus();
	}

	
	void CheckPauseTime()
	{
		// PauseBtn.interactable is false exactly while SetPauseMenu has the menu shown. In that
		// state, each fixed step re-reads the saved volume (default 0.5) and calls StopTime again.
		if (!PauseBtn.interactable)
		{
			AudioListener.volume = PlayerPrefs.GetFloat("VolumeLevel", 0.5f);
			SystemFunction.Instance.StopTime();
		}
	}

	// ==========================================================================================
	// ------------------------------------ FIXED UPDATE ----------------------------------------
	// ==========================================================================================
	void FixedUpdate()
	{
		// Lives
		ShowCurrentLives();

		// score 
		ShowCurrentScore();

		// Check Pause System
		CheckPauseTime();
	}

	// ==========================================================================================
	// -------------------------------------- UPDATE --------------------------------------------
	// ==========================================================================================
	void Update()
	{
		// Escape is polled in Update because GetButtonUp is true only for one rendered frame, and
		// FixedUpdate could miss it.
		EscapeMenu();
	}

	// ==========================================================================================
	// ---------------------------------- SCORE FUNCTIONS ---------------------------------------
	// ==========================================================================================
	void ShowCurrentScore()
	{
		// Rebuilt every fixed step as the localized "Score" text, ": " and the current score.
		ScoreText.text = LanguageManager.Instance.GetTextValue("Score") + ": " + GameManager.Instance.score.ToString();
	}

	// ==========================================================================================
	// --------------------------------- LIVES FUNCTIONS ----------------------------------------
	// ==========================================================================================
	public void ShowCurrentLives()
	{
		// Кол-во дополнительных жизней
		curLives = GameManager.Instance.LiveCount + 1;

		// If the mode is neither Free nor Premium, maxLives keeps its previous value.
		if(ModesManager.Instance.gameMode == ModesManager.GameMode.Free) {
			maxLives = 3;
		}
		if(ModesManager.Instance.gameMode == ModesManager.GameMode.Premium) {
			maxLives = 4;
		}

		// Активная жизнь
		for (int i = 1; i <= curLives; i++) // -1 для оповещений в игре
		{
			// Example in Premium mode with LiveCount 1: curLives is 2, hearts 1 and 2 are opaque,
			// and hearts 3 and 4 get alpha 0.2.
			Hearts[i].color = HeartColorAlphaOn;
		}
		// Неактивная жизнь 
		for (int i = curLives + 1; i <= maxLives; i++) // +1 для оповещений в игре
		{
			Hearts[i].color = HeartColorAlphaOff;
		}
		// Скрытие жизней в игре, не используемых в лимите
		if(maxLives<Hearts.Length) {
			for (int i = maxLives + 1; i <= Hearts.Length-1; i++)
			{
				Hearts[i].enabled= false;
			}
		}
	}

	// ==========================================================================================
	// ----------------------------------- LABEL FUNCTIONS ----------------------------------------
	// ==========================================================================================
	public void LabelShow(bool isShow, string label, string desc) // view yellow label
	{
		// The text is assigned even when hiding. LabelPlay hides by passing empty strings.
		LabelText.text = label;
		DescriptionText.text = desc;
		LabelText.enabled = isShow;
		DescriptionText.enabled = isShow;
	
		if(isShow){
			// Starts the rise. LabelPlay then runs every LabelPlayTime seconds until LabelCallLim
			// calls or a hide stops it.
			InvokeRepeating("LabelPlay", LabelPlayTime, LabelPlayTime);
		}
		
		// destroy after non-view label or Stop label
		if(!isShow) {
			// Hiding always resets the label to LabelY0 and cancels any running rise.
			LabelStop();
		}
	}
	
	void LabelPlay()
	{
		// Adds 0.3 per call. On the 100th call the counter resets and LabelShow(false) runs
		// LabelStop, which puts LabelVector.y back to LabelY0.
		LabelVector.y += LabelYStep;
		LabelCall ++;
		if (LabelCall >= LabelCallLim)
		{
			LabelCall = 0;
			CancelInvoke("LabelPlay");
			LabelShow(false, string.Empty, string.Empty);
		}
		// This write comes after the limit check, so on the final call it places the label back at
		// LabelY0 rather than at the top.
		LabelObject.transform.position = LabelVector;
	}
	
	void LabelStop()
	{
		// Only Y is restored. X and Z keep the values captured in Start.
		LabelVector.y = LabelY0; // Return Y primary position
		if(IsInvoking("LabelPlay")) {
			CancelInvoke("LabelPlay");
		}
		LabelObject.transform.position = LabelVector; // end play label
	}
	
	public string getLabel(string curLabel)
	{
		// The int overload of Random.Range excludes its upper bound, so lab is 1..5, one per case.
		int lab =Random.Range(1,6); 
		
		if(curLabel=="win")
		{
			switch(lab)
			{
			case 1: curLabel = LanguageManager.Instance.GetTextValue("WinLabel1"); break;
			case 2: curLabel = LanguageManager.Instance.GetTextValue("WinLabel2"); break;
			case 3: curLabel = LanguageManager.Instance.GetTextValue("WinLabel3"); break;
			case 4: curLabel = LanguageManager.Instance.GetTextValue("WinLabel4"); break;
			case 5: curLabel = LanguageManager.Instance.GetTextValue("WinLabel5"); break;
			}
		}
		else if(curLabel=="defeat")
		{
			switch(lab)
			{
			case 1: curLabel = LanguageManager.Instance.GetTextValue("DefeatLabel1"); break;
			case 2: curLabel = LanguageManager.Instance.GetTextValue("DefeatLabel2"); break;
			case 3: curLabel = LanguageManager.Instance.GetTextValue("DefeatLabel3"); break;
			case 4: curLabel = LanguageManager.Instance.GetTextValue("DefeatLabel4"); break;
			case 5: curLabel = LanguageManager.Instance.GetTextValue("DefeatLabel5"); break;
			}
		} else if(curLabel=="stage") {
			// Takes one character each at indices 5 and 7 of the scene name. A name whose 6th and
			// 8th characters are 2 and 3 gives "<StageLabel> 2 : 3", and a name shorter than 8
			// characters throws.
			curLabel = LanguageManager.Instance.GetTextValue("StageLabel") + " " +Application.loadedLevelName.Substring(5,1) +" : " +Application.loadedLevelName.Substring(7,1);
		} else {
			// Any key other than win, defeat or stage yields "...".
			curLabel = "...";
		}
		return curLabel;
	}
	
	public string getDesc(string reason)
	{
		// Drawn separately from getLabel's number, so a title and a description are paired at
		// random, for example WinLabel3 with WinDesc1.
		int lab =Random.Range(1,6); 
		
		if(reason=="win") // первая ветка навигации: всегда - win или defeat
		{
			switch(lab)
			{
			case 1: reason = LanguageManager.Instance.GetTextValue("WinDesc1"); break;
			case 2: reason = LanguageManager.Instance.GetTextValue("WinDesc2"); break;
			case 3: reason = LanguageManager.Instance.GetTextValue("WinDesc3"); break;
			case 4: reason = LanguageManager.Instance.GetTextValue("WinDesc4"); break;
			case 5: reason = LanguageManager.Instance.GetTextValue("WinDesc5"); break;
			}
		}
		else if(reason=="defeat")
		{
			switch(lab)
			{
			case 1: reason = LanguageManager.Instance.GetTextValue("DefeatDesc1"); break;
			case 2: reason = LanguageManager.Instance.GetTextValue("DefeatDesc2"); break;
			case 3: reason = LanguageManager.Instance.GetTextValue("DefeatDesc3"); break;
			case 4: reason = LanguageManager.Instance.GetTextValue("DefeatDesc4"); break;
			case 5: reason = LanguageManager.Instance.GetTextValue("DefeatDesc5"); break;
			}
		} else if(reason=="stage" && SaveManager.Instance.CurrentLevel!=5 && SaveManager.Instance.CurrentLevel!=10 && SaveManager.Instance.CurrentLevel!=15 && SaveManager.Instance.CurrentLevel!=20) {
			switch(lab)
			{
			case 1: reason = LanguageManager.Instance.GetTextValue("StageDesc1"); break;
			case 2: reason = LanguageManager.Instance.GetTextValue("StageDesc2"); break;
			case 3: reason = LanguageManager.Instance.GetTextValue("StageDesc3"); break;
			case 4: reason = LanguageManager.Instance.GetTextValue("StageDesc4"); break;
			case 5: reason = LanguageManager.Instance.GetTextValue("StageDesc5"); break;
			}
		} else if(reason=="stage" && (SaveManager.Instance.CurrentLevel==5 || SaveManager.Instance.CurrentLevel==10 || SaveManager.Instance.CurrentLevel==15 || SaveManager.Instance.CurrentLevel==20)) {
			
			switch(lab)
			{
			case 1: reason = LanguageManager.Instance.GetTextValue("StageBossDesc1"); break;
			case 2: reason = LanguageManager.Instance.GetTextValue("StageBossDesc2"); break;
			case 3: reason = LanguageManager.Instance.GetTextValue("StageBossDesc3"); break;
			case 4: reason = LanguageManager.Instance.GetTextValue("StageBossDesc4"); break;
			case 5: reason = LanguageManager.Instance.GetTextValue("StageBossDesc5"); break;
			}
		} else {
			reason = "...";
		}
		return reason;
	}

	// ==========================================================================================
	// ----------------------------------- MUSIC FUNCTIONS ----------------------------------------
	// ==========================================================================================
	public void playWinSound()
	{
		// The Unity null check lets an unassigned sound slot stay silent.
		if(winSound){
			winSound.Play();
		}
	}

	public void playLooseSound()
	{
		// Same guard for the defeat sound.
		if(looseSound){
			looseSound.Play();
		}
	}

	// ==========================================================================================
	// ------------------------------------- Global instance-UI------------------------------------------
	// ==========================================================================================
	public static UI Instance
	{
		get
		{
			// Unity's == null is also true for a destroyed object, so a destroyed UI is looked up
			// again with FindObjectOfType.
			if(myInstance == null)
			{
				myInstance = FindObjectOfType(typeof(UI)) as UI;
			}
			return myInstance;
		}
	}
}
