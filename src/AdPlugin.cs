/*
 * Connects AdManager to native code. Scene updates and retention or session counts become calls on
 * CommonNativeManager's shared Android object, while splash and reward video go to the
 * MopubController singleton.
 */
using UnityEngine;
using DG.Tweening;

public class AdPlugin : NativePlugin {
    // 初期設定
	public void Init() {
		// Passes null and an empty class name to the inherited NativePlugin.Init, because the Java
		// calls here use CommonNativeManager's object and not one of its own.
		Init(null, string.Empty);
    }

    // 更新
    public void UpdateAdByScene(int scene) {
        // The int code comes from AdManager's scene table, for example 3 for Game.
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("updateAdByScene", scene);
    }

    // スプラッシュ広告を表示
    public void ShowSplashAd(int scene, int playCount) {
        SingletonMonoBehaviour<MopubController>.Instance.ShowInterstitial();
    }

    public void AddAdToLeaderBoard () {
    }

    public void ShowPopupRect() {//NativeでPopupRectを表示
    }

    //NativeでPopupRectを非表示
    public void HidePopupRect() {
    }

    public void CheckCanShowPopupRect(int count) {
    }

    public void ShowRewardVideo() {
        SingletonMonoBehaviour<MopubController>.Instance.ShowRewardVideo();
    }

    // ビデオを再生できるかどうか
    public bool CanShowRewardVideo() {
        // AdManager.CheckCanShowVideo returns this result, and GameManager.ShowGameEnd uses it to
        // decide whether to offer the continue dialog.
        return SingletonMonoBehaviour<MopubController>.Instance.CheckCanShowVideo();
    }

    //何回タイトル画面に来たか investigate user's re-playing
    public void ReportSessionPlayCount(int playCount) {
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("reportSessionPlayCount", playCount);
    }

    //何日連続でプレイしたか investigate user's retention
    public void ReportRetentionCount(int playCount) {
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("reportRetentionCount", playCount);
    }

}
