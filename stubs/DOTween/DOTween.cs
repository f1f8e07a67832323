// Stand-in for DOTween (DG.Tweening): the shortcuts the game calls, run on the engine stand-in's host
// loop. A tween reads its start value when it starts (after its delay), lands exactly on its end
// value, then calls OnComplete once; it keeps running while its object is inactive and is dropped
// when its object is destroyed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { OutQuad, Linear }

    public enum RotateMode { Fast, FastBeyond360 }

    public enum PathType { CatmullRom }

    public enum PathMode { Ignore }

    public class Tweener
    {
        internal static readonly List<Tweener> running = new List<Tweener>();
        readonly Component target;
        readonly float duration;
        readonly Func<Action<float>> begin;
        readonly int frame = Time.frameCount;
        Action<float> apply;
        Action onComplete;
        Ease ease;
        float delay;
        double elapsed;

        /// <summary>begin reads the start value and returns what sets the eased progress, 0 to 1.</summary>
        internal Tweener(Component target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            running.Add(this);
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public Tweener OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        internal static void UpdateAll(float seconds)
        {
            foreach (Tweener tween in running.ToList().Where(t => t.frame < Time.frameCount))
                if (tween.Update(seconds)) running.Remove(tween);
        }

        bool Update(float seconds)
        {
            if (target.gameObject.destroyed) return true;
            elapsed += seconds;
            if (elapsed + Host.Epsilon < delay) return false;
            apply ??= begin();
            float t = duration > 0 ? (float)Math.Min(1, (elapsed - delay + Host.Epsilon) / duration) : 1;
            apply(ease == Ease.Linear ? t : t * (2 - t));
            if (t < 1) return false;
            onComplete?.Invoke();
            return true;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(Component target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end) =>
            new Tweener(target, duration, () =>
            {
                Vector3 start = get();
                return t => set(start + (end - start) * t);
            });

        public static Tweener DOMove(this Transform transform, Vector3 endValue, float duration) =>
            To(transform, duration, () => transform.position, v => transform.position = v, endValue);

        public static Tweener DOMoveX(this Transform transform, float endValue, float duration) =>
            To(transform, duration, () => transform.position, v => transform.position = new Vector3(v.x, transform.position.y, transform.position.z), new Vector3(endValue, 0));

        public static Tweener DOLocalMove(this Transform transform, Vector3 endValue, float duration) =>
            To(transform, duration, () => transform.localPosition, v => transform.localPosition = v, endValue);

        public static Tweener DOLocalMoveX(this Transform transform, float endValue, float duration) =>
            To(transform, duration, () => transform.localPosition, v => transform.localPosition = new Vector3(v.x, transform.localPosition.y, transform.localPosition.z), new Vector3(endValue, 0));

        public static Tweener DOScale(this Transform transform, Vector3 endValue, float duration) =>
            To(transform, duration, () => transform.localScale, v => transform.localScale = v, endValue);

        /// <summary>Fast turns each angle the shortest way round, never beyond 360; FastBeyond360 turns all the way to the end angles.</summary>
        public static Tweener DORotate(this Transform transform, Vector3 endValue, float duration, RotateMode mode) =>
            new Tweener(transform, duration, () =>
            {
                Vector3 start = transform.rotation.eulerAngles, turn = endValue - start;
                if (mode == RotateMode.Fast) turn = new Vector3(Shortest(turn.x), Shortest(turn.y), Shortest(turn.z));
                return t =>
                {
                    Vector3 v = start + turn * t;
                    transform.rotation = Quaternion.Euler(v.x, v.y, v.z);
                };
            });

        static float Shortest(float angle) => angle - 360 * (float)Math.Round(angle / 360);

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration) =>
            To(target, duration, () => target.sizeDelta, v => target.sizeDelta = v, endValue);

        public static Tweener DOFade(this Image target, float endValue, float duration) =>
            To(target, duration, () => new Vector3(target.color.a, 0), v => target.color = new Color(target.color.r, target.color.g, target.color.b, v.x), new Vector3(endValue, 0));

        /// <summary>Shakes along the strength, fading out, and ends back where it started.</summary>
        public static Tweener DOShakePosition(this Transform transform, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true) =>
            new Tweener(transform, duration, () =>
            {
                Vector3 start = transform.localPosition;
                // randomness and snapping are ignored, and fadeOut false still fades, so every
                // shake here is the same sine along strength. DOTween instead shakes in random
                // directions within randomness degrees.
                return t => transform.localPosition = start + strength * ((float)Math.Sin(t * vibrato * Math.PI) * (1 - t));
            });

        /// <summary>From where it is through the waypoints in order, on a Catmull-Rom curve.</summary>
        public static Tweener DOPath(this Transform transform, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution, Color? gizmoColor = null) =>
            new Tweener(transform, duration, () =>
            {
                // pathType, pathMode, resolution and gizmoColor are ignored, and the curve is
                // computed exactly at each t. DOTween samples the path at the given resolution.
                Vector3[] points = path.Prepend(transform.position).ToArray();
                return t => transform.position = CatmullRom(points, t);
            });

        static Vector3 CatmullRom(Vector3[] points, float t)
        {
            int last = points.Length - 1;
            if (t >= 1) return points[last];
            int i = (int)(t * last);
            float u = t * last - i;
            Vector3 p0 = points[Math.Max(i - 1, 0)], p1 = points[i], p2 = points[i + 1], p3 = points[Math.Min(i + 2, last)];
            return (p1 * 2 + (p2 - p0) * u + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * (u * u) + (p3 - p0 + (p1 - p2) * 3) * (u * u * u)) * 0.5f;
        }
    }
}
