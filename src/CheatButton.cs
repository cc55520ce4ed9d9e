/*
 * Reads the label as a stage number, clamps it to the range 1–300, saves it as the current stage
 * and loads the Game scene.
 */
using UnityEngine;

public class CheatButton : ButtonAssistant
{
    [SerializeField]
    private UILabel _label;

    protected override void OnClick()
    {
        base.OnClick();

        // int.Parse throws on text that is not a whole number.
        int stage = int.Parse(_label.text);

        if (stage > 300)
        {
            stage = 300;
        }

        if (stage < 1)
        {
            stage = 1;
        }


        UserData.CurrentStage = stage;
        SingletonMonoBehaviour<SceneNavigator>.Instance.LoadScene("Game");
    }
}
