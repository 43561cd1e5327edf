// Stand-in for Unity's Time (engine): frame time advanced by EngineHost.Step, called members only.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Scaled and unscaled time of the frames the host steps. During FixedUpdate, time and deltaTime
    /// report the fixed step. realtimeSinceStartup is the unscaled time of the frames.
    /// </summary>
    public static class Time
    {
        private static double _time;
        private static double _unscaledTime;
        private static double _fixedTime;
        private static double _levelLoadTime;
        private static float _deltaTime;
        private static float _timeScale = 1f;
        private static bool _inFixedStep;

        public static float time => (float)(_inFixedStep ? _fixedTime : _time);

        public static float deltaTime => _inFixedStep ? fixedDeltaTime : _deltaTime;

        public static float unscaledTime => (float)_unscaledTime;

        public static float unscaledDeltaTime { get; private set; }

        public static float realtimeSinceStartup => (float)_unscaledTime;

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeSinceLevelLoad => (float)(_time - _levelLoadTime);

        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get => _timeScale;
            set => _timeScale = Math.Max(0f, value);
        }

        internal static void BeginFrame(float unscaledDelta)
        {
            frameCount++;
            unscaledDeltaTime = unscaledDelta;
            _unscaledTime += unscaledDelta;
            _deltaTime = unscaledDelta * _timeScale;
            _time += _deltaTime;
        }

        /// <summary>True while a fixed step is due before the frame's time; FixedUpdate then runs in it.</summary>
        internal static bool BeginFixedStep()
        {
            _inFixedStep = _fixedTime + fixedDeltaTime <= _time + 1e-6;
            if (_inFixedStep) _fixedTime += fixedDeltaTime;
            return _inFixedStep;
        }

        internal static void EndFixedSteps() => _inFixedStep = false;

        internal static void LevelLoaded() => _levelLoadTime = _time;

        internal static void Reset()
        {
            _time = _unscaledTime = _fixedTime = _levelLoadTime = 0;
            _deltaTime = unscaledDeltaTime = 0f;
            _timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
            _inFixedStep = false;
        }
    }
}
