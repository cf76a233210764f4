// Stand-in for DOTween (DG.Tweening): the tweens, settings and sequence that src/ calls. A tween takes
// its start value when it starts (after its delay), ends exactly on its end value, then calls OnComplete.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, OutSine, OutQuad, OutCubic, OutBack }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, begun;
        internal int loops, frame;
        internal TweenCallback onComplete;
        internal abstract void Begin();
        internal abstract void Apply(float t);

        internal float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
                case Ease.OutBack: return 1f + 2.70158f * (t - 1f) * (t - 1f) * (t - 1f) + 1.70158f * (t - 1f) * (t - 1f);
                default: return 1f - (1f - t) * (1f - t);
            }
        }

        // Advances by dt; returns true once the tween has ended.
        internal bool Step(float dt)
        {
            if (target is UnityEngine.Object o && o == null) return true;
            elapsed += dt;
            if (elapsed < delay) return false;
            if (!begun)
            {
                begun = true;
                Begin();
            }
            float t = duration <= 0f ? 1f : Math.Min(1f, (elapsed - delay) / duration);
            Apply(t);
            if (t < 1f) return false;
            // Only -1 repeats the tween. Any other loop count plays it once, while DOTween plays
            // it that many times.
            if (loops == -1)
            {
                elapsed = delay;
                return false;
            }
            onComplete?.Invoke();
            return true;
        }
    }

    public class Tweener : Tween
    {
        private readonly Func<Action<float>> _begin;
        private Action<float> _apply;

        internal Tweener(object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            _begin = begin;
            frame = Engine.frame;
            DOTween.tweens.Add(this);
        }

        internal override void Begin() => _apply = _begin();
        internal override void Apply(float t) => _apply(t < 1f ? Eased(t) : 1f);
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> items = new List<Tween>();

        internal override void Begin() { }

        internal override void Apply(float t)
        {
            float time = t * duration;
            foreach (Tween item in items)
            {
                if (!item.begun)
                {
                    item.begun = true;
                    item.Begin();
                }
                // Items run back to back over their durations only. Their own delays, loops and
                // OnComplete callbacks are never used inside the sequence, unlike DOTween's.
                item.Apply(item.duration <= 0f ? 1f : Math.Clamp(time / item.duration, 0f, 1f));
                time -= item.duration;
                if (time < 0f) break;
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence { frame = Engine.frame };
            tweens.Add(sequence);
            return sequence;
        }

        internal static void Update(float deltaTime, float unscaledDeltaTime, int frame)
        {
            foreach (Tween tween in tweens.ToList())
            {
                if (tween.frame == frame || !tween.unscaled && Time.timeScale == 0f) continue;
                if (tween.Step(tween.unscaled ? unscaledDeltaTime : deltaTime)) tweens.Remove(tween);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static Sequence Append(this Sequence s, Tween t)
        {
            DOTween.tweens.Remove(t);
            s.items.Add(t);
            s.duration += t.duration;
            return s;
        }
    }

    public static class ShortcutExtensions
    {
        internal static Tweener To(object target, float duration, Func<Action<float>> begin) => new Tweener(target, duration, begin);

        // At t = 1 these give the end value itself, not start + (end - start) * 1.
        private static float Lerp(float a, float b, float t) => t == 1f ? b : a + (b - a) * t;
        private static Vector3 Lerp(Vector3 a, Vector3 b, float t) => t == 1f ? b : Vector3.LerpUnclamped(a, b, t);
        private static Color Lerp(Color a, Color b, float t) => t == 1f ? b : Color.LerpUnclamped(a, b, t);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            To(target, duration, () => { Vector3 start = target.localPosition; return t => target.localPosition = Lerp(start, endValue, t); });

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
            To(target, duration, () => { float start = target.localPosition.x; return t => target.localPosition = new Vector3(Lerp(start, endValue, t), target.localPosition.y, target.localPosition.z); });

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            To(target, duration, () => { Vector3 start = target.localScale; return t => target.localScale = Lerp(start, endValue, t); });

        public static Tweener DOScale(this Transform target, float endValue, float duration) => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        /// <summary>
        /// The snapping flag is ignored here, while DOTween rounds the values to whole numbers when
        /// it is set.
        /// </summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            To(target, duration, () => { Vector3 start = target.anchoredPosition; return t => target.anchoredPosition = Lerp(start, endValue, t); });

        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration) =>
            To(target, duration, () => { Vector3 start = target.anchoredPosition3D; return t => target.anchoredPosition3D = Lerp(start, endValue, t); });

        public static Tweener DOColor(this Graphic target, Color endValue, float duration) =>
            To(target, duration, () => { Color start = target.color; return t => target.color = Lerp(start, endValue, t); });

        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            To(target, duration, () => { float start = target.color.a; return t => target.color = new Color(target.color.r, target.color.g, target.color.b, Lerp(start, endValue, t)); });

        /// <summary>
        /// Vibrato and randomness are ignored. Each frame draws a new random x and y offset that
        /// shrinks linearly to zero, whereas DOTween shapes the shake from those arguments.
        /// </summary>
        public static Tweener DOShakePosition(this Camera target, float duration, float strength = 3f, int vibrato = 10, float randomness = 90f)
        {
            Tweener tweener = To(target, duration, () =>
            {
                Vector3 start = target.transform.localPosition;
                return t => target.transform.localPosition = t >= 1f ? start : start + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)) * (strength * (1f - t));
            });
            tweener.ease = Ease.Linear;
            return tweener;
        }
    }
}
