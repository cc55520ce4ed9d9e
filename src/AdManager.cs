/*
 * Sends ad requests from game code to an AdPlugin component that it creates in Init, and converts
 * scene names into the numeric scene codes used on the Java side. Start subscribes to the
 * leaderboard event and pushes the code for the current scene. Later scene changes arrive through
 * UpdateAdWithScene, mostly from CommonNativeManager when a scene loads. Splash ads depend on a
 * flag that is cleared directly and set again by a 30-second timer. Reward-video results go back
 * to GameManager or DailyRewardManager, depending on GameController.Status.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class AdManager : SingletonMonoBehaviour<AdManager> {
	private AdPlugin _adPlugin;
	/// <summary>
	/// Starts true and stays true until OnInitNative runs. Only the exact string "true" keeps it
	/// set, so the "false" passed from Start clears it.
	/// </summary>
	private bool _isRevewing = true;
	public bool IsRevewing {
		get {
			return _isRevewing;
		}
	}
    /// <summary>
    /// Checked only when ShowSplashAdIfNeeded is called, not when its delayed callback fires.
    /// </summary>
    private bool _canShowSplashAds = true;

    /// <summary>
    /// GameManager.GetUnlockCharacter sets this after a milestone clear. GameManager.Start reads it
    /// and clears it, then shows the reward dialog once.
    /// </summary>
    private bool _showClearReward;
    public bool ShowClearReward
    {
        get
        {
            return _showClearReward;
        }
        set
        {
            _showClearReward = value;
        }
    }

    /// <summary>
    /// These are placeholder names and not real scenes. They exist only as keys into the code table
    /// below, so title help and pause can get their own ad codes.
    /// </summary>
    private const string TITLE_HELP_SCENE_NAME = "TITLE_HELP_SCENE_NAME";
	private const string PAUSE_SCENE_NAME = "PAUSE_SCENE_NAME";

	// シーンごとのInt配列
	private static readonly Dictionary<string, int> SCENE_NO_DICT_FOR_AD = new Dictionary<string, int> {
        {"Game", 3},
        {"Collection", 4},
        {"Gacha", 5},
        {TITLE_HELP_SCENE_NAME, 1000},
        {PAUSE_SCENE_NAME, 10000}
    };

	// 初期化
	protected override void Init() {
		base.Init();
		// The plugin only exists after Init has run, so Start and UpdateAdWithScene return early
		// while it is missing.
		_adPlugin = gameObject.AddComponent<AdPlugin>();
		_adPlugin.Init();
	}

    void Start(){
        if (!_adPlugin) {
            return;
        }
        
        // Every time the leaderboard is opened, RankingManager raises this event and the plugin's
        // AddAdToLeaderBoard runs.
        SingletonMonoBehaviour<RankingManager>.Instance.OnShowLeaderBoard += _adPlugin.AddAdToLeaderBoard;
        OnInitNative ("false");
    }

    private void OnInitNative(string isRevewing) {    //nativeからプロセスが帰ってきたときに処理
        _isRevewing = isRevewing == "true";
		// Looks up the scene through the same table as UpdateAdWithScene, so a current scene name
		// missing from that table throws.
		UpdateAdWithScene(SingletonMonoBehaviour<SceneNavigator>.Instance.CurrentSceneName, false);
	}

    public void DisableSplashAds() {
        _canShowSplashAds = false;
    }

    public void EnableSplashAds() {
        // Each call queues its own 30-second DOTween timer. A DisableSplashAds call inside that
        // window is overwritten when the timer fires.
        DOTween.Sequence().AppendInterval(30).AppendCallback(() => {
            _canShowSplashAds = true;
        });
    }

    public void ShowSplashAdIfNeeded(int sceneNo) {
        if (_canShowSplashAds) {
            // The ad is shown 0.25 s later with the current UserData.PlayCount, read when the
            // callback runs.
            DOTween.Sequence().AppendInterval(0.25f).AppendCallback(() => {
                _adPlugin.ShowSplashAd(sceneNo, UserData.PlayCount);
            });
        }
	}

	// シーンに合わせてAdsを更新
	public void UpdateAdWithScene(string sceneName, bool canSplash = true) {
		if (!_adPlugin) {
            return;
        }

        // Example: "Gacha" gives 5, so UpdateAdByScene(5) is called. An unknown name throws
        // KeyNotFoundException before any plugin call.
        int no = SCENE_NO_DICT_FOR_AD [sceneName];
        _adPlugin.UpdateAdByScene (no);
    }

	// タイトルずかんタップ時
	public void UpdateAdWithTitleHelp() {
		UpdateAdWithScene (TITLE_HELP_SCENE_NAME);
	}

	// ポーズを切り替え
	public void UpdateAdWithPause(bool isPause) {
		// Pausing sends 10000 and resuming sends the Game code 3.
		UpdateAdWithScene (isPause ? PAUSE_SCENE_NAME : "Game");
    }
    
    public void UpdateAdWithContinue(bool isPause) {
		// A true argument sends the title-help code 1000, not the pause code.
		UpdateAdWithScene (isPause ? TITLE_HELP_SCENE_NAME : "Game");
    }

    public void CheckCanShowPopupRect(int count) {
        _adPlugin.CheckCanShowPopupRect(count);
    }

    //ScoreTagがクリックされた時
    public void ShowPopupRect() {//NativeでPopupRectを表示
        _adPlugin.ShowPopupRect ();
    }

    //NativeでPopupRectを非表示
    public void HidePopupRect() {
        _adPlugin.HidePopupRect ();
    }


    //リワード
    public void ShowRewardVideo() {
        _adPlugin.ShowRewardVideo();
    }

    public bool CheckCanShowVideo() {
        return _adPlugin.CanShowRewardVideo();
    }

    /// Videoの視聴が完了したかどうかのアクションを受け取る
    /// <param name="result">Result.正常に見れたか， 不正確に見れたか</param>
    public void FinishedPlayingMovieAd(string result) {
        // Only the exact string "false" counts as an unfinished video; any other string is treated
        // as completion. Waiting is the status GameManager.ShowGameEnd sets while the continue
        // dialog is open.
        if (result.Equals("false")) {
            if (SingletonMonoBehaviour<GameController>.Instance.Status == GameStatus.Waiting) {
                SingletonMonoBehaviour<GameManager>.Instance.ShowEndDialog();
            } else if (SingletonMonoBehaviour<GameController>.Instance.Status == GameStatus.Reward) {
            }
        } else {
            if (SingletonMonoBehaviour<GameController>.Instance.Status == GameStatus.Waiting) {
                // Resumes the same run; GameManager.OnVideoComplete sets the status back to
                // Playing.
                SingletonMonoBehaviour<GameManager>.Instance.OnVideoComplete();
            } else if (SingletonMonoBehaviour<GameController>.Instance.Status == GameStatus.Reward) {
                SingletonMonoBehaviour<DailyRewardManager>.Instance.OnVideoComplete();
            }
        }
    }

    //何日連続でプレイしたか investigate user's retention
    public void ReportRetentionCount(int currentDayCount) {
        _adPlugin.ReportRetentionCount(currentDayCount);
    }

    //何回タイトル画面に来たか investigate user's re-playing 
    public void ReportSessionPlayCount() {
        // GameManager increments PlayCount just before calling this, so the reported count already
        // includes the run that just ended.
        _adPlugin.ReportSessionPlayCount(UserData.PlayCount);
    }
}
