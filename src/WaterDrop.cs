/*
 * Hides every child effect, then after a random 1 to 5 second delay shows one randomly chosen
 * child, set to play once at a random start size. Every 5 seconds after that, the same child is
 * moved near a randomly chosen sibling and replayed, using the index and particle system kept in
 * fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaterDrop : MonoBehaviour
{
    Transform _transform;
    int random;
    GameObject temp;
    ParticleSystem _particle;
    float _duration;

	void Start()
	{
        _transform = transform;
        // This runs before the chosen child is activated, so only that one child ever becomes
        // visible.
        DeactiveAll();
        // 雨降らしたいときはここから
        if (Random.Range(0, 100) < 100)
        {
            random = Random.Range(0, _transform.childCount);
            StartCoroutine(ShowEffect());
            // 雨降らしたいときはここまで
        }
    }

    IEnumerator ShowEffect()
    {
        yield return new WaitForSeconds(Random.Range(1.0f, 5.0f));
        _transform.GetChild(random).gameObject.SetActive(true);

        _particle = _transform.GetChild(random).GetComponent<ParticleSystem>();
        ParticleSystem.MainModule mainMod = _particle.main;
        mainMod.loop = false;
        mainMod.startSize = Random.Range(0.75f, 1.75f);
        _duration = mainMod.duration;

        Invoke("UpdatePosition", 5);
    }

    void UpdatePosition()
    {
        // childIdx may equal random, and then the effect is offset around its own current
        // position.
        int childIdx = Random.Range(0, transform.childCount);
        // The offset is any distance from -2 to 2 units on x and z.
        _transform.GetChild(random).position = new Vector3
        (
            _transform.GetChild(childIdx).position.x + Random.Range(-2f, 2f),
            _transform.GetChild(childIdx).position.y,
            _transform.GetChild(childIdx).position.z + Random.Range(-2f, 2f)
            );
        _particle.Play();
        Invoke("UpdatePosition", 5);
    }

    void DeactiveAll()
    {
        for (int i = 0; i < _transform.childCount; i++)
        {
            _transform.GetChild(i).gameObject.SetActive(false);
        }
    }
	
}
