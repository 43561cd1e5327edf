/*
 * Drives a dandelion material and particle effect from the breathing events of a
 * DandelionTaskManager. On inhale it restarts a timer, which Update advances each frame and maps
 * through an animation curve into the material's _Transition float. On exhale it plays the
 * particles. On stop it freezes the transition at its current value.
 */
using UnityEngine;

public class DandelionAnimator : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private DandelionTaskManager _dandelionTaskManager;

    [SerializeField] private AnimationCurve _timeRemapCurve;
    [SerializeField] private Material _material;
    [SerializeField] private ParticleSystem _particles;

    private bool _transitionEnabled;
    private float _transitionTime;

    private void Start()
    {
        // Resets the shared material so the effect starts from zero before the first inhale.
        _material.SetFloat("_Transition", 0);

        _dandelionTaskManager.StartInhale += OnStartInhale;
        _dandelionTaskManager.StartExhale += OnStartExhale;
        _dandelionTaskManager.Stopped += OnStopped;
    }

    private void OnDestroy()
    {
        if (_dandelionTaskManager != null)
        {
            _dandelionTaskManager.StartInhale -= OnStartInhale;
            _dandelionTaskManager.StartExhale -= OnStartExhale;
            _dandelionTaskManager.Stopped -= OnStopped;
        }
    }

    private void OnStartInhale()
    {
        _transitionEnabled = true;
        _transitionTime = 0;
    }

    private void OnStartExhale()
    {
        _particles.Play();
    }

    private void OnStopped()
    {
        _transitionEnabled = false;
    }

    private void Update()
    {
        if (!_transitionEnabled) return;

        _transitionTime += Time.deltaTime;
        _material.SetFloat("_Transition", _timeRemapCurve.Evaluate(_transitionTime));
    }
}
