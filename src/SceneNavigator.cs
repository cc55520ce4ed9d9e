using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes, with or without the fade of the FadeTransition beside it. Keeps the managers'
/// object across loads and raises OnLoadedScene with the build index on every load.
/// </summary>
public class SceneNavigator : SingletonMonoBehaviour<SceneNavigator>
{
    private string _beforeSceneName = string.Empty;
    private string _nextSceneName;

    public event Action<int> OnLoadedScene;

    public string CurrentSceneName
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    /// <summary>The scene active when the last load was asked for; empty until then.</summary>
    public string BeforeSceneName
    {
        get { return _beforeSceneName; }
    }

    protected override void Init()
    {
        base.Init();
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (OnLoadedScene != null)
        {
            OnLoadedScene(scene.buildIndex);
        }
    }

    public void LoadScene(string sceneName)
    {
        _beforeSceneName = CurrentSceneName;
        SceneManager.LoadScene(sceneName);
    }

    public void AddScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
    }

    public void MoveSceneFade(string sceneName)
    {
        _beforeSceneName = CurrentSceneName;
        _nextSceneName = sceneName;
        GetComponent<FadeTransition>().FadeOut();
    }

    /// <summary>Called by FadeTransition once the screen is black.</summary>
    public void FadeOutEnd()
    {
        SceneManager.LoadScene(_nextSceneName);
        GetComponent<FadeTransition>().FadeIn();
    }
}
