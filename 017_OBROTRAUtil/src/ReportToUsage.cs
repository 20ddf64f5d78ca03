using System;
using System.IO;
using System.Xml;
using OBROTRA.Util.Enums;

namespace OBROTRA.Util
{
    /// <summary>
    /// The usage report: each action of the user is written to a day's log file (one per company, user and day),
    /// and the log files are sent to the usage-report web service, which deletes them once received.
    /// </summary>
    public static class ReportToUsage
    {
        static string Folder
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FENSATIA", "KLReportToUsage");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>Appends the action on the object to today's log; nothing when not active.</summary>
        public static void ReportToUsageSave(bool bActive, AppContext appContext, UserContext userContext, string sObject, EnumOBROTRAActionType actionType)
        {
            if (!bActive) return;
            string file = Path.Combine(Folder, "KLLog_" + userContext.CompanyTaxID + userContext.LoginName + DateTime.Now.ToString("yyyyMMdd") + ".xml");
            XmlDocument log = new XmlDocument();
            if (File.Exists(file)) log.Load(file);
            else log.AppendChild(log.CreateElement("ReportToUsage"));
            XmlElement entry = log.CreateElement("Action");
            entry.SetAttribute("Date", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"));
            entry.SetAttribute("Application", appContext.AppName);
            entry.SetAttribute("Version", appContext.BuildVersion);
            entry.SetAttribute("User", userContext.UserName);
            entry.SetAttribute("Object", sObject);
            entry.SetAttribute("Type", actionType.ToString());
            log.DocumentElement.AppendChild(entry);
            log.Save(file);
        }

        /// <summary>Sends every log file to the usage-report service and deletes the ones it received; nothing when not active.</summary>
        public static void ReportToUsageSend(bool bActive, AppContext appContext, UserContext userContext)
        {
            if (!bActive) return;
            using (ReportUsageService.Service service = new ReportUsageService.Service())
            {
                foreach (string file in Directory.GetFiles(Folder, "KLLog_*.xml"))
                {
                    service.ReceiveLogActivityFile(userContext.CompanyName, userContext.CompanyTaxID, userContext.CountryISO, userContext.UserName,
                        userContext.LoginDomain, appContext.AppName, userContext.MachineName, Path.GetFileNameWithoutExtension(file),
                        Path.GetExtension(file), File.ReadAllBytes(file));
                    File.Delete(file);
                }
            }
        }
    }
}
