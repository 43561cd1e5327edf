/*
 * While the left mouse button is held, the outline's scale grows uniformly each frame toward
 * maxSize; otherwise it shrinks toward minSize, at speeds scaled by frame time.
 */
using UnityEngine;

public class OutlineManager : MonoBehaviour
{
    [Header("Variables")]
    [SerializeField] private float growthSpeed;
    [SerializeField] private float shrinkSpeed;
    [SerializeField] private Vector3 maxSize;
    [SerializeField] private Vector3 minSize;

    [Header("References")]
    [SerializeField] private Transform outline;

    // Update is called once per frame
    private void Update()
    {
        if (Input.GetMouseButton(0))
        {
            Grow();
        }
        else
        {
            Shrink();
        }
    }

    private void Grow()
    {
        if (outline.localScale != maxSize)
        {
            outline.localScale += Vector3.one * Time.deltaTime * growthSpeed;
            // Clamping is per component, so axes that start at different values reach their limits
            // on different frames. The != check uses Unity's approximate Vector3 equality.
            outline.localScale = Vector3.Min(outline.localScale, maxSize);
        }
    }

    private void Shrink()
    {
        if (outline.localScale != minSize)
        {
            outline.localScale -= Vector3.one * Time.deltaTime * shrinkSpeed;
            outline.localScale = Vector3.Max(outline.localScale, minSize);
        }
    }
}
