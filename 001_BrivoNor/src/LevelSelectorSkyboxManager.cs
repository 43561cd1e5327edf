using System.Collections.Generic;
using LitMotion;
using UnityEngine;

public class LevelSelectorSkyboxManager : MonoBehaviour
{
    private const float BLEND_DURATION = 1f;

    [SerializeField] private Material skyboxMaterial;
    [SerializeField] private List<Cubemap> cubemaps;

    private Cubemap currentCubemap;
    private bool secondTextureShown;
    private MotionHandle _blendMotion;

    /// <summary>
    /// Keys 1-3 blend the skybox to the first, second and third cubemap.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1)) BlendToCubemap(cubemaps[0]);
        if (Input.GetKeyDown(KeyCode.Alpha2)) BlendToCubemap(cubemaps[1]);
        if (Input.GetKeyDown(KeyCode.Alpha3)) BlendToCubemap(cubemaps[2]);
    }

    /// <summary>
    /// The material blends between two cubemaps, _Tex at _Blend 0 and _Tex2 at _Blend 1; secondTextureShown tells which one is
    /// shown. The new cubemap goes into the other one and _Blend moves over to it.
    /// </summary>
    private void BlendToCubemap(Cubemap newCubemap)
    {
        if (newCubemap == currentCubemap) return;
        currentCubemap = newCubemap;
        secondTextureShown = !secondTextureShown;

        skyboxMaterial.SetTexture(secondTextureShown ? "_Tex2" : "_Tex", newCubemap);
        if (_blendMotion.IsActive()) _blendMotion.TryCancel();
        _blendMotion = LMotion.Create(skyboxMaterial.GetFloat("_Blend"), secondTextureShown ? 1f : 0f, BLEND_DURATION)
            .Bind(value => skyboxMaterial.SetFloat("_Blend", value));
    }
}
