/*
 * On click, adds one to the cached stage number and fades to Game.
 */
using UnityEngine;

public class NextLevelButtonAssistant : ButtonAssistant 
{
	protected override void OnClick ()
	{
		base.OnClick ();
		CacheData.Entity.StageNo++;
		SingletonMonoBehaviour<SceneNavigator>.Instance.MoveSceneFade("Game");
	}
}
