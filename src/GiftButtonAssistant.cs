/*
 * Button whose click calls GetReward on the assigned DailyRewardManager.
 */
using UnityEngine;

public class GiftButtonAssistant : ButtonAssistant
{
    public DailyRewardManager _rewardManager;

    protected override void OnClick()
    {
        base.OnClick();
        _rewardManager.GetReward();
    }
}
