/*
 * Owns the single CommonNativePlugin and exposes its AndroidJavaObject, and every other plugin
 * class makes its Java calls through that object. It also reacts to scene loads: it reports a
 * game-start event and tells AdManager the new scene. Because the object is created in Init, those
 * other plugins' calls depend on this manager having run Init first.
 */
using UnityEngine;

public class CommonNativeManager : SingletonMonoBehaviour<CommonNativeManager> {
	private CommonNativePlugin _commonNativePlugin;
	public AndroidJavaObject CommonAndroidPlugin {
        get { 
			// Returns whatever object the plugin holds, so callers fail if they call it before
			// Init has created the plugin.
			return _commonNativePlugin.AndroidPlugin; 
		}
    }

	private const string FLURRY_GAME_START_KEY = "T_GAME_START";
	private const string FLURRY_PLAY_COUNT_KEY_FORMAT = "PLAY_COUNT:{0}";
	private const string FLURRY_STAGE_CLEAR_KEY_FORMAT = "Lv_{0}_Clear";

	// 初期化
	protected override void Init() {
		base.Init();
		_commonNativePlugin = gameObject.AddComponent<CommonNativePlugin>();
		_commonNativePlugin.Init();
		// From here on, every scene load goes through OnLoadedScene, including the ad update.
		SingletonMonoBehaviour<SceneNavigator>.Instance.OnLoadedScene += OnLoadedScene;
	}

	// シーンがロードされた時の処理
	private void OnLoadedScene(int level) {
		if (level == SceneNo.GAME) {
			_commonNativePlugin.ReportToFlurry(FLURRY_GAME_START_KEY);
		}

		// Uses the scene name, not the level number, because AdManager looks codes up by name. An
		// unlisted scene throws there.
		SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithScene(SingletonMonoBehaviour<SceneNavigator>.Instance.CurrentSceneName, true);
	}

	// Flurryに送信
	private void ReportPlayCountToFlurryIfneeded() {
		int currentCount = UserData.PlayCount;
		// Reports the count 1 through 10 every time, then only at round steps. Example: 300 gives
		// "PLAY_COUNT:300", and 250 sends nothing. Values of zero or below also fall into this
		// first branch.
		if (currentCount <= 10) {
			_commonNativePlugin.ReportToFlurry(string.Format(FLURRY_PLAY_COUNT_KEY_FORMAT, currentCount));
		} else if (currentCount <= 100 && currentCount % 10 == 0) {
			_commonNativePlugin.ReportToFlurry(string.Format(FLURRY_PLAY_COUNT_KEY_FORMAT, currentCount));
		} else if (currentCount <= 1000 && currentCount % 100 == 0) {
			_commonNativePlugin.ReportToFlurry(string.Format(FLURRY_PLAY_COUNT_KEY_FORMAT, currentCount));
		} else if (currentCount <= 10000 && currentCount % 1000 == 0) {
			_commonNativePlugin.ReportToFlurry(string.Format(FLURRY_PLAY_COUNT_KEY_FORMAT, currentCount));
		} else if (currentCount <= 100000 && currentCount % 10000 == 0) {
			_commonNativePlugin.ReportToFlurry(string.Format(FLURRY_PLAY_COUNT_KEY_FORMAT, currentCount));
		}
	}

	// ある面をクリアした時
	public void ReportClearStageNo(int stageNo) {
		// Example: stage 7 gives the event key "Lv_7_Clear".
		_commonNativePlugin.ReportToFlurry(string.Format(FLURRY_STAGE_CLEAR_KEY_FORMAT, stageNo));
	}

	// - 外部ゲームへの遷移クロスプロモーション
	public void ShowAppStoreInApp(int id) {
		_commonNativePlugin.ShowAppStoreInApp(id);
	}
	public void ShowCommonWeb() {
		_commonNativePlugin.ShowCommonWeb();
	}

    // レビューポップアップを表示する
    public void ShowReviewPopUp() {
		_commonNativePlugin.ShowReviewPopUp();
    }
}
