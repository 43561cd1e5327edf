// Stand-in for Unity's UnityEngine.Networking.UnityWebRequestAsyncOperation (engine module): called members only.
namespace UnityEngine.Networking
{
    /// <summary>The operation SendWebRequest returns; UnityWebRequest completes it on the main thread.</summary>
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest webRequest)
        {
            this.webRequest = webRequest;
        }

        public UnityWebRequest webRequest { get; }
    }
}
