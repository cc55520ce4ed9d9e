/*
 * Animates a sprite panel open and closed by changing its height in steps of 31, clamped between
 * 80 and 405, with one step per Invoke about every frame. Show and Hide each cancel the other's
 * pending step before starting. Closing fully makes the linked settings button refresh its sprite
 * and then deactivates the panel.
 */
using UnityEngine;

public class SettingBack : MonoBehaviour
{
    public SettingButtonAssistant _button;
    private UISprite _sprite;
    private int _height = 80;
    private int _step = 31;
    private int _max = 405;
    private int _min = 80;

    public void Show()
    {
        // A hide still running would pull against the growth, so neither would ever end.
        CancelInvoke("Distend");
        Extend();
    }

    private void Extend()
    {
        
        if(!_sprite)
        {
            _sprite = GetComponent<UISprite>();
        }

        _height += _step;
        // From 80 it takes eleven steps: ten steps reach 390, and the eleventh clamps 421 to 405,
        // which ends the loop.
        _height = Mathf.Clamp(_height, _min, _max);
        _sprite.height = _height;

        if(_sprite.height < _max)
        {
            Invoke("Extend", Time.deltaTime);
        }
    }

    public void Hide()
    {
        CancelInvoke("Extend");
        Distend();
    }

    /// <summary>
    /// Uses the sprite cached by Extend, so Show must have run at least once before Hide.
    /// </summary>
    private void Distend()
    {
        _height -= _step;
        _height = Mathf.Clamp(_height, _min, _max);
        _sprite.height = _height;

        if(_sprite.height > _min)
        {
            Invoke("Distend", Time.deltaTime);
        }
        else
        {
            _button.UpdateSprite();
            gameObject.SetActive(false);
        }
    }
}
