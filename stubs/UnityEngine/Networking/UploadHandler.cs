// Stand-in for Unity's UnityEngine.Networking.UploadHandler / UploadHandlerRaw (engine module): called members only.
namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        /// <summary>The request body sent by UnityWebRequest.</summary>
        internal byte[] Data { get; set; }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            Data = data;
        }
    }
}
