// Stand-in for Unity's UnityEngine.XR.XRSettings: called members only; no headset, tests may set it.
namespace UnityEngine.XR
{
    public static class XRSettings
    {
        public static bool enabled { get; set; }
    }
}
