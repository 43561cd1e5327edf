// Stand-in for Unity's Universal Render Pipeline (UnityEngine.Rendering.Universal): called members only.
namespace UnityEngine.Rendering.Universal
{
    public class UniversalRenderPipelineAsset
    {
        public float renderScale { get; set; } = 1f;
    }

    public static class UniversalRenderPipeline
    {
        public static UniversalRenderPipelineAsset asset { get; } = new UniversalRenderPipelineAsset();
    }
}
