/*
 * On click, runs the base button handling and then forwards the character change. It goes to
 * DailyRewardManager when _dailyReward is set and to GameManager otherwise.
 */
using UnityEngine;

public class ChangeCharacterButtonAssistant : ButtonAssistant
{
    public bool _dailyReward = true;
    
    protected override void OnClick()
    {
        base.OnClick();

        if (_dailyReward)
        {
            SingletonMonoBehaviour<DailyRewardManager>.Instance.ChangeCharacter();
        }
        else
        {
            SingletonMonoBehaviour<GameManager>.Instance.ChangeCharacter();
        }
    }
}
