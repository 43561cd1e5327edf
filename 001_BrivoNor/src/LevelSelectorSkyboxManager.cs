using System.Collections.Generic;
using UnityEngine;

public class LevelSelectorSkyboxManager : MonoBehaviour
{
    [SerializeField] private Material skyboxMaterial;
    [SerializeField] private List<Cubemap> cubemaps;

    private Cubemap currentCubemap;
    private bool state;

    /// <summary>
    /// The key results are thrown away, so this loop and BlendToCubemap change nothing but a flag.
    /// </summary>
    private void Update()
    {
        Input.GetKeyDown(KeyCode.Alpha1);
        Input.GetKeyDown(KeyCode.Alpha2);
        Input.GetKeyDown(KeyCode.Alpha3);
    }

    private void BlendToCubemap(Cubemap newCubemap)
    {
        state = !state;
    }
}
