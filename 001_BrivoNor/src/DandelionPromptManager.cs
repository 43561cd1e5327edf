/*
 * Shows one on-screen prompt per breathing phase announced by a DandelionTaskManager and plays a
 * matching global sound. Only the ready prompt is visible at start. Each phase handler hides all
 * four prompts first, so exactly one is left active. Stopped is not subscribed, so the last phase
 * prompt stays visible after the task stops.
 */
using UnityEngine;

public class DandelionPromptManager : MonoBehaviour
{
    [SerializeField] private DandelionTaskManager _dandelionTaskManager;

    [SerializeField] private GameObject _readyPrompt;
    [SerializeField] private GameObject _inhalePrompt;
    [SerializeField] private GameObject _holdPrompt;
    [SerializeField] private GameObject _exhalePrompt;

    private void Start()
    {
        _readyPrompt.SetActive(true);

        _dandelionTaskManager.StartInhale += OnStartInhale;
        // The idle phase of the cycle is shown as the hold prompt.
        _dandelionTaskManager.StartIdle += OnStartHold;
        _dandelionTaskManager.StartExhale += OnStartExhale;
    }

    private void OnDestroy()
    {
        if (_dandelionTaskManager != null)
        {
            _dandelionTaskManager.StartInhale -= OnStartInhale;
            _dandelionTaskManager.StartIdle -= OnStartHold;
            _dandelionTaskManager.StartExhale -= OnStartExhale;
        }
    }

    private void OnStartInhale()
    {
        DisableAll();
        _inhalePrompt.SetActive(true);
        SoundManager.Instance.PlayGlobalSound("inhale");
    }

    private void OnStartHold()
    {
        DisableAll();
        _holdPrompt.SetActive(true);
        SoundManager.Instance.PlayGlobalSound("hold");
    }

    private void OnStartExhale()
    {
        DisableAll();
        _exhalePrompt.SetActive(true);
        SoundManager.Instance.PlayGlobalSound("exhale");
    }

    private void DisableAll()
    {
        _readyPrompt.SetActive(false);
        _inhalePrompt.SetActive(false);
        _holdPrompt.SetActive(false);
        _exhalePrompt.SetActive(false);
    }
}
