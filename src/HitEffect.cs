/*
 * Self-hiding visual effect. On enable it caches its sprite and schedules its own deactivation
 * after 0.75 s. On disable it resets the scale to 0.5, removes any added TweenAlpha and restores
 * full alpha for reuse.
 */
using UnityEngine;

public class HitEffect : MonoBehaviour
{
    private UISprite _sprite;

    private void OnEnable()
    {
        if (!_sprite)
        {
            _sprite = GetComponent<UISprite>();
        }

        Invoke("Unactive", 0.75f);
    }

    private void OnDisable()
    {
        transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        Destroy(gameObject.GetComponent<TweenAlpha>());
        // Depends on OnEnable having cached _sprite, which holds as long as the object was enabled
        // before this runs.
        _sprite.alpha = 1;
    }

    private void Unactive()
    {
        gameObject.SetActive(false);
    }
}
