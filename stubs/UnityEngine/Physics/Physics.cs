// Stand-in for Unity's Physics queries (ray and sphere casts, box and sphere overlaps): called members only.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
    }

    /// <summary>
    /// Queries run against every enabled collider on an active object whose layer is in the mask (triggers
    /// included, as Unity's default queriesHitTriggers); casts march along the ray by the shapes' distances.
    /// </summary>
    public static class Physics
    {
        public const int AllLayers = -1;
        public const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>How near a cast must come to a surface to touch it; a cast that starts this near starts on it.</summary>
        private const float Contact = 1e-4f;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers) =>
            Nearest(origin, direction, 0f, maxDistance, layerMask, out hitInfo);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Nearest(ray.origin, ray.direction, 0f, maxDistance, layerMask, out hitInfo);

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers) =>
            Nearest(ray.origin, ray.direction, radius, maxDistance, layerMask, out hitInfo);

        public static bool SphereCast(Ray ray, float radius, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Nearest(ray.origin, ray.direction, radius, maxDistance, layerMask, out _);

        public static int SphereCastNonAlloc(Ray ray, float radius, RaycastHit[] results, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers) =>
            SphereCastNonAlloc(ray.origin, radius, ray.direction, results, maxDistance, layerMask);

        public static int SphereCastNonAlloc(Vector3 origin, float radius, Vector3 direction, RaycastHit[] results,
            float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            int count = 0;
            foreach (var hit in CastAll(origin, direction, radius, maxDistance, layerMask, true))
            {
                if (count == results.Length) break;
                results[count++] = hit;
            }
            return count;
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = AllLayers) =>
            Overlap(Shape.Box(center, orientation, halfExtents), layerMask).ToArray();

        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = DefaultRaycastLayers) =>
            Overlap(Shape.Box(center, orientation, halfExtents), layerMask).Count > 0;

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) =>
            Overlap(Shape.Segment(position, position, radius), layerMask).ToArray();

        /// <summary>The enabled colliders on active objects whose layer is in the mask.</summary>
        internal static List<Collider> Colliders(int layerMask)
        {
            var colliders = new List<Collider>();
            foreach (var collider in Object.FindObjectsOfType<Collider>())
            {
                if (collider.enabled && (layerMask & (1 << collider.gameObject.layer)) != 0) colliders.Add(collider);
            }
            return colliders;
        }

        private static List<Collider> Overlap(Shape query, int layerMask) =>
            Colliders(layerMask).FindAll(collider => query.Overlaps(collider.GetShape()));

        private static bool Nearest(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask, out RaycastHit nearest)
        {
            nearest = default;
            foreach (var hit in CastAll(origin, direction, radius, maxDistance, layerMask, false))
            {
                if (nearest.collider == null || hit.distance < nearest.distance) nearest = hit;
            }
            return nearest.collider != null;
        }

        /// <summary>
        /// Sphere tracing: the cast advances by each shape's distance until it touches the surface. A collider the
        /// ray or sphere starts in (or on, as the camera on its own body's top) is missed, except by the all-hits casts,
        /// which report it at distance 0, point zero.
        /// </summary>
        private static List<RaycastHit> CastAll(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask,
            bool startOverlaps)
        {
            var hits = new List<RaycastHit>();
            direction = direction.normalized;
            float limit = Mathf.Min(maxDistance, 1e5f);
            foreach (var collider in Colliders(layerMask))
            {
                Shape shape = collider.GetShape();
                float gap = shape.Distance(origin) - radius;
                if (gap < Contact)
                {
                    if (startOverlaps) hits.Add(new RaycastHit { collider = collider, normal = -direction });
                    continue;
                }
                float travelled = 0f;
                for (int i = 0; i < 512 && travelled <= limit; i++)
                {
                    Vector3 p = origin + direction * travelled;
                    gap = shape.Distance(p) - radius;
                    if (gap < Contact)
                    {
                        Vector3 normal = shape.Normal(p);
                        hits.Add(new RaycastHit
                        {
                            collider = collider, distance = travelled, normal = normal, point = p - normal * (gap + radius)
                        });
                        break;
                    }
                    travelled += gap;
                }
            }
            return hits;
        }
    }
}
