using UnityEngine;

/// <summary>
/// The language chosen on the language screen; Langs reads it when it wakes.
/// </summary>
public class SelectLang : MonoBehaviour {

	public Langs.CurrentLang curLang = Langs.CurrentLang.Russian;

	private static SelectLang myInstance;

	public static SelectLang Instance
	{
		get
		{
			if (myInstance == null)
				myInstance = FindObjectOfType(typeof(SelectLang)) as SelectLang;
			return myInstance;
		}
	}
}
