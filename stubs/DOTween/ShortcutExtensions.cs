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
            return To(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.position, v => target.position = v, endValue);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.localPosition, v => target.localPosition = v, endValue);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () => target.localPosition.y, v =>
            {
                Vector3 p = target.localPosition;
                p.y = v;
                target.localPosition = p;
            }, endValue);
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

        public static int DOKill(this Component target)
        {
            return DOTweenRunner.Kill(target);
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return DOTweenRunner.Add(new Tweener(target, duration, () =>
            {
                Color a = target.color;
                return e => target.color = e >= 1f ? endValue : new Color(a.r + (endValue.r - a.r) * e,
                    a.g + (endValue.g - a.g) * e, a.b + (endValue.b - a.b) * e, a.a + (endValue.a - a.a) * e);
            }));
        }

        public static Tweener DOIntensity(this Light target, float endValue, float duration)
        {
            return To(target, duration, () => target.intensity, v => target.intensity = v, endValue);
        }

        private static float Turn(float from, float to)
        {
            float d = ((to - from) % 360f + 360f) % 360f;
            return d > 180f ? d - 360f : d;
        }

        private static Tweener To(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            return DOTweenRunner.Add(new Tweener(target, duration, () =>
            {
                Vector3 a = get();
                return e => set(e >= 1f ? end : a + (end - a) * e);
            }));
        }

        private static Tweener To(UnityEngine.Object target, float duration, Func<float> get, Action<float> set, float end)
        {
            return DOTweenRunner.Add(new Tweener(target, duration, () =>
            {
                float a = get();
                return e => set(e >= 1f ? end : a + (end - a) * e);
            }));
        }
    }
}
