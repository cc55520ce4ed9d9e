/*
 * Scales a RectTransform evenly to 1 plus _scalingValue times how far the screen differs from the
 * base size, or to a fixed scale on iPad.
 */
using UnityEngine;

/// <summary>
/// UIのスケールをレイアウトに合わせて調整する
/// </summary>
public class UIScaleAdjuster : UIAdjuster 
{
	RectTransform _rectTransform;
	/// <summary>
	/// 基本の縦横比
	/// </summary>
	[SerializeField]
	AspectRateType _baseAspectRateType;
	/// <summary>
	/// スケーリングさせる量
	/// </summary>
	[SerializeField]float _scalingValue;
	/// <summary>
	/// iPadでのスケールの値
	/// </summary>
	[SerializeField]float _iPadScale = 1;
	protected override void AdjustUI ()
	{
		base.AdjustUI ();

		if (_rectTransform == null) {
			_rectTransform = GetComponent<RectTransform>();
		}

		var baseSizeDelta = SCREEN_SIZE_640_960;
		if (_baseAspectRateType == AspectRateType.iPhone5) {
			baseSizeDelta = SCREEN_SIZE_640_1136;
		} 

		var diffRate = 1 / GetScreenSizeRate(baseSizeDelta, false) - 1;
		diffRate = Mathf.Max(diffRate, 0);
		// A size rate of 0.8 gives a diffRate of 0.25, so a _scalingValue of 0.4 yields scale 1.1.
		// A rate of 1 or above yields 1.
		var scale = 1 + _scalingValue * diffRate;

		if (IsIpad ()) {
			scale = _iPadScale;
		}

		_rectTransform.localScale = new Vector3(scale, scale, scale);
	}
}
