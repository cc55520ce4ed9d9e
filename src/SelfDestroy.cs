/*
 * Deactivates its GameObject, without destroying it, once the attached ParticleSystem's main
 * duration has passed after Start.
 */
using UnityEngine;

/// <summary>パーティクルを非アクティブにするクラス</summary>
public class SelfDestroy : MonoBehaviour
{
    void Start()
    {
        Invoke("Deactive", GetComponent<ParticleSystem>().main.duration);
    }

    void Deactive()
    {
        gameObject.SetActive(false);
    }
}
