/*
 * Drags a slider with horizontal mouse motion while the cursor is locked, from the value recorded
 * by OnSelect until the left button is released.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class LockedCursorSlider : MonoBehaviour
{
    [Header("Settings")]
    public float sensitivity = 0.35f;

    private Slider slider;
    private bool isSelected;
    private float startValue;
    private float accumulatedDelta;

    void Awake()
    {
        slider = GetComponent<Slider>();
    }

    void Update()
    {
        if (Cursor.lockState != CursorLockMode.Locked)
            return;

        if (isSelected)
        {
            float delta = Input.GetAxis("Mouse X");
            accumulatedDelta += delta;

            // Example: start 0.5, summed delta 1 and sensitivity 0.35 give 0.85; the sum is not
            // clamped, so motion past an end must be undone before the value moves back.
            float newValue = startValue + accumulatedDelta * sensitivity;
            newValue = Mathf.Clamp(newValue, slider.minValue, slider.maxValue);

            slider.value = newValue;
        }

        if (Input.GetMouseButtonUp(0))
        {
            isSelected = false;
        }
    }

    public void OnSelect(BaseEventData data)
    {
        isSelected = true;
        startValue = slider.value;
        accumulatedDelta = 0f;
    }
}
