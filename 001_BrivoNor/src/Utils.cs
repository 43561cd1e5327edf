using UnityEngine;

/// <summary>
/// Small helpers shared by the result models.
/// </summary>
public static class Utils
{
    /// <summary>
    /// "VR" while XR is on, otherwise the running platform's name, e.g. "WindowsPlayer".
    /// </summary>
    public static string GetPlatformName() =>
        UnityEngine.XR.XRSettings.enabled ? "VR" : Application.platform.ToString();
}
