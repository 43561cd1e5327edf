/*
 * Per-call settings: the preferred web method, the save mode, the ICS fallback flags and an ICS
 * file name. Clone copies every field, so the service and CalendarScheduler can change a copy
 * without touching the caller's object.
 */
namespace Torranor.CalendarScheduler
{
    public enum CalendarScheduleSaveMode
    {
        AutoSave,
        UserConfirmation
    }

    public enum WebCalendarScheduleMethod
    {
        IcsDownload,
        GoogleCalendarWeb,
        OutlookWeb
    }

    public sealed class CalendarScheduleOptions
    {
        public WebCalendarScheduleMethod PreferredWebGlMethod = WebCalendarScheduleMethod.IcsDownload;
        /// <summary>
        /// Left at default, this is AutoSave, the first member of the enum.
        /// </summary>
        public CalendarScheduleSaveMode SaveMode;
        public bool AllowWebGlIcsFallback = true;
        public string IcsFileName;
        public bool AllowNativeEditorFallback = true;
        public bool GenerateIcsWhenUnsupported;

        /// <summary>
        /// Each read returns a new instance, so changing one result never affects later reads.
        /// </summary>
        public static CalendarScheduleOptions Default => new CalendarScheduleOptions();

        public CalendarScheduleOptions Clone()
        {
            return new CalendarScheduleOptions
            {
                PreferredWebGlMethod = PreferredWebGlMethod,
                SaveMode = SaveMode,
                AllowWebGlIcsFallback = AllowWebGlIcsFallback,
                IcsFileName = IcsFileName,
                AllowNativeEditorFallback = AllowNativeEditorFallback,
                GenerateIcsWhenUnsupported = GenerateIcsWhenUnsupported
            };
        }
    }
}
