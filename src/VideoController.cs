/*
 * Plays cutscene animations behind a black overlay that fades in and out, steps through timed
 * dialog states, and lets a tap skip the video. VideoPlay selects the Animator clip and the first
 * dialog state, makes the overlay opaque and starts a once-per-second SkipTimer. FixedUpdate moves
 * Alpha toward the active fade target and writes it to the overlay only while isVideoPlay is true.
 * A tap recorded in Update ends the video once SkipTimer exceeds 2. EndVideoVoid then stops the
 * dialog chain and, one frame-time later, hands over to LoadScreen's loading sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class VideoController : MonoBehaviour
{
	public string NextSceneName;
	public Image BlackoutImage;
	public Text TestText;

	[HideInInspector]
	public bool isVideoPlay;
	[HideInInspector]
	public bool BlackoutEnter;
	[HideInInspector]
	public bool BlackoutExit;

	/// <summary>
	/// Only the alpha is ever written, so the default struct value leaves the overlay black.
	/// </summary>
	private Color BlackoutColor;
	private float Alpha = 1f;
	/// <summary>
	/// About 50 fixed steps take Alpha from 1 to 0, roughly one second at Unity's default 0.02 s
	/// fixed step.
	/// </summary>
	private float AlphaStep = 0.02f;
	private float VideoTime1;
	private float VideoTime2;
	private float VideoTime3;
	private float VideoTime4;
	private float VideoTime5;
	private Animator anim;
	/// <summary>
	/// Counts the whole seconds since VideoPlay, through SkipVoid. It first exceeds 2 on its third
	/// tick, at about 3 seconds.
	/// </summary>
	private int SkipTimer;
	private bool SkipTap;
	/// <summary>
	/// The tens digit selects the video and the units digit the step. 0 matches no case and ends
	/// the chain.
	/// </summary>
	private int DialogNumber;
	// Instance
	private static VideoController myInstance;

	void Start()
	{
		TestText.text = Application.loadedLevelName;

		BlackoutImage.enabled = false;
		// The Animator is found through a scene object named "VideoController".
		anim = GameObject.Find("VideoController").GetComponent<Animator>();
		// The renderer stays hidden until VideoPlay shows it.
		GetComponent<Renderer>().enabled = false;

		// FakeLoading is called after 2 s of scaled time, whether or not VideoPlay has been
		// called.
		Invoke("NextScene",2f);
	}
	
	void NextScene() {
		LoadScreen.Instance.FakeLoading();
	}

	// ==========================================================================================
	// ------------------------------------- Dialogs -------------------------------------------
	// ==========================================================================================
	void DialogsPlay()
	{
		// Each case advances DialogNumber and re-invokes this method after that step's delay. The
		// last step sets 0, so the next call matches no case and schedules nothing.
		switch(DialogNumber)
		{
		case 11: DialogNumber = 12;
			Invoke("DialogsPlay",6.89f);
			break;
		case 12: DialogNumber = 13;
			Invoke("DialogsPlay",3.4f);
			break;

		case 13: DialogNumber = 14;
			Invoke("DialogsPlay",7.73f);
			break;
		case 14: DialogNumber = 15;
			Invoke("DialogsPlay",7.53f);
			break;
		case 15: DialogNumber = 16;
			Invoke("DialogsPlay",5.85f);
			break;
		// Video 1 runs 11 through 16, with delays adding up to 40.36 s before the final empty
		// call.
		case 16: DialogNumber = 0;
			Invoke("DialogsPlay",8.96f);
			break;

		case 21: DialogNumber = 22;
			Invoke("DialogsPlay",6f);
			break;
		case 22: DialogNumber = 23;
			Invoke("DialogsPlay",8.63f);
			break;
		case 23: DialogNumber = 24;
			Invoke("DialogsPlay",3f);
			break;
		case 24: DialogNumber = 25;
			Invoke("DialogsPlay",7.7f);
			break;
		case 25: DialogNumber = 0;
			Invoke("DialogsPlay",6.17f);
			break;

		case 31: DialogNumber = 32;
			Invoke("DialogsPlay",5.76f);
			break;
		case 32: DialogNumber = 33;
			Invoke("DialogsPlay",9f);
			break;
		case 33: DialogNumber = 34;
			Invoke("DialogsPlay",5.73f);
			break;
		case 34: DialogNumber = 35;
			Invoke("DialogsPlay",7.36f);
			break;
		case 35: DialogNumber = 0;
			Invoke("DialogsPlay",11.53f);
			break;

		case 41: DialogNumber = 42;
			Invoke("DialogsPlay",5f);
			break;
		case 42: DialogNumber = 43;
			Invoke("DialogsPlay",5.29f);
			break;
		case 43: DialogNumber = 44;
			Invoke("DialogsPlay",14.33f);
			break;
		case 44: DialogNumber = 45;
			Invoke("DialogsPlay",7f);
			break;
		case 45: DialogNumber = 46;
			Invoke("DialogsPlay",8.53f);
			break;
		case 46: DialogNumber = 47;
			Invoke("DialogsPlay",10f);
			break;
		case 47: DialogNumber = 0;
			Invoke("DialogsPlay",4f);
			break;
		}
	}

	// A tap is kept from the frame it happens in until the next fixed step reads it.
	void Update()
	{
		if(Input.GetMouseButtonUp(0)) SkipTap = true;
	}

	// ==========================================================================================
	// ------------------------------------ FIXED UPDATE ----------------------------------------
	// ==========================================================================================
	void FixedUpdate()
	{
		// Fade-in lowers Alpha until it reaches 0 or below. No clamp is applied, so it can finish
		// slightly under 0.
		if(BlackoutEnter)
		{
			Alpha -= AlphaStep;
			if(Alpha <= 0) {
				BlackoutEnter = false;
			}
		}
		if(BlackoutExit)
		{
			Alpha += AlphaStep;
			// Fade-out raises Alpha until it reaches 1 or above, with no clamp.
			if(Alpha >= 1) {
				BlackoutExit = false;
			}
		}

		if(isVideoPlay)
		{
			BlackoutColor.a = Alpha;
			BlackoutImage.color = BlackoutColor;

			// Needs a tap during this step and SkipTimer above 2.
			if(SkipTap && SkipTimer >2) { // Allow skip video after 2 seconds
				// Остановка музыки
				if( GameObject.FindGameObjectWithTag("AudioManager")) {
					GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioSource>().Stop();
				}

				EndVideoVoid();
			}
		}
		// Cleared every step, so a tap made before the skip window opens is discarded rather than
		// held.
		SkipTap = false;
	}

	void SkipVoid()
	{
		SkipTimer ++;
	}

	void BlackoutEnterInit()
	{
		// Starts fully opaque, and FixedUpdate then fades the overlay out.
		Alpha = 1;
		BlackoutEnter = true;
		BlackoutImage.enabled = true;
	}

	public void VideoPlay(int NumberVideo)
	{
		// The LoadScreen counter is reset each time a video starts.
		LoadScreen.Instance.UnityAdsCount = 0;

		GetComponent<Renderer>().enabled = true;
		// Alpha is set to 1 before isVideoPlay is raised, so the first write shows full black.
		BlackoutEnterInit();
		isVideoPlay = true; // Видео сейчас играет
		// Cancels any fade-out still pending from an earlier call.
		BlackoutExit = false; 

		// mute music
		if(GameObject.FindGameObjectWithTag("AudioManager")) {
			GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioSource>().Stop();
		}

		// 	Refrain SkipTimer
		GameObject.FindWithTag("Player").GetComponent<AudioSource>().Stop();
		// Resetting the timer and cancelling the old repeat keeps a repeated VideoPlay from
		// counting seconds twice.
		SkipTimer = 0;
		if(IsInvoking("SkipVoid")) {
			CancelInvoke("SkipVoid");
		}		
		InvokeRepeating("SkipVoid", 1f, 1f);

		// Numbers other than 1 to 4 play no clip and leave DialogNumber unchanged.
		if(NumberVideo==1) {
			anim.Play("Video1"); 
		}
		if(NumberVideo==2) {
			anim.Play("Video2"); 
		}
		if(NumberVideo==3) {
			anim.Play("Video3"); 
		}
		if(NumberVideo==4) {
			anim.Play("Video4"); 
		}
		
		if(NumberVideo==1) {
			DialogNumber = 11; 
		}
		if(NumberVideo==2) {
			DialogNumber = 21; 
		}
		if(NumberVideo==3) {
			DialogNumber = 31; 
		}
		if(NumberVideo==4) {
			DialogNumber = 41; 
		}
		
		// The dialog chain runs only when the current language is not Russian.
		if(Langs.Instance.currentLang!=Langs.CurrentLang.Russian) {
			DialogsPlay();
		}
	}

	public void BlackoutExitInit()
	{
		// Has no effect unless a video is playing.
		if(isVideoPlay) {
			Alpha = 0;
			BlackoutExit = true;
			BlackoutImage.enabled = true;
		}
	}

	void EndVideoVoid()
	{
		if(isVideoPlay) {
			// Stopping the chain and clearing isVideoPlay makes any later call a no-op.
			CancelInvoke("DialogsPlay");

			isVideoPlay = false; // Видео не играет
			if(!IsInvoking("StartFakeLoading")) {
				// StartFakeLoading is deferred by one frame's deltaTime. The guard prevents it
				// from being scheduled twice.
				Invoke("StartFakeLoading", Time.deltaTime);
			}
		}
	}

	void StartFakeLoading()
	{
		// Hides the overlay and the video renderer, shows the loading screen and then starts
		// loading.
		BlackoutImage.enabled = false;
		LoadScreen.Instance.ShowingScreen(true);
		isVideoPlay = false; // Видео не играет
		GetComponent<Renderer>().enabled = false;
		LoadScreen.Instance.FakeLoading();
	}

	// ==========================================================================================
	// ------------------------------------- Global instance-UI-checker ------------------------------------------
	// ==========================================================================================
	public static VideoController Instance
	{
		get
		{
			if(myInstance == null)
			{
				// Lazy lookup, the same as UI.Instance.
				myInstance = FindObjectOfType(typeof(VideoController)) as VideoController;
			}
			return myInstance;
		}
	}
}
