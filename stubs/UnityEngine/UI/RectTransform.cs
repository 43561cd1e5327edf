// Stand-in for Unity's RectTransform (engine): called members only.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A rect placed against its parent's rect. The anchored position is the pivot's offset from the anchor
    /// reference point (the parent-rect point between anchorMin and anchorMax, taken at the pivot), kept in
    /// localPosition. Changing anchors, size or pivot keeps the anchored positions of this rect and everything
    /// under it, and sends OnRectTransformDimensionsChange where a rect's size changed. A root canvas in screen
    /// space has the screen's size divided by its scale factor.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        [SerializeField] private Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 _sizeDelta = new Vector2(100f, 100f);
        [SerializeField] private Vector2 _pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMin
        {
            get => _anchorMin;
            set => Reshape(() => _anchorMin = value);
        }

        public Vector2 anchorMax
        {
            get => _anchorMax;
            set => Reshape(() => _anchorMax = value);
        }

        public Vector2 pivot
        {
            get => _pivot;
            set => Reshape(() => _pivot = value);
        }

        public Vector2 sizeDelta
        {
            get => CanvasSize(out Vector2 size) ? size : _sizeDelta;
            set => Reshape(() => _sizeDelta = value);
        }

        public Vector2 anchoredPosition
        {
            get
            {
                Vector2 reference = AnchorReference();
                return new Vector2(localPosition.x - reference.x, localPosition.y - reference.y);
            }
            set
            {
                Vector2 reference = AnchorReference();
                localPosition = new Vector3(reference.x + value.x, reference.y + value.y, localPosition.z);
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = Size();
                return new Rect(-_pivot.x * size.x, -_pivot.y * size.y, size.x, size.y);
            }
        }

        /// <summary>The lower left corner's offset from the lower left anchor.</summary>
        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDelta, _pivot);
            set
            {
                Vector2 offset = value - offsetMin;
                Reshape(() => _sizeDelta -= offset, Vector2.Scale(offset, Vector2.one - _pivot));
            }
        }

        /// <summary>The upper right corner's offset from the upper right anchor.</summary>
        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - _pivot);
            set
            {
                Vector2 offset = value - offsetMax;
                Reshape(() => _sizeDelta += offset, Vector2.Scale(offset, _pivot));
            }
        }

        private RectTransform ParentRect => parent as RectTransform;

        private Vector2 Size()
        {
            RectTransform parentRect = ParentRect;
            Vector2 parentSize = parentRect != null ? parentRect.rect.size : Vector2.zero;
            return Vector2.Scale(parentSize, _anchorMax - _anchorMin) + sizeDelta;
        }

        private Vector2 AnchorReference()
        {
            RectTransform parentRect = ParentRect;
            if (parentRect == null)
            {
                return Vector2.zero;
            }
            Rect area = parentRect.rect;
            Vector2 anchor = new Vector2(Mathf.Lerp(_anchorMin.x, _anchorMax.x, _pivot.x), Mathf.Lerp(_anchorMin.y, _anchorMax.y, _pivot.y));
            return area.min + Vector2.Scale(area.size, anchor);
        }

        private bool CanvasSize(out Vector2 size)
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas != null && canvas.renderMode != RenderMode.WorldSpace && canvas.isRootCanvas)
            {
                float scale = canvas.scaleFactor > 0f ? canvas.scaleFactor : 1f;
                size = new Vector2(Screen.width / scale, Screen.height / scale);
                return true;
            }
            size = default;
            return false;
        }

        /// <summary>Applies change, then puts back the anchored positions (this one moved by shift).</summary>
        private void Reshape(System.Action change, Vector2 shift = default)
        {
            var before = new List<(RectTransform rect, Vector2 anchored, Vector2 size)>();
            Collect(this, before);
            change();
            foreach (var entry in before)
            {
                entry.rect.anchoredPosition = entry.rect == this ? entry.anchored + shift : entry.anchored;
            }
            foreach (var entry in before)
            {
                if (entry.rect.rect.size != entry.size && entry.rect.gameObject.activeInHierarchy)
                {
                    entry.rect.gameObject.SendMessage("OnRectTransformDimensionsChange", null, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        private static void Collect(RectTransform rectTransform, List<(RectTransform, Vector2, Vector2)> into)
        {
            into.Add((rectTransform, rectTransform.anchoredPosition, rectTransform.rect.size));
            for (int i = 0; i < rectTransform.childCount; i++)
            {
                if (rectTransform.GetChild(i) is RectTransform child)
                {
                    Collect(child, into);
                }
            }
        }
    }
}
