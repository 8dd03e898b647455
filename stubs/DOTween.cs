// Stand-in for DOTween (DG.Tweening): the one tween that the game's scripts start, moved on by the
// player loop's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { OutCubic }

    public delegate void TweenCallback();

    public class Tweener
    {
        internal static readonly List<Tweener> running = new List<Tweener>();
        readonly Transform target;
        readonly float from, to, duration;
        float elapsed;
        /// <summary>
        /// When SetEase is never called, the ease stays OutCubic, the enum's only member, whereas
        /// DOTween's default ease is OutQuad.
        /// </summary>
        Ease ease;
        TweenCallback onComplete;

        internal Tweener(Transform target, float to, float duration)
        {
            this.target = target;
            from = target.localPosition.y;
            this.to = to;
            this.duration = duration;
            running.Add(this);
        }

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

        // A tween whose target was destroyed just ends.
        internal void Step(float deltaTime)
        {
            if (!target)
            {
                running.Remove(this);
                return;
            }
            elapsed += deltaTime;
            var t = elapsed >= duration - 1e-4f ? 1 : elapsed / duration;
            var eased = ease == Ease.OutCubic ? 1 - (float)Math.Pow(1 - t, 3) : t;
            var position = target.localPosition;
            position.y = from + (to - from) * eased;
            target.localPosition = position;
            if (t < 1) return;
            running.Remove(this);
            onComplete?.Invoke();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            new Tweener(target, endValue, duration);
    }
}
