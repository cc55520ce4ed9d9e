// Stand-in for DOTween (DG.Tweening): the DO* shortcut methods on transforms, materials and lights.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.localScale, v => target.localScale = v, endValue, Vector3.LerpUnclamped);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.position, v => target.position = v, endValue, Vector3.LerpUnclamped);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.localPosition, v => target.localPosition = v, endValue, Vector3.LerpUnclamped);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () => target.localPosition.y, v =>
            {
                Vector3 p = target.localPosition;
                p.y = v;
                target.localPosition = p;
            }, endValue, Mathf.LerpUnclamped);
        }

        // Turns each Euler axis the short way round (at most 180 degrees), ending at endValue.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTweenRunner.Add(new Tweener(target, duration, () =>
            {
                Vector3 from = target.localEulerAngles;
                var by = new Vector3(Turn(from.x, endValue.x), Turn(from.y, endValue.y), Turn(from.z, endValue.z));
                return e => target.localEulerAngles = e >= 1f ? endValue : from + by * e;
            }));
        }

        public static void DOKill(this Component target)
        {
            DOTweenRunner.Kill(target);
        }

        // The eased progress stays within 0..1, so Color.Lerp's clamp never cuts it.
        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return To(target, duration, () => target.color, v => target.color = v, endValue, Color.Lerp);
        }

        public static Tweener DOIntensity(this Light target, float endValue, float duration)
        {
            return To(target, duration, () => target.intensity, v => target.intensity = v, endValue, Mathf.LerpUnclamped);
        }

        private static float Turn(float from, float to)
        {
            float d = ((to - from) % 360f + 360f) % 360f;
            return d > 180f ? d - 360f : d;
        }

        // The start value is read when the tween begins; the last step sets end exactly.
        private static Tweener To<T>(UnityEngine.Object target, float duration, Func<T> get, Action<T> set, T end, Func<T, T, float, T> lerp)
        {
            return DOTweenRunner.Add(new Tweener(target, duration, () =>
            {
                T a = get();
                return e => set(e >= 1f ? end : lerp(a, end, e));
            }));
        }
    }
}
