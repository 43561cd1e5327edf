/*
 * Lays out numberOfSeats points in a row along the object's local X axis, spacing apart starting
 * from offset, and returns them in world space; the editor draws a small cube at each.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level4Seats : MonoBehaviour
{
    [SerializeField] private Vector3 offset;
    [SerializeField] private int numberOfSeats;
    [SerializeField] private float spacing;

    private void OnDrawGizmos()
    {
        var seats = GetSeats();
        
        Gizmos.color = new Color(0.4f, 0.9f, 1f, 0.5f);
        for (var i = 0; i < seats.Count; i++)
        {
            Gizmos.DrawCube(seats[i], new Vector3(0.2f, 0.1f, 0.2f));
        }
    }

    public List<Vector3> GetSeats()
    {
        var seats = new List<Vector3>();
        for (var i = 0; i < numberOfSeats; i++)
        {
            // Example: spacing 0.5, offset (0, 0.4, 0) and 3 seats give local (0, 0.4, 0), (0.5,
            // 0.4, 0) and (1, 0.4, 0) before rotation and scale apply.
            seats.Add(transform.TransformPoint(Vector3.right * (i * spacing) + offset));
        }

        return seats;
    }
}
