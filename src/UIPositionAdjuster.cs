/*
 * Places a RectTransform at a base position plus a move distance scaled by how far the screen
 * differs from the chosen base size. On iPad it uses a separate base position and no move at all.
 */
using UnityEngine;

/// <summary>
/// UIをレイアウトに合わせて移動させる
/// </summary>
public class UIPositionAdjuster : UIAdjuster
{
	RectTransform _rectTransform;
	[SerializeField]
	AspectRateType _baseAspectRateType;
	/// <summary>
	/// 基本の座標
	/// </summary>
	[SerializeField] Vector2 _baisisPos = Vector2.zero;
	/// <summary>
	/// 移動させる距離
	/// </summary>
	[SerializeField] Vector2 _moveDistance = Vector2.zero;
	/// <summary>
	/// IPad限定の基本座標
	/// </summary>
	[SerializeField]Vector2 _iPadBaisisPos = Vector2.zero;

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

		// diffRate is the inverse size rate minus one, floored at 0, so a rate of 0.8 gives 0.25
		// and a move of 40 adds 10.
		var diffRate = 1 / GetScreenSizeRate(baseSizeDelta, false) - 1;
		diffRate = Mathf.Max(diffRate, 0);

		var daisisPos = new Vector2(_rectTransform.anchoredPosition.x, _rectTransform.anchoredPosition.y);
		var basisPos = _baisisPos;
		var moveDistance = _moveDistance;
		if (IsIpad ()) {
			basisPos = _iPadBaisisPos;
			moveDistance = Vector3.zero;
		}

		daisisPos.x = basisPos.x + moveDistance.x * diffRate;
		daisisPos.y = basisPos.y + moveDistance.y * diffRate;
		_rectTransform.anchoredPosition = daisisPos;
	}
}
