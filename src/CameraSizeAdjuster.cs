/*
 * Sets the orthographic size of the attached camera so that the visible world width matches the
 * chosen reference device, both in play mode and in the editor through UIAdjuster's Awake and
 * OnValidate.
 */
using UnityEngine;
using System.Collections.Generic;

// 実行時もしくはエディタモードでスプライトをデバイスに収まるように調整するスクリプト
// カメラにアタッチ
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class CameraSizeAdjuster : UIAdjuster {
	
	// カメラ
	[SerializeField] float _basisCameraSize = 6;
	[SerializeField] AspectRateType _basisAspectRateType = global::CameraSizeAdjuster.AspectRateType.iPhone5;
	/// <summary>
	/// This nested enum hides the protected UIAdjuster.AspectRateType. The dictionary and the
	/// serialized field both use this one.
	/// </summary>
	private enum AspectRateType {
		iPhone4,
		iPhone5,
	}

	private static readonly Dictionary<AspectRateType, float> ASPECT_RATE_DICT = new Dictionary<AspectRateType, float> {
            {AspectRateType.iPhone4, (float)640 / 960},
            {AspectRateType.iPhone5, (float)640 / 1136}
        };

    // 描画を適切に調整
	protected override void AdjustUI() {
		// The base call has to run first, because it recomputes CurrentAspectRate from the screen.
		base.AdjustUI();
		var basisAspectRate = ASPECT_RATE_DICT [_basisAspectRateType];
		// Keeps size times aspect constant. Example: iPhone5 basis 0.5634 on a 1080x1920 screen
		// (0.5625) gives 6 × 0.5634 / 0.5625 ≈ 6.01.
		GetComponent<Camera>().orthographicSize = _basisCameraSize * basisAspectRate / CurrentAspectRate;
	}
}
