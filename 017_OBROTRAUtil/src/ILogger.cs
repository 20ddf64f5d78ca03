using System;

namespace OBROTRA.Util
{
    /// <summary>
    /// Common interface that provides a way to log general info, not necessarily an error, or a warning.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Writes a message in debug log file
        /// </summary>
        /// <param name="text"></param>
        void Debug(string text);

        /// <summary>
        /// Writes a warning (attention) message in file log
        /// </summary>
        /// <param name="text"></param>
        void Warn(string text);

        /// <summary>
        /// Writes a error message in file log
        /// </summary>
        /// <param name="text"></param>
        void Error(string text);

        /// <summary>
        /// Writes an exception in file log
        /// </summary>
        /// <param name="ex"></param>
        void Error(Exception ex);

        /// <summary>
        /// Overload for a message together with the exception that caused it, so both reach the
        /// same log entry.
        /// </summary>
        void Error(string text, Exception ex);
    }
}
