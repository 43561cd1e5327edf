/*
 * Procedural image modifier with a separate inspector-set radius for each corner, returned
 * unchanged whatever the rect's size.
 */
using UnityEngine;
using UnityEngine.UI.ProceduralImage;

[ModifierID("Free")]
public class FreeModifier : ProceduralImageModifier
{
    [SerializeField]
    private Vector4 radius;
    public Vector4 Radius
    {
        get { return radius; }
        set
        {
            radius = value;
            // Marks the vertices dirty so the image rebuilds with the new radii.
            _Graphic.SetVerticesDirty();
        }
    }
    
    public override Vector4 CalculateRadius(Rect imageRect)
    {
        return radius;
    }

    protected void OnValidate()
    {
        // Applied on inspector edits; each corner is raised to at least zero.
        radius.x = Mathf.Max(0, radius.x);
        radius.y = Mathf.Max(0, radius.y);
        radius.z = Mathf.Max(0, radius.z);
        radius.w = Mathf.Max(0, radius.w);
    }
}
