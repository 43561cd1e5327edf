// Stand-in for Unity's UnityEngine.UI ScrollRect and LayoutRebuilder (uGUI package): called members only.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Scrolls its content (a child of the viewport, or of the scroll rect itself when no viewport is set)
    /// by moving the content's anchored position; 0 is the bottom and 1 the top.
    /// </summary>
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private RectTransform _content;
        [SerializeField] private RectTransform _viewport;

        public RectTransform content
        {
            get => _content;
            set => _content = value;
        }

        public RectTransform viewport
        {
            get => _viewport;
            set => _viewport = value;
        }

        private RectTransform View => _viewport != null ? _viewport : (RectTransform)transform;

        /// <summary>Content bottom in the view's space, and the content height never shorter than the view's.</summary>
        private void VerticalBounds(out float viewMin, out float contentMin, out float hidden)
        {
            Rect view = View.rect;
            Rect content = _content.rect;
            float scale = _content.localScale.y;
            viewMin = view.yMin;
            contentMin = _content.localPosition.y + content.yMin * scale;
            float excess = view.height - content.height * scale;
            if (excess > 0f)
            {
                contentMin -= excess * _content.pivot.y;
            }
            hidden = Mathf.Max(0f, content.height * scale - view.height);
        }

        public float verticalNormalizedPosition
        {
            get
            {
                if (_content == null)
                {
                    return 0f;
                }
                VerticalBounds(out float viewMin, out float contentMin, out float hidden);
                if (hidden <= 0f)
                {
                    return viewMin > contentMin ? 1f : 0f;
                }
                return (viewMin - contentMin) / hidden;
            }
            set
            {
                if (_content == null)
                {
                    return;
                }
                VerticalBounds(out float viewMin, out float contentMin, out float hidden);
                float offset = viewMin - value * hidden - contentMin;
                if (Mathf.Abs(offset) > 0.01f)
                {
                    _content.anchoredPosition += new Vector2(0f, offset);
                }
            }
        }
    }

    public static class LayoutRebuilder
    {
        /// <summary>Unity lays out the layout groups and fitters under the rect here; the stand-in has none, so
        /// every rect keeps the size it was given.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
