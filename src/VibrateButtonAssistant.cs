/*
 * Vibration toggle: reads UserData.Vibration on Start, then flips and saves it on each click and
 * switches the sprite between its on and off names.
 */
using UnityEngine;

/// <summary>振動ボタンの制御を行うクラス</summary>
public class VibrateButtonAssistant : ButtonAssistant
{
	private bool _vibration;
	private UISprite _sprite;

	private void Start()
	{
		_vibration = UserData.Vibration;
		_sprite = GetComponent<UISprite>();
		UpdateSprite();
	}

    protected override void OnClick()
    {
        base.OnClick();
        
        _vibration = !_vibration;
        UserData.Vibration = _vibration;
        UpdateSprite();
    }
									
	private void UpdateSprite()
	{
		if(_vibration)
		{
			_sprite.spriteName = "btn_vibration_on";
		}
		else
		{
			_sprite.spriteName = "btn_vibration_off";
		}
		UpdateButtonSprite();
	}
}
