/*
 * Fires the shared click event, and only when the location is Game, then calls
 * UpdateAdWithPause(false) on the ad manager.
 */
using UnityEngine;

/// <summary>
/// タイトルへ戻るボタン
/// </summary>
public class BackTitleButtonAssistant : ButtonAssistant 
{
	public enum Location
	{
		Game,
		Result,
		StageSelect
	}

	[SerializeField]Location _location;

	protected override void OnClick ()
	{
		base.OnClick ();
		switch (_location) {
		case Location.Game:
			SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithPause(false);
			break;

		default:
			break;
		}
	}
}
