/*
 * Fulfils the scheduler contract for iOS by calling back immediately with an Unsupported result
 * and the IOS_NOT_ACTIVE code, without reading the event or the options.
 */
using System;
using UnityEngine;

namespace Torranor.CalendarScheduler
{
    internal sealed class IOSCalendarScheduler : ICalendarScheduler
    {
        public void ScheduleEvent(
            CalendarEventData eventData,
            CalendarScheduleOptions options,
            Action<CalendarScheduleResult> callback)
        {
            callback(
                CalendarScheduleResult.Create(
                    CalendarScheduleStatus.Unsupported,
                    "iOS calendar scheduler is only available in iOS player builds.",
                    "IOS_NOT_ACTIVE"));
        }
    }
}
