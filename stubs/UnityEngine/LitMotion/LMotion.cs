// Stand-in for the LitMotion tweening package (namespaces LitMotion, LitMotion.Extensions): called members only.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace LitMotion
{
    /// <summary>
    /// Holds only seven of LitMotion's eases, so the numbers behind these names need not match the
    /// package's, where sine eases come before the quadratic ones.
    /// </summary>
    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        InCubic,
        OutCubic,
        InBack,
        OutBack,
    }

    public static class LMotion
    {
        public static MotionBuilder<float> Create(float from, float to, float duration) =>
            new MotionBuilder<float>(from, to, duration, Mathf.LerpUnclamped);

        public static MotionBuilder<Vector2> Create(Vector2 from, Vector2 to, float duration) =>
            new MotionBuilder<Vector2>(from, to, duration, Vector2.LerpUnclamped);

        public static MotionBuilder<Vector3> Create(Vector3 from, Vector3 to, float duration) =>
            new MotionBuilder<Vector3>(from, to, duration, Vector3.LerpUnclamped);
    }

    /// <summary>A motion being set up; Bind starts it.</summary>
    public struct MotionBuilder<TValue>
    {
        private readonly TValue _from;
        private readonly TValue _to;
        private readonly float _duration;
        private readonly Func<TValue, TValue, float, TValue> _lerp;
        private Ease _ease;

        internal MotionBuilder(TValue from, TValue to, float duration, Func<TValue, TValue, float, TValue> lerp)
        {
            _from = from;
            _to = to;
            _duration = duration;
            _lerp = lerp;
            _ease = Ease.Linear;
        }

        public MotionBuilder<TValue> WithEase(Ease ease)
        {
            _ease = ease;
            return this;
        }

        /// <summary>
        /// Unlike LitMotion, where a builder can be bound only once and a second Bind throws, this
        /// builder can be bound again, and each call starts a separate motion.
        /// </summary>
        public MotionHandle Bind(Action<TValue> setter) => Bind(null, setter);

        /// <summary>Starts the motion; it stops (cancelled) once the bound object is destroyed.</summary>
        internal MotionHandle Bind(UnityEngine.Object target, Action<TValue> setter)
        {
            var from = _from;
            var to = _to;
            var lerp = _lerp;
            var ease = _ease;
            return new MotionHandle(new Motion(_duration, target, t => setter(lerp(from, to, Motion.Evaluate(ease, t)))));
        }
    }

    /// <summary>
    /// A running motion, advanced with scaled time at the start of every frame. Awaiting it ends
    /// when it completes or is cancelled.
    /// </summary>
    internal sealed class Motion
    {
        internal static readonly List<Motion> _running = new List<Motion>();
        private static bool _hooked;

        private readonly float _duration;
        private readonly UnityEngine.Object _target;
        private readonly bool _hasTarget;
        private readonly Action<float> _apply;
        private float _elapsed;
        private Action _continuations;

        public Motion(float duration, UnityEngine.Object target, Action<float> apply)
        {
            _duration = duration;
            _target = target;
            _hasTarget = target is object;
            _apply = apply;
            IsActive = true;
            if (!_hooked)
            {
                _hooked = true;
                EngineHost.FrameStarted += Tick;
            }
            _running.Add(this);
        }

        public bool IsActive { get; private set; }

        public void OnFinished(Action continuation) => _continuations += continuation;

        public void Finish()
        {
            if (!IsActive)
                return;
            IsActive = false;
            _running.Remove(this);
            var continuations = _continuations;
            _continuations = null;
            continuations?.Invoke();
        }

        private static void Tick()
        {
            foreach (var motion in _running.ToArray())
            {
                if (motion.IsActive)
                    motion.Advance(Time.deltaTime);
            }
        }

        private void Advance(float deltaTime)
        {
            if (_hasTarget && _target == null)
            {
                Finish();
                return;
            }

            _elapsed += deltaTime;
            var t = _duration > 0f ? Mathf.Clamp01(_elapsed / _duration) : 1f;
            try
            {
                _apply(t);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Finish();
                return;
            }

            if (t >= 1f)
                Finish();
        }

        internal static float Evaluate(Ease ease, float t)
        {
            const float back = 1.70158f;
            switch (ease)
            {
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - Mathf.Pow(1f - t, 3f);
                case Ease.InBack: return (back + 1f) * t * t * t - back * t * t;
                case Ease.OutBack: return 1f + (back + 1f) * Mathf.Pow(t - 1f, 3f) + back * Mathf.Pow(t - 1f, 2f);
                default: return t;
            }
        }
    }

    public readonly struct MotionHandle
    {
        private readonly Motion _motion;

        internal MotionHandle(Motion motion)
        {
            _motion = motion;
        }

        public bool IsActive() => _motion != null && _motion.IsActive;

        public bool TryCancel()
        {
            if (!IsActive())
                return false;
            _motion.Finish();
            return true;
        }

        public MotionAwaiter GetAwaiter() => new MotionAwaiter(_motion);
    }

    public readonly struct MotionAwaiter : INotifyCompletion
    {
        private readonly Motion _motion;

        internal MotionAwaiter(Motion motion)
        {
            _motion = motion;
        }

        public bool IsCompleted => _motion == null || !_motion.IsActive;

        public void OnCompleted(Action continuation) => _motion.OnFinished(continuation);

        public void GetResult()
        {
        }
    }

    /// <summary>Handles collected with AddTo, cancelled together.</summary>
    public sealed class CompositeMotionHandle
    {
        private readonly List<MotionHandle> _handles;

        public CompositeMotionHandle(int capacity = 0)
        {
            _handles = new List<MotionHandle>(capacity);
        }

        public int Count => _handles.Count;

        public void Add(MotionHandle handle) => _handles.Add(handle);

        /// <summary>Cancels the motions still running and empties the collection.</summary>
        public void Cancel()
        {
            foreach (var handle in _handles)
                handle.TryCancel();
            _handles.Clear();
        }

        public void Clear() => _handles.Clear();
    }

    public static class MotionHandleExtensions
    {
        public static MotionHandle AddTo(this MotionHandle handle, CompositeMotionHandle composite)
        {
            composite.Add(handle);
            return handle;
        }
    }
}

namespace LitMotion.Extensions
{
    public static class LitMotionBindExtensions
    {
        public static MotionHandle BindToAlpha(this MotionBuilder<float> builder, CanvasGroup canvasGroup) =>
            builder.Bind(canvasGroup, alpha => canvasGroup.alpha = alpha);

        public static MotionHandle BindToAnchoredPosition(this MotionBuilder<Vector2> builder, RectTransform rectTransform) =>
            builder.Bind(rectTransform, position => rectTransform.anchoredPosition = position);

        public static MotionHandle BindToLocalScale(this MotionBuilder<Vector3> builder, Transform transform) =>
            builder.Bind(transform, scale => transform.localScale = scale);
    }
}
