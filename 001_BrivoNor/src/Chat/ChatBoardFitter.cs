/*
 * Anchors a UI panel to one of two preset rectangles inside its parent: the wide set when the
 * parent's width-to-height ratio reaches a threshold, and the tall set otherwise. Offsets are
 * zeroed so the panel fills exactly its anchored area. Apply runs on Awake, on OnEnable and on
 * every dimension change of this RectTransform.
 */
using UnityEngine;

namespace Chat
{
    [RequireComponent(typeof(RectTransform))]
    public class ChatBoardFitter : MonoBehaviour
    {
        [SerializeField] private Vector2 _wideMin = new Vector2(0.17f, 0.11f);
        [SerializeField] private Vector2 _wideMax = new Vector2(0.83f, 0.89f);
        [SerializeField] private Vector2 _tallMin = new Vector2(0.04f, 0.05f);
        [SerializeField] private Vector2 _tallMax = new Vector2(0.96f, 0.95f);

        /// <summary>
        /// Ratio at or above which the wide anchors apply, so a 1920x1080 parent gives 1.78 (wide)
        /// and a 1080x1920 parent gives 0.56 (tall).
        /// </summary>
        [SerializeField] private float _wideThreshold = 1.1f;

        private RectTransform _rectTransform;
        private RectTransform _parentRect;
        private bool _applying;

        private void Awake()
        {
            Apply();
        }

        private void OnEnable()
        {
            Apply();
        }

        private void OnRectTransformDimensionsChange()
        {
            Apply();
        }

        private void Apply()
        {
            // Writing the anchors resizes this rect, which can call back into Apply through
            // OnRectTransformDimensionsChange, and this flag drops that nested call.
            if (_applying)
            {
                return;
            }
            if (_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }
            if (_parentRect == null)
            {
                _parentRect = _rectTransform.parent as RectTransform;
            }
            if (_parentRect == null)
            {
                return;
            }
            Rect parentArea = _parentRect.rect;
            // A parent that has not been laid out yet can report zero size, and returning here
            // avoids dividing by zero in the ratio.
            if (parentArea.width <= 0f || parentArea.height <= 0f)
            {
                return;
            }

            bool wide = (parentArea.width / parentArea.height) >= _wideThreshold;
            Vector2 anchorMin = wide ? _wideMin : _tallMin;
            Vector2 anchorMax = wide ? _wideMax : _tallMax;

            if (_rectTransform.anchorMin == anchorMin && _rectTransform.anchorMax == anchorMax
                && _rectTransform.offsetMin == Vector2.zero && _rectTransform.offsetMax == Vector2.zero)
            {
                return;
            }

            _applying = true;
            _rectTransform.anchorMin = anchorMin;
            _rectTransform.anchorMax = anchorMax;
            _rectTransform.offsetMin = Vector2.zero;
            _rectTransform.offsetMax = Vector2.zero;
            _applying = false;
        }
    }
}
