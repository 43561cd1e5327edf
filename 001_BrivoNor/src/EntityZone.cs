/*
 * Defines a box that runs from this transform's position along the positive axes by gridWorldSize
 * and samples collider-free points inside it. Both sampling methods return Vector3.zero on
 * failure.
 */
using UnityEngine;

public class EntityZone : MonoBehaviour
{
    [SerializeField] private Vector3 gridWorldSize;

    public Vector3 GetRandomPointInZone(float size)
    {
        // Tries up to 300 uniform samples and returns the first with no collider within half of
        // size.
        for (int i = 0; i < 300; i++)
        {
            float x = Random.Range(transform.position.x, transform.position.x + gridWorldSize.x);
            float y = Random.Range(transform.position.y, transform.position.y + gridWorldSize.y);
            float z = Random.Range(transform.position.z, transform.position.z + gridWorldSize.z);
            Vector3 randomPoint = new Vector3(x, y, z);
            if (Physics.OverlapSphere(randomPoint, size * .5f).Length == 0)
            {
                return randomPoint;
            }
        }
        return Vector3.zero;
    }

    public Vector3 GetGroundPointInZone(float size)
    {
        Vector3 zonePoint = GetRandomPointInZone(size);
        if (zonePoint == Vector3.zero)
        {
            return zonePoint;
        }
        
        RaycastHit hit;
        // Casts down from one zone height above the point across twice that height; on a miss, hit
        // stays default and its point is the origin.
        Physics.Raycast(zonePoint + Vector3.up * gridWorldSize.y, -Vector3.up, out hit, gridWorldSize.y * 2);
        return hit.point;
    }
    
    private void OnDrawGizmos()
    {
        // The cube is centered at position plus half the size on each axis, so it matches the
        // sampled box.
        Gizmos.DrawWireCube(transform.position + Vector3.right * gridWorldSize.x / 2f + Vector3.up * gridWorldSize.y / 2f + Vector3.forward * gridWorldSize.z / 2f, gridWorldSize);
    }

}
