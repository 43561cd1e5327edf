/*
 * Carries the outcome of one scheduling attempt: status, message, error code and ids. It can also
 * record which earlier status it fell back from.
 */
using System;

namespace Torranor.CalendarScheduler
{
    [Serializable]
    public sealed class CalendarScheduleResult
    {
        public CalendarScheduleStatus Status;
        public string Message;
        public string ErrorCode;
        public string EventId;
        public string OperationId;
        public string Platform;
        public bool HasFallbackFromStatus;
        /// <summary>
        /// Meaningful only when HasFallbackFromStatus is true, since its default value reads as
        /// Added.
        /// </summary>
        public CalendarScheduleStatus FallbackFromStatus;

        /// <summary>
        /// True for the six statuses where an event was added, opened or produced. PopupBlocked,
        /// Cancelled, PermissionDenied, InvalidEventData, Unsupported and Failed give false.
        /// </summary>
        public bool IsSuccessLike =>
            Status == CalendarScheduleStatus.Added ||
            Status == CalendarScheduleStatus.NativeEditorOpened ||
            Status == CalendarScheduleStatus.IcsGenerated ||
            Status == CalendarScheduleStatus.IcsDownloadStarted ||
            Status == CalendarScheduleStatus.GoogleCalendarOpened ||
            Status == CalendarScheduleStatus.OutlookCalendarOpened;

        public static CalendarScheduleResult Create(
            CalendarScheduleStatus status,
            string message,
            string errorCode = null,
            string eventId = null,
            string operationId = null,
            string platform = null)
        {
            return new CalendarScheduleResult
            {
                Status = status,
                Message = message,
                ErrorCode = errorCode,
                EventId = eventId,
                OperationId = operationId,
                Platform = platform
            };
        }

        /// <summary>
        /// Changes this instance and returns it, so it can be chained after Create.
        /// </summary>
        public CalendarScheduleResult WithFallbackFrom(CalendarScheduleStatus status)
        {
            HasFallbackFromStatus = true;
            FallbackFromStatus = status;
            return this;
        }
    }
}
