// Replacement of DOTween (DG.Tweening): the tween object, its callbacks and its ease curves.
using System;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only five of DOTween's many ease types exist here; Evaluate gives any other value the
    /// OutQuad curve.
    /// </summary>
    public enum Ease
    {
        Linear,
        InSine,
        OutQuad,
        OutQuint,
        OutBack
    }

    // One tween: waits for its delay, takes its start value, then moves its target to the end
    // value over its duration. The driver in DG.Tweening.Core calls Advance once a frame.
    public class Tweener
    {
        private const float Epsilon = 0.0001f;

        private readonly UnityEngine.Object target;
        private readonly float duration;
        private readonly Action takeStartValue;
        private readonly Action<float> apply;

        private float delay;
        private Ease ease = Ease.OutQuad;
        private TweenCallback onStart;
        private TweenCallback onComplete;
        private float elapsed;
        private bool started;
        private bool paused;

        internal bool Finished { get; private set; }

        // takeStartValue reads the target's current value; apply sets the value at an eased
        // position (0 = start, 1 = end; OutBack goes beyond 1).
        internal Tweener(UnityEngine.Object target, float duration, Action takeStartValue, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.takeStartValue = takeStartValue;
            this.apply = apply;
            TweenDriver.Add(this);
        }

        public Tweener SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener OnStart(TweenCallback action)
        {
            onStart = action;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tweener Play()
        {
            paused = false;
            return this;
        }

        public Tweener Pause()
        {
            paused = true;
            return this;
        }

        // With complete, the target jumps to the end value and OnComplete is called.
        public void Kill(bool complete = false)
        {
            if (Finished)
            {
                return;
            }
            Finished = true;
            if (!complete || target == null)
            {
                return;
            }
            if (!started)
            {
                started = true;
                takeStartValue();
            }
            apply(1f);
            Call(onComplete);
        }

        internal void Advance(float deltaTime)
        {
            if (Finished || paused)
            {
                return;
            }
            if (target == null)
            {
                Finished = true;
                return;
            }
            elapsed += deltaTime;
            if (!started)
            {
                if (elapsed + Epsilon < delay)
                {
                    return;
                }
                started = true;
                takeStartValue();
                Call(onStart);
                if (Finished || target == null)
                {
                    Finished = true;
                    return;
                }
            }
            float position = elapsed - delay;
            if (duration <= 0f || position + Epsilon >= duration)
            {
                apply(1f);
                Finished = true;
                Call(onComplete);
                return;
            }
            apply(Evaluate(ease, position / duration));
        }

        private static void Call(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("Tween callback failed: " + e);
            }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InSine:
                    return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutQuint:
                    return 1f - (float)Math.Pow(1f - t, 5);
                case Ease.OutBack:
                    const float s = 1.70158f;
                    float u = t - 1f;
                    return u * u * ((s + 1f) * u + s) + 1f;
                default:
                    return 1f - (1f - t) * (1f - t);
            }
        }
    }
}
