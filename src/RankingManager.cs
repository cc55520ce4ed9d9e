/*
 * Passes leaderboard display and score reports to a RankingPlugin it creates in Init, and raises
 * OnShowLeaderBoard after each leaderboard opening. Overloads with one argument use leaderboard 1,
 * and the float and decimal ones multiply by 100 before RankingPlugin truncates to int.
 */
using UnityEngine;
using System;

public class RankingManager : SingletonMonoBehaviour<RankingManager> {
	private RankingPlugin _rankingPlugin;
	public event Action OnShowLeaderBoard = () => { };

	// ランキング画面
	protected override void Init() {
		base.Init();
		_rankingPlugin = gameObject.AddComponent<RankingPlugin>();
		_rankingPlugin.Init();
	}

	// - ranking画面を開く
	public void ShowLeaderBoard() {
		_rankingPlugin.ShowLeaderBoard();
		// Raised after the native call; AdManager subscribes to it at Start.
		OnShowLeaderBoard ();
	}

    // game center, Google Play ゲームにidをもとにscoreをレポート
    public void ReportScore(int rankingNo, int score) {
        _rankingPlugin.ReportScore(rankingNo, score);
    }

    //少数ベースのスコアを100倍してint型にReport
    public void ReportScore(int rankingNo, float score) {
        // Passes the value through unscaled; only the one-argument overloads multiply by 100.
        _rankingPlugin.ReportScore(rankingNo, score);
    }

    // game center, Google Play ゲームにidをもとにscoreをレポート
    // rankingNo == 1
    public void ReportScore(int score) {
		ReportScore(1, score);
	}

    //少数ベースのスコアを100倍してint型にReport
    //rankingNo == 1
    public void ReportScore(float score) {
        // Example: 12.345 becomes 1234.5 and is reported as 1234, because RankingPlugin truncates.
        ReportScore(1, score * 100);
    }

    //少数ベースのスコアを100倍してint型にReport
    //rankingNo == 1
    public void ReportScore(decimal score) {
        ReportScore(1, (float)(score * 100));
    }
}
