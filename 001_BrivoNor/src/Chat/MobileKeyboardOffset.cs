using UnityEngine;

namespace Chat
{
    /// <summary>
    /// Lifts a panel stretched along the bottom of its canvas up past the on-screen keyboard, so whatever would
    /// land under the keyboard stays reachable.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class MobileKeyboardOffset : MonoBehaviour
    {
        private RectTransform _rectTransform;
        private Canvas _canvas;

        /// <summary>
        /// -1 can never match a real offset, so the first Update always applies one.
        /// </summary>
        private float _appliedOffset = -1f;

        private void Awake()
        {
            _rectTransform = GetComponent<RectTransform>();
            _canvas = GetComponentInParent<Canvas>();
        }

        private void Update()
        {
            float offset = GetKeyboardOffset();
            if (Mathf.Approximately(offset, _appliedOffset)) return;

            _appliedOffset = offset;
            _rectTransform.offsetMin = new Vector2(_rectTransform.offsetMin.x, offset);
        }

        private float GetKeyboardOffset()
        {
            if (!TouchScreenKeyboard.visible) return 0f;

            Rect area = TouchScreenKeyboard.area;
            if (area.height <= 0f) return 0f;

            if (_canvas == null) _canvas = GetComponentInParent<Canvas>();
            if (_canvas == null) return 0f;

            float scale = _canvas.rootCanvas.scaleFactor;
            if (scale <= 0f) return 0f;

            // Keyboard area is in screen pixels; dividing by the root canvas scale gives canvas
            // units, e.g. 900 px at scale 2 lifts by 450.
            return area.height / scale;
        }
    }
}
