/*
 * Fulfils the scheduler contract for Android by calling the callback immediately, on the calling
 * thread, with an Unsupported result carrying the ANDROID_NOT_ACTIVE code. It reads neither the
 * event nor the options, and the two constants hold Android's calendar read and write permission
 * names.
 */
using System;

namespace Torranor.CalendarScheduler
{
    internal sealed class AndroidCalendarScheduler : ICalendarScheduler
    {
        private const string ReadCalendarPermission = "android.permission.READ_CALENDAR";
        private const string WriteCalendarPermission = "android.permission.WRITE_CALENDAR";

        public void ScheduleEvent(
            CalendarEventData eventData,
            CalendarScheduleOptions options,
            Action<CalendarScheduleResult> callback)
        {
            callback(
                CalendarScheduleResult.Create(
                    CalendarScheduleStatus.Unsupported,
                    "Android calendar scheduler is only available in Android player builds.",
                    "ANDROID_NOT_ACTIVE"));
        }
    }
}
