using UnityEngine;

namespace UnityEngine.UI.ProceduralImage
{
    /// <summary>
    /// At most one modifier per GameObject.
    /// </summary>
    [DisallowMultipleComponent()]
    public abstract class ProceduralImageModifier : MonoBehaviour
    {
        protected Graphic graphic;

        /// <summary>
        /// Fetches the Graphic on this GameObject on first use and caches it. Unity's null check
        /// re-fetches it if the cached one was destroyed.
        /// </summary>
        protected Graphic _Graphic
        {
            get
            {
                if (graphic == null)
                {
                    graphic = GetComponent<Graphic>();
                }
                return graphic;
            }
        }

        /// <summary>
        /// Calculates the radius of the rounded corners in world space
        /// </summary>
        /// <param name="imageRect">The bounds of the image in world space</param>
        /// <returns>Vector 4 representing the radius of the corners.</returns>
        public abstract Vector4 CalculateRadius(Rect imageRect);
    }
}
