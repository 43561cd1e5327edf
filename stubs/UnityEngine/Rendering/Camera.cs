// Stand-in for Unity's Camera, Screen, Cursor and TouchScreenKeyboard: called members only, nothing is drawn.
namespace UnityEngine
{
    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public enum CursorMode
    {
        Auto,
        ForceSoftware
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var camera in FindObjectsOfType<Camera>())
                {
                    if (camera.isActiveAndEnabled && camera.CompareTag("MainCamera")) return camera;
                }
                return null;
            }
        }

        /// <summary>A ray from the camera through a screen pixel, for a perspective camera filling the screen.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tanHalf = (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float x = (position.x / Screen.width * 2f - 1f) * tanHalf * Screen.width / Screen.height;
            float y = (position.y / Screen.height * 2f - 1f) * tanHalf;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
        public static Rect safeArea => new Rect(0, 0, width, height);
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
        }
    }

    /// <summary>The on-screen keyboard: only the mobile platforms have one.</summary>
    public class TouchScreenKeyboard
    {
        private static TouchScreenKeyboard _current;

        public string text { get; set; }
        public bool active { get; set; }

        public static bool isSupported => Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
        public static bool visible => isSupported && _current != null && _current.active;

        /// <summary>The bottom 40% of the screen while shown.</summary>
        public static Rect area => visible ? new Rect(0, 0, Screen.width, Screen.height * 0.4f) : new Rect();

        public static TouchScreenKeyboard Open(string text)
        {
            _current = new TouchScreenKeyboard { text = text, active = isSupported };
            return _current;
        }
    }
}
