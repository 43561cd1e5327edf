/*
 * Turns a script of <time=mm:ss> or <time=mm:ss.fff> tags, each followed by its text, into timed
 * segments, and finds the segment that is active at a playback time. Parse rejects times that go
 * backwards, and FindIndex relies on that order to stop at the first later segment.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
namespace SubtitleSystem
{
    public sealed class SubtitleSegment
    {
        public double Time { get; }
        public string Text { get; }
        private SubtitleSegment(double time, string text)
        {
            Time = time;
            Text = text;
        }
        public static List<SubtitleSegment> Parse(string text)
        {
            List<SubtitleSegment> result = new List<SubtitleSegment>();
            if (string.IsNullOrWhiteSpace(text)) return result;
            // Seconds must be 00 to 59, minutes may have any number of digits, and the fraction
            // has one to three digits.
            MatchCollection matches = Regex.Matches(text, @"<time=(\d+):([0-5]\d)(?:\.(\d{1,3}))?>");
            if (matches.Count == 0 || !string.IsNullOrWhiteSpace(text.Substring(0, matches[0].Index)))
                throw new FormatException("Subtitles must begin with <time=mm:ss> or <time=mm:ss.fff>.");
            for (int i = 0; i < matches.Count; i++)
            {
                Match match = matches[i];
                // For <time=2:05.5> this gives 2*60 + 5 = 125, then adds 0.5 parsed from "0.5", so
                // the result is 125.5. The "0." prefix makes .5 half a second and .05 five
                // hundredths.
                double time = double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) * 60 +
                              double.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture);
                if (match.Groups[3].Success)
                    time += double.Parse("0." + match.Groups[3].Value, CultureInfo.InvariantCulture);
                // Equal times are allowed. A minute count too large for a double parses to
                // infinity and is rejected here.
                if (double.IsInfinity(time) || result.Count > 0 && time < result[^1].Time)
                    throw new FormatException("Subtitle times must be finite and in chronological order.");
                int start = match.Index + match.Length;
                int end = i + 1 < matches.Count ? matches[i + 1].Index : text.Length;
                string segment = text[start..end].Trim();
                // Leftover "<time" text, such as the tag <time=1:75> that the pattern rejects,
                // makes the whole parse fail instead of showing up as subtitle text.
                if (segment.IndexOf("<time", StringComparison.OrdinalIgnoreCase) >= 0)
                    throw new FormatException("Invalid subtitle time tag.");
                result.Add(new SubtitleSegment(time, segment));
            }
            return result;
        }
        public static int FindIndex(List<SubtitleSegment> segments, double time)
        {
            int result = -1;
            // Gives the last segment whose time is at or before the given time, or -1 before the
            // first one; with times 0, 5 and 10 and a time of 7, the result is 1.
            for (int i = 0; i < segments.Count && segments[i].Time <= time; i++) result = i;
            return result;
        }
    }
}
