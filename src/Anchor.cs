/*
 * Tips the object over with its rotation tween and, once the fall is over, reports the result to
 * GameController. FallDown moves it up one level in the hierarchy while the tween plays. After a
 * fixed delay, ResetParent restores the parent cached in Start and passes the linked Bridge's
 * collision result and length to MovePlayer.
 */
using UnityEngine;

public class Anchor : MonoBehaviour
{
    private Transform _myTransform;
    private Transform _parent;
    private TweenRotation _tween;
    [SerializeField]
    private Bridge _myBridge;

    // Use this for initialization
    private void Start()
    {
        _myTransform = transform;
        _parent = _myTransform.parent;
        _tween = GetComponent<TweenRotation>();
    }

    public Bridge MyBridge
    {
        get
        {
            return _myBridge;
        }
    }

    #region Timing 0.55f

    private const float FALL_SPEED = 0.35f;

    public void FallDown()
    {
        // The original parent is cached in Start, so Start must run before FallDown.
        _myTransform.parent = _parent.parent;
        _tween.duration = FALL_SPEED;
        _tween.PlayForward();
        // The 0.45 s delay is longer than the 0.35 s tween, so the parent is restored and the
        // player is moved only after the fall finishes.
        Invoke("ResetParent", 0.45f);
    }

    private void ResetParent()
    {
        _myTransform.parent = _parent;

        // IsCollide both judges and scores the landing, so it should run only once per fall.
        SingletonMonoBehaviour<GameController>.Instance.MovePlayer(
            _myBridge.IsCollide(),
            _myBridge.transform.localScale.y);
    }

    #endregion Timing 0.55f

    public void SetBridge(bool enable)
    {
        _myBridge.gameObject.SetActive(enable);
    }
}
