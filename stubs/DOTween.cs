// Stand-in for DOTween (namespace DG.Tweening), written for this project from the game's calls; it
// is not DOTween. Tweens interpolate each frame, stepped by one hidden updater object in the scene.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { OutQuad, OutCirc }

    public class Tween
    {
        internal Func<Action<float>> begin;
        internal float duration;
        internal bool unscaled;
        internal object target;
        private Action<float> apply;
        private float delay, elapsed;
        private Ease ease = Ease.OutQuad;
        private Action onComplete;

        public Tween SetEase(Ease ease) { this.ease = ease; return this; }
        public Tween SetDelay(float delay) { this.delay = delay; return this; }
        /// <summary>true: runs in unscaled time, so it goes on while the time scale is 0.</summary>
        public Tween SetUpdate(bool isIndependentUpdate) { unscaled = isIndependentUpdate; return this; }
        public Tween OnComplete(Action action) { onComplete = action; return this; }
        /// <summary>The object that DOTween.Kill(target) finds the tween by.</summary>
        public Tween SetTarget(object target) { this.target = target; return this; }

        /// <summary>The start value is taken once the delay has passed. True when the tween has ended.</summary>
        internal bool Step(float dt)
        {
            elapsed += dt;
            if (elapsed < delay) return false;
            if (apply == null) apply = begin();
            float t = duration > 0 ? Math.Min(1f, (elapsed - delay) / duration) : 1f;
            apply(ease == Ease.OutCirc ? (float)Math.Sqrt(1 - (t - 1) * (t - 1)) : t * (2 - t));
            if (t < 1f) return false;
            onComplete?.Invoke();
            return true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        private static Updater updater;

        public static Tween To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return Add(new Tween
            {
                duration = duration,
                begin = () => { float from = getter(); return t => setter(from + (endValue - from) * t); }
            });
        }

        /// <summary>Stops the tweens set to this target without completing them.</summary>
        public static void Kill(object target) { tweens.RemoveAll(t => Equals(t.target, target)); }

        internal static Tween Add(Tween tween)
        {
            if (updater == null)
            {
                tweens.Clear();
                updater = new GameObject("[DOTween]").AddComponent<Updater>();
            }
            tweens.Add(tween);
            return tween;
        }

        private class Updater : MonoBehaviour
        {
            void Update()
            {
                foreach (Tween tween in tweens.ToArray())
                {
                    if (tweens.Contains(tween) && tween.Step(tween.unscaled ? Time.unscaledDeltaTime : Time.deltaTime))
                    {
                        tweens.Remove(tween);
                    }
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tween { duration = duration, begin = () => { Vector3 from = target.localScale; return t => target.localScale = Lerp(from, endValue, t); } });
        }

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tween { duration = duration, begin = () => { Vector3 from = target.localEulerAngles; return t => target.localEulerAngles = Lerp(from, endValue, t); } });
        }

        private static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }
}
