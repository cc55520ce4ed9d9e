/*
 * On click, closes the daily reward confirmation dialog, and also starts a reward video when
 * _watchVideo is set.
 */
using UnityEngine;

public class CloseConfirmDialogButtonAssistant : ButtonAssistant
{
    public bool _watchVideo = false;

    protected override void OnClick()
    {
        base.OnClick();
        SingletonMonoBehaviour<DailyRewardManager>.Instance.CloseConfirmDialog(_watchVideo);
    }
}
