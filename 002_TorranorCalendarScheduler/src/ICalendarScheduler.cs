/*
 * Lists every status a scheduling attempt can end with, and the callback-based contract each
 * platform scheduler implements. The service wraps these calls so each callback is delivered at
 * most once.
 */
using System;

namespace Torranor.CalendarScheduler
{
    public enum CalendarScheduleStatus
    {
        Added,
        NativeEditorOpened,
        IcsGenerated,
        IcsDownloadStarted,
        GoogleCalendarOpened,
        OutlookCalendarOpened,
        PopupBlocked,
        Cancelled,
        PermissionDenied,
        InvalidEventData,
        Unsupported,
        Failed
    }

    public interface ICalendarScheduler
    {
        void ScheduleEvent(
            CalendarEventData eventData,
            CalendarScheduleOptions options,
            Action<CalendarScheduleResult> callback);
    }
}
