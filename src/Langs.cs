/*
 * Chooses the game language and passes the matching culture code to SmartLocalization. In Awake,
 * SelectLang's choice, when one exists, overrides the inspector value before DefineLang applies
 * it.
 */
using SmartLocalization;

public class Langs : UnityEngine.MonoBehaviour {

	public CurrentLang currentLang = CurrentLang.Russian;
	
	// Use this for initialization
	void Start () {
	}

	void Awake () {
		if (SelectLang.Instance) {
			currentLang = SelectLang.Instance.curLang;
		}
		DefineLang (currentLang);
	}

	/// <summary>
	/// Each enum name maps to one culture code given to LanguageManager.ChangeLanguage.
	/// </summary>
	public void DefineLang(Langs.CurrentLang lang) {

		switch(lang){
		case CurrentLang.Russian:
			LanguageManager.Instance.ChangeLanguage("ru");
			break;
		case CurrentLang.English:
			LanguageManager.Instance.ChangeLanguage("en");
			break;
		case CurrentLang.Spanish:
			LanguageManager.Instance.ChangeLanguage("es-ES");
			break;
		case CurrentLang.Portuguese:
			LanguageManager.Instance.ChangeLanguage("pt-BR");
			break;
		case CurrentLang.Chinese:
			LanguageManager.Instance.ChangeLanguage("zh-CN");
			break;
		case CurrentLang.Arabic:
			LanguageManager.Instance.ChangeLanguage("ar");
			break;
		case CurrentLang.German:
			LanguageManager.Instance.ChangeLanguage("de-DE");
			break;
		case CurrentLang.French:
			LanguageManager.Instance.ChangeLanguage("fr-FR");
			break;
		case CurrentLang.Korean:
			LanguageManager.Instance.ChangeLanguage("ko-KR");
			break;
		case CurrentLang.Japanese:
			LanguageManager.Instance.ChangeLanguage("ja-JP");
			break;
		// A value outside the ten names changes nothing and leaves the current language active.
		default:
			break;
		}
	}
	

	
	/// <summary>
	/// Unity stores enum fields such as currentLang by number, so renumbering would change saved
	/// choices.
	/// </summary>
	public enum CurrentLang
	{
		English = 0,
		Russian = 1,
		Spanish = 2,
		Portuguese = 3,
		Chinese = 4,
		Arabic = 5,
		German = 6,
		French = 7,
		Korean = 8,
		Japanese = 9
	} 

	private static Langs myInstance;

	public static Langs Instance
	{
		get
		{
			// The scene search is repeated on every access while no Langs is found.
			if (myInstance == null)
				myInstance = FindObjectOfType(typeof(Langs)) as Langs;
			return myInstance;
		}
	}
}
