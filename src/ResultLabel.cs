/*
 * Shows the cached current score through the format string once at start.
 */
using UnityEngine;
/// <summary>
/// 結果画面のラベル
/// </summary>
public class ResultLabel : MonoBehaviour 
{

	[SerializeField]string _textFormat = "{0}";
	
	void Start ()
	{
		GetComponent<UILabel>().text = string.Format(_textFormat, CacheData.Entity.CurrentScore);
	}
}
