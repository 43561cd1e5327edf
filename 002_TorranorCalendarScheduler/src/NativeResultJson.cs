/*
 * Turns the JSON string native code returns into a CalendarScheduleResult. Empty input, parse
 * errors and unrecognised status names all become Failed results instead of exceptions.
 */
using System;
using UnityEngine;

namespace Torranor.CalendarScheduler
{
    [Serializable]
    internal sealed class NativeResultJson
    {
        public string status;
        public string message;
        public string errorCode;
        public string eventId;
        public string operationId;
        public string platform;

        public CalendarScheduleResult ToResult()
        {
            // A null or unknown status name, such as "Done", yields Failed. Enum.TryParse also
            // accepts a numeric string such as "2".
            if (!Enum.TryParse(status, out CalendarScheduleStatus parsedStatus))
            {
                parsedStatus = CalendarScheduleStatus.Failed;
            }

            return CalendarScheduleResult.Create(
                parsedStatus,
                message,
                errorCode,
                eventId,
                operationId,
                platform);
        }

        public static CalendarScheduleResult Parse(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return CalendarScheduleResult.Create(
                    CalendarScheduleStatus.Failed,
                    "Native calendar scheduler returned an empty result.",
                    "NATIVE_EMPTY_RESULT");
            }

            try
            {
                // JsonUtility fills fields whose names match the lowercase keys, and keys that are
                // absent leave those fields null.
                return JsonUtility.FromJson<NativeResultJson>(json).ToResult();
            }
            catch (Exception exception)
            {
                return CalendarScheduleResult.Create(
                    CalendarScheduleStatus.Failed,
                    exception.Message,
                    "NATIVE_RESULT_PARSE_FAILED");
            }
        }
    }
}
