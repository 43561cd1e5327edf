// Stand-in for Unity's UnityEngine.Video (VideoPlayer, VideoClip): called members only, no decoding.
using System;

namespace UnityEngine.Video
{
    /// <summary>A video asset; the stand-in has no frames, only a name and a length in seconds.</summary>
    public class VideoClip : Object
    {
        public double length { get; set; }
    }

    /// <summary>
    /// Plays its clip silently: Play (or enabling with playOnAwake) prepares it on the next frame, then time
    /// advances with the game time up to the clip's length. A Behaviour in
    /// Unity; a MonoBehaviour here so that the engine stand-in sends it OnEnable and OnDisable.
    /// </summary>
    public class VideoPlayer : MonoBehaviour
    {
        [SerializeField] private VideoClip _clip;
        [SerializeField] private bool _playOnAwake = true;
        [SerializeField] private bool _isLooping;
        [NonSerialized] private bool _playRequested;
        [NonSerialized] private bool _ticking;

        public VideoClip clip
        {
            get => _clip;
            set
            {
                if (_clip == value) return;
                _clip = value;
                isPrepared = false;
                time = 0;
            }
        }

        public bool playOnAwake { get => _playOnAwake; set => _playOnAwake = value; }
        public bool isLooping { get => _isLooping; set => _isLooping = value; }
        [field: NonSerialized] public bool isPrepared { get; private set; }
        [field: NonSerialized] public double time { get; set; }

        public void Play()
        {
            _playRequested = true;
            if (_ticking) return;
            _ticking = true;
            EngineHost.FrameStarted += Tick;
        }

        public void Pause() => _playRequested = false;

        public void Stop()
        {
            _playRequested = false;
            isPrepared = false;
            time = 0;
        }

        private void OnEnable()
        {
            if (_playOnAwake) Play();
        }

        private void OnDisable() => Stop();

        private void Tick()
        {
            if (this == null || !_playRequested)
            {
                _ticking = false;
                EngineHost.FrameStarted -= Tick;
                return;
            }
            if (_clip == null || !isActiveAndEnabled) return;
            if (!isPrepared)
            {
                isPrepared = true; // prepared the frame after Play; time runs from the next frame
                return;
            }

            time += Time.deltaTime;
            if (time < _clip.length) return;

            if (_isLooping) time %= Math.Max(_clip.length, 1e-6);
            else
            {
                time = _clip.length;
                _playRequested = false;
            }
        }
    }
}
