using UnityEngine;

namespace Chat
{
    /// <summary>
    /// Keeps a stretched panel inside the screen's safe area, clear of notches, status bars and home indicators.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class SafeAreaFitter : MonoBehaviour
    {
        private RectTransform _rectTransform;

        private Rect _appliedSafeArea;

        private void Awake()
        {
            _rectTransform = GetComponent<RectTransform>();
            Apply();
        }

        // Re-applied whenever the safe area changes, such as on rotation.
        private void Update()
        {
            // Also runs before the first Apply caught a real size, since an unapplied area will
            // not match.
            if (_appliedSafeArea != Screen.safeArea) Apply();
        }

        private void Apply()
        {
            _appliedSafeArea = Screen.safeArea;

            // The safe area is recorded first, so a zero-sized screen is not retried every frame
            // until the area itself changes.
            if (Screen.width <= 0 || Screen.height <= 0) return;

            Vector2 anchorMin = _appliedSafeArea.position;
            Vector2 anchorMax = _appliedSafeArea.position + _appliedSafeArea.size;

            // Pixels into 0-1 anchors; e.g. a 2436 px wide screen with a left inset of 132 gives
            // anchorMin.x ≈ 0.054.
            anchorMin.x /= Screen.width;
            anchorMin.y /= Screen.height;
            anchorMax.x /= Screen.width;
            anchorMax.y /= Screen.height;

            _rectTransform.anchorMin = anchorMin;
            _rectTransform.anchorMax = anchorMax;
            // Zero offsets make the panel match the anchors exactly.
            _rectTransform.offsetMin = Vector2.zero;
            _rectTransform.offsetMax = Vector2.zero;
        }
    }
}
