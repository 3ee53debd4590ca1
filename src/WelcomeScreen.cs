using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Welcome screen.
/// </summary>
public class WelcomeScreen : MonoBehaviour {

	public Text WelcomeText;
	private Color col = Color.white;
	private float aStep = 0.006f;
	private float aMinLim = 0.1f;
	private float aMaxLim = 1.2f;
    private bool FakeLoadingGo = false;
    private float FakePercent;
    private float FakePercentStep;
    private float FakePercentTime;
	void Start () {
		WelcomeText.text = SmartLocalization.LanguageManager.Instance.GetTextValue ("WelcomeText");
	
        // Both flags are written every time this screen starts.
        PlayerPrefs.SetInt("intro_login", 1);
        PlayerPrefs.SetInt("soomla_init", 1);
        

	}// start
    /// <summary>
    /// Loads the level.
    /// </summary>
    /// <param name="nameScene">Name scene.</param>
    public void loadLevel(string nameScene)
    {
        FakePercent = 0;
        FakePercentStep = 2;
        FakePercentTime = 0.15f;
        FakeLoadingGo = true;
        // visible    
        col.a = 1;
        if (WelcomeText.enabled)
        {
            WelcomeText.color = col;
        }
        // The shown percent is driven by this timer, not by the scene load. It rises by 2 every
        // 0.15 s (0, 2, ... 98), then jumps to 100 and stays there.
        InvokeRepeating("PercentIncrease", FakePercentTime, FakePercentTime);  
        StartCoroutine("launchLevel", nameScene);
    }// loadlvl
    /// <summary>
    /// Launchs the level.
    /// </summary>
    /// <returns>The level.</returns>
    /// <param name="LevelName">Level name.</param>
    public IEnumerator launchLevel(string LevelName)
    {
        // Yields once per frame until the load reports done.
        AsyncOperation async = Application.LoadLevelAsync(LevelName);
        while (!async.isDone)
        {
            yield return true;
        }
    }// launch lvl
    /// <summary>
    /// Percents the increase.
    /// </summary>
    private void PercentIncrease()
    {
        FakePercent += FakePercentStep;
        if (FakePercent >= 99)
        {
            FakePercent = 100;
        }
    }// percentIncrease
    /// <summary>
    /// Fixeds the update.
    /// </summary>
    private void FixedUpdate()
    {
        // Once loading starts, flashing stops and the text is rebuilt each tick from the localized
        // "loading" string plus the percent.
        if (!FakeLoadingGo)
        {
            Flashing();
        }
        else
        {
            FakeLoading();
        }
    }// fixedUpdate
    /// <summary>
    /// Fakes the loading.
    /// </summary>
    private void FakeLoading()
    {
        WelcomeText.text = SmartLocalization.LanguageManager.Instance.GetTextValue ("loading") +" " + FakePercent + "%";
    }// FakeLoading
    /// <summary>
    /// Flashing the specified this.
    /// </summary>
    private void Flashing()
    {
        // visible    
        col.a -= aStep;
        // Alpha sweeps between 0.1 and 1.2 in steps of 0.006, about 183 fixed steps per sweep.
        if (col.a <= aMinLim)
        {
            aStep = -aStep;
        }
        else
            if (col.a >= aMaxLim)
            {
                aStep = -aStep;
            }
        if (WelcomeText.enabled)
        {
            WelcomeText.color = col;
        }
    }// Flashing
}// class
