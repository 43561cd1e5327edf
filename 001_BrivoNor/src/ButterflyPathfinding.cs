/*
 * Picks random start and target points in two different scene zones and builds a curved flight
 * path between them. GetRandomCoordinates asks two distinct zones for free points. The static
 * StartFindPath forwards to the instance stored in Awake. That instance repeatedly draws a random
 * pivot offset, bends an arc around it with spherical interpolation, and keeps the first arc that
 * passes the enabled obstruction and height checks. Awake must run before StartFindPath is called,
 * and with several components the last one to wake serves every static call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class ButterflyPathfinding : MonoBehaviour
{
    [Header("Butterfly variables")]
    [SerializeField] private float minimumOffsetValue = 3f;
    [SerializeField] private float maximumOffsetValue = 5f;
    [SerializeField] private float butterflySize = 1f;

    [Header("Booleans")]
    [SerializeField] private bool checkForCollision = true;
    [SerializeField] private bool checkForAbovePointsPath;

    [Header("Randomizer")]
    [SerializeField] private EntityZone[] zoneArray;

    /// <summary>
    /// Each Awake overwrites this, so only one component is reachable through StartFindPath.
    /// </summary>
    private static ButterflyPathfinding instance;

    private List<EntityZone> zones;

    private void Awake()
    {
        instance = this;

        zones = zoneArray.ToList();
    }

    public static PathResult StartFindPath(Vector3 startPos, Vector3 targetPos)
    {
        return instance.FindPath(startPos, targetPos);
    }

    public PathPair GetRandomCoordinates()
    {
        // Two zones are needed because the start and target must come from different zones.
        if (zones.Count < 2)
        {
            Debug.LogError("Not enough zones for pathfinding!");
            return new PathPair(Vector3.zero, Vector3.zero, false);
        }

        // Works on a copy so that removing the first pick leaves the serialized list intact. For
        // example, with 3 zones the first index comes from 0..2 and the second from the 2 zones
        // left.
        List<EntityZone> zoneList = new(zones);

        int indexOfFirst = Random.Range(0, zoneList.Count);
        EntityZone firstZone = zoneList[indexOfFirst];
        zoneList.RemoveAt(indexOfFirst);

        int indexOfSecond = Random.Range(0, zoneList.Count);
        EntityZone secondZone = zoneList[indexOfSecond];

        Vector3 startPoint = firstZone.GetRandomPointInZone(butterflySize);
        // GetRandomPointInZone signals failure with Vector3.zero, so a real free point at the
        // world origin is also rejected.
        if (startPoint == Vector3.zero)
        {
            return new PathPair(Vector3.zero, Vector3.zero, false);
        }

        Vector3 targetPoint = secondZone.GetRandomPointInZone(butterflySize);
        if (targetPoint == Vector3.zero)
        {
            return new PathPair(Vector3.zero, Vector3.zero, false);
        }

        return new PathPair(startPoint, targetPoint, true);
    }

    private PathResult FindPath(Vector3 start, Vector3 target)
    {
        IEnumerable<Vector3> path = null;
        bool isSuccess = false;
        // Makes up to 100 attempts, each with a fresh random pivot; if all fail, the result
        // carries a null path and success false.
        for (int i = 0; i < 100; i++)
        {
            float[] offsets = new float[3];
            for (int c = 0; c < 3; c++)
            {
                offsets[c] = GetCenterOffset();
            }

            Vector3 offsetCenter = new(offsets[0], offsets[1], offsets[2]);
            
            // EvaluateSlerpPoints is a lazy iterator, so each check and the final ToArray rerun
            // the interpolation over the same inputs.
            path = EvaluateSlerpPoints(start, target, offsetCenter);
            if (checkForCollision && !UnobstructedPath(path))
                continue;

            if (checkForAbovePointsPath && !AboveGroundPath(path, start, target))
                continue;

            isSuccess = true;
            break;
        }

        PathResult result = new();
        if (!isSuccess)
        {
            result = new PathResult(null, false);    
        }
        else
        {
            result = new PathResult(path.ToArray(), true);
        }

        return result;
    }

    private float GetCenterOffset()
    {
        float randomOffset = Random.Range(minimumOffsetValue, maximumOffsetValue);

        // The sign flips about half the time, so each axis offset has a magnitude between the
        // minimum and maximum and is never near zero; with 3 and 5 it might be 4.2 or -4.2.
        if (Random.Range(0, 100f) <= 50)
        {
            randomOffset *= -1;
        }
        
        return randomOffset;
    }

    private bool UnobstructedPath(IEnumerable<Vector3> points)
    {
        foreach (Vector3 point in points)
        {
            // Any collider within half the butterfly size of any sample rejects the whole arc,
            // including colliders at the endpoints.
            if (Physics.OverlapSphere(point, butterflySize * .5f).Length != 0)
                return false;
        }
        return true;
    }

    private bool AboveGroundPath(IEnumerable<Vector3> points, Vector3 startPoint, Vector3 endPoint)
    {
        // The lower endpoint sets the floor: with start y 2 and end y 6, any sample under y 2
        // fails.
        float minimalHeight = Mathf.Min(startPoint.y, endPoint.y);
        foreach (Vector3 point in points)
        {
            if (point.y < minimalHeight)
                return false;
        }
        return true;
    }

    private IEnumerable<Vector3> EvaluateSlerpPoints(Vector3 start, Vector3 end, Vector3 centerOffset = default)
    {
        // Interpolate around an offset pivot, which is then translated such that
        // the endpoints lay on the arc spanning between them.
        Vector3 centerPivot = (start + end) * 0.5f;
        centerPivot -= centerOffset;
        Vector3 startRelativeCenter = start - centerPivot;
        Vector3 endRelativeCenter = end - centerPivot;

        // A step of 0.04 gives t = 0, 0.04, … up to about 1, roughly 26 samples. The bound of 1 +
        // f lets float rounding still reach the end, and Slerp clamps t to 0..1 so an extra sample
        // lands on the end point.
        for (float f = 0.04f, t = 0f; t < (1f + f); t += f)
            yield return Vector3.Slerp(startRelativeCenter, endRelativeCenter, t) + centerPivot;
    }
}

/// <summary>
/// When success is false, path is null.
/// </summary>
public struct PathResult
{
    public Vector3[] path;
    public bool success;

    public PathResult(Vector3[] path, bool success)
    {
        this.path  = path;
        this.success = success;
    }
}

/// <summary>
/// When successful is false, both positions are zero.
/// </summary>
public struct PathPair
{
    public Vector3 startPos;
    public Vector3 targetPos;
    public bool successful;

    public PathPair(Vector3 startPos, Vector3 targetPos, bool successful)
    {
        this.startPos = startPos;
        this.targetPos = targetPos;
        this.successful = successful;
    }
}
