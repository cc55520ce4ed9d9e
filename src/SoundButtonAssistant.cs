/*
 * Paired mute and unmute buttons: clicking either one flips UserData.IsMute, hides the clicked
 * button and shows its partner. On Start, only the instance with _isMute set arranges the pair to
 * match the saved state. If sound is muted, it hides the partner; otherwise it shows the partner
 * and hides itself.
 */
using UnityEngine;

/// <summary>ミュートボタンの影響を受けるボタンの制御を行うクラス</summary>
public class SoundButtonAssistant : ButtonAssistant
{
    // Fields
    [SerializeField]
    private bool _isMute;
    [SerializeField]
    private GameObject _otherButton;

    private UISprite _sprite;

    void Start()
    {
        _sprite = GetComponent<UISprite>();

        if (_isMute)
        {
            if (UserData.IsMute)
            {
                _otherButton.SetActive(false);
            }
            else
            {
                _otherButton.SetActive(true);
                gameObject.SetActive(false);
            }
        }
    }

    protected override void OnClick()
    {
        base.OnClick();

        UserData.IsMute = !UserData.IsMute;

        gameObject.SetActive(false);
        _otherButton.SetActive(true);
    }
}
