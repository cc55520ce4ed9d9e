/*
 * Opens and closes a settings panel on click: opening activates the gear icon, backdrop and
 * buttons and plays them forward, while closing plays them in reverse. A 0.25-second DOTween
 * interval keeps _isMoving true, so clicks during a transition are ignored. UpdateSprite sets the
 * button sprite and, when the panel is closed, deactivates the buttons and the gear icon.
 */
using UnityEngine;
using DG.Tweening;

public class SettingButtonAssistant : ButtonAssistant
{

    public TweenPosition[] _buttons;
    public SettingBack _back;
    public TweenRotation _gearIcon;

    private bool _isVisible = false;
    UISprite _sprite;


    private bool _isMoving = false;



    // Use this for initialization
    void Start()
    {
        _sprite = GetComponent<UISprite>();
    }

    protected override void OnClick()
    {
        base.OnClick();

        // Clicks that arrive while _isMoving is true do nothing, so the visibility flag cannot
        // flip mid-animation.
        if (!_isMoving)
        {
            _isMoving = true;
            _isVisible = !_isVisible;

            if (_isVisible)
            {
                _gearIcon.gameObject.SetActive(true);
                _gearIcon.PlayForward();

                UpdateSprite();

                _back.gameObject.SetActive(true);
                _back.Show();

                for (int i = 0; i < _buttons.Length; ++i)
                {
                    _buttons[i].gameObject.SetActive(true);
                    _buttons[i].PlayForward();
                }
            }
            else
            {
                // The close branch does not call UpdateSprite. The off sprite and the deactivation
                // of the buttons and gear icon only happen when UpdateSprite is called later.
                _gearIcon.PlayReverse();
                _back.Hide();

                for (int i = 0; i < _buttons.Length; ++i)
                {
                    _buttons[i].PlayReverse();
                }

            }

            DOTween.Sequence().AppendInterval(0.25f)
                  .AppendCallback(() =>
        {
            _isMoving = false;
        });
        }
    }

    public void UpdateSprite()
    {
        if (_isVisible)
        {
            _sprite.spriteName = "btn_set_on";
        }
        else
        {
            _sprite.spriteName = "btn_set_off";

            for (int i = 0; i < _buttons.Length; ++i)
            {
                _buttons[i].gameObject.SetActive(false);
            }

            _gearIcon.gameObject.SetActive(false);
        }

        UpdateButtonSprite();
    }
}
