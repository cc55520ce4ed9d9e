/*
 * Help button: after the base click handling, it refreshes the title-help ad and then activates
 * the serialized help canvas.
 */
using UnityEngine;

/// <summary>ヘルプボタンの制御を行うクラス</summary>
public class HelpButtonAssistant : ButtonAssistant
{
	[SerializeField]
	private GameObject _helpCanvas;
	
	protected override void OnClick()
	{
		base.OnClick();

		SingletonMonoBehaviour<AdManager>.Instance.UpdateAdWithTitleHelp();        
		_helpCanvas.SetActive(true);
	}
}
