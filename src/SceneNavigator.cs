using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes, with or without the fade of the FadeTransition beside it. Keeps the managers'
/// object across loads and raises OnLoadedScene with the build index on every load.
/// </summary>
public class SceneNavigator : SingletonMonoBehaviour<SceneNavigator>
{
    private string _nextSceneName;

    public event Action<int> OnLoadedScene;

    public string CurrentSceneName
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    /// <summary>The scene active when the last load was asked for; empty until then.</summary>
    public string BeforeSceneName { get; private set; } = string.Empty;

    protected override void Init()
    {
        base.Init();
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        OnLoadedScene?.Invoke(scene.buildIndex);
    }

    public void LoadScene(string sceneName)
    {
        BeforeSceneName = CurrentSceneName;
        SceneManager.LoadScene(sceneName);
    }

    public void AddScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
    }

    public void MoveSceneFade(string sceneName)
    {
        BeforeSceneName = CurrentSceneName;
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
