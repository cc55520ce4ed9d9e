/*
 * Shows the saved high score through the format string and, in the Game scene only, updates it
 * live as the game manager reports score changes.
 */
using UnityEngine;

/// <summary>
/// 最高得点を表示するラベル
/// </summary>
public class BestLabel : MonoBehaviour 
{
	UILabel _label;
	[SerializeField]string _textFormat = "{0}";
	
	void Start ()
	{
		_label = GetComponent<UILabel>();
		_label.text = string.Format(_textFormat, UserData.HighScore);

		if (SingletonMonoBehaviour<SceneNavigator>.Instance.CurrentSceneName == "Game") {
			SingletonMonoBehaviour<GameManager>.Instance.OnChangeScore += UpdateText;
		}
	}
	
	protected void UpdateText (int score)
	{
		// Only a strictly higher score rewrites the label, saves the new high score and sets the
		// new-best flag; ties change nothing.
		if (score > UserData.HighScore) {
			_label.text = string.Format(_textFormat, score);
			UserData.HighScore = score;
			SingletonMonoBehaviour<GameController>.Instance.NewBestScore = true;
		}
	}
}
