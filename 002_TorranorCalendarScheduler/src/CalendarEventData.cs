/*
 * Holds one calendar event as public serializable fields, which CalendarEventValidator checks and
 * the ICS generator and native payload read. FromLocalTime builds an event from local DateTime
 * values, gives it a fresh id and turns each time into a DateTimeOffset at the machine's local
 * offset.
 */
using System;

namespace Torranor.CalendarScheduler
{
    [Serializable]
    public sealed class CalendarEventData
    {
        /// <summary>
        /// Blank ids are tolerated here, because the ICS generator and the native payload assign a
        /// new 32-hex-digit GUID when they find this empty.
        /// </summary>
        public string UniqueId;
        public string Title;
        public string Description;
        public string Location;
        public DateTimeOffset Start;
        public DateTimeOffset End;
        public string TimeZoneId;
        public bool IsAllDay;
        /// <summary>
        /// Null means no reminder. The validator accepts 0 to 40320 minutes, and 0 is a reminder at
        /// the start time.
        /// </summary>
        public int? ReminderMinutesBeforeStart;
        public string Url;

        public static CalendarEventData FromLocalTime(
            string title,
            DateTime localStart,
            DateTime localEnd,
            string description = null,
            string location = null,
            int? reminderMinutesBeforeStart = null,
            string url = null,
            string timeZoneId = null)
        {
            return new CalendarEventData
            {
                UniqueId = Guid.NewGuid().ToString("N"),
                Title = title,
                Description = description,
                Location = location,
                Start = ToLocalOffset(localStart),
                End = ToLocalOffset(localEnd),
                TimeZoneId = timeZoneId,
                ReminderMinutesBeforeStart = reminderMinutesBeforeStart,
                Url = url
            };
        }

        /// <summary>
        /// A Utc value is moved to local clock time, an Unspecified one is taken to be local
        /// already, and a Local one is kept. For example, 14:00 UTC on a UTC+2 machine becomes
        /// 16:00+02:00, which is the same instant.
        /// </summary>
        private static DateTimeOffset ToLocalOffset(DateTime value)
        {
            if (value.Kind == DateTimeKind.Utc)
            {
                value = value.ToLocalTime();
            }
            else if (value.Kind == DateTimeKind.Unspecified)
            {
                value = DateTime.SpecifyKind(value, DateTimeKind.Local);
            }

            return new DateTimeOffset(value);
        }
    }
}
