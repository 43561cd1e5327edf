/*
 * Spins its transform clockwise about local Z at _degreesPerSecond, using unscaled time so it
 * keeps turning when Time.timeScale is zero; OnEnable resets the angle.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class LoadingSpinner : MonoBehaviour
{
    [SerializeField] private float _degreesPerSecond = 240f;

    private void OnEnable()
    {
        transform.localRotation = Quaternion.identity;
    }

    private void Update()
    {
        transform.Rotate(
            0f,
            0f,
            -_degreesPerSecond * Time.unscaledDeltaTime,
            Space.Self
        );
    }
}
