// Stand-in for Unity's Gizmos (editor scene-view drawing): called members only, all no-ops.
namespace UnityEngine
{
    public static class Gizmos
    {
        /// <summary>
        /// Both start as default values, not Unity's white and identity matrix.
        /// </summary>
        public static Color color { get; set; }
        public static Matrix4x4 matrix { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling, Color tint) { }
    }
}
