// Stand-in for Unity's UnityEngine.UI Graphic and Image (uGUI package): called members only, nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color _color = Color.white;

        public virtual Color color
        {
            get => _color;
            set => _color = value;
        }

        /// <summary>Unity rebuilds the mesh on the next canvas update; the stand-in has no mesh.</summary>
        public virtual void SetVerticesDirty() { }

        /// <summary>For the host: shown on screen, that is active and enabled, not fully transparent (its colour and
        /// its canvas groups), and under enabled canvases only.</summary>
        public bool IsShown => IsActive() && color.a > 0f && UIChain.CanvasesEnabled(transform) && UIChain.GroupAlpha(transform) > 0f;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite _sprite;
        [SerializeField] private bool _preserveAspect;

        public Sprite sprite
        {
            get => _sprite;
            set => _sprite = value;
        }

        public bool preserveAspect
        {
            get => _preserveAspect;
            set => _preserveAspect = value;
        }
    }
}
