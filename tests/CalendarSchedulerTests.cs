/*
 * Tests the calendar scheduling service, its ICS generator and the native result parser. Events
 * are built from one valid one-hour template and changed one field at a time. CallingScheduler
 * stands in for a platform scheduler, so a test controls what the service's callback receives.
 * QueueContext holds posted work so the test decides when it runs. Tests that set
 * EngineHost.Platform get LinuxPlayer back from the constructor and from Dispose.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Torranor.CalendarScheduler;
using UnityEngine;
using Xunit;

public class CalendarSchedulerTests : IDisposable
{
    /// <summary>
    /// 10:00 at +02:00 is 08:00 UTC, which is why the plain ICS start reads 20270301T080000Z.
    /// </summary>
    private static readonly DateTimeOffset Start = new DateTimeOffset(2027, 3, 1, 10, 0, 0, TimeSpan.FromHours(2));

    public CalendarSchedulerTests()
    {
        EngineHost.Platform = RuntimePlatform.LinuxPlayer;
    }

    public void Dispose()
    {
        EngineHost.Platform = RuntimePlatform.LinuxPlayer;
    }

    /// <summary>
    /// change runs on the finished template, so each case breaks only the fields it sets.
    /// </summary>
    private static CalendarEventData Event(Action<CalendarEventData> change = null)
    {
        var data = new CalendarEventData { Title = "Daily challenge", Start = Start, End = Start.AddHours(1) };
        change?.Invoke(data);
        return data;
    }

    [Fact]
    public async Task ScheduleOnThisPlatformIsUnsupportedOrLogsTheIcs()
    {
        var logged = new List<string>();
        Application.LogCallback onLog = (message, stack, type) => logged.Add(message);
        Application.logMessageReceived += onLog;
        try
        {
            // A service built here detects LinuxPlayer, for which there is no scheduler, so the
            // plain call is Unsupported. With GenerateIcsWhenUnsupported the ICS text is logged
            // and the result counts as success-like.
            CalendarScheduler.SetDefaultService(new CalendarSchedulerService());
            var unsupported = await CalendarScheduler.ScheduleEventAsync(Event());
            var generated = await CalendarScheduler.ScheduleEventAsync(Event(), new CalendarScheduleOptions { GenerateIcsWhenUnsupported = true });

            Assert.Equal(CalendarScheduleStatus.Unsupported, unsupported.Status);
            Assert.Equal("PLATFORM_UNSUPPORTED", unsupported.ErrorCode);
            Assert.Equal("LinuxPlayer", unsupported.Platform);
            Assert.False(unsupported.IsSuccessLike);
            Assert.Equal(CalendarScheduleStatus.IcsGenerated, generated.Status);
            Assert.True(generated.IsSuccessLike);
            Assert.Contains(logged, line => line.StartsWith("BEGIN:VCALENDAR") && line.Contains("SUMMARY:Daily challenge"));
        }
        finally
        {
            Application.logMessageReceived -= onLog;
        }
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, "ANDROID_NOT_ACTIVE")]
    [InlineData(RuntimePlatform.IPhonePlayer, "IOS_NOT_ACTIVE")]
    [InlineData(RuntimePlatform.WebGLPlayer, "WEBGL_NOT_ACTIVE")]
    public async Task ThePlatformsSchedulerIsChosen(RuntimePlatform platform, string errorCode)
    {
        EngineHost.Platform = platform;

        var result = await new CalendarSchedulerService().ScheduleEventAsync(Event());

        Assert.Equal(errorCode, result.ErrorCode);
    }

    [Fact]
    public async Task InvalidEventsFailValidationWithTheFirstFailingCheck()
    {
        // Validation stops at the first failing check, so the codes show the order of the checks.
        // The fourth event has both no title and End equal to Start, and it reports TITLE_EMPTY,
        // so the title is checked before the dates.
        var cases = new (CalendarEventData data, string code)[]
        {
            (null, "EVENT_NULL"),
            (Event(e => e.Title = " "), "TITLE_EMPTY"),
            (Event(e => e.End = default), "DATES_DEFAULT"),
            (Event(e => { e.End = e.Start; e.Title = null; }), "TITLE_EMPTY"),
            (Event(e => e.End = e.Start), "END_NOT_AFTER_START"),
            (Event(e => e.End = e.Start.AddDays(3661)), "DURATION_TOO_LONG"),
            (Event(e => e.IsAllDay = true), "ALL_DAY_NOT_MIDNIGHT"),
            (Event(e => e.ReminderMinutesBeforeStart = -1), "REMINDER_OUT_OF_RANGE"),
            (Event(e => e.ReminderMinutesBeforeStart = 40321), "REMINDER_OUT_OF_RANGE"),
            (Event(e => e.TimeZoneId = "Europe Bucharest"), "TIMEZONE_INVALID"),
            (Event(e => e.Url = "example.org/page"), "URL_INVALID"),
            (Event(e => e.Title = new string('a', 513)), "TITLE_TOO_LONG"),
            (Event(e => e.Description = new string('a', 8193)), "DESCRIPTION_TOO_LONG"),
        };
        // This scheduler throws for any event that passes validation, so its message only ever
        // shows up for a valid event.
        var service = new CalendarSchedulerService(new CallingScheduler(callback => throw new InvalidOperationException("not reached")));

        foreach (var (data, code) in cases)
        {
            var result = await service.ScheduleEventAsync(data);
            Assert.Equal(CalendarScheduleStatus.InvalidEventData, result.Status);
            Assert.Equal(code, result.ErrorCode);
        }

        // A reminder of 40320 minutes gets past validation and reaches the scheduler, whose
        // exception becomes the result's Message. The value 40321 above is out of range.
        Assert.Equal("not reached", (await service.ScheduleEventAsync(Event(e => e.ReminderMinutesBeforeStart = 40320))).Message);
    }

    [Fact]
    public void OnlyTheFirstCallbackCountsAndThrowingOrNullResultsFail()
    {
        var results = new List<CalendarScheduleResult>();
        var previous = SynchronizationContext.Current;
        // With no synchronization context the results arrive inline, so they can be counted right
        // after the three calls.
        SynchronizationContext.SetSynchronizationContext(null);

        // Only the first callback is kept. The second callback and the exception thrown after it
        // leave no further result, which is why the count is three.
        new CalendarSchedulerService(new CallingScheduler(callback =>
        {
            callback(CalendarScheduleResult.Create(CalendarScheduleStatus.Added, "first"));
            callback(CalendarScheduleResult.Create(CalendarScheduleStatus.Failed, "second"));
            throw new InvalidOperationException("after the callback");
        })).ScheduleEvent(Event(), results.Add);
        // An exception thrown before any callback becomes a Failed result that carries the
        // exception's message, with its type name as ErrorCode.
        new CalendarSchedulerService(new CallingScheduler(callback => throw new InvalidOperationException("boom")))
            .ScheduleEvent(Event(), results.Add);
        new CalendarSchedulerService(new CallingScheduler(callback => callback(null))).ScheduleEvent(Event(), results.Add);
        SynchronizationContext.SetSynchronizationContext(previous);

        Assert.Equal(3, results.Count);
        Assert.Equal("first", results[0].Message);
        Assert.Equal(CalendarScheduleStatus.Failed, results[1].Status);
        Assert.Equal("boom", results[1].Message);
        Assert.Equal("InvalidOperationException", results[1].ErrorCode);
        Assert.Equal("NULL_RESULT", results[2].ErrorCode);
        Assert.Throws<ArgumentNullException>(() => new CalendarSchedulerService().ScheduleEvent(Event(), null));
    }

    [Fact]
    public void TheResultIsPostedToTheCallersContext()
    {
        var context = new QueueContext();
        var previous = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(context);
        CalendarScheduleResult received = null;
        var options = new CalendarScheduleOptions();
        try
        {
            // The scheduler changes the caller's options during the call yet still sees AutoSave,
            // so what it receives is not the caller's options object.
            new CalendarSchedulerService(new CallingScheduler((callback, seen) =>
            {
                options.SaveMode = CalendarScheduleSaveMode.UserConfirmation;
                Assert.Equal(CalendarScheduleSaveMode.AutoSave, seen.SaveMode);
                callback(CalendarScheduleResult.Create(CalendarScheduleStatus.Added, "done"));
            })).ScheduleEvent(Event(), result => received = result, options);
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(previous);
        }

        // The callback ran during ScheduleEvent, but the result was posted to the queue, so it
        // arrives only when the queue is run.
        Assert.Null(received);
        context.Run();
        Assert.Equal("done", received.Message);
    }

    [Fact]
    public void IcsEscapesTextAndFoldsLongLines()
    {
        // The semicolon, comma, backslash and newline must be escaped. The 40 two-byte é
        // characters push the SUMMARY line past 75 bytes, so it gets folded.
        var title = "Team; sync, part \\1\nsecond line " + new string('é', 40);

        var ics = IcsCalendarGenerator.Generate(Event(e =>
        {
            e.Title = title;
            e.UniqueId = "uid-1";
            e.Url = "https://example.org/a,b";
        }));

        Assert.EndsWith("END:VCALENDAR\r\n", ics);
        Assert.Contains("UID:uid-1\r\n", ics);
        Assert.Contains("DTSTART:20270301T080000Z\r\n", ics);
        Assert.Contains("URL:https://example.org/a,b\r\n", ics);
        // A folded line continues after CRLF and a space; removing that pair restores the escaped
        // SUMMARY.
        var unfolded = ics.Replace("\r\n ", "");
        Assert.Contains("SUMMARY:Team\\; sync\\, part \\\\1\\nsecond line " + new string('é', 40) + "\r\n", unfolded);
        foreach (var line in ics.Split("\r\n"))
        {
            Assert.True(System.Text.Encoding.UTF8.GetByteCount(line) <= 75, line);
        }
        Assert.Contains("\r\n ", ics);
        Assert.Throws<ArgumentException>(() => IcsCalendarGenerator.Generate(Event(e => e.Title = "")));
    }

    [Fact]
    public void IcsWritesAllDayDatesZonesAndTheReminderAlarm()
    {
        // For an all-day event both dates are written as VALUE=DATE, and the end, one day after
        // the start, gives 20270302. A 30-minute reminder becomes a display alarm with
        // TRIGGER:-PT30M.
        var day = new DateTimeOffset(2027, 3, 1, 0, 0, 0, TimeSpan.FromHours(2));
        var allDay = IcsCalendarGenerator.Generate(Event(e =>
        {
            e.IsAllDay = true;
            e.Start = day;
            e.End = day.AddDays(1);
            e.ReminderMinutesBeforeStart = 30;
        }));
        var zoned = IcsCalendarGenerator.Generate(Event(e => e.TimeZoneId = "Europe/Bucharest"));

        Assert.Contains("DTSTART;VALUE=DATE:20270301\r\nDTEND;VALUE=DATE:20270302\r\n", allDay);
        Assert.Contains("BEGIN:VALARM\r\nACTION:DISPLAY\r\nDESCRIPTION:Daily challenge\r\nTRIGGER:-PT30M\r\nEND:VALARM\r\n", allDay);
        Assert.Contains("X-WR-TIMEZONE:Europe/Bucharest\r\n", zoned);
        // With a time zone id, the start is written as the local time 10:00 under TZID instead of
        // in UTC.
        Assert.Contains("DTSTART;TZID=Europe/Bucharest:20270301T100000\r\n", zoned);
        Assert.DoesNotContain("VALARM", zoned);
        // The file name comes from the title: the spaces become hyphens and the colon is dropped.
        Assert.Equal("Team-Sync-Q3.ics", IcsCalendarGenerator.GetDefaultFileName(Event(e => e.Title = "Team Sync: Q3")));
    }

    [Fact]
    public void NativeResultJsonParsesAndReportsItsFailures()
    {
        var added = NativeResultJson.Parse("{\"status\":\"Added\",\"message\":\"ok\",\"eventId\":\"42\",\"platform\":\"Android\"}");
        var unknown = NativeResultJson.Parse("{\"status\":\"added\"}");

        Assert.Equal(CalendarScheduleStatus.Added, added.Status);
        Assert.Equal("42", added.EventId);
        Assert.Equal("Android", added.Platform);
        Assert.Equal(CalendarScheduleStatus.Failed, unknown.Status);
        Assert.Equal("NATIVE_EMPTY_RESULT", NativeResultJson.Parse(" ").ErrorCode);
        // The JSON literal null parses but gives no object, so it fails like malformed text. Blank
        // text has its own code, and a status spelled in a different case gives Failed.
        Assert.Equal("NATIVE_RESULT_PARSE_FAILED", NativeResultJson.Parse("null").ErrorCode);
        Assert.Equal("NATIVE_RESULT_PARSE_FAILED", NativeResultJson.Parse("{not json").ErrorCode);
    }

    /// <summary>
    /// Stands in for a platform scheduler by running the given delegate with the service's callback
    /// and options. The one-argument form ignores the options.
    /// </summary>
    private sealed class CallingScheduler : ICalendarScheduler
    {
        private readonly Action<Action<CalendarScheduleResult>, CalendarScheduleOptions> _run;

        public CallingScheduler(Action<Action<CalendarScheduleResult>> run) : this((callback, options) => run(callback)) { }

        public CallingScheduler(Action<Action<CalendarScheduleResult>, CalendarScheduleOptions> run)
        {
            _run = run;
        }

        public void ScheduleEvent(CalendarEventData eventData, CalendarScheduleOptions options, Action<CalendarScheduleResult> callback)
        {
            _run(callback, options);
        }
    }

    /// <summary>
    /// Holds every posted callback until Run, which runs them in order, including any posted while
    /// it runs.
    /// </summary>
    private sealed class QueueContext : SynchronizationContext
    {
        private readonly Queue<(SendOrPostCallback, object)> _posted = new Queue<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback d, object state)
        {
            _posted.Enqueue((d, state));
        }

        public void Run()
        {
            while (_posted.Count > 0)
            {
                var (callback, state) = _posted.Dequeue();
                callback(state);
            }
        }
    }
}
