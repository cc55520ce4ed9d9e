/*
 * Shows a new badge when at least INTERVAL_MOREAPPS_LASTVIEW days have passed since the last
 * press, and each press hides the badge, records the time and calls ShowCommonWeb.
 */
using UnityEngine;
using System;

/// <summary>
/// 自社広告ボタン
/// </summary>
public class HouseAdButtonAssistant : ButtonAssistant 
{
	const int INTERVAL_MOREAPPS_LASTVIEW = 10; // 前回押してからN日以上経っていればバッジを表示する
	[SerializeField] GameObject _newBadge;
	
	void Start ()
	{
		DateTime now = DateTime.Now;
		DateTime lastTime = UserData.TimeOfPushedHouseAdButton;
		// Days counts whole days only, so 9 days and 23 hours still hides the badge.
		_newBadge.SetActive(now.Subtract(lastTime).Days >= INTERVAL_MOREAPPS_LASTVIEW);
	}

	protected override void OnClick()
	{
		base.OnClick ();
		_newBadge.SetActive (false);
		UserData.TimeOfPushedHouseAdButton = DateTime.Now;
		SingletonMonoBehaviour<CommonNativeManager>.Instance.ShowCommonWeb();
	}
}
