/*
 * Fires UnityEvents at set times during the intro video. Start picks the first bundle whose
 * AssociatedName occurs in the intro name returned by IntroManager. Update then compares the
 * player time with the next event's time and invokes at most one event per frame, in list order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Video;
using NaughtyAttributes;

public class VideoEventsManager : MonoBehaviour
{
    [Header("Scene References")]
    [SerializeField] IntroManager _introManager;
    [SerializeField] VideoPlayer _videoPlayer;

    [Header("Events")]
    [SerializeField] List<EventsBundle> _eventsBundles;

    /// <summary>
    /// Shares the bundle's list, and _currentEventIndex points at the next event that has not fired
    /// yet.
    /// </summary>
    List<TimeEvent> _events; // stores events for the current video
    int _currentEventIndex;

    [Serializable] public class EventsBundle // defines a series of events connected to a certain intro
    {
        [SerializeField] public string AssociatedName;
        [SerializeField] public List<TimeEvent> AssociatedEvents;
    }
    [Serializable] public class TimeEvent
    {
        [SerializeField] string startTimeString = "00:00";
        [SerializeField] public UnityEvent unityEvent;

        /// <summary>
        /// Minutes, seconds and an optional millisecond part. "01:02.500" gives 62.5, but "01:02.5"
        /// gives 62.005, because the last part is read as whole milliseconds.
        /// </summary>
        public double GetTime()
        {
            // format expected: mm:ss.mmm
            string[] timeParts = startTimeString.Split(new char[] { ':', '.' });

            int minutes = 0;
            int seconds = 0;
            int milliSeconds = 0;

            if(timeParts.Length >= 1)
                minutes = int.Parse(timeParts[0]);

            if(timeParts.Length >= 2)
                seconds = int.Parse(timeParts[1]);

            if(timeParts.Length >= 3)
                milliSeconds = int.Parse(timeParts[2]);

            return (minutes * 60) + seconds + (milliSeconds/1000f);
        }
    }

    /// <summary>
    /// Every string contains the empty string, so a bundle with an empty AssociatedName matches any
    /// intro and shadows the bundles after it.
    /// </summary>
    void GetCorrespondingEvents()
    {
        string intro = _introManager.GetIntroNameForNextScene();
        foreach(var bundle in _eventsBundles)
        {
            if(intro.Contains(bundle.AssociatedName))
            {
                _events = bundle.AssociatedEvents;
                break;
            }
        }

        Debug.Log(_events != null ? "Events were found for the current intro." : "No events found for the current intro.");
    }

    private void Start()
    {
        GetCorrespondingEvents();
    }

    private void Update()
    {
        // The list must be in ascending time order. An earlier time placed later in the list fires
        // only after every event before it.
        if(_events == null || _currentEventIndex >= _events.Count) return;

        if(_videoPlayer.time > _events[_currentEventIndex].GetTime())
        {
            // The index moves forward before Invoke, so an event whose handler throws is not
            // retried on the next frame.
            _currentEventIndex++;
            _events[_currentEventIndex-1].unityEvent.Invoke();
        }
    }

    [Button]
    void LogCurrentVideoTime()
    {
        Debug.Log("Current video time: " + _videoPlayer.time);
    }
}
