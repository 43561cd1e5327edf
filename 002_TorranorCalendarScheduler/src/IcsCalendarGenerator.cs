/*
 * Builds iCalendar (RFC 5545) text for one valid event and derives a safe file name from its
 * title. Generate validates first, gathers unfolded property lines in order, then folds each to 75
 * octets and ends each with CRLF. Text values are escaped. Times are written as dates for all-day
 * events, as clock times under a TZID when a zone id is set, or as UTC otherwise. A reminder adds
 * a display alarm.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Torranor.CalendarScheduler
{
    public static class IcsCalendarGenerator
    {
        private const string ProductId = "-//Torranor//Calendar Scheduler for Unity//EN";

        public static string Generate(CalendarEventData eventData)
        {
            var validation = CalendarEventValidator.Validate(eventData);
            if (validation != null)
            {
                // Throws instead of returning a result, with the message of the first rule that
                // failed.
                throw new ArgumentException(validation.Message, nameof(eventData));
            }

            var lines = new List<string>
            {
                "BEGIN:VCALENDAR",
                "VERSION:2.0",
                "PRODID:" + ProductId,
                "CALSCALE:GREGORIAN",
                "METHOD:PUBLISH"
            };

            if (!string.IsNullOrWhiteSpace(eventData.TimeZoneId))
            {
                // The zone is carried only by this calendar-level property and by the TZID
                // parameters on the date lines.
                AddTextLine(lines, "X-WR-TIMEZONE", eventData.TimeZoneId);
            }

            lines.Add("BEGIN:VEVENT");
            // May write a new id into the caller's event when it had none.
            AddTextLine(lines, "UID", GetUid(eventData));
            // Stamped with the time of generation, so two calls on the same event yield different
            // text.
            lines.Add("DTSTAMP:" + FormatUtc(DateTimeOffset.UtcNow));
            AddDateLines(lines, eventData);
            AddTextLine(lines, "SUMMARY", eventData.Title);
            // Null or empty values add no line, so absent fields simply disappear from the output.
            AddTextLine(lines, "DESCRIPTION", eventData.Description);
            AddTextLine(lines, "LOCATION", eventData.Location);

            if (!string.IsNullOrWhiteSpace(eventData.Url))
            {
                // Added without text escaping, so commas and semicolons in the URL stay as they
                // are.
                lines.Add("URL:" + eventData.Url);
            }

            if (eventData.ReminderMinutesBeforeStart.HasValue)
            {
                lines.Add("BEGIN:VALARM");
                lines.Add("ACTION:DISPLAY");
                AddTextLine(lines, "DESCRIPTION", eventData.Title);
                // A value of 15 gives "TRIGGER:-PT15M", meaning 15 minutes before start; 0 gives
                // "-PT0M", at the start itself.
                lines.Add("TRIGGER:-PT" + eventData.ReminderMinutesBeforeStart.Value.ToString(CultureInfo.InvariantCulture) + "M");
                lines.Add("END:VALARM");
            }

            lines.Add("END:VEVENT");
            lines.Add("END:VCALENDAR");

            var builder = new StringBuilder();
            foreach (var line in lines)
            {
                // Folding runs on the escaped line, so an escape pair such as "\," counts toward
                // the 75 octets.
                builder.Append(FoldLine(line));
                builder.Append("\r\n");
            }

            return builder.ToString();
        }

        public static string GetDefaultFileName(CalendarEventData eventData)
        {
            // Blank or null titles fall back to "calendar-event"; other titles are trimmed first.
            var source = string.IsNullOrWhiteSpace(eventData?.Title) ? "calendar-event" : eventData.Title.Trim();
            var builder = new StringBuilder(source.Length);

            foreach (var c in source)
            {
                // "Team Sync: Q3!" keeps the letters and digits, turns each space into a hyphen
                // and drops ':' and '!', giving "Team-Sync-Q3". Runs of spaces give runs of
                // hyphens, so "a  b" becomes "a--b".
                if (char.IsLetterOrDigit(c) || c == '-' || c == '_')
                {
                    builder.Append(c);
                }
                else if (char.IsWhiteSpace(c))
                {
                    builder.Append('-');
                }
            }

            // Hyphens at either end are removed. A title of only symbols, such as "!!!", ends
            // empty and falls back to "calendar-event.ics".
            var result = builder.ToString().Trim('-');
            if (string.IsNullOrEmpty(result))
            {
                result = "calendar-event";
            }

            return result + ".ics";
        }

        private static string GetUid(CalendarEventData eventData)
        {
            if (!string.IsNullOrWhiteSpace(eventData.UniqueId))
            {
                return eventData.UniqueId;
            }

            eventData.UniqueId = Guid.NewGuid().ToString("N");
            return eventData.UniqueId;
        }

        private static void AddDateLines(List<string> lines, CalendarEventData eventData)
        {
            if (eventData.IsAllDay)
            {
                // Writes each offset's own calendar date. Under RFC 5545, DTEND for dates is
                // exclusive, so a one-day event needs End at the following midnight.
                lines.Add("DTSTART;VALUE=DATE:" + eventData.Start.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                lines.Add("DTEND;VALUE=DATE:" + eventData.End.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                return;
            }

            if (!string.IsNullOrWhiteSpace(eventData.TimeZoneId))
            {
                // FormatLocal writes Start's and End's own clock time under the TZID label,
                // without converting them into that zone.
                lines.Add("DTSTART;TZID=" + eventData.TimeZoneId + ":" + FormatLocal(eventData.Start));
                lines.Add("DTEND;TZID=" + eventData.TimeZoneId + ":" + FormatLocal(eventData.End));
                return;
            }

            // 16:00+02:00 becomes "…T140000Z".
            lines.Add("DTSTART:" + FormatUtc(eventData.Start));
            lines.Add("DTEND:" + FormatUtc(eventData.End));
        }

        private static void AddTextLine(List<string> lines, string name, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            lines.Add(name + ":" + EscapeText(value));
        }

        /// <summary>
        /// Backslashes are escaped first, so the backslashes added next are not doubled again. CRLF
        /// is replaced before lone LF and CR, so one CRLF becomes a single "\n" rather than two.
        /// </summary>
        private static string EscapeText(string value)
        {
            return value
                .Replace("\\", "\\\\")
                .Replace(";", "\\;")
                .Replace(",", "\\,")
                .Replace("\r\n", "\\n")
                .Replace("\n", "\\n")
                .Replace("\r", "\\n");
        }

        private static string FormatUtc(DateTimeOffset value)
        {
            return value.ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
        }

        private static string FormatLocal(DateTimeOffset value)
        {
            return value.DateTime.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture);
        }

        private static string FoldLine(string line)
        {
            // RFC 5545 limits content lines to 75 octets, excluding the line break.
            const int maxOctets = 75;
            var builder = new StringBuilder(line.Length + 16);
            var currentOctets = 0;
            // Text elements keep surrogate pairs and combining marks together, and their UTF-8
            // byte count decides where each break falls.
            var enumerator = StringInfo.GetTextElementEnumerator(line);

            while (enumerator.MoveNext())
            {
                var element = enumerator.GetTextElement();
                var elementOctets = Encoding.UTF8.GetByteCount(element);
                // The currentOctets > 0 guard lets one element longer than the limit stand alone
                // instead of breaking before every element.
                if (currentOctets > 0 && currentOctets + elementOctets > maxOctets)
                {
                    builder.Append("\r\n ");
                    // The continuation line's leading space counts as 1 octet. A 100-character
                    // ASCII line splits into 75 octets, then a space plus 25 characters, 26
                    // octets.
                    currentOctets = 1;
                }

                builder.Append(element);
                currentOctets += elementOctets;
            }

            return builder.ToString();
        }
    }
}
