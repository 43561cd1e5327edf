/*
 * Turns the object about the vertical axis only, so that its back faces either a set target or the
 * main camera; the inspector shows the target field only when the camera is not used.
 */
using NaughtyAttributes;
using UnityEngine;

public class LookAt : MonoBehaviour
{
    [Header("Settings")]
    [SerializeField] private bool usePlayer;
    [SerializeField, ShowIf("UseCustomTarget")] private Transform target;

    private bool UseCustomTarget => !usePlayer;
    
    private Vector3 Target => !usePlayer ? target.position : Camera.main.transform.position;
            
    private void Update()
    {
        if (!target && !usePlayer)
            return;

        transform.LookAt(Target);
        var eulerAngles = transform.eulerAngles;
        transform.rotation = Quaternion.Euler(0, eulerAngles.y + 180, 0);
    }
}
