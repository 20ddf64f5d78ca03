/*
 * Finds running processes whose name matches a given name, comparing both in upper case, and kills
 * each match; an empty name yields null, which the kill method treats as nothing to do.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;


namespace OBROTRA.Util
{
    public class ProcessManager
    {
        public static void KillProcessByName(string processName)
        {
            
            List<Process> lp = new List<Process>(Process.GetProcesses());

            List<Process> lpKill = ProcessGetByName(processName.ToUpper());

            if (lpKill == null)
                return;

            foreach (Process p in lpKill)
            {
                p.Kill();
            }

        }

        public static List<Process> ProcessGetByName(string processName)
        {
            if (processName == null || processName == string.Empty)
                return null;

            processName = processName.ToUpper();
            List<Process> lp = new List<Process>(Process.GetProcesses());

            // ProcessName carries no path or .exe extension, so a match needs the bare name, such
            // as notepad rather than notepad.exe.
            return lp.FindAll(delegate(Process p) { return p.ProcessName.ToUpper() == processName; });
        }
    }
}
