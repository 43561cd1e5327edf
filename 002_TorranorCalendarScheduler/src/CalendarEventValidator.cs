/*
 * Checks an event before it is scheduled or written as ICS, and returns null when every rule
 * passes. Otherwise it returns an InvalidEventData result with the message and code of the first
 * rule that failed. The order is fixed: presence, date order and span, all-day midnight, reminder
 * range, time zone shape, URL form, then string lengths. An event with both an empty title and a
 * bad URL therefore reports only TITLE_EMPTY.
 */
using System;
using System.Text.RegularExpressions;

namespace Torranor.CalendarScheduler
{
    internal static class CalendarEventValidator
    {
        /// <summary>
        /// Accepts one or more segments of letters, digits, underscore, plus or hyphen, separated
        /// by single slashes, such as "Europe/Bucharest" or "UTC". It checks the shape only, not
        /// whether the zone exists.
        /// </summary>
        private static readonly Regex IanaTimeZonePattern =
            new Regex("^[A-Za-z0-9_+\\-]+(?:/[A-Za-z0-9_+\\-]+)*$", RegexOptions.Compiled);

        public static CalendarScheduleResult Validate(CalendarEventData eventData)
        {
            if (eventData == null)
            {
                return Invalid("Event data is required.", "EVENT_NULL");
            }

            if (string.IsNullOrWhiteSpace(eventData.Title))
            {
                return Invalid("Event title is required.", "TITLE_EMPTY");
            }

            // default(DateTimeOffset) is midnight of year 1 at offset zero, and it is treated here
            // as a time that was never set.
            if (eventData.Start == default(DateTimeOffset) || eventData.End == default(DateTimeOffset))
            {
                return Invalid("Event start and end times are required.", "DATES_DEFAULT");
            }

            // Equal start and end are rejected as well, so an event with zero length fails here.
            if (eventData.End <= eventData.Start)
            {
                return Invalid("Event end time must be later than the start time.", "END_NOT_AFTER_START");
            }

            // 3660 days is roughly ten years.
            if (eventData.End - eventData.Start > TimeSpan.FromDays(3660))
            {
                return Invalid("Event duration is unreasonably long.", "DURATION_TOO_LONG");
            }

            // TimeOfDay is read from each offset's own clock time. So 00:00+03:00 passes, even
            // though the same instant is 21:00 UTC on the previous day.
            if (eventData.IsAllDay && (eventData.Start.TimeOfDay != TimeSpan.Zero || eventData.End.TimeOfDay != TimeSpan.Zero))
            {
                return Invalid("All-day events must start and end at midnight.", "ALL_DAY_NOT_MIDNIGHT");
            }

            if (eventData.ReminderMinutesBeforeStart.HasValue)
            {
                var reminder = eventData.ReminderMinutesBeforeStart.Value;
                // 40320 minutes is 28 days (28 × 24 × 60).
                if (reminder < 0 || reminder > 40320)
                {
                    return Invalid("Reminder minutes must be between 0 and 40320.", "REMINDER_OUT_OF_RANGE");
                }
            }

            if (!string.IsNullOrWhiteSpace(eventData.TimeZoneId) && !IanaTimeZonePattern.IsMatch(eventData.TimeZoneId))
            {
                return Invalid("TimeZoneId must be an IANA-style identifier such as Europe/Bucharest.", "TIMEZONE_INVALID");
            }

            if (!string.IsNullOrWhiteSpace(eventData.Url) && !Uri.TryCreate(eventData.Url, UriKind.Absolute, out _))
            {
                return Invalid("Event URL must be an absolute URL.", "URL_INVALID");
            }

            // The lengths are checked last, so Title is already known to be non-blank here.
            return ValidateStringLengths(eventData);
        }

        private static CalendarScheduleResult ValidateStringLengths(CalendarEventData eventData)
        {
            if (eventData.Title.Length > 512)
            {
                return Invalid("Event title is too long.", "TITLE_TOO_LONG");
            }

            if (eventData.Description != null && eventData.Description.Length > 8192)
            {
                return Invalid("Event description is too long.", "DESCRIPTION_TOO_LONG");
            }

            if (eventData.Location != null && eventData.Location.Length > 1024)
            {
                return Invalid("Event location is too long.", "LOCATION_TOO_LONG");
            }

            if (eventData.Url != null && eventData.Url.Length > 2048)
            {
                return Invalid("Event URL is too long.", "URL_TOO_LONG");
            }

            // Null means valid, and both the service and the ICS generator test for null rather
            // than for a status.
            return null;
        }

        private static CalendarScheduleResult Invalid(string message, string errorCode)
        {
            return CalendarScheduleResult.Create(
                CalendarScheduleStatus.InvalidEventData,
                message,
                errorCode);
        }
    }
}
