/*
 * Flattens an event and its options into a flat object that Unity's JsonUtility can serialize for
 * native code. Both times become Unix milliseconds, the nullable reminder becomes a flag plus a
 * value, and the save mode enum becomes its name.
 */
using System;
using UnityEngine;

namespace Torranor.CalendarScheduler
{
    [Serializable]
    internal sealed class CalendarNativePayload
    {
        /// <summary>
        /// JsonUtility writes these lowercase field names as the JSON keys.
        /// </summary>
        public string operationId;
        public string uniqueId;
        public string title;
        public string description;
        public string location;
        public string timeZoneId;
        public string url;
        public long startUnixMilliseconds;
        public long endUnixMilliseconds;
        public bool isAllDay;
        public bool hasReminder;
        public int reminderMinutesBeforeStart;
        public bool allowNativeEditorFallback;
        public string saveMode;

        public static CalendarNativePayload FromEvent(CalendarEventData eventData, CalendarScheduleOptions options, string operationId)
        {
            // Writes the new id back into the caller's event, so later payloads or ICS output for
            // the same object reuse it.
            if (string.IsNullOrWhiteSpace(eventData.UniqueId))
            {
                eventData.UniqueId = Guid.NewGuid().ToString("N");
            }

            return new CalendarNativePayload
            {
                operationId = operationId,
                uniqueId = eventData.UniqueId,
                title = eventData.Title,
                description = eventData.Description,
                location = eventData.Location,
                timeZoneId = eventData.TimeZoneId,
                url = eventData.Url,
                startUnixMilliseconds = eventData.Start.ToUnixTimeMilliseconds(),
                endUnixMilliseconds = eventData.End.ToUnixTimeMilliseconds(),
                isAllDay = eventData.IsAllDay,
                hasReminder = eventData.ReminderMinutesBeforeStart.HasValue,
                reminderMinutesBeforeStart = eventData.ReminderMinutesBeforeStart.GetValueOrDefault(),
                allowNativeEditorFallback = options.AllowNativeEditorFallback,
                saveMode = options.SaveMode.ToString()
            };
        }

        public string ToJson()
        {
            return JsonUtility.ToJson(this);
        }
    }
}
