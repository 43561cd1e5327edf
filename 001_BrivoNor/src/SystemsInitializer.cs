/*
 * Before the first scene loads, creates the "Systems" resource and keeps it alive across scene
 * loads.
 */
using UnityEngine;

public static class SystemsInitializer
{
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void Execute()
    {
        var system = Object.Instantiate(Resources.Load("Systems"));

        Object.DontDestroyOnLoad(system);
    }
}
