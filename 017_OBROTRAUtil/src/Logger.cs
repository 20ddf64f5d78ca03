/*
 * Appends timestamped lines to a daily log file, with the folder worked out once on the first
 * write and cached in filePath for every later call. Static properties set the base folder,
 * subfolder, file prefix and an on/off switch. The first append turns them into a path and creates
 * the folder if needed; after that, changing them has no effect on where lines go. Each message
 * goes to prefix + ddMMyyyy + optional suffix + ".log" in that folder, so a new file starts each
 * day. Failures are printed to the console and never thrown to the caller.
 */
using System;
using System.IO;

namespace OBROTRA.Util
{
    public class Logger
    {
        /// <summary>
        /// Level values are exposed read-only through ALL, INFO, ERROR and OFF. append compares a
        /// level only against _OFF, so any level above 0 is written and 0 or below is dropped.
        /// </summary>
        private static int _ALL = 100;
        private static int _INFO = 75;
        private static int _ERROR = 50;
        private static int _OFF = 0;
        private static string logDirectory = string.Empty;
        private static string logFile = string.Empty;
        private static bool bLogDebug = true;
        /// <summary>
        /// Folder for all log files, ending with a backslash and built on the first append. Once it
        /// is non-empty it is reused, and LogDirectory and LogBaseDirectory are no longer read.
        /// </summary>
        private static string filePath = string.Empty;

        ///<summary>
        /// LogDirectory property
        ///</summary>
        public static string LogDirectory
        {
            get { return logDirectory; }
            set { logDirectory = value; }
        }

        ///<summary>
        /// LogFile property
        ///</summary>
        public static string LogFile
        {
            get { return logFile; }
            set { logFile = value; }
        }

        /// <summary>
        /// Folder that LogDirectory is placed under. If it is left null or empty, append fills it
        /// with the user's Documents folder.
        /// </summary>
        private static string _logBaseDirectory;
        public static string LogBaseDirectory
        {
            get { return _logBaseDirectory; }
            set { _logBaseDirectory = value; }
        }

        public static int ALL
        {
            get { return _ALL; }
        }

        public static int ERROR
        {
            get { return _ERROR; }
        }

        public static int INFO
        {
            get { return _INFO; }
        }

        public static int OFF
        {
            get { return _OFF; }
        }

        /// <summary>
        /// If False not create a log file. Usefull to write only logfiles to test support
        /// </summary>
        public static bool LogDebug
        {
            get { return bLogDebug; }
            set { bLogDebug = value; }
        }


        ///<summary>
        /// append a message to a log file
        ///</summary>
        ///<param name="message">
        /// An string that is the message to append
        ///</param>
        public static void append(string message, int level)
        {
            append(message, level, string.Empty);
        }

        public static void append(string message, int level, string sFileSufixo)
        {
            if (!LogDebug)
                return;

            int log_level = _OFF;

            if (logFile == string.Empty)
            {
                // An unset prefix defaults to "Logs", and the prefix starts every file name.
                logFile = "Logs";
            }

            try
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    // A LogDirectory holding a drive colon, such as "D:\Logs", is taken as a full
                    // path: it replaces LogBaseDirectory and the subfolder becomes empty.
                    if (LogDirectory.Contains(":"))
                    {
                        LogBaseDirectory = LogDirectory;
                        LogDirectory = string.Empty;
                    }
                    // Se n찾o for definido LogBaseDirectory, ent찾o utilizar Pasta Documentos do Perfil do Ttulao
                    else if (LogBaseDirectory == null || LogBaseDirectory.Equals(string.Empty))
                    {
                        LogBaseDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\";

                        //Padroniza paths ficar c:\Users\Caminho\Desktop\Documents\Logs
                        if (String.IsNullOrEmpty(LogDirectory))
                        {
                            LogDirectory = "Logs";
                        }
                    }

                    // Joins base and subfolder with exactly one backslash. "C:\Data" with "Logs"
                    // gains one, and "C:\Data\" with "\Logs" loses one, giving "C:\Data\Logs"
                    // either way.
                    if (!LogBaseDirectory.EndsWith("\\") && !LogDirectory.StartsWith("\\"))
                    {
                        LogBaseDirectory = LogBaseDirectory + "\\";
                    }
                    else if (LogBaseDirectory.EndsWith("\\") && LogDirectory.StartsWith("\\"))
                    {
                        LogDirectory = LogDirectory.Substring(1, LogDirectory.Length - 1);
                    }

                    if (!Directory.Exists(LogBaseDirectory + LogDirectory))
                    {
                        Directory.CreateDirectory(LogBaseDirectory + LogDirectory);
                    }

                    filePath = LogBaseDirectory + LogDirectory;

                    if (!filePath.EndsWith("\\"))
                    {
                        filePath = filePath + "\\";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while building the path, such as a null LogDirectory or a folder
                // that cannot be created, prints to the console and drops this message. filePath
                // stays empty, so the next call tries again.
                Console.WriteLine("Error creating directory");
                Console.WriteLine("Error: {0}", ex.Message);
                return;
            }

            // log_level is always _OFF (0) here, so a message at ERROR, INFO or ALL is written and
            // one at OFF is not.
            if (level > log_level)
            {
                DateTime d = DateTime.Now;
                // For prefix "Logs" and suffix "_sync", the name is "Logs", then the eight digits
                // of day, month and year, then "_sync.log". Callers passing different suffixes get
                // separate files for the same day.
                string logPath = filePath + logFile + d.ToString("ddMMyyyy") + sFileSufixo + ".log";
                if (!File.Exists(logPath))
                {
                    FileStream fs = File.Create(logPath);
                    fs.Close();
                }
                try
                {
                    using (StreamWriter w = File.AppendText(logPath))
                    {
                        // Each entry is one line: the local long time, " | ", then the message.
                        w.WriteLine(d.ToLongTimeString() + " | " + message);
                        w.Flush();
                        w.Close();
                    }

                }
                catch (Exception e)
                {
                    // Write errors, such as a locked file, are printed and not rethrown.
                    Console.WriteLine(e.Message.ToString());
                }
            }
        }
    }
}
