/*
 * Changes only the vertical anchored position of the referenced RectTransform and keeps its
 * current horizontal value.
 */
using UnityEngine;

public class RectTransformHandler : MonoBehaviour
{
    [SerializeField]
    private RectTransform _rectTransform;

    public void UpdateAnchoredPositionY(float anchoredPositionY)
    {
        _rectTransform.anchoredPosition = new Vector2(_rectTransform.anchoredPosition.x, anchoredPositionY);
    }
}
