/*
 * Works out the screen's aspect ratio and helper ratios against a 640x960 reference. Awake, and
 * OnValidate in the editor when not playing, call AdjustUI, which subclasses override after
 * calling the base.
 */
using UnityEngine;

// DeviceScaler
// ゲームの描画が各デバイスごとに適切な隙間に収まるようにする

// ExecuteInEditModeは実行時もしくはエディタモードでスプライトをデバイスに収まるように調整する。
// ゲームオブジェクトにアタッチ
[ExecuteInEditMode]
public class UIAdjuster : MonoBehaviour {
    // 基準の解像度
    public static readonly Vector2 SCREEN_SIZE_DEFULT = new Vector2(640, 960);
    public static readonly Vector2 SCREEN_SIZE_640_960 = new Vector2(640, 960);
    public static readonly Vector2 SCREEN_SIZE_640_1136 = new Vector2(640, 1136);
            
    // アスペクト比のタイプ
    protected enum AspectRateType {
        iPhone4,
        iPhone5,
    }

    // 内部変数
    private const float SCREEN_SIZE_DEFULT_WIDTH = 640;
    private const float SCREEN_SIZE_DEFULT_HEIGHT = 960;
    private float _currentAspectRate;
    
	/// <summary>
	/// Stays 0 until AdjustUI has run, and subclasses read it only after their base.AdjustUI call.
	/// </summary>
	public float CurrentAspectRate {
		get { return _currentAspectRate; }
	}

    // ロード時に呼び出される
	protected virtual void Awake() {
		AdjustUI();
	}

    // インスペクターで値が変更された時
	protected virtual void OnValidate() {
        // In play mode this skips recalculating, so the Awake value stays in place.
        if (Application.isPlaying) {
        	return;
        }
		AdjustUI();
	}

	// iPadかどうか
    protected static bool IsIpad() {
		var result = SystemInfo.deviceModel.Contains("iPad");
		return result;
    }

    // 描画を適切に調整
	protected virtual void AdjustUI() {
		_currentAspectRate = (float)Screen.width / (float)Screen.height;
	}

   
    // レンダーテクスチャを端末の端に合わせてリサイズ
    protected static float GetScreenSizeRate(Vector2 defultScreenSize, bool isStandardHeight) {
        if (isStandardHeight) {
            // The height-based rate and the width-based rate are reciprocals. For 1080x1920
            // against 640x960, the height rate is 1.5 / 1.7778 ≈ 0.84 and the width rate is 0.6667
            // / 0.5625 ≈ 1.19.
            return (defultScreenSize.y / defultScreenSize.x) / ((float)Screen.height / (float)Screen.width);
           
        } else {
            return (defultScreenSize.x / defultScreenSize.y) / ((float)Screen.width / (float)Screen.height);
        }
    }

    public static float GetScreenSizeRate() {
        // Uses the width-based rate against the default 640x960.
        return GetScreenSizeRate(SCREEN_SIZE_DEFULT, false);
    }

    // どの程度高さ/横幅の比が開いているのか
    // 横幅/高さのパターンを含む
    protected static float GetScreenSizeRateDistance(Vector2 defultScreenSize) {
        var result1 = (defultScreenSize.y / defultScreenSize.x) - ((float)Screen.height / (float)Screen.width);
        var result2 = (defultScreenSize.x / defultScreenSize.y) - ((float)Screen.width / (float)Screen.height);

        // The two differences always have opposite signs, so the maximum is never negative and is
        // 0 only when the ratios match. Example: 1080x1920 gives 0.104, and 768x1024 gives 0.167.
        var result = Mathf.Max(result1, result2);
        return result;
    }
	
}
