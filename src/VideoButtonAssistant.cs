/*
 * Continue-by-video button: marks the GameManager as watching, requests a reward video from
 * AdManager, disables itself, stops the continue countdown and records in UserData that a video
 * was watched.
 */
using UnityEngine;

/// <summary>リザルト画面で復活するための動画再生を行うボタンの制御を行うクラス</summary>
public class VideoButtonAssistant : ButtonAssistant
{
    [SerializeField]
    private ContinueCountDown _countDown;
    
    protected override void OnClick()
    {
		base.OnClick();

        SingletonMonoBehaviour<GameManager>.Instance.WachingVideo = true;
        SingletonMonoBehaviour<AdManager>.Instance.ShowRewardVideo();
        _button.isEnabled = false;
        _countDown.StopCountDown();
        
        UserData.WatchedVideo = true;
    }
}
