// Stand-in for DOTween (DG.Tweening): tweens, sequences and the hidden runner that advances them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal UnityEngine.Object Target;
        internal bool Killed;
        internal bool Nested;

        // Advances by dt seconds; returns the time left over once finished, or -1 while running.
        internal abstract double Advance(double dt);
    }

    // One timed step: begin() runs when the step is reached (capturing the start value) and returns
    // the setter that takes the eased progress (OutQuad, DOTween's default ease); it ends at exactly 1.
    public sealed class Tweener : Tween
    {
        private readonly double _duration;
        private readonly Func<Action<float>> _begin;
        private Action<float> _apply;
        private bool _begun;
        private double _elapsed;

        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            Target = target;
            _duration = duration;
            _begin = begin;
        }

        internal override double Advance(double dt)
        {
            if (Target is not null && Target == null)
            {
                Killed = true;
                return -1;
            }
            if (!_begun)
            {
                _begun = true;
                _apply = _begin?.Invoke();
            }
            _elapsed += dt;
            bool done = _elapsed >= _duration;
            float t = done ? 1f : (float)(_elapsed / _duration);
            _apply?.Invoke(t * (2f - t));
            return done ? _elapsed - _duration : -1;
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<Tween> _items = new List<Tween>();
        private int _index;

        public Sequence Append(Tween tween)
        {
            tween.Nested = true;
            _items.Add(tween);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            _items.Add(new Tweener(null, interval, null));
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            _items.Add(new Tweener(null, 0f, () =>
            {
                callback();
                return null;
            }));
            return this;
        }

        internal override double Advance(double dt)
        {
            for (; _index < _items.Count; _index++)
            {
                Tween item = _items[_index];
                dt = item.Killed ? dt : item.Advance(dt);
                if (item.Killed || Killed)
                {
                    Killed = true;
                    return -1;
                }
                if (dt < 0)
                {
                    return -1;
                }
            }
            return dt;
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return DOTweenRunner.Add(new Sequence());
        }
    }

    internal class DOTweenRunner : MonoBehaviour
    {
        private static DOTweenRunner _instance;
        private readonly List<Tween> _tweens = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            if (_instance == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<DOTweenRunner>();
            }
            _instance._tweens.Add(tween);
            return tween;
        }

        internal static void Kill(UnityEngine.Object target)
        {
            if (_instance == null)
            {
                return;
            }
            foreach (Tween tween in _instance._tweens)
            {
                if (!tween.Nested && ReferenceEquals(tween.Target, target))
                {
                    tween.Killed = true;
                }
            }
        }

        private void Update()
        {
            // Tweens made during this pass (by callbacks) start on the next frame.
            int count = _tweens.Count;
            float dt = Time.deltaTime;
            for (int i = 0; i < count; i++)
            {
                Tween tween = _tweens[i];
                if (!tween.Killed && !tween.Nested && tween.Advance(dt) >= 0)
                {
                    tween.Killed = true;
                }
            }
            _tweens.RemoveAll(t => t.Killed || t.Nested);
        }
    }
}
