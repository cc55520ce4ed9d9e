/*
 * Shows the cached stage number padded to two digits through the format string, so stage 7 becomes
 * "07".
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ゲーム内のステージ数のラベル
/// </summary>
[ExecuteInEditMode]
public class GameStageNoLabel : MonoBehaviour 
{
	[SerializeField]string _textFormat = "{0}";

	void Start ()
	{
		UpdateText ();
	}
	
	void UpdateText ()
	{
		GetComponent<Text>().text = string.Format (_textFormat, CacheData.Entity.StageNo.ToString("D2"));
	}
}
