/*
 * Drives a once-per-day character reward. Start restores the next reward time and the streak from
 * PlayerPrefs, then either shows a countdown or, when the reward is ready, starts a shake
 * animation. GetReward opens a confirmation dialog when the reward is due and a video can be
 * shown, and an info dialog otherwise. Confirming with video sets the game status to Reward and
 * requests the ad. OnVideoComplete grants the next character, moves the next reward a day ahead
 * and saves the streak. The object disables itself once the streak reaches MaxPlayer.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class DailyRewardManager : SingletonMonoBehaviour<DailyRewardManager>
{
    [SerializeField]
    private UILabel _lblTimer;

    public UIButton _button;
    public GameObject _reward;
    public GameObject[] _model;
    /// <summary>
    /// These are the PlayerPrefs keys. The first stores the next reward time as DateTime.ToString
    /// text. The second stores the streak, which starts at 1.
    /// </summary>
    const string key_date_time_reward = "date_time_rewared";
    const string key_reward_streak = "reward_streak";

    private DateTime _rewardedDateTime;

    private bool _shouldUpdateTimer = false;
    private bool _shouldReward = false;

    private int _rewardIdx = 0;

    public SkinButtonAssistant _skinBtn;

    public GameObject _dialog;
    public TweenAlpha _back;

    public GameObject _dialogConfirm;
    public TweenAlpha _backConfirm;
    /// <summary>
    /// The streak also indexes _model, so _model needs at least MaxPlayer entries. Index 0 is never
    /// used, because the streak starts at 1.
    /// </summary>
    private int _rewardStreak = 1;
    private Sequence _sequence;
    private TweenRotation _rotation;

    public int MaxPlayer = 17;
    private void Start()
    {
        _rotation = GetComponent<TweenRotation>();
        _rewardStreak = PlayerPrefs.GetInt(key_reward_streak, 1);

        // All rewards are claimed, so the object hides itself and no timer or shake runs.
        if (_rewardStreak >= MaxPlayer)
        {
            gameObject.SetActive(false);
        }
        else
        {
            _shouldUpdateTimer = false;
            _shouldReward = false;

            DateTime now = DateTime.Now;
            string savedDateComplete = PlayerPrefs.GetString(key_date_time_reward, string.Empty);

            // With no saved time, the current time is saved. The reward then becomes due either
            // here or at the first clock check in Update.
            if (!savedDateComplete.Equals(string.Empty))
            {
                _rewardedDateTime = Convert.ToDateTime(savedDateComplete);
            }
            else
            {
                _rewardedDateTime = DateTime.Now;
                PlayerPrefs.SetString(key_date_time_reward, _rewardedDateTime.ToString());
            }

            // A saved time still in the future means the label counts down. Otherwise the reward
            // is ready now.
            if ((_rewardedDateTime - now).TotalSeconds > 0)
            {
                _shouldUpdateTimer = true;
            }
            else
            {
                _shouldUpdateTimer = false;
                _shouldReward = true;
            }

            if (_shouldReward)
            {
                /// Hien thi  ClaimReward button
                StartShake();
                _lblTimer.gameObject.SetActive(false);
            }
            else
            {
                StopShake();
                _lblTimer.gameObject.SetActive(true);
            }
        }
    }

    public void OnVideoComplete()
    {
        // The next reward comes one day from now. The granted index is the streak before the
        // increment: streak 3 grants _model[3] and character Id 4, then saves streak 4.
        _rewardedDateTime = DateTime.Now.AddDays(1);
        PlayerPrefs.SetString(key_date_time_reward, _rewardedDateTime.ToString());
        _rewardIdx = _rewardStreak;
        _rewardStreak++;
        PlayerPrefs.SetInt(key_reward_streak, _rewardStreak);
        _shouldUpdateTimer = true;
        _lblTimer.gameObject.SetActive(true);

        StopShake();

        _button.gameObject.transform.rotation = Quaternion.identity;
        _reward.SetActive(true);
        _model[_rewardIdx].SetActive(true);

        // Status 0 becomes 1 so the collection marks the character as new. A character already at
        // 1 or 2 is left as it is.
        if (UserData.GetCharacterStatus(_rewardIdx + 1) == 0)
        {
            UserData.SetCharacterStatus(_rewardIdx + 1, 1);
        }

        // Claiming the last reward hides the manager and stops the countdown.
        if (_rewardStreak >= MaxPlayer)
        {
            gameObject.SetActive(false);
            _shouldUpdateTimer = false;
            _lblTimer.gameObject.SetActive(false);
        }
    }

    public void GetReward()
    {
        // A due reward opens the confirmation only when AdManager reports that a video can be
        // shown. With no video available, the click does nothing.
        if ((_rewardedDateTime - DateTime.Now).TotalSeconds <= 0)
        {
            if (SingletonMonoBehaviour<AdManager>.Instance.CheckCanShowVideo())
            {
                _dialogConfirm.SetActive(true);
                _backConfirm.PlayForward();
            }

            return;
        }

        /// Hiện show dialog info như Gacha
        ShowDialog();
    }

    private void updateClock()
    {
        TimeSpan diff = _rewardedDateTime - DateTime.Now;

        // The label shows the TimeSpan's hour, minute and second parts as two digits each, e.g. 5
        // h 7 min 9 s shows 05:07:09.
        _lblTimer.text = string.Format(
            "{0:00}:{1:00}:{2:00}",
            diff.Hours,
            diff.Minutes,
            diff.Seconds);

        // Once the time has passed, the countdown stops, the label hides and the shake begins, so
        // Update no longer calls this method.
        if (diff.TotalSeconds <= 0)
        {
            _shouldUpdateTimer = false;
            StartShake();
            _lblTimer.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        if (_shouldUpdateTimer)
        {
            updateClock();
        }
    }

    public void ChangeCharacter()
    {
        // This uses the _rewardIdx set by OnVideoComplete, so it must come after that call. The
        // character Id is the index plus one.
        _model[_rewardIdx].SetActive(false);
        _reward.SetActive(false);

        UserData.SetCharacterStatus(_rewardIdx + 1, 2);
        UserData.SelectedCharacter = _rewardIdx + 1;
        SingletonMonoBehaviour<GameController>.Instance.ChangeCharacter();
    }

    public void CloseReward()
    {
        _skinBtn.CheckCharacterStatus();
        _model[_rewardIdx].SetActive(false);
        _reward.SetActive(false);
    }

    public void StartShake()
    {
        Shake();
    }

    /// <summary>
    /// Builds a DOTween sequence that swings the rotation tween back and forth on z several times
    /// and then eases back to 0. It reschedules itself about 1.82 s later with Invoke, so the shake
    /// repeats until StopShake cancels the pending call.
    /// </summary>
    private void Shake()
    {
        // With no rotation tween there is no shake and no rescheduling.
        if (!_rotation)
        {
            return;
        }
        _sequence = DOTween.Sequence();

        _rotation.from = new Vector3(0.0f, 0, 0);
        _rotation.to = new Vector3(0.0f, 0, 15);

        _sequence.AppendCallback(() =>
        {
            // Each callback checks _rotation again before using it, because the sequence runs
            // after this method returns.
            if (_rotation)
            {
                _rotation.PlayForward();
            }
        });

        _sequence.AppendInterval(_rotation.duration);

        _sequence.AppendCallback(() =>
        {
            if (_rotation)
            {
                // From this point the swings span −15 to 15, so forward and reverse plays
                // alternate between the two sides.
                _rotation.from = new Vector3(0.0f, 0, -15);
                _rotation.to = new Vector3(0.0f, 0, 15);

                _rotation.PlayReverse();
            }
        });

        _sequence.AppendInterval(_rotation.duration);

        _sequence.AppendCallback(() =>
        {
            if (_rotation)
            {
                _rotation.PlayForward();
            }
        });

        _sequence.AppendInterval(_rotation.duration);

        _sequence.AppendCallback(() =>
        {
            if (_rotation)
            {
                _rotation.PlayReverse();
            }
        });

        _sequence.AppendInterval(_rotation.duration);

        _sequence.AppendCallback(() =>
        {
            if (_rotation)
            {
                _rotation.PlayForward();
            }
        });

        _sequence.AppendInterval(_rotation.duration);

        _sequence.AppendCallback(() =>
        {
            if (_rotation)
            {
                _rotation.PlayReverse();
            }
        });

        _sequence.AppendInterval(_rotation.duration);

        _sequence.AppendCallback(() =>
        {
            if (_rotation)
            {
                // The final play heads back to 0 from −15.
                _rotation.to = new Vector3(0.0f, 0, 0);
                _rotation.PlayForward();
            }
        });

        Invoke("Shake", 1.8249999f);
    }

    public void StopShake()
    {
        // CancelInvoke without a name cancels every pending Invoke on this component, including
        // the next Shake.
        CancelInvoke();
        _rotation.transform.rotation = Quaternion.identity;
    }

    private void ShowDialog()
    {
        _dialog.SetActive(true);
        _back.duration = 0.25f;
        _back.PlayForward();
    }

    public void CloseDialog()
    {
        _dialog.SetActive(false);
        // With a duration of 0, the backdrop fade reverses without a visible transition, while
        // ShowDialog fades it in over 0.25 s.
        _back.duration = 0;
        _back.PlayReverse();
    }

    public void CloseConfirmDialog(bool showVideo = false)
    {
        _dialogConfirm.SetActive(false);
        _backConfirm.duration = 0;
        _backConfirm.PlayReverse();
        // Only the video path sets GameStatus.Reward before requesting the video. Cancelling just
        // closes the dialog.
        if (showVideo)
        {
            SingletonMonoBehaviour<GameController>.Instance.Status = GameStatus.Reward;
            SingletonMonoBehaviour<AdManager>.Instance.ShowRewardVideo();
        }
    }
}
