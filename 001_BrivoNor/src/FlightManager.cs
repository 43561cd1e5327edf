/*
    Manages the flight of the viewer along the path.
 */

using UnityEngine;
using UnityEngine.Events;
using NaughtyAttributes;

/// <summary>
/// Moves viewer along the straight segments joining the children of positionKeyframesHolder, in
/// child order, at constant speed over totalDuration seconds. It can optionally turn the viewer to
/// face along the current segment, and raises onFinish once at the end.
/// </summary>
public class FlightManager : MonoBehaviour
{
    /// <summary>
    /// Needs at least one keyframe child, since the index is childCount minus one.
    /// </summary>
    private Vector3 LastKeyframe => positionKeyframesHolder.GetChild(positionKeyframesHolder.childCount - 1).position;
    
    [SerializeField] [BoxGroup("References")] private Transform positionKeyframesHolder;
    [SerializeField] [BoxGroup("References")] private Transform viewer;

    [SerializeField] [ShowIf("rotate")] [BoxGroup("Settings")] private float rotationFollowSpeed = 1f;
    [SerializeField] [ShowIf("rotate")] [BoxGroup("Settings")] private float rotationThreshold = 4f;
    /// <summary>
    /// Public so the static setters below can change it at runtime; when false, rotation stays as
    /// it is.
    /// </summary>
    [SerializeField] [BoxGroup("Settings")] public bool rotate;
    [SerializeField] [BoxGroup("Settings")] private float positionFollowSpeed = 1f;
    [SerializeField] [BoxGroup("Settings")] private float totalDuration = 10f;

    [SerializeField] [BoxGroup("Events")] private UnityEvent onFinish;

    /// <summary>
    /// Fraction of the path done, from 0 to 1, advanced each frame and shown read-only in the
    /// Inspector.
    /// </summary>
    [SerializeField] [ReadOnly] private float pathPercent;
    /// <summary>
    /// Makes onFinish fire only once.
    /// </summary>
    private bool finished;
    /// <summary>
    /// Point on the path for pathPercent; the viewer eases toward it rather than snapping to it.
    /// </summary>
    private Vector3 virtualPosition;
    /// <summary>
    /// Keyframe the viewer last came within rotationThreshold of; rotation aims along the segment
    /// from it to the next keyframe.
    /// </summary>
    private int keyIndexForRotation;

    /// <summary>
    /// Set in Awake, so with several instances the static setters act on the last one to wake.
    /// </summary>
    private static FlightManager instance;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // INITIALIZES THE VIEWER POSITION TO THE FIRST KEYFRAME
        // INITIALIZES THE VIEWER ROTATION TO LOOK AT THE FIRST KEYFRAME
        viewer.position = positionKeyframesHolder.GetChild(0).position;
        keyIndexForRotation = 0;
        // Needs at least two keyframes: the viewer starts on the first, facing along the first
        // segment.
        viewer.rotation = Quaternion.LookRotation(positionKeyframesHolder.GetChild(1).position - positionKeyframesHolder.GetChild(0).position);
    }

    private void Update()
    {
        // The target is updated first so the viewer follows this frame's point.
        UpdateVirtualPosition();
        UpdateViewerPosition();
        if (rotate)
        {
            UpdateViewerRotation();
        }
    }

    /// <summary>
    /// Inspector button that names the children by their order.
    /// </summary>
    [Button]
    private void RenameKeyframes()
    {
        for (int i = 0; i < positionKeyframesHolder.childCount; i++)
        {
            positionKeyframesHolder.GetChild(i).name = $"Keyframe {i}";
        }
    }

    public static void SetRotation(bool state) => instance.rotate = state;
    public static void EnableRotation() => instance.rotate = true;
    public static void DisableRotation() => instance.rotate = false;

    private void UpdateVirtualPosition()
    {
        // Speed is set by time, not distance: with totalDuration 10 at 60 fps each frame adds
        // about 0.00167, and the clamp holds it at 1.
        pathPercent = Mathf.Clamp01(pathPercent + Time.deltaTime / totalDuration);
        virtualPosition = GetPosition(pathPercent);
    }

    private void UpdateViewerPosition()
    {
        // The lerp factor deltaTime times speed closes a fixed share of the gap each frame (0.016
        // × 1 closes 1.6%), so the viewer trails the target and nears it gradually.
        viewer.position = Vector3.Lerp(viewer.position, virtualPosition, Time.deltaTime * positionFollowSpeed);

        // Finishing needs the target at the end and the viewer within 0.01 of the last keyframe,
        // so onFinish waits for the trailing viewer to catch up.
        if (finished || pathPercent != 1f || Vector3.Distance(viewer.position, LastKeyframe) >= 0.01f) return;
        finished = true;
        OnFinish();
    }

    private void UpdateViewerRotation()
    {
        // INCREASE KEY INDEX FOR ROTATION IF THE DISTANCE TO THE NEXT KEYFRAME IS SMALLER THAN THE THRESHOLD
        if (keyIndexForRotation + 1 < positionKeyframesHolder.childCount && GetDistanceFromViewerToKeyframe(keyIndexForRotation + 1) <= rotationThreshold)
        {
            // Moves on by at most one keyframe per frame.
            keyIndexForRotation++;
        }

        // At the last keyframe there is no next segment, so the current rotation is kept.
        if (keyIndexForRotation + 1 >= positionKeyframesHolder.childCount) return;

        // SETS THE VIEWER ROTATION TO LOOK AT THE NEXT KEYFRAME
        Vector3 direction = positionKeyframesHolder.GetChild(keyIndexForRotation + 1).position - positionKeyframesHolder.GetChild(keyIndexForRotation).position;
        // Skips coincident keyframes, because a zero vector gives LookRotation no direction.
        if (direction.magnitude <= 0f) return;
        viewer.rotation = Quaternion.Lerp(viewer.rotation, Quaternion.LookRotation(direction), Time.deltaTime * rotationFollowSpeed);
    }

    private float GetTotalDistance()
    {
        float totalDist = 0f;

        for (int i = 0; i < positionKeyframesHolder.childCount - 1; i++)
        {
            totalDist += Vector3.Distance(positionKeyframesHolder.GetChild(i).position, positionKeyframesHolder.GetChild(i + 1).position);
        }

        return totalDist;
    }

    private float GetDistanceFromViewerToKeyframe(int keyframeIndex) => Vector3.Distance(positionKeyframesHolder.GetChild(keyframeIndex).position, viewer.position);

    /// <summary>
    /// Arc length from the first keyframe up to keyframeIndex; index 0 gives 0.
    /// </summary>
    private float GetDistanceToKeyframe(int keyframeIndex)
    {
        float distance = 0f;

        for (int i = 0; i < keyframeIndex; i++)
        {
            distance += Vector3.Distance(positionKeyframesHolder.GetChild(i).position, positionKeyframesHolder.GetChild(i + 1).position);
        }

        return distance;
    }

    /// <summary>
    /// Maps t from 0 to 1 to a point by arc length, so equal steps of t cover equal distance.
    /// Example: segments of 2 and 6 give a total of 8, and t = 0.5 means 4 travelled; the second
    /// segment spans 2 to 8, so lerp = (4 − 2) / 6 ≈ 0.33 along it.
    /// </summary>
    private Vector3 GetPosition(float t)
    {
        int keyIndex = 0;
        float distTravelled = GetTotalDistance() * t;

        for (int i = 0; i < positionKeyframesHolder.childCount - 1; i++)
        {
            float dist = GetDistanceToKeyframe(i);
            float nextDist = GetDistanceToKeyframe(i + 1);

            // A distance exactly on a keyframe matches the earlier segment first; if nothing
            // matches, keyIndex stays 0.
            if (distTravelled >= dist && distTravelled <= nextDist)
            {
                keyIndex = i;
                break;
            }
        }

        float lerp = (distTravelled - GetDistanceToKeyframe(keyIndex)) / Vector3.Distance(positionKeyframesHolder.GetChild(keyIndex).position, positionKeyframesHolder.GetChild(keyIndex + 1).position);
        
        return Vector3.Lerp(positionKeyframesHolder.GetChild(keyIndex).position, positionKeyframesHolder.GetChild(keyIndex + 1).position, lerp);
    }

    private void OnFinish()
    {
        Debug.Log("Finished path");

        onFinish.Invoke();
    }
    
    private void OnDrawGizmos()
    {
        // KEYFRAMES
        Gizmos.color = Color.yellow;
        for (int i = 0; i < positionKeyframesHolder.childCount; i++)
        {
            Gizmos.DrawSphere(positionKeyframesHolder.GetChild(i).position, 0.1f);
        }
        // TRAJECTORY
        Gizmos.color = Color.white;
        for (int i = 0; i < positionKeyframesHolder.childCount - 1; i++)
        {
            Gizmos.DrawLine(positionKeyframesHolder.GetChild(i).position, positionKeyframesHolder.GetChild(i + 1).position);
        }
        // VIRTUAL POSITION
        Gizmos.color = Color.red;
        // Red sphere marks the target point for the current pathPercent in the Scene view.
        Gizmos.DrawSphere(GetPosition(pathPercent), 1f);
    }
}
