// Stand-in for DOTween (DG.Tweening), a Unity tweening package that no registry serves: a tween
// moves or scales a transform over the frames of its duration, eased, then calls back.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { OutQuad, OutBack }

    public delegate void TweenCallback();

    public class Tweener
    {
        internal Transform target;
        internal Action<Vector3> set;
        internal Vector3 from, to;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool killed;

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }
    }

    public static class DOTween
    {
        internal static List<Tweener> tweens = new List<Tweener>();

        /// <summary>
        /// The start value is read when the tween is made, whereas DOTween reads a tween's start
        /// value only when the tween starts playing, which can be a frame later.
        /// </summary>
        internal static Tweener to(Transform target, Vector3 from, Vector3 to, float duration, Action<Vector3> set)
        {
            var t = new Tweener { target = target, from = from, to = to, duration = duration, set = set };
            tweens.Add(t);
            return t;
        }

        internal static void update(float deltaTime)
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.killed || !t.target)
                {
                    tweens.Remove(t);
                    continue;
                }
                t.elapsed = Math.Min(t.elapsed + deltaTime, t.duration);
                float k = t.duration > 0 ? t.elapsed / t.duration : 1, s = 1.70158f;
                float eased = t.ease == Ease.OutBack ? (k - 1) * (k - 1) * ((s + 1) * (k - 1) + s) + 1 : k * (2 - k);
                t.set(t.from + (t.to - t.from) * eased);
                if (k < 1) continue;
                tweens.Remove(t);
                t.onComplete?.Invoke();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            DOTween.to(target, target.localScale, new Vector3(endValue, endValue, endValue), duration, v => target.localScale = v);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.to(target, target.localPosition, endValue, duration, v => target.localPosition = v);

        public static void DOKill(this Transform target)
        {
            foreach (Tweener t in DOTween.tweens) if (t.target == target) t.killed = true;
        }
    }
}
