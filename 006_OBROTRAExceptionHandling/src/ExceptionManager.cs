using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace OBROTRA.ExceptionHandling
{
    /// <summary>
    /// Logs errors under a named policy and publishes them to the user.
    /// </summary>
    public static class ExceptionManager
    {
        /// <summary>
        /// Policies known to Log, with whether the caller must rethrow the error after logging.
        /// </summary>
        private static readonly Dictionary<string, bool> policies = new Dictionary<string, bool>
        {
            { "UI Policy", false },
            { "Unhandled Policy", false }
        };

        /// <summary>
        /// File that receives every logged and published error, beside the program.
        /// </summary>
        public static string LogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExceptionLog.txt");

        /// <summary>
        /// Writes the error to the log under the policy. Returns true when the policy asks the
        /// caller to rethrow it. An unknown policy name throws ArgumentException.
        /// </summary>
        public static bool Log(Exception ex, string policy)
        {
            bool rethrow;
            if (policy == null || !policies.TryGetValue(policy, out rethrow))
            {
                throw new ArgumentException("Unknown exception policy: " + policy, "policy");
            }
            WriteLog(policy, ex);
            return rethrow;
        }

        public static void Publish(string message, Exception ex)
        {
            Publish(message, string.Empty, ex, false);
        }

        public static void Publish(string message, Exception ex, bool showExceptionDetail)
        {
            Publish(message, string.Empty, ex, showExceptionDetail);
        }

        public static void Publish(string message, string detail, Exception ex)
        {
            Publish(message, detail, ex, false);
        }

        /// <summary>
        /// Logs the error and shows the message, then the detail notes and, with
        /// showExceptionDetail, the error's own text. A failing log write does not stop the
        /// message.
        /// </summary>
        public static void Publish(string message, string detail, Exception ex, bool showExceptionDetail)
        {
            try
            {
                WriteLog(message, ex);
            }
            catch
            {
            }

            StringBuilder text = new StringBuilder(message);
            if (!string.IsNullOrEmpty(detail))
            {
                text.AppendLine().AppendLine().Append(detail);
            }
            if (showExceptionDetail && ex != null)
            {
                text.AppendLine().AppendLine().Append(ex.Message);
            }
            XtraMessageBox.Show(Form.ActiveForm, text.ToString(), Caption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private static string Caption()
        {
            Assembly assembly = ExceptionSettings.ParentAssembly ?? Assembly.GetEntryAssembly();
            if (assembly == null)
            {
                return Application.ProductName;
            }
            object[] titles = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            if (titles.Length > 0 && ((AssemblyTitleAttribute)titles[0]).Title.Length > 0)
            {
                return ((AssemblyTitleAttribute)titles[0]).Title;
            }
            return assembly.GetName().Name;
        }

        private static void WriteLog(string title, Exception ex)
        {
            File.AppendAllText(LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + title + Environment.NewLine
                + (ex == null ? string.Empty : ex.ToString() + Environment.NewLine), Encoding.UTF8);
        }
    }
}
