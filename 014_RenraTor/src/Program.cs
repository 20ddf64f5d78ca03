using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using RenraTor.Properties;
using OBROTRA.Util;

namespace RenraTor
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] arg)
        {
            #region DeclararVariáveis

            bool Existe = false;
            // Single-instance check by process name: if another process with the same name and a
            // different Id is running, this one exits without starting (one that has exited is not listed).
            List<Process> p = new List<Process>(Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName));

            Existe = p.Exists(
                delegate(Process p0) { return p0.Id != Process.GetCurrentProcess().Id; });

            #endregion

            #region iniciaTimer

            if (!Existe)
            {
                Logger.LogDebug = Convert.ToBoolean(AppConfigManager.GetConfigIfExists("false", "LogDebug"));
                Logger.LogDirectory = @"RenraTorLog";
                Logger.LogFile = @"EFatura.log";

                // Must run before any window is created, which is why it comes before the form is
                // built.
                Application.SetCompatibleTextRenderingDefault(false);

                frmEfactura service = new frmEfactura();

                service.DatabaseName = arg;

                Application.EnableVisualStyles();
                // Hidden and minimised at start so only the tray icon is visible.
                service.Hide();
                service.Visible = false;

                Application.Run(service);


            }
            #endregion
        }

       
    }

}
