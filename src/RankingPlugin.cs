/*
 * Turns leaderboard and score calls into Java calls on CommonNativeManager's shared Android
 * object.
 */
using UnityEngine;

public class RankingPlugin : NativePlugin {

	// 初期設定
	public void Init() {
		Init(null, string.Empty);
	}

	// リーダーボード画面を開く
	public void ShowLeaderBoard() {
		SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("showLeaderBoard", 0);
	}
        

    // game center, Google Play ゲームにidをもとにscoreをレポート
    public void ReportScore(int rankingNo, int currentScore) {
		SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("reportScore", rankingNo, currentScore);
    }

    public void ReportScore(int rankingNo, float currentScore) {
        // The cast to int truncates toward zero, so the float overloads lose any fraction left
        // after scaling.
        SingletonMonoBehaviour<CommonNativeManager>.Instance.CommonAndroidPlugin.Call("reportScore", rankingNo, (int)currentScore);
    }
}
