/*
 * Shows a panel with a challenge text and, when its add button is clicked, schedules a calendar
 * event carrying that text through CalendarScheduler. Show must run before AddEvent so the stored
 * description is set; until then it is null. Button handlers are attached in Awake and removed in
 * OnDestroy, and visibility is handed to PanelBase.
 */
using System;
using Torranor.CalendarScheduler;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

public class CalendarPanel : MonoBehaviour
{
    [SerializeField] private PanelBase _panelBase;
    [SerializeField] private InteractibleButton _closeButton;
    [SerializeField] private InteractibleButton _addEventButton;
    [SerializeField] private TMP_Text _challengeText;
    
    private string _challengeDescription;
    private bool _adding;
    
    public bool IsVisible => _panelBase.IsVisible;
    
    private void Awake()
    {
        _closeButton.OnButtonClick += Hide;
        _addEventButton.OnButtonClick += AddEvent;
    }

    private void OnDestroy()
    {
        _closeButton.OnButtonClick -= Hide;
        _addEventButton.OnButtonClick -= AddEvent;
    }
    
    private async void AddEvent()
    {
        // Ignores clicks while an earlier schedule call is still awaited, so repeated presses
        // don't create duplicate events.
        if (_adding) return;
        
        _adding = true;
        
        // Example: clicked at 10:00 UTC, the event runs from 10:00 to 10:30 UTC the next day, with
        // the reminder at 09:45.
        var start = DateTimeOffset.UtcNow.AddDays(1);
        var end = start + TimeSpan.FromMinutes(30);

        try
        {
            CalendarScheduleResult result = await CalendarScheduler.ScheduleEventAsync(
                new CalendarEventData
                {
                    UniqueId = Guid.NewGuid().ToString("N"),
                    Title = "Rethink Life",
                    Description = _challengeDescription,
                    Location = "In-game",
                    Start = start,
                    End = end,
                    ReminderMinutesBeforeStart = 15
                });

            Debug.Log($"{result.Status}: {result.Message}");
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }

        // Reset after the try/catch so that a failed call still lets the next click through.
        _adding = false;
    }

    public void Show(string challengeDescription)
    {
        _challengeDescription = challengeDescription;
        _challengeText.text = challengeDescription;
        _panelBase?.Show();
    }

    public void Hide()
    {
        _panelBase?.Hide();
    }
}
