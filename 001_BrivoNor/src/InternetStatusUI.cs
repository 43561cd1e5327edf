/*
 * Shows the lost-connection object whenever InternetChecker reports no connection, checking every
 * frame.
 */
using UnityEngine;

public class InternetStatusUI : MonoBehaviour
{
    [Tooltip("The text to appear/dissapear upon connection lost/regained.")] [SerializeField] private GameObject lostConnectionText;

    private void Update()
    {
        lostConnectionText.SetActive(!InternetChecker.Instance.IsConnected);
    }
}
