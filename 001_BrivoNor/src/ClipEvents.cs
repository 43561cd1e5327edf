/*
 * Keeps an inspector-edited list of UnityEvents, each with a start time written as minutes and
 * seconds, which GetSeconds turns into a total second count.
 */
using NaughtyAttributes;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ClipEvents : MonoBehaviour
{
    [SerializeField] public List<EventData> events = new();
}

[System.Serializable]
public class EventData
{
    [SerializeField] string startTimeString = "00:00";
    [SerializeField] public UnityEvent unityEvent;

    public int GetSeconds()
    {
        // format is mm:ss
        string[] timeParts = startTimeString.Split(':');
        int minutes = int.Parse(timeParts[0]);
        int seconds = int.Parse(timeParts[1]);

        // For "01:30" this gives 1 * 60 + 30 = 90; text with no colon or with non-digit parts
        // makes the split index or int.Parse throw.
        return (minutes * 60) + seconds;
    }
}
