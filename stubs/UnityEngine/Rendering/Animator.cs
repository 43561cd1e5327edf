// Stand-in for Unity's Animator and ParticleSystem: called members only; they record what they are told, nothing animates.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [System.NonSerialized] private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => _bools[name] = value;

        /// <summary>Without a state machine nothing consumes a trigger, so it stays set.</summary>
        public void SetTrigger(string name) => _bools[name] = true;

        /// <summary>No states to enter: the stand-in has no animation clips.</summary>
        public void Play(string stateName)
        {
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }
}
