// Stand-in for Unity's Rigidbody and the physics step (forces, gravity, damping, resting on colliders, trigger enter): called members only.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    public class Rigidbody : Component
    {
        private static HashSet<(Collider, Collider)> _touchingTriggers = new HashSet<(Collider, Collider)>();

        private Vector3 _acceleration;
        private Vector3 _velocityChange;

        public Vector3 linearVelocity { get; set; }
        public float linearDamping { get; set; }
        public float mass { get; set; } = 1f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }

        /// <summary>Kept for the callers; the stand-in never rotates a body.</summary>
        public bool freezeRotation { get; set; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: _acceleration += force / mass; break;
                case ForceMode.Acceleration: _acceleration += force; break;
                case ForceMode.Impulse: _velocityChange += force / mass; break;
                case ForceMode.VelocityChange: _velocityChange += force; break;
            }
        }

        /// <summary>One physics step, after the scripts' FixedUpdate: moves the bodies, then reports new trigger contacts.</summary>
        internal static void Simulate(float deltaTime)
        {
            var bodies = Object.FindObjectsOfType<Rigidbody>();
            if (bodies.Length == 0)
            {
                _touchingTriggers.Clear(); // trigger contacts need a rigidbody
                return;
            }
            var solids = Physics.Colliders(Physics.AllLayers).FindAll(c => !c.isTrigger);
            foreach (var body in bodies)
            {
                if (!body.isKinematic) body.Integrate(deltaTime, solids);
            }
            RaiseTriggerEnters();
        }

        private void Integrate(float deltaTime, List<Collider> solids)
        {
            Vector3 velocity = linearVelocity + _velocityChange + (_acceleration + (useGravity ? Physics.gravity : Vector3.zero)) * deltaTime;
            velocity *= 1f / (1f + deltaTime * linearDamping);
            _acceleration = _velocityChange = Vector3.zero;
            transform.position += velocity * deltaTime;

            // Pushes this body's sphere and capsule colliders out of the solid colliders and drops the velocity into them.
            foreach (var own in GetComponents<Collider>())
            {
                if (!own.enabled || own.isTrigger) continue;
                Shape shape = own.GetShape();
                // Unlike Unity, box colliders on a body never stop it, so a body whose only
                // colliders are boxes passes straight through solid colliders.
                if (shape.IsBox) continue;
                foreach (var solid in solids)
                {
                    if (solid.attachedRigidbody == this) continue;
                    Shape other = solid.GetShape();
                    Vector3 closest = other.ClosestOnSegment(shape.A, shape.B);
                    float depth = shape.Radius - other.Distance(closest);
                    if (depth <= 0f) continue;
                    Vector3 normal = other.Normal(closest);
                    // Only this body is moved out, and only its own velocity into the solid is
                    // dropped. Another rigidbody it runs into keeps its velocity, whereas Unity
                    // would exchange momentum between the two by their masses.
                    transform.position += normal * depth;
                    shape.A += normal * depth;
                    shape.B += normal * depth;
                    float into = Vector3.Dot(velocity, normal);
                    if (into < 0f) velocity -= normal * into;
                }
            }
            linearVelocity = velocity;
        }

        /// <summary>OnTriggerEnter goes to both objects when a trigger starts to overlap a collider and either has a rigidbody.</summary>
        private static void RaiseTriggerEnters()
        {
            var colliders = Physics.Colliders(Physics.AllLayers);
            var touching = new HashSet<(Collider, Collider)>();
            foreach (var trigger in colliders)
            {
                if (!trigger.isTrigger) continue;
                Shape zone = trigger.GetShape();
                foreach (var other in colliders)
                {
                    if (other.gameObject == trigger.gameObject || (trigger.attachedRigidbody == null && other.attachedRigidbody == null)) continue;
                    if (other.isTrigger && touching.Contains((other, trigger))) continue;
                    if (!zone.Overlaps(other.GetShape())) continue;
                    touching.Add((trigger, other));
                    if (_touchingTriggers.Contains((trigger, other))) continue;
                    trigger.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
                    if (other != null && trigger != null) other.gameObject.SendMessage("OnTriggerEnter", trigger, SendMessageOptions.DontRequireReceiver);
                }
            }
            _touchingTriggers = touching;
        }
    }
}
