using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Chat
{
    /// <summary>
    /// Fades the dots of the typing bubble in one after the other, on unscaled time. Attached to the dots
    /// container; every child with a graphic counts as a dot.
    /// </summary>
    public class ChatTypingDots : MonoBehaviour
    {
        /// <summary>
        /// Seconds per full fade cycle; zero or less stops the animation.
        /// </summary>
        [SerializeField] private float _cycle = 1.25f;
        [SerializeField] private float _stagger = 0.18f;
        [SerializeField] private float _minAlpha = 0.26f;
        /// <summary>
        /// Fraction of the cycle where a dot is brightest, also used as the half-width of its ramp.
        /// </summary>
        [SerializeField] private float _peak = 0.3f;

        private readonly List<Graphic> _dots = new List<Graphic>();

        private void Awake()
        {
            foreach (Transform child in transform)
            {
                Graphic dot = child.GetComponent<Graphic>();
                if (dot != null) _dots.Add(dot);
            }
        }

        private void Update()
        {
            if (_cycle <= 0f || _peak <= 0f) return;

            for (int i = 0; i < _dots.Count; i++)
            {
                // Skip dots that have been destroyed.
                if (_dots[i] == null) continue;

                // Example: cycle 1.25, stagger 0.18, dot 1 at time 0.5 gives (0.32 / 1.25) =
                // 0.256, lit = 1 - 0.044/0.3 ≈ 0.85.
                float position = Mathf.Repeat(Time.unscaledTime - i * _stagger, _cycle) / _cycle;
                // Triangle peaking at position _peak, clamped to zero beyond one _peak width on
                // either side.
                float lit = Mathf.Clamp01(1f - Mathf.Abs(position - _peak) / _peak);

                Color color = _dots[i].color;
                color.a = Mathf.Lerp(_minAlpha, 1f, lit);
                _dots[i].color = color;
            }
        }
    }
}
