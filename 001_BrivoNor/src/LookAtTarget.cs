/*
 * Turns the object smoothly toward the target each frame; at 60 fps and speed 5, each frame closes
 * about 8% of the remaining angle.
 */
using UnityEngine;

public class LookAtTarget : MonoBehaviour
{
    [Header("Target to look at")]
    [SerializeField] private Transform _target;

    [Header("Rotation speed")]
    [SerializeField] private float _rotationSpeed = 5f;

    void Update()
    {
        if (_target != null)
        {
            Quaternion targetRotation = Quaternion.LookRotation(_target.position - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, _rotationSpeed * Time.deltaTime);
        }
    }
}
