/*
 * Procedural image modifier that rounds the two corners along one chosen edge with a single radius
 * and leaves the other two square.
 */
using UnityEngine;
using UnityEngine.UI.ProceduralImage;

[ModifierID("Only One Edge")]
public class OnlyOneEdgeModifier : ProceduralImageModifier
{
    [SerializeField]
    float radius;

    [SerializeField]
    ProceduralImageEdge side;

    public float Radius
    {
        get { return radius; }
        set
        {
            radius = value;
            // Each setter marks the vertices dirty so the image redraws with the new shape.
            _Graphic.SetVerticesDirty();
        }
    }

    public ProceduralImageEdge Side
    {
        get
        {
            return side;
        }

        set
        {
            side = value;
            _Graphic.SetVerticesDirty();
        }
    }
    
    public enum ProceduralImageEdge
    {
        Top,
        Bottom,
        Left,
        Right
    }

    

    /// <summary>
    /// The cases imply that x is top-left, y top-right, z bottom-right and w bottom-left. So Top
    /// sets x and y, Right sets y and z, Bottom sets z and w, and Left sets w and x.
    /// </summary>
    public override Vector4 CalculateRadius(Rect imageRect)
    {
        switch (side)
        {
            case ProceduralImageEdge.Top:
                return new Vector4(radius, radius, 0f, 0f);
            case ProceduralImageEdge.Right:
                return new Vector4(0f, radius, radius, 0f);
            case ProceduralImageEdge.Bottom:
                return new Vector4(0f, 0f, radius, radius);
            case ProceduralImageEdge.Left:
                return new Vector4(radius, 0f, 0f, radius);
            // Any value outside the four edges leaves every corner square.
            default:
                return new Vector4(0f, 0f, 0f, 0f);
        }
    }

    
}
