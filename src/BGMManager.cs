using System.Collections;
using UnityEngine;

/// <summary>
/// Background music through an AudioSource on the managers' object, muted while UserData.IsMute
/// is set.
/// </summary>
public class BGMManager : SingletonMonoBehaviour<BGMManager>
{
    private const float FADE_TIME = 0.5f;

    private AudioSource _audioSource;

    protected override void Init()
    {
        base.Init();
        _audioSource = gameObject.AddComponent<AudioSource>();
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
        float startVolume = _audioSource.volume;
        for (float t = 0; t < FADE_TIME; t += Time.unscaledDeltaTime)
        {
            _audioSource.volume = startVolume * (1 - t / FADE_TIME);
            yield return null;
        }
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
