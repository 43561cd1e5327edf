/*
 * Scrolls a credits content rect upward through its parent viewport at a fixed speed. It starts at
 * minus the viewport's height and ends once it passes the content's height, then either restarts
 * or disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsScroller : MonoBehaviour
{
    [SerializeField] private RectTransform _content;
    [SerializeField] private float _scrollSpeed = 100f;
    [SerializeField] private bool _loop = true;

    private RectTransform _viewport;
    private float _startY;
    private float _endY;

    private void Awake()
    {
        _viewport = _content.parent as RectTransform;
    }

    private void OnEnable()
    {
        // Force layout to get correct sizes
        LayoutRebuilder.ForceRebuildLayoutImmediate(_content);

        // Both limits come from the rebuilt sizes: with a 600-high viewport and 2000-high content,
        // y runs from -600 to 2000.
        _startY = -_viewport.rect.height;
        _endY = _content.rect.height;

        _content.anchoredPosition = new Vector2(_content.anchoredPosition.x, _startY);
    }

    private void Update()
    {
        Vector2 pos = _content.anchoredPosition;
        pos.y += _scrollSpeed * Time.deltaTime;

        if (pos.y >= _endY)
        {
            if (_loop)
            {
                pos.y = _startY;
            }
            else
            {
                // Disabling stops Update; enabling the component again runs OnEnable, which resets
                // the position.
                enabled = false;
            }
        }

        _content.anchoredPosition = pos;
    }
}
