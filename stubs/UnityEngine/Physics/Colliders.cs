// Stand-in for Unity's colliders (Collider, BoxCollider, CapsuleCollider), LayerMask and PhysicsMaterial: called members only.
namespace UnityEngine
{
    public struct LayerMask
    {
        public int value { get; set; }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int mask) => new LayerMask { value = mask };
    }

    public enum PhysicsMaterialCombine
    {
        Average,
        Minimum,
        Multiply,
        Maximum
    }

    /// <summary>Kept for the callers; the stand-in's bodies slide without friction.</summary>
    public class PhysicsMaterial : Object
    {
        public PhysicsMaterialCombine frictionCombine { get; set; }
    }

    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        /// <summary>The collider in world space, from its transform.</summary>
        internal abstract Shape GetShape();
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Shape GetShape()
        {
            Vector3 scale = transform.lossyScale;
            Vector3 half = Vector3.Scale(size, new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z))) * 0.5f;
            return Shape.Box(transform.TransformPoint(center), transform.rotation, half);
        }
    }

    /// <summary>A capsule along the local Y axis.</summary>
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;

        internal override Shape GetShape()
        {
            Vector3 scale = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.z));
            float half = Mathf.Max(0f, height * Mathf.Abs(scale.y) * 0.5f - r);
            Vector3 c = transform.TransformPoint(center);
            // The axis is always local Y here, while Unity's CapsuleCollider also has a direction
            // setting for X or Z, which this stub lacks.
            Vector3 axis = transform.rotation * Vector3.up * half;
            return Shape.Segment(c - axis, c + axis, r);
        }
    }

    /// <summary>
    /// A convex shape in world space: an oriented box, or the points within Radius of the segment A-B
    /// (a sphere when A == B).
    /// </summary>
    internal struct Shape
    {
        public bool IsBox;
        public Vector3 A, B, HalfExtents;
        public Quaternion Rotation;
        public float Radius;

        public static Shape Box(Vector3 center, Quaternion rotation, Vector3 halfExtents) =>
            new Shape { IsBox = true, A = center, B = center, Rotation = rotation, HalfExtents = halfExtents };

        public static Shape Segment(Vector3 a, Vector3 b, float radius) => new Shape { A = a, B = b, Radius = radius };

        /// <summary>Signed distance from the shape's surface (negative inside).</summary>
        public float Distance(Vector3 p)
        {
            if (!IsBox)
            {
                Vector3 ab = B - A;
                float t = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector3.Dot(p - A, ab) / ab.sqrMagnitude) : 0f;
                return (p - (A + ab * t)).magnitude - Radius;
            }
            Vector3 q = Quaternion.Inverse(Rotation) * (p - A);
            Vector3 d = new Vector3(Mathf.Abs(q.x) - HalfExtents.x, Mathf.Abs(q.y) - HalfExtents.y, Mathf.Abs(q.z) - HalfExtents.z);
            float inside = Mathf.Min(Mathf.Max(d.x, Mathf.Max(d.y, d.z)), 0f);
            return Vector3.Max(d, Vector3.zero).magnitude + inside;
        }

        /// <summary>The outward surface normal near p.</summary>
        public Vector3 Normal(Vector3 p)
        {
            const float h = 1e-3f;
            return new Vector3(
                Distance(p + Vector3.right * h) - Distance(p - Vector3.right * h),
                Distance(p + Vector3.up * h) - Distance(p - Vector3.up * h),
                Distance(p + Vector3.forward * h) - Distance(p - Vector3.forward * h)).normalized;
        }

        /// <summary>The point of segment a-b closest to this shape (the distance is convex along it).</summary>
        public Vector3 ClosestOnSegment(Vector3 a, Vector3 b)
        {
            float lo = 0f, hi = 1f;
            for (int i = 0; i < 40 && (b - a).sqrMagnitude > 0f; i++)
            {
                float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                if (Distance(Vector3.LerpUnclamped(a, b, m1)) < Distance(Vector3.LerpUnclamped(a, b, m2))) hi = m2;
                else lo = m1;
            }
            return Vector3.LerpUnclamped(a, b, (lo + hi) * 0.5f);
        }

        public bool Overlaps(Shape other)
        {
            if (!IsBox) return other.Distance(other.ClosestOnSegment(A, B)) <= Radius;
            if (!other.IsBox) return other.Overlaps(this);
            return BoxesOverlap(this, other);
        }

        /// <summary>Separating-axis test of two oriented boxes.</summary>
        private static bool BoxesOverlap(Shape a, Shape b)
        {
            Vector3[] axesA = { a.Rotation * Vector3.right, a.Rotation * Vector3.up, a.Rotation * Vector3.forward };
            Vector3[] axesB = { b.Rotation * Vector3.right, b.Rotation * Vector3.up, b.Rotation * Vector3.forward };
            float[] halfA = { a.HalfExtents.x, a.HalfExtents.y, a.HalfExtents.z };
            float[] halfB = { b.HalfExtents.x, b.HalfExtents.y, b.HalfExtents.z };
            Vector3 offset = b.A - a.A;
            bool Separated(Vector3 axis)
            {
                if (axis.sqrMagnitude < 1e-10f) return false;
                float ra = 0f, rb = 0f;
                for (int i = 0; i < 3; i++)
                {
                    ra += Mathf.Abs(Vector3.Dot(axesA[i], axis)) * halfA[i];
                    rb += Mathf.Abs(Vector3.Dot(axesB[i], axis)) * halfB[i];
                }
                return Mathf.Abs(Vector3.Dot(offset, axis)) > ra + rb;
            }
            for (int i = 0; i < 3; i++)
            {
                if (Separated(axesA[i]) || Separated(axesB[i])) return false;
                for (int j = 0; j < 3; j++)
                {
                    if (Separated(Vector3.Cross(axesA[i], axesB[j]))) return false;
                }
            }
            return true;
        }
    }
}
