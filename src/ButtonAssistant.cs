using UnityEngine;
using System;

/// <summary>
/// NGUIのUIButtonに対して、機能の追加を行う
/// </summary>
[RequireComponent(typeof(UIButton))]
public class ButtonAssistant : MonoBehaviour 
{
	/// <summary>
	/// UIボタン
	/// </summary>
	protected UIButton _button;
	/// <summary>
	/// UIボタンのスプライト
	/// </summary>
	protected UISprite _buttonSprite;
	
	/// <summary>
	/// Starts with an empty handler so Invoke works even with no subscribers.
	/// </summary>
	public event System.Action onClick = () => { };

	/// <summary>
	/// Subclasses that override Awake must call this first so _button and _buttonSprite are set.
	/// </summary>
	protected virtual void Awake ()
	{
		_button = GetComponent<UIButton>();
		_buttonSprite = GetComponent<UISprite>();
	}

	/// <summary>
	/// タッチイベント
	/// </summary>
	/// <seealso cref="UIButton#onClick"/>
	protected virtual void OnClick ()
	{
		onClick.Invoke();
	}
	
	/// <summary>
	/// ボタンの画像を更新する
	/// </summary>
	protected void UpdateButtonSprite ()
	{
		// ボタンの画像
		_button.normalSprite = _buttonSprite.spriteName;
		// Every state uses the current sprite, so hover, press or disable never swaps the image.
		_button.hoverSprite = _buttonSprite.spriteName;
		_button.disabledSprite = _buttonSprite.spriteName;
		_button.pressedSprite = _buttonSprite.spriteName;
	}	
}
