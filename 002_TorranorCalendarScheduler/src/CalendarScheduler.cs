/*
 * Static entry point that forwards every call to one shared CalendarSchedulerService. That service
 * is created on first read of DefaultService or replaced through SetDefaultService. The local-time
 * overloads build the event with FromLocalTime before forwarding. The optional saveMode argument
 * overrides the save mode in the options without changing the caller's options object.
 */
using System;
using System.Threading.Tasks;

namespace Torranor.CalendarScheduler
{
    public static class CalendarScheduler
    {
        private static CalendarSchedulerService defaultService;

        /// <summary>
        /// Created on first read and kept afterwards, so every static call uses the same scheduler
        /// until SetDefaultService replaces it.
        /// </summary>
        public static CalendarSchedulerService DefaultService => defaultService ?? (defaultService = new CalendarSchedulerService());

        public static void SetDefaultService(CalendarSchedulerService service)
        {
            // Null is rejected, so DefaultService keeps returning a usable service after any set.
            defaultService = service ?? throw new ArgumentNullException(nameof(service));
        }

        public static Task<CalendarScheduleResult> ScheduleEventAsync(
            CalendarEventData eventData,
            CalendarScheduleOptions options = null,
            CalendarScheduleSaveMode? saveMode = null)
        {
            // The task completes when the service delivers its single result; failures arrive as
            // results, not as exceptions.
            return DefaultService.ScheduleEventAsync(eventData, ResolveOptions(options, saveMode));
        }

        public static void ScheduleEvent(
            CalendarEventData eventData,
            Action<CalendarScheduleResult> callback,
            CalendarScheduleOptions options = null,
            CalendarScheduleSaveMode? saveMode = null)
        {
            DefaultService.ScheduleEvent(eventData, callback, ResolveOptions(options, saveMode));
        }

        public static Task<CalendarScheduleResult> ScheduleEventFromLocalTimeAsync(
            string title,
            DateTime localStart,
            DateTime localEnd,
            string description = null,
            string location = null,
            int? reminderMinutesBeforeStart = null,
            string url = null,
            string timeZoneId = null,
            CalendarScheduleOptions options = null,
            CalendarScheduleSaveMode? saveMode = null)
        {
            return ScheduleEventAsync(
                CalendarEventData.FromLocalTime(title, localStart, localEnd, description, location, reminderMinutesBeforeStart, url, timeZoneId),
                options,
                saveMode);
        }

        public static void ScheduleEventFromLocalTime(
            string title,
            DateTime localStart,
            DateTime localEnd,
            Action<CalendarScheduleResult> callback,
            string description = null,
            string location = null,
            int? reminderMinutesBeforeStart = null,
            string url = null,
            string timeZoneId = null,
            CalendarScheduleOptions options = null,
            CalendarScheduleSaveMode? saveMode = null)
        {
            ScheduleEvent(
                CalendarEventData.FromLocalTime(title, localStart, localEnd, description, location, reminderMinutesBeforeStart, url, timeZoneId),
                callback,
                options,
                saveMode);
        }

        private static CalendarScheduleOptions ResolveOptions(CalendarScheduleOptions options, CalendarScheduleSaveMode? saveMode)
        {
            // With no override, the options go through unchanged and may be null; the service then
            // substitutes defaults.
            if (!saveMode.HasValue)
            {
                return options;
            }

            // With options whose SaveMode is AutoSave and saveMode UserConfirmation, a clone gets
            // UserConfirmation and the caller's object keeps AutoSave. Null options start from a
            // fresh Default.
            var resolvedOptions = options?.Clone() ?? CalendarScheduleOptions.Default;
            resolvedOptions.SaveMode = saveMode.Value;
            return resolvedOptions;
        }
    }
}
