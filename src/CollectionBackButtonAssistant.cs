/*
 * On click, loads whichever scene SceneNavigator recorded in BeforeSceneName.
 */
using UnityEngine;

public class CollectionBackButtonAssistant : ButtonAssistant
{
    protected override void OnClick()
    {
        base.OnClick();
        SingletonMonoBehaviour<SceneNavigator>.Instance.LoadScene(SingletonMonoBehaviour<SceneNavigator>.Instance.BeforeSceneName);
    }
}
