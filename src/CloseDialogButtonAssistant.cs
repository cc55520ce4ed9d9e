/*
 * On click, runs the base handling and closes the daily reward info dialog.
 */
using UnityEngine;

public class CloseDialogButtonAssistant : ButtonAssistant
{
    protected override void OnClick()
    {
        base.OnClick();
        SingletonMonoBehaviour<DailyRewardManager>.Instance.CloseDialog();
    }
}
