/*
 * Fulfils the scheduler contract for WebGL by calling back immediately with an Unsupported result
 * and the WEBGL_NOT_ACTIVE code, whatever the event or the options.
 */
using System;

namespace Torranor.CalendarScheduler
{
    internal sealed class WebGLCalendarScheduler : ICalendarScheduler
    {
        public void ScheduleEvent(
            CalendarEventData eventData,
            CalendarScheduleOptions options,
            Action<CalendarScheduleResult> callback)
        {
            callback(
                CalendarScheduleResult.Create(
                    CalendarScheduleStatus.Unsupported,
                    "WebGL calendar scheduler is only available in WebGL player builds.",
                    "WEBGL_NOT_ACTIVE"));
        }
    }
}
