/*
 * Procedural image modifier that applies one inspector-set radius to all four corners, regardless
 * of rect size.
 */
using UnityEngine;
using UnityEngine.UI.ProceduralImage;

[ModifierID("Uniform")]
public class UniformModifier : ProceduralImageModifier
{
    [SerializeField]
    private float radius;
    public float Radius
    {
        get { return radius; }
        set
        {
            radius = value;
            // Marks the vertices dirty so the image redraws with the new radius.
            _Graphic.SetVerticesDirty();
        }
    }

    public override Vector4 CalculateRadius(Rect imageRect)
    {
        var r = radius;
        return new Vector4(r, r, r, r);
    }
}
