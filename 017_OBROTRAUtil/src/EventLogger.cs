/*
 * Writes log messages to the Windows event log under the application name given to the
 * constructor. Debug writes Information entries, Warn writes Warning entries, and every Error form
 * writes Error entries.
 */
using System;
using System.Diagnostics;

namespace OBROTRA.Util
{
    public class EventLogger : ILogger
    {
        string MyAppName = string.Empty;

        public EventLogger(string myAppName)
        {
            MyAppName = myAppName;
        }
        public void Debug(string text)
        {
            EventLog.WriteEntry(MyAppName, text, EventLogEntryType.Information);
        }
        public void Warn(string text)
        {
            EventLog.WriteEntry(MyAppName, text, EventLogEntryType.Warning);
        }

        public void Error(Exception ex)
        {            
            Error(String.Empty, ex);
        }
        /// <summary>
        /// Builds one multi-line text from the exception's message, source and stack trace. It
        /// starts with an Info line only when text is not empty, and is written through
        /// Error(string).
        /// </summary>
        public void Error(string text, Exception ex)
        {
            if (text != String.Empty)
                Error("Info: " + text + "\nMessage: " + ex.Message + "\nSource: " + ex.Source + "\nStackTrace: " + ex.StackTrace);
            else
                Error("Message: " + ex.Message + "\nSource: " + ex.Source + "\nStackTrace: " + ex.StackTrace);
        }
        public void Error(string text)
        {
            EventLog.WriteEntry(MyAppName, text, EventLogEntryType.Error);
        }
    }
}
