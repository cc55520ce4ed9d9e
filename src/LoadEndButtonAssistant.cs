/*
 * Fades to the Game scene on click; ChangeInteractable records the flag and toggles the UIButton
 * component.
 */
using UnityEngine;

public class LoadEndButtonAssistant : ButtonAssistant 
{
	bool _isInteractable = true;
	
	protected override void OnClick ()
	{
		base.OnClick ();
		SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("Game");
	}

	public void ChangeInteractable(bool isInteractable)
	{
		_isInteractable = isInteractable;
		_button.enabled = isInteractable;
	}
}
