/*
 * On click, closes the reward display through DailyRewardManager when _dailyReward is set and
 * through GameManager otherwise.
 */
using UnityEngine;

public class CloseRewardButtonAssistant : ButtonAssistant
{
    public bool _dailyReward = true;

    protected override void OnClick()
    {
        base.OnClick();

        if (_dailyReward)
        {
            SingletonMonoBehaviour<DailyRewardManager>.Instance.CloseReward();
        }
        else
        {
            SingletonMonoBehaviour<GameManager>.Instance.CloseReward();
        }
    }
}
