// Stand-in for NGUI (tweens): UITweener and TweenAlpha, TweenScale, TweenPosition, TweenRotation, run by game time.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public float duration = 1f;
    public float delay;
    public Style style = Style.Once;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));
    // Progress 0..1 between from and to.
    public float tweenFactor;
    private float _direction = 1f;
    private bool _started;
    private float _wait;

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    // Enabling plays from the current factor; a disabled tween waits its delay again.
    private void Play(bool forward)
    {
        _direction = forward ? 1f : -1f;
        if (!enabled)
        {
            _started = false;
            enabled = true;
        }
    }

    // Back to the start of the current direction (0 forward, 1 in reverse), shown at once.
    public void ResetToBeginning()
    {
        _started = false;
        tweenFactor = _direction < 0f ? 1f : 0f;
        Sample(animationCurve.Evaluate(tweenFactor));
    }

    private void Update()
    {
        float dt = Time.deltaTime;
        if (!_started)
        {
            _started = true;
            _wait = delay;
        }
        if (_wait > 0f)
        {
            _wait -= dt;
            if (_wait > 0f)
            {
                return;
            }
            dt = -_wait;
        }
        tweenFactor += (duration > 0f ? dt / duration : 1f) * _direction;
        if (style == Style.Loop)
        {
            tweenFactor -= Mathf.Floor(tweenFactor);
        }
        else if (style == Style.PingPong)
        {
            if (tweenFactor > 1f)
            {
                tweenFactor = 2f - tweenFactor;
                _direction = -1f;
            }
            else if (tweenFactor < 0f)
            {
                tweenFactor = -tweenFactor;
                _direction = 1f;
            }
        }
        else if (_direction > 0f ? tweenFactor >= 1f : tweenFactor <= 0f)
        {
            // A Once tween shows its end value and switches itself off.
            tweenFactor = Mathf.Clamp01(tweenFactor);
            enabled = false;
        }
        Sample(animationCurve.Evaluate(tweenFactor));
    }

    // Applies the eased factor (from at 0, to at 1) to the target.
    protected abstract void Sample(float t);
}

// The UIWidget's alpha on this object; without one, the renderer's material alpha.
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(float t)
    {
        float a = Mathf.LerpUnclamped(from, to, t);
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = a;
            return;
        }
        Renderer renderer = GetComponent<Renderer>();
        if (renderer != null)
        {
            Material material = renderer.material;
            Color c = material.color;
            c.a = a;
            material.color = c;
        }
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float t)
    {
        transform.localScale = Vector3.LerpUnclamped(from, to, t);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float t)
    {
        transform.localPosition = Vector3.LerpUnclamped(from, to, t);
    }

    // Reuses or adds the tween on go and plays it forward from go's current local position to pos.
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = go.GetComponent<TweenPosition>();
        if (tween == null)
        {
            tween = go.AddComponent<TweenPosition>();
        }
        tween.from = go.transform.localPosition;
        tween.to = pos;
        tween.duration = duration;
        tween.PlayForward();
        tween.ResetToBeginning();
        return tween;
    }
}

// Local rotation through the lerped Euler angles.
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float t)
    {
        transform.localRotation = Quaternion.Euler(Vector3.LerpUnclamped(from, to, t));
    }
}
