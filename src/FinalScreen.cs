/*
 * Shows the end-of-game screen, with localized labels from LanguageManager next to the lifetime
 * deaths, kills and score that GameManager keeps in PlayerPrefs. Meanwhile FinalText pulses in
 * transparency on every fixed step.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;


public class FinalScreen : MonoBehaviour
{
    public Text FinalText;
    public Text Label;
    public Text StatText1;
    public Text StatNumber1;
    public Text StatText2;
    public Text StatNumber2;
    public Text StatText3;
    public Text StatNumber3;
    
    private Color col = Color.white;
    private float aStep = 0.006f;
    private float aMinLim = 0.1f;
    private float aMaxLim = 1.2f;
    

    void Start()
    {
        FinalText.text  = LanguageManager.Instance.GetTextValue("FinalText");
        Label.text = LanguageManager.Instance.GetTextValue("WinLabel1");
        StatText1.text = LanguageManager.Instance.GetTextValue("FinalStatDeaths") + ": ";
        StatNumber1.text = PlayerPrefs.GetInt("total_deaths").ToString();
        StatText2.text = LanguageManager.Instance.GetTextValue("FinalStatKills") + ": ";
        StatNumber2.text = PlayerPrefs.GetInt("total_frags").ToString();
        StatText3.text = LanguageManager.Instance.GetTextValue("FinalStatScore") + ": ";
        StatNumber3.text = PlayerPrefs.GetInt("total_score").ToString();
    }

    public void loadLevel(string nameScene)
    {
        try
        {
            GameManager.Instance.loadScene(nameScene);
        } catch
        {
            Debug.Log("s xuinei");
        }
    }

    void FixedUpdate ()
    {
        Flashing();

    }
  
    /// <summary>
    /// Alpha starts at 1 and moves by 0.006 per call, reversing when it reaches 0.1 or 1.2. Going
    /// from 1 down to 0.1 takes 150 calls, which is 3 seconds at a 0.02 s fixed step. The colour is
    /// applied only while FinalText is enabled.
    /// </summary>
    void Flashing()
    {

        col.a -= aStep;
        if( col.a <= aMinLim)
        {
	        aStep = -aStep;
        }
        else if ( col.a >= aMaxLim )
        {
	        aStep = -aStep;
        }
        if (FinalText.enabled == true)
        {
            FinalText.color = col;
        }

    }


}
