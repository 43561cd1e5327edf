/*
    Continuously updates the transform to target a specific position.
 */

using UnityEngine;

public class FollowTarget : MonoBehaviour
{
    [SerializeField] private Transform _target;
        
    /// <summary>
    /// LateUpdate copies the position after the target has moved this frame, avoiding a one-frame
    /// lag.
    /// </summary>
    private void LateUpdate()
    {
        if (_target == null)
        {
            return;
        }
        
        transform.position = _target.position;
    }
}
