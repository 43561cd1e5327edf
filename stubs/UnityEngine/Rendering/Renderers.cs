// Stand-in for Unity's renderers (Renderer, MeshRenderer, SpriteRenderer, LineRenderer): called members only, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private Material _material;
        private bool _ownsMaterial;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }

        /// <summary>Visible while enabled on an active object (the stand-in does no culling).</summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;

        public Material sharedMaterial
        {
            get => _material;
            set
            {
                _material = value;
                _ownsMaterial = false;
            }
        }

        /// <summary>As in Unity, the first read copies the shared material into this renderer's own instance.</summary>
        public Material material
        {
            get
            {
                if (!_ownsMaterial && _material != null) _material = new Material(_material);
                _ownsMaterial = true;
                return _material;
            }
            set
            {
                _material = value;
                _ownsMaterial = true;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        private readonly List<Vector3> _positions = new List<Vector3>();

        public int positionCount
        {
            get => _positions.Count;
            set
            {
                while (_positions.Count < value) _positions.Add(Vector3.zero);
                if (_positions.Count > value) _positions.RemoveRange(value, _positions.Count - value);
            }
        }

        public void SetPosition(int index, Vector3 position) => _positions[index] = position;
    }
}
