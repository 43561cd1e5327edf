// Stand-in for Unity's UnityEngine.Networking.DownloadHandler / DownloadHandlerBuffer (engine module): called members only.
namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        /// <summary>The response body, set when the request completes.</summary>
        public byte[] data { get; internal set; }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }
}
