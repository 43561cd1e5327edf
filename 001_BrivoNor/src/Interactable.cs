/*
 * Exposes five UnityEvents for focus, click and hold, which an interactor such as PCInteractor
 * raises through the public methods. Interact also plays a global click sound when a SoundManager
 * exists. HasAnyEventAssigned reports whether any event has a target set in the Inspector, and
 * PCInteractor uses it to pick its crosshair and cursor.
 */
using UnityEngine;
using UnityEngine.Events;

public class Interactable : MonoBehaviour
{
    [SerializeField] public UnityEvent onFocusEnter; // subscribe events to this
    [SerializeField] public UnityEvent onFocusExit; // subscribe events to this
    [SerializeField] public UnityEvent onInteract; // subscribe events to this
    [SerializeField] public UnityEvent onHoldStart; // subscribe events to this
    [SerializeField] public UnityEvent onHoldEnd; // subscribe events to this

    public void EnterFocus()
    {
        onFocusEnter.Invoke();
    }

    public void ExitFocus()
    {
        onFocusExit.Invoke();
        // Ending the hold here means that losing focus while the button is down still raises
        // onHoldEnd, even if no mouse-up reaches this object.
        EndHold();
    }

    public void Interact()
    {

        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayGlobalSound("click");
        }
        else
        {
            Debug.Log("SoundManager instance not found. Make sure there is a SoundManager in the scene.");
        }


        if (onInteract != null)
        {
            onInteract.Invoke();
        }
    }

    public void StartHold()
    {
        onHoldStart.Invoke();
    }

    public void EndHold()
    {
        onHoldEnd.Invoke();
    }

    /// <summary>
    /// Only persistent listeners set in the Inspector are counted, so listeners added at runtime
    /// with AddListener never make this true.
    /// </summary>
    private bool EventHasFunctionAssigned(UnityEvent unityEvent)
    {
        for (int i = 0; i < unityEvent.GetPersistentEventCount(); i++)
        {
            if (unityEvent.GetPersistentTarget(i) != null)
            {
                return true;
            }
        }
        return false;
    }

    public bool HasAnyEventAssigned()
    {
        if (EventHasFunctionAssigned(onInteract))
        {
            return true;
        }
        if (EventHasFunctionAssigned(onFocusEnter))
        {
            return true;
        }
        if (EventHasFunctionAssigned(onFocusExit))
        {
            return true;
        }
        if (EventHasFunctionAssigned(onHoldStart))
        {
            return true;
        }
        if (EventHasFunctionAssigned(onHoldEnd))
        {
            return true;
        }
        return false;
    }
}
