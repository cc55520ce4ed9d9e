/*
 * On start, activates the light and tweens its intensity to 2 over 3.5 seconds with DOTween.
 */
using DG.Tweening;
using UnityEngine;

public class FadeInParticle : MonoBehaviour
{
    [SerializeField]
    private Light _halo;
    
    // Use this for initialization
    private void Start()
    {
        _halo.gameObject.SetActive(true);
        _halo.DOIntensity(2, 3.5f);
    }
}
