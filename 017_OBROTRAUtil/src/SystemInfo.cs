using System;
using System.Diagnostics;
using System.IO;
using Microsoft.VisualBasic.Devices;

namespace OBROTRA.Util
{
    /// <summary>The machine the program runs on.</summary>
    public static class SystemInfo
    {
        public static string ComputerName => Environment.MachineName;
    }

    /// <summary>The machine's description sent with the usage reports; a value that cannot be read stays empty.</summary>
    public class SystemInfoExtended
    {
        public string ComputerName { get; } = Environment.MachineName;
        public string OSName { get; } = Environment.OSVersion.VersionString;
        public string CPU { get; } = Environment.ProcessorCount + " x " + (Environment.Is64BitOperatingSystem ? "64" : "32") + " bit";
        public string FrameWork { get; } = Environment.Version.ToString();
        public string Office { get; } = string.Empty;
        public string RAM { get; } = string.Empty;
        public string HDSize { get; } = string.Empty;
        public string HDFreeSpace { get; } = string.Empty;

        public SystemInfoExtended()
        {
            try { RAM = (new ComputerInfo().TotalPhysicalMemory / (1024 * 1024)) + " MB"; } catch { }
            try
            {
                DriveInfo drive = new DriveInfo(Path.GetPathRoot(Environment.CurrentDirectory));
                HDSize = ((long)drive.TotalSize).SizeSuffix();
                HDFreeSpace = ((long)drive.AvailableFreeSpace).SizeSuffix();
            }
            catch { }
        }
    }

    /// <summary>The program's load at the moment of a report (e.g. of a crash).</summary>
    public static class SystemRunTimeInfo
    {
        /// <summary>The share of processor time this process has used since it started, in percent.</summary>
        public static string GetCpuUsage()
        {
            Process process = Process.GetCurrentProcess();
            double elapsed = (DateTime.Now - process.StartTime).TotalMilliseconds * Environment.ProcessorCount;
            return (elapsed <= 0 ? 0 : process.TotalProcessorTime.TotalMilliseconds * 100 / elapsed).ToString("0.0") + " %";
        }

        public static string GetMemoryAvailable()
        {
            try { return (new ComputerInfo().AvailablePhysicalMemory / (1024 * 1024)) + " MB"; }
            catch { return string.Empty; }
        }
    }
}
