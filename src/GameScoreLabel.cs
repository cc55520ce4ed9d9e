/*
 * Shows a score that is either the saved current score or the game manager's live score, and
 * reformats it on every score change.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GameScoreLabel : MonoBehaviour 
{
	[SerializeField]bool _update;
	UILabel _label;
	[SerializeField]string _textFormat = "{0}";
	
	void Start ()
	{
		_label = GetComponent<UILabel>();
		if (!_update) {
			// This first text skips _textFormat; only later score changes use it.
			_label.text = UserData.CurrentScore.ToString();
		} else {
			UpdateText(SingletonMonoBehaviour<GameManager>.Instance.GetScore());
		}
		SingletonMonoBehaviour<GameManager>.Instance.OnChangeScore += UpdateText;
	}
	
	void UpdateText (int score)
	{
		_label.text = string.Format(_textFormat, score);
	}
}
