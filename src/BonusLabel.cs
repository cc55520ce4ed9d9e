/*
 * Shows the bonus amount each time the label is enabled. It reads GameController's Bonus streak
 * and the current stage to set the text and colour, plays a scale tween, and hides itself after
 * twice the tween's duration.
 */
using UnityEngine;

public class BonusLabel : MonoBehaviour
{
    private TweenScale _tween;
    private UILabel _label;

    // Use this for initialization
    private void OnEnable()
    {
        if (!_tween)
        {
            _tween = GetComponent<TweenScale>();
        }

        if (!_label)
        {
            _label = GetComponent<UILabel>();
        }

        _label.alpha = 255;

        // This follows the same rule as the score that Bridge.IsCollide adds. Below 3 the label
        // shows the stage, e.g. stage 5 gives +5. From 3 on it shows (Bonus − 1) × stage, e.g.
        // Bonus 4 on stage 5 gives +15.
        if (SingletonMonoBehaviour<GameController>.Instance.Bonus < 3)
        {
            _label.text = "+" + UserData.CurrentStage;
        }
        else
        {
            _label.text = "+" + ((SingletonMonoBehaviour<GameController>.Instance.Bonus - 1)
                                 * UserData.CurrentStage).ToString();
        }

        if (SingletonMonoBehaviour<GameController>.Instance.Bonus >= 3)
        {
            _label.color = new Color(0.94509804f, 1.0f, 0.0f);
        }
        else
        {
            _label.color = Color.white;
        }

        _tween.PlayForward();

        // Disable rewinds the tween, so the next enable replays it from the start.
        Invoke("Disable", _tween.duration * 2.0f);
    }

    private void OnDisable()
    {
        transform.localScale = new Vector2(1.0f, 1.0f);
    }

    private void Disable()
    {
        _tween.ResetToBeginning();
        gameObject.SetActive(false);
    }
}
