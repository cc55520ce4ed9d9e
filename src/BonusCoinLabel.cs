/*
 * Each time the object is enabled it plays its fade and move tweens. After _duration seconds it
 * returns to its first recorded position, rewinds both tweens and deactivates itself, ready to be
 * enabled again.
 */
using UnityEngine;

public class BonusCoinLabel : MonoBehaviour
{
    public float _duration = 0.5f;
    private Vector3 _position;

    private TweenAlpha _alpha;
    private TweenPosition _pos;

    private void OnEnable()
    {
        // The start position and the tween components are captured only on the first enable, and
        // later enables reuse them.
        if (!_alpha)
        {
            _position = transform.position;
            _alpha = GetComponent<TweenAlpha>();
            _pos = GetComponent<TweenPosition>();
        }

        _alpha.PlayForward();
        _pos.PlayForward();

        Invoke("Reset", _duration);
    }

    private void Reset()
    {
        transform.position = _position;
        _pos.ResetToBeginning();
        _alpha.ResetToBeginning();
        gameObject.SetActive(false);
    }
}
