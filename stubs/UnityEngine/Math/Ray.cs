// Stand-in for Unity's UnityEngine.Ray (engine): called members only.
namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 _direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            _direction = direction.normalized;
        }

        public Vector3 origin { get; set; }

        // Always stored normalized, as in Unity.
        public Vector3 direction
        {
            get => _direction;
            set => _direction = value.normalized;
        }

        public override string ToString() => $"Origin: {origin}, Dir: {_direction}";
    }
}
