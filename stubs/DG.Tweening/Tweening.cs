// Stand-in for DOTween (DG.Tweening), which needs the real engine: the shortcuts the scripts call,
// run each frame by the engine stand-in, linear over their duration and ending exactly at the end
// value before OnComplete. A tween reads its start value when it starts, on the next frame; tweens
// on missing or destroyed targets are dropped.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal bool unscaled;
        internal Func<Action<float>> begin;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        internal void Finish()
        {
            apply(1);
            if (onComplete != null) onComplete();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Tween OnComplete(this Tween t, TweenCallback action) { t.onComplete = action; return t; }
        public static Tween SetUpdate(this Tween t, bool isIndependentUpdate) { t.unscaled = isIndependentUpdate; return t; }
    }

    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();

        /// <summary>
        /// The complete argument is ignored in this stub: matching tweens are dropped without
        /// reaching their end value or running OnComplete, while DOTween completes them first when
        /// it is true.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            return tweens.RemoveAll(t => ReferenceEquals(t.target, targetOrId));
        }

        internal static Tween To(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            Tween t = new Tween { target = target, duration = duration, begin = begin };
            tweens.Add(t);
            return t;
        }

        internal static void Step()
        {
            foreach (Tween t in tweens.ToList())
            {
                if (!tweens.Contains(t)) continue;
                if (!t.target)
                {
                    tweens.Remove(t);
                    continue;
                }
                if (t.apply == null) t.apply = t.begin();
                t.elapsed += t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                if (t.elapsed < t.duration - 1e-4f)
                {
                    // Progress is applied linearly here, while DOTween's default ease is OutQuad,
                    // so in-between values differ from the library's.
                    t.apply(t.elapsed / t.duration);
                    continue;
                }
                tweens.Remove(t);
                t.Finish();
            }
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 angles(Vector3 from, Vector3 to, float t)
        {
            Func<float, float, float> turn = (a, b) => a + ((b - a) % 360 + 540) % 360 * t - 180 * t;
            return new Vector3(turn(from.x, to.x), turn(from.y, to.y), turn(from.z, to.z));
        }

        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                Vector3 start = target.localRotation.eulerAngles;
                return t => target.localRotation = Quaternion.Euler(angles(start, endValue, t));
            });
        }

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                Vector3 start = target.rotation.eulerAngles;
                return t => target.rotation = Quaternion.Euler(angles(start, endValue, t));
            });
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                Vector3 start = target.localScale;
                return t => target.localScale = Vector3.Lerp(start, endValue, t);
            });
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// randomness is ignored in this stub, which gives a fixed sine shake, while DOTween uses
        /// it to randomize the shake direction.
        /// </summary>
        public static Tween DOShakeScale(this Transform target, float duration, Vector3 strength, int vibrato, float randomness, bool fadeOut)
        {
            return DOTween.To(target, duration, () =>
            {
                Vector3 start = target.localScale;
                return t =>
                {
                    float wave = (float)Math.Sin(t * vibrato * Math.PI) * (fadeOut ? 1 - t : 1);
                    target.localScale = t >= 1 ? start : start + strength * wave;
                };
            });
        }

        public static Tween DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                Vector2 start = target.anchoredPosition;
                return t => target.anchoredPosition = Vector2.Lerp(start, endValue, t);
            });
        }

        public static Tween DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                Color start = target.color;
                return t => target.color = Color.Lerp(start, endValue, t);
            });
        }

        public static Tween DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                Color start = target.color;
                return t => target.color = new Color(start.r, start.g, start.b, start.a + (endValue - start.a) * t);
            });
        }

        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                Color start = target.color;
                return t => target.color = new Color(start.r, start.g, start.b, start.a + (endValue - start.a) * t);
            });
        }
    }
}
