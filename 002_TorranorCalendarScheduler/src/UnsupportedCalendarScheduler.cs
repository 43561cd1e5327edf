/*
 * Serves platforms with no calendar integration. It reports Unsupported with PLATFORM_UNSUPPORTED
 * and the platform name. When GenerateIcsWhenUnsupported is set, it instead writes the generated
 * ICS text to the Unity console and reports IcsGenerated.
 */
using System;
using UnityEngine;

namespace Torranor.CalendarScheduler
{
    internal sealed class UnsupportedCalendarScheduler : ICalendarScheduler
    {
        public void ScheduleEvent(
            CalendarEventData eventData,
            CalendarScheduleOptions options,
            Action<CalendarScheduleResult> callback)
        {
            // Needs non-null options; the service always passes its cloned copy.
            if (options.GenerateIcsWhenUnsupported)
            {
                // Generate validates again and may throw. Inside the service, that exception
                // becomes a Failed result.
                Debug.Log(IcsCalendarGenerator.Generate(eventData));
                callback(
                    CalendarScheduleResult.Create(
                        CalendarScheduleStatus.IcsGenerated,
                        "Calendar scheduling is not supported on this platform. Generated .ics content was logged for testing.",
                        platform: Application.platform.ToString()));
                return;
            }

            callback(
                CalendarScheduleResult.Create(
                    CalendarScheduleStatus.Unsupported,
                    "Calendar scheduling is not supported on this platform.",
                    "PLATFORM_UNSUPPORTED",
                    platform: Application.platform.ToString()));
        }
    }
}
