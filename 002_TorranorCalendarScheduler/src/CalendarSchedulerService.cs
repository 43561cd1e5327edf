/*
 * Runs one scheduling request: it copies the options, validates the event, hands the event to a
 * platform ICalendarScheduler and delivers exactly one result to the callback. When ScheduleEvent
 * was called with a SynchronizationContext, such as Unity's main thread, the result is posted to
 * it; otherwise it is invoked inline. The factory below picks the scheduler from
 * Application.platform.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Torranor.CalendarScheduler
{
    public sealed class CalendarSchedulerService
    {
        private readonly ICalendarScheduler scheduler;

        public CalendarSchedulerService(ICalendarScheduler scheduler = null)
        {
            // A null argument means the scheduler for the running platform is used.
            this.scheduler = scheduler ?? CalendarSchedulerFactory.CreatePlatformScheduler();
        }

        public Task<CalendarScheduleResult> ScheduleEventAsync(
            CalendarEventData eventData,
            CalendarScheduleOptions options = null)
        {
            // TrySetResult completes the task from whichever thread runs the callback. Because the
            // callback fires once, the task never faults.
            var completion = new TaskCompletionSource<CalendarScheduleResult>();
            ScheduleEvent(eventData, result => completion.TrySetResult(result), options);
            return completion.Task;
        }

        public void ScheduleEvent(
            CalendarEventData eventData,
            Action<CalendarScheduleResult> callback,
            CalendarScheduleOptions options = null)
        {
            if (callback == null)
            {
                throw new ArgumentNullException(nameof(callback));
            }

            // Captured first, so a result reported later from another thread still returns to the
            // caller's context.
            var context = SynchronizationContext.Current;
            // The scheduler gets its own non-null copy. Later edits by the caller don't reach it,
            // and implementations such as UnsupportedCalendarScheduler can read options without a
            // null check.
            var resolvedOptions = (options ?? CalendarScheduleOptions.Default).Clone();
            var validationResult = CalendarEventValidator.Validate(eventData);
            if (validationResult != null)
            {
                CompleteOnce(callback, context, validationResult);
                return;
            }

            // Stays 0 until the first completion, and Interlocked.Exchange flips it atomically. If
            // a scheduler calls back and then throws, only the first result is delivered.
            var hasCompleted = 0;

            void handleCompleted(CalendarScheduleResult result)
            {
                if (Interlocked.Exchange(ref hasCompleted, 1) == 1)
                {
                    return;
                }

                // A null result from the scheduler is replaced with a Failed result coded
                // NULL_RESULT.
                CompleteOnce(callback, context, result ?? CalendarScheduleResult.Create(
                    CalendarScheduleStatus.Failed,
                    "Calendar scheduler returned no result.",
                    "NULL_RESULT"));
            }

            try
            {
                scheduler.ScheduleEvent(eventData, resolvedOptions, handleCompleted);
            }
            catch (Exception exception)
            {
                // The exception's type name becomes the error code, e.g.
                // "InvalidOperationException", with its message as the result message.
                handleCompleted(CalendarScheduleResult.Create(
                    CalendarScheduleStatus.Failed,
                    exception.Message,
                    exception.GetType().Name));
            }
        }

        private static void CompleteOnce(
            Action<CalendarScheduleResult> callback,
            SynchronizationContext context,
            CalendarScheduleResult result)
        {
            if (context != null)
            {
                // Post queues the callback, so it runs later even when the result was ready
                // synchronously.
                context.Post(_ => callback(result), null);
                return;
            }

            callback(result);
        }
    }

    internal static class CalendarSchedulerFactory
    {
        public static ICalendarScheduler CreatePlatformScheduler()
        {
            // The running platform's scheduler; any other platform gets the unsupported one.
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return new AndroidCalendarScheduler();
                case RuntimePlatform.IPhonePlayer:
                    return new IOSCalendarScheduler();
                case RuntimePlatform.WebGLPlayer:
                    return new WebGLCalendarScheduler();
                default:
                    return new UnsupportedCalendarScheduler();
            }
        }
    }
}
