/*
 * Polls a URL every _checkInterval real seconds and stores whether the last request came back
 * without error. The flag starts true so nothing reports a loss before the first reply, and the
 * unscaled wait keeps polling while time is paused.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class InternetChecker : MonoBehaviour
{
    [SerializeField] private float _checkInterval = 10f;
    [SerializeField] private string _checkUrl = "https://google.com";
    private bool _isConnected;

    private static InternetChecker _instance;
    public static InternetChecker Instance => _instance != null ? _instance : _instance = FindObjectOfType<InternetChecker>();

    private void Start()
    {
        _isConnected = true;
        StartCoroutine(CheckInternetLoop());
    }
    
    private IEnumerator CheckInternetLoop()
    {
        while (true)
        {
            UnityWebRequest request = new UnityWebRequest(_checkUrl);
            yield return request.SendWebRequest();
            // Any error, including an HTTP error status, counts as disconnected.
            _isConnected = request.error == null;
            request.Dispose();
            yield return new WaitForSecondsRealtime(_checkInterval);
        }
    }
    
    public bool IsConnected => _isConnected;
}
