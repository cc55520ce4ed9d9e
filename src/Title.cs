/*
 * Hides the title screen on Start whenever SceneNavigator records a previous scene name.
 */
using UnityEngine;

/// <summary>タイトル画面の制御を行うクラス</summary>
public class Title : MonoBehaviour
{
    void Start()
    {
        if (!SingletonMonoBehaviour<SceneNavigator>.Instance.BeforeSceneName.IsNullOrEmpty())
        {
            gameObject.SetActive(false);
        }
    }
}
