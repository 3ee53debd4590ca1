/*
 * Copies GameManager's score and life count into UI Text fields. Each method does nothing if its
 * field is unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class StateController : MonoBehaviour {

	public Text score_text;
	public Text live_count_text;

	public void updateScoreText ()
	{
		if(score_text)
			score_text.text=GameManager.Instance.score.ToString();
	}

	public void updateLiveText ()
	{
		if(live_count_text)
			live_count_text.text=GameManager.Instance.LiveCount.ToString();
	}
}
