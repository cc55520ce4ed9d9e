/*
 * Runs one play of the Game scene and the link between runs. It keeps the score, decides between
 * the continue, end and clear dialogs, saves high scores, and reloads Game after a delay. Start
 * tracks days since install in PlayerPrefs and keeps the scene name and CacheData.StageNo in
 * agreement. Character skins unlock at stage milestones: GetUnlockCharacter picks _idx and sets
 * AdManager.ShowClearReward, and after the reload Start calls ShowClearReward. ChangeCharacter or
 * CloseReward then use that same _idx. Video-continue results come back from AdManager through
 * OnVideoComplete or ShowEndDialog.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System;

// ゲームを管理するManager
public class GameManager : SingletonMonoBehaviour<GameManager> {
	
	// Dialog
	[SerializeField] GameObject _endDialog;				// ゲーム終了ダイアログ
	[SerializeField] GameObject _continueDialog;		// コンティニューダイアログ

    [SerializeField] GameObject _clearDialog;   // クリアダイアログ

    [SerializeField] GameObject _progressBar;   // プログレスバー
    [SerializeField] GameObject _scoreLbl;     // 点数
    [SerializeField] GameObject _bestLbl;

    [SerializeField] GameObject _newBestScoreLbl;
    
	// MediatorでUIに繋ぎ込む
	public GameObject _back;	// 背景
	public TotalCoin _coin; 	// コイン表示
    public UILabel _bonusLabel; 	// COMBO数

    public GameObject _dialogClearReward;
    /// <summary>
    /// Indexed by _idx, so at least 24 entries must be assigned, because index 23 is used for stage
    /// 100.
    /// </summary>
    public GameObject[] _model;
    public SkinButtonAssistant _skinBtn;

	// ゲームを開始しているか
	private bool _isPlayingGame;
	public bool IsPlayingGame {
		get { return _isPlayingGame; }
		set { _isPlayingGame = value; }
	}

	// 点数
    private int _score;
    private int _scoreBase;
    public int BaseScore {
        get { return _scoreBase; }
        set { _scoreBase = value; }
    }

    /// <summary>
    /// Set from outside through WachingVideo. While it is true, ShowGameEnd does nothing, and
    /// OnVideoComplete clears it.
    /// </summary>
    private bool _watchingVideo;
    public bool WachingVideo {
        set { _watchingVideo = value; }
    }

    /// <summary>
    /// The model index of the milestone character. It is picked in GetUnlockCharacter or
    /// ShowClearReward and then read by ChangeCharacter and CloseReward; the character id is _idx +
    /// 1.
    /// </summary>
    int _idx;

    /// <summary>
    /// Both events start with no-op handlers, so they can be raised even when nothing has
    /// subscribed.
    /// </summary>
    public event Action<bool> OnGameEnd = (a) => { };
    public event Action<int> OnChangeScore = (a) => { };

    // 初期化
    protected override void Init () {
		base.Init();
        IsPlayingGame = false;
        // Clears the previous run's clear flag, which ShareManager reads to choose its message.
        CacheData.Entity.IsClear = false;
        CheckUnlockStage();
    }

    void CheckUnlockStage()
    {
        int stage = UserData.CurrentStage;
        // Only moves a character from status 0 to 1, so characters at 1 or 2 are left alone.
        // Example: CurrentStage 12 unlocks characters 13 and 14.
        if (stage > 5 && UserData.GetCharacterStatus(13) == 0)
        {
            UserData.SetCharacterStatus(13, 1);
        }
        if (stage > 10 && UserData.GetCharacterStatus(14) == 0)
        {
            UserData.SetCharacterStatus(14, 1);
        }
        if (stage > 15 && UserData.GetCharacterStatus(15) == 0)
        {
            UserData.SetCharacterStatus(15, 1);
        }
        if (stage > 20 && UserData.GetCharacterStatus(16) == 0)
        {
            UserData.SetCharacterStatus(16, 1);
        }
        if (stage > 30 && UserData.GetCharacterStatus(17) == 0)
        {
            UserData.SetCharacterStatus(17, 1);
        }
        if (stage > 40 && UserData.GetCharacterStatus(18) == 0)
        {
            UserData.SetCharacterStatus(18, 1);
        }
        if (stage > 50 && UserData.GetCharacterStatus(19) == 0)
        {
            UserData.SetCharacterStatus(19, 1);
        }
        if (stage > 60 && UserData.GetCharacterStatus(20) == 0)
        {
            UserData.SetCharacterStatus(20, 1);
        }
        if (stage > 70 && UserData.GetCharacterStatus(21) == 0)
        {
            UserData.SetCharacterStatus(21, 1);
        }
        if (stage > 80 && UserData.GetCharacterStatus(22) == 0)
        {
            UserData.SetCharacterStatus(22, 1);
        }
        if (stage > 90 && UserData.GetCharacterStatus(23) == 0)
        {
            UserData.SetCharacterStatus(23, 1);
        }
        if (stage > 100 && UserData.GetCharacterStatus(24) == 0)
        {
            UserData.SetCharacterStatus(24, 1);
        }
        // Refreshes the skin button after any unlocks above.
        _skinBtn.CheckCharacterStatus();
    }

	// ゲーム開始
	public void Start () {

        if (PlayerPrefs.HasKey("InstallDateKey"))
        {
            int retentionCount = PlayerPrefs.GetInt("RetentionCountKey");
            DateTime now = DateTime.Now;
            // The install time is stored as DateTime.ToBinary text and turned back with
            // FromBinary.
            Int64 installedDateNum = Convert.ToInt64(PlayerPrefs.GetString("InstallDateKey"));
            DateTime installedDateTime = DateTime.FromBinary(installedDateNum);
            TimeSpan sabun = now.Subtract(installedDateTime);
            // Whole days since install, truncated and made non-negative. Example: 2.7 days gives
            // 2. If the stored count was 1, it stores 2 and reports it once; later launches on the
            // same day send nothing.
            int currentDayCount = Math.Abs((int)sabun.TotalDays);
            if (currentDayCount > retentionCount)
            {
                PlayerPrefs.SetInt("RetentionCountKey", currentDayCount);
                SingletonMonoBehaviour<AdManager>.Instance.ReportRetentionCount(currentDayCount);
            }
        }
        else
        {
            PlayerPrefs.SetInt("RetentionCountKey", 0);
            PlayerPrefs.SetString("InstallDateKey", DateTime.Now.ToBinary().ToString());
        }

        // Carries the score across scenes. ShowClearDialog saves the current score, and
        // ShowEndDialog resets it to 0, so scores add up over consecutive clears.
        this._score = UserData.CurrentScore; // ハイスコア表示
        // Clears the flag first, so the reward dialog shows only once per milestone.
        if (SingletonMonoBehaviour<AdManager>.Instance.ShowClearReward)
        {
            SingletonMonoBehaviour<AdManager>.Instance.ShowClearReward = false;
            ShowClearReward();
        }


        if (UnityProjectSetting.Entity.GameType != GameType.Mini) {
			var sceneName = SingletonMonoBehaviour<SceneNavigator>.Instance.CurrentSceneName;
			if (sceneName == "Game") {
				// Example: StageNo 3 asks SceneNavigator to add "Stage3".
				SingletonMonoBehaviour<SceneNavigator>.Instance.AddScene("Stage" + CacheData.Entity.StageNo);
			} else {
				// Example: "Stage12" gives 12. A name without digits after the five-character
				// prefix makes int.Parse or Substring throw.
				CacheData.Entity.StageNo = int.Parse(sceneName.Substring("Stage".Length));
			}
		}
	}

	// 点数加算
	public void AddScore(int score) {
		// 点数確認
		this._score += score;
        OnChangeScore(_score);
	}

	// 点数取得
	public int GetScore() {
		return this._score;
	}

	// ゲーム開始
	public void Begin() {
        this.IsPlayingGame = true;
	}

	// コンティニュー表示
	private void ShowContinueDialog() {        
		_continueDialog.SetActive(true);
		_back.SetActive(true);
	}

    // ゲーム終了ダイアログ表示
	public void ShowEndDialog() {
        // PlayCount is increased before the session report, so AdManager reports the new value.
        UserData.PlayCount++;
        SingletonMonoBehaviour<AdManager>.Instance.ReportSessionPlayCount();
        // Moves the status away from Waiting, so a late video callback in AdManager matches
        // neither branch.
        SingletonMonoBehaviour<GameController>.Instance.Status = GameStatus.Ending;
		this.IsPlayingGame = false;
		_continueDialog.SetActive(false); 
		_endDialog.SetActive(true);
        UserData.CurrentScore = 0; // ハイスコア表示
    }

    void ShowClearDialog() {
        UserData.PlayCount++;
        SingletonMonoBehaviour<AdManager>.Instance.ReportSessionPlayCount();
        SingletonMonoBehaviour<GameController>.Instance.Status = GameStatus.Ending;
        this.IsPlayingGame = false;
        _clearDialog.SetActive(true);

        
        // Keeps the score for the next stage, while a game over resets it to 0.
        UserData.CurrentScore = this._score; // ハイスコア表示

        // Runs after the current stage has moved on, so it checks the stage just cleared by
        // subtracting 1.
        GetUnlockCharacter();
    }

    // ゲーム終了画面を表示する
    public void ShowGameEnd() {
        if (_watchingVideo) {
            return;
        }
        // Offers a video continue only when none has been used and a video is available. Otherwise
        // it resets WatchedVideo and goes straight to the end dialog.
        if (!UserData.WatchedVideo && SingletonMonoBehaviour<AdManager>.Instance.CheckCanShowVideo()) {
			SingletonMonoBehaviour<GameController>.Instance.Status = GameStatus.Waiting;
            ShowContinueDialog();
            if (SingletonMonoBehaviour<GameController>.Instance.NewBestScore) {
                _newBestScoreLbl.SetActive(true);
            }
        }
        else {
        	_continueDialog.SetActive(false);
            UserData.WatchedVideo = false;
            ShowEndDialog();
        }
    }

    public void ShowGameClear() {  
        ShowClearDialog();

        // Calls EndGame by name after 1.5 s, so renaming that method silently breaks this.
        Invoke("EndGame", 1.5f);
        // The splash ad check comes 1.9 s after the clear and only from stage 4 onward.
        // ShowSplashAdIfNeeded then adds its own 0.25 s.
        DOTween.Sequence().AppendInterval(1.9f).AppendCallback(() => {
            if (UserData.CurrentStage > 3)
            {
                SingletonMonoBehaviour<AdManager>.Instance.ShowSplashAdIfNeeded(SceneNo.GAME);
            }
        });
    }

    // ゲーム終了
    public void EndGame() {
        // Always passes false, so End takes the 0.25-second reload path even after a clear.
        End(false);
    }

    // Videoの視聴が完了したかどうかのアクションを受け取る
    // コンテニューする
    public void OnVideoComplete() {
        SingletonMonoBehaviour<GameController>.Instance.Status = GameStatus.Playing;
        _continueDialog.SetActive(false);
        _back.SetActive(false);
        _watchingVideo = false;
        // The status is set back to Playing before the game continues.
        SingletonMonoBehaviour<GameController>.Instance.ContinueGame();
        SingletonMonoBehaviour<CameraController>.Instance.Follow();
        this.IsPlayingGame = true;
	}

    

	// ゲーム終了
	public void End(bool isClear) {
		// Listeners run before the score, the high scores and CacheData are updated.
		OnGameEnd(isClear);

        if (UnityProjectSetting.Entity.GameType == GameType.LevelSelect) {
        	// In LevelSelect, the stored score is the stage number on a clear and 0 otherwise.
        	_score = isClear ? CacheData.Entity.StageNo : 0;
        }

        int preHighScore = 0;

        if(UnityProjectSetting.Entity.GameType == GameType.ModeSelect) {
            string key = CacheData.Entity.StageNo.ToString ();
            preHighScore = UserData.HighScoreDict.GetValueOrDefault (key, 0);
            // Keeps the larger value. Example: stored 120 and a score of 90 keep 120, and the
            // record flag is false. The full score is still reported to the ranking.
            UserData.HighScoreDict [key] = _score > preHighScore ? _score : preHighScore;
            SingletonMonoBehaviour<RankingManager>.Instance.ReportScore (CacheData.Entity.StageNo, _score);
        } else {
            preHighScore = UserData.HighScore;
            UserData.HighScore = _score > preHighScore ? _score : preHighScore;
            SingletonMonoBehaviour<RankingManager>.Instance.ReportScore(_score);
        }

        bool isNewRecored = _score > preHighScore;
        CacheData.Entity.IsNewRecored = isNewRecored;
        CacheData.Entity.IsClear = isClear;
        CacheData.Entity.CurrentScore = _score;

        SingletonMonoBehaviour<BGMManager>.Instance.FadeOutBGM(string.Empty);

        float wait = 0;
        if (isClear) {
            float waitTmp = 0.5f;
            StartCoroutine(this.DelayMethod(waitTmp, () => {
            }));
        	// Waits ClearWaitingTime plus 0.5 s on a clear, or 0.25 s otherwise, before reloading
        	// Game.
        	wait = CacheData.Entity.ClearWaitingTime   + waitTmp;
        } else {
        	wait = 0.25f;
        }

        StartCoroutine(this.DelayMethod(wait, () => {
        	SingletonMonoBehaviour<SceneNavigator>.Instance.LoadScene("Game");
        }));
    }

    public void ShowClearReward()
    {
        _idx = 0;
        // Uses the stage before the current one. Example: CurrentStage 31 gives 30, which shows
        // model 16. A non-milestone stage leaves _idx at 0.
        switch(UserData.CurrentStage - 1)
        {
            case 5:
                _idx = 12; break;
            case 10:
                _idx = 13; break;
            case 15:
                _idx = 14; break;
            case 20:
                _idx = 15; break;
            case 30:
                _idx = 16; break;
            case 40:
                _idx = 17; break;
            case 50:
                _idx = 18; break;
            case 60:
                _idx = 19; break;
            case 70:
                _idx = 20; break;
            case 80:
                _idx = 21; break;
            case 90:
                _idx = 22; break;
            case 100:
                _idx = 23; break;
        }
        _model[_idx].SetActive(true);
        _dialogClearReward.SetActive(true);
    }

    void GetUnlockCharacter()
    {
        int stage = UserData.CurrentStage - 1;
        // Only the twelve milestone stages from 5 to 100 set the reward flag for the next Start.
        if (stage == 5 || stage == 10 || stage == 15 || stage == 20 || stage == 30 || stage == 40 
            || stage == 50 || stage == 60 || stage == 70 || stage == 80 || stage == 90 || stage == 100)
        {
            SingletonMonoBehaviour<AdManager>.Instance.ShowClearReward = true;
            switch (stage)
            {
                case 5:
                    _idx = 12; break;
                case 10:
                    _idx = 13; break;
                case 15:
                    _idx = 14; break;
                case 20:
                    _idx = 15; break;
                case 30:
                    _idx = 16; break;
                case 40:
                    _idx = 17; break;
                case 50:
                    _idx = 18; break;
                case 60:
                    _idx = 19; break;
                case 70:
                    _idx = 20; break;
                case 80:
                    _idx = 21; break;
                case 90:
                    _idx = 22; break;
                case 100:
                    _idx = 23; break;
            }
            // Example: clearing stage 30 sets _idx to 16 and gives character 17 status 1, the same
            // character CheckUnlockStage unlocks above 30.
            UserData.SetCharacterStatus(_idx + 1, 1);
        }
    }

    public void ChangeCharacter()
    {
        _model[_idx].SetActive(false);
        _dialogClearReward.SetActive(false);
        // Status 2 is written only here, for the character that is also being selected.
        UserData.SetCharacterStatus(_idx + 1, 2);
        UserData.SelectedCharacter = _idx + 1;
        SingletonMonoBehaviour<GameController>.Instance.ChangeCharacter();
    }

    public void CloseReward()
    {
        // Refreshes the skin button and hides the reward model without changing status, so the
        // character stays at 1.
        _skinBtn.CheckCharacterStatus();
        _model[_idx].SetActive(false);
        _dialogClearReward.SetActive(false);
    }
}
