// Stand-in for DOTween (namespace DG.Tweening): the shortcut tweens the scripts call and
// DOTween.To. Each tween moves its value in a straight line from the value at its creation to its
// end value over its duration, advanced by the frame loop; a zero duration applies at once.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public class Tween
    {
        internal Object target;
        internal float duration;
        internal double elapsed;
        internal Action<float> apply;
        internal TweenCallback onUpdate;
        internal bool active = true;
    }

    public class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// Called after each step of the tween.
        /// </summary>
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }
    }

    internal static class TweenRunner
    {
        static readonly List<Tween> live = new List<Tween>();

        /// <summary>
        /// apply takes the share of the way done, 0 to 1.
        /// </summary>
        internal static Tweener Start(Object target, float duration, Action<float> apply)
        {
            var tween = new Tweener { target = target, duration = duration, apply = apply };
            if (duration <= 0)
            {
                apply(1f);
                tween.active = false;
            }
            else live.Add(tween);
            return tween;
        }

        /// <summary>
        /// Moves every live tween on by dt, in creation order; a tween whose target was destroyed is
        /// killed.
        /// </summary>
        internal static void Advance(float dt)
        {
            int count = live.Count;
            for (int i = 0; i < count; i++)
            {
                var t = live[i];
                if (!t.active) continue;
                if (!(t.target is null) && t.target == null)
                {
                    t.active = false;
                    continue;
                }
                t.elapsed += dt;
                float share = t.elapsed >= t.duration - 1e-4 ? 1f : (float)(t.elapsed / t.duration);
                if (share >= 1f) t.active = false;
                try
                {
                    t.apply(share);
                    t.onUpdate?.Invoke();
                }
                catch (Exception e)
                {
                    t.active = false;
                    UnityEngine.Debug.LogException(e);
                }
            }
            live.RemoveAll(t => !t.active);
        }

        internal static int Kill(Object target)
        {
            int killed = 0;
            foreach (var t in live)
            {
                if (t.active && ReferenceEquals(t.target, target))
                {
                    t.active = false;
                    killed++;
                }
            }
            return killed;
        }

        /// <summary>
        /// Forgets every tween, so a test starts clean.
        /// </summary>
        internal static void Clear() => live.Clear();
    }

    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = getter();
            return TweenRunner.Start(null, duration, k => setter(Lerp(from, endValue, k)));
        }

        internal static float Lerp(float a, float b, float k) => a + (b - a) * k;

        internal static Vector2 Lerp(Vector2 a, Vector2 b, float k) => new Vector2(Lerp(a.x, b.x, k), Lerp(a.y, b.y, k));

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float k) =>
            new Vector3(Lerp(a.x, b.x, k), Lerp(a.y, b.y, k), Lerp(a.z, b.z, k));

        internal static Color Lerp(Color a, Color b, float k) =>
            new Color(Lerp(a.r, b.r, k), Lerp(a.g, b.g, k), Lerp(a.b, b.b, k), Lerp(a.a, b.a, k));
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float from = target.alpha;
            return TweenRunner.Start(target, duration, k => target.alpha = DOTween.Lerp(from, endValue, k));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            var from = target.color;
            return TweenRunner.Start(target, duration, k =>
            {
                var c = target.color;
                c.a = DOTween.Lerp(from.a, endValue, k);
                target.color = c;
            });
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            var from = target.color;
            return TweenRunner.Start(target, duration, k =>
            {
                var c = target.color;
                c.a = DOTween.Lerp(from.a, endValue, k);
                target.color = c;
            });
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            float from = target.volume;
            return TweenRunner.Start(target, duration, k => target.volume = DOTween.Lerp(from, endValue, k));
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            var from = target.color;
            return TweenRunner.Start(target, duration, k => target.color = DOTween.Lerp(from, endValue, k));
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            float from = target.fillAmount;
            return TweenRunner.Start(target, duration, k => target.fillAmount = DOTween.Lerp(from, endValue, k));
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            var from = target.anchoredPosition;
            return TweenRunner.Start(target, duration, k => target.anchoredPosition = DOTween.Lerp(from, endValue, k));
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            float from = target.anchoredPosition.x;
            return TweenRunner.Start(target, duration, k =>
                target.anchoredPosition = new Vector2(DOTween.Lerp(from, endValue, k), target.anchoredPosition.y));
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            float from = target.anchoredPosition.y;
            return TweenRunner.Start(target, duration, k =>
                target.anchoredPosition = new Vector2(target.anchoredPosition.x, DOTween.Lerp(from, endValue, k)));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var from = target.localScale;
            return TweenRunner.Start(target, duration, k => target.localScale = DOTween.Lerp(from, endValue, k));
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            float from = target.localScale.x;
            return TweenRunner.Start(target, duration, k =>
            {
                var s = target.localScale;
                s.x = DOTween.Lerp(from, endValue, k);
                target.localScale = s;
            });
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            float from = target.localScale.y;
            return TweenRunner.Start(target, duration, k =>
            {
                var s = target.localScale;
                s.y = DOTween.Lerp(from, endValue, k);
                target.localScale = s;
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float from = target.localPosition.x;
            return TweenRunner.Start(target, duration, k =>
            {
                var p = target.localPosition;
                p.x = DOTween.Lerp(from, endValue, k);
                target.localPosition = p;
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = target.localPosition.y;
            return TweenRunner.Start(target, duration, k =>
            {
                var p = target.localPosition;
                p.y = DOTween.Lerp(from, endValue, k);
                target.localPosition = p;
            });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            var from = target.eulerAngles;
            return TweenRunner.Start(target, duration, k => target.eulerAngles = DOTween.Lerp(from, endValue, k));
        }

        public static Tweener DONormalizedPos(this ScrollRect target, Vector2 endValue, float duration)
        {
            var from = target.normalizedPosition;
            return TweenRunner.Start(target, duration, k => target.normalizedPosition = DOTween.Lerp(from, endValue, k));
        }

        /// <summary>
        /// Kills the running tweens whose target is this component; returns how many.
        /// </summary>
        public static int DOKill(this Component target) => TweenRunner.Kill(target);
    }
}
