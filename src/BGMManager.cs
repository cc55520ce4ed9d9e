using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Background music through an AudioSource on the managers' object, muted while UserData.IsMute
/// is set. Each scene load starts the tune, looping, when nothing is playing.
/// </summary>
public class BGMManager : SingletonMonoBehaviour<BGMManager>
{
    private const float FADE_TIME = 0.5f;

    [SerializeField]
    private AudioClip _bgm;

    private AudioSource _audioSource;
    private bool _isFadingOut;

    protected override void Init()
    {
        base.Init();
        _audioSource = gameObject.AddComponent<AudioSource>();
        _audioSource.clip = _bgm;
        _audioSource.loop = true;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    /// <summary>A fade-out still running belongs to the game that ended: it ends here, and the tune starts over.</summary>
    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (_isFadingOut)
        {
            StopAllCoroutines();
            StopFadedOut();
        }
        if (!_audioSource.isPlaying)
        {
            _audioSource.Play();
        }
    }

    private void Update()
    {
        _audioSource.mute = UserData.IsMute;
    }

    /// <summary>Fades the current music out and stops it. The one caller names no next tune to play.</summary>
    public void FadeOutBGM(string nextName)
    {
        StopAllCoroutines();
        StartCoroutine(FadeOut());
    }

    private IEnumerator FadeOut()
    {
        _isFadingOut = true;
        float startVolume = _audioSource.volume;
        for (float t = 0; t < FADE_TIME; t += Time.unscaledDeltaTime)
        {
            _audioSource.volume = startVolume * (1 - t / FADE_TIME);
            yield return null;
        }
        StopFadedOut();
    }

    private void StopFadedOut()
    {
        _isFadingOut = false;
        _audioSource.Stop();
        _audioSource.volume = 1;
    }

    public void Pause()
    {
        _audioSource.Pause();
    }

    public void Resume()
    {
        _audioSource.UnPause();
    }
}
