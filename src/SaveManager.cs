using UnityEngine;

/// <summary>
/// Plain singleton for the level progress. isLevelDone is indexed by stage number (1 to 20) and is
/// kept in PlayerPrefs as "level_done_N".
/// </summary>
internal class SaveManager
{
	private static readonly SaveManager _instance = new SaveManager();

	public int[] isLevelDone = new int[21];

	public SaveManager()
	{
		for (int i = 0; i < isLevelDone.Length; i++)
		{
			isLevelDone[i] = PlayerPrefs.GetInt("level_done_" + i, 0);
		}
	}

	public static SaveManager Instance
	{
		get
		{
			return _instance;
		}
	}

	/// <summary>
	/// The stage number of the loaded scene, its row in GameManager.levelList counted from 1; 0
	/// outside the stages.
	/// </summary>
	public int CurrentLevel
	{
		get
		{
			for (int i = 0; i < isLevelDone.Length - 1; i++)
			{
				if (Application.loadedLevelName == GameManager.Instance.levelList[i, 0]) return i + 1;
			}
			return 0;
		}
	}

	/// <summary>
	/// Marks the current stage done and saves it.
	/// </summary>
	public void DoneThisLevel()
	{
		int level = CurrentLevel;
		if (level == 0) return;
		isLevelDone[level] = 1;
		PlayerPrefs.SetInt("level_done_" + level, 1);
		PlayerPrefs.Save();
	}
}
