using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class InternetChecker : MonoBehaviour
{
    [SerializeField] private float _checkInterval = 10f;
    private bool _isConnected;

    private static InternetChecker _instance;
    public static InternetChecker Instance => _instance != null ? _instance : _instance = FindObjectOfType<InternetChecker>();

    private void Start()
    {
        // Assumed connected until the first check completes, so no warning shows at startup.
        _isConnected = true;
        StartCoroutine(CheckInternetLoop());
    }
    
    private IEnumerator CheckInternetLoop()
    {
        while (true)
        {
            UnityWebRequest request = new UnityWebRequest("https://google.com");
            yield return request.SendWebRequest();
            // Any request error, including a server error response, counts as disconnected.
            _isConnected = request.error == null;
            // Realtime wait keeps checking while the game is paused with timeScale 0.
            yield return new WaitForSecondsRealtime(_checkInterval);
        }
    }
    
    public bool IsConnected => _isConnected;
}
