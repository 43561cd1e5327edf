// Stand-in for Unity's audio (AudioSource, AudioClip): called members only, silent playback.
using System;

namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic,
        Linear,
        Custom
    }

    /// <summary>A sound asset; the stand-in has no samples, only a name and a length in seconds.</summary>
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    /// <summary>Plays its clip silently: time runs with real time for the clip's length, then it stops.</summary>
    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip _clip;
        [SerializeField] private float _volume = 1f;
        [NonSerialized] private bool _paused;
        [NonSerialized] private bool _ticking;

        public AudioClip clip
        {
            get => _clip;
            set
            {
                _clip = value;
                Stop();
            }
        }

        public float volume { get => _volume; set => _volume = Mathf.Clamp01(value); }
        public float spatialBlend { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public float dopplerLevel { get; set; } = 1f;
        [field: NonSerialized] public bool isPlaying { get; private set; }
        [field: NonSerialized] public float time { get; set; }

        public void Play()
        {
            if (_clip == null) return;
            time = 0;
            isPlaying = true;
            _paused = false;
            if (_ticking) return;
            _ticking = true;
            EngineHost.FrameStarted += Tick;
        }

        public void Pause()
        {
            _paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            if (!_paused) return;
            _paused = false;
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
            _paused = false;
            time = 0;
        }

        private void Tick()
        {
            if (this == null || (!isPlaying && !_paused))
            {
                _ticking = false;
                EngineHost.FrameStarted -= Tick;
                return;
            }
            if (!isPlaying || !isActiveAndEnabled) return;
            time += Time.unscaledDeltaTime;
            if (time >= _clip.length) Stop();
        }
    }
}
