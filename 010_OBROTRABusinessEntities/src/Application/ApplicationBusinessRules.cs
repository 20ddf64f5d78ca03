/*
 * Passes version strings for the main application and its Office and KLPOS add-ins to matching
 * data access checks, and returns each check's integer unchanged. It also reads the stored KL
 * version string. No version is parsed or compared in this class, so every rule about which
 * versions pass lives in the data access layer.
 */
#region Includes

using OBROTRA.DataAccess.Application;

using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.Entity;
#endregion

namespace OBROTRA.BusinessEntities.Application
{
    /// <summary>
    /// Summary description for ApplicationBusinessRules.
    /// </summary>
    public class ApplicationBusinessRules
    {
        public static int ApplicationVersionCheck(string sAppVersion)
        {
            return ApplicationDataAccess.ApplicationVersionCheck(sAppVersion);
        }
        public static int ApplicationWordAddinVersionCheck(string sAppWordAddinVersion)
        {
            return ApplicationDataAccess.ApplicationWordAddinVersionCheck(sAppWordAddinVersion);
        }
        public static int ApplicationOutlookdAddinVersionCheck(string sAppOutlookAddinVersion)
        {
            return ApplicationDataAccess.ApplicationOutlookAddinVersionCheck(sAppOutlookAddinVersion);
        }
        public static int ApplicationExcelAddinVersionCheck(string sAppExcelAddinVersion)
        {
            return ApplicationDataAccess.ApplicationExcelAddinVersionCheck(sAppExcelAddinVersion);
        }
        public static int ApplicationPowerPointAddinVersionCheck(string sAppPowerPointAddinVersion)
        {
            return ApplicationDataAccess.ApplicationPowerPointAddinVersionCheck(sAppPowerPointAddinVersion);
        }
        public static int ApplicationKLPOSVersionCheck(string sAppKLPOSVersion)
        {
            return ApplicationDataAccess.ApplicationKLPOSVersionCheck(sAppKLPOSVersion);
        }

        /// <summary>
        /// Takes no input and returns the version string exactly as the data access layer supplies
        /// it.
        /// </summary>
        public static string KLVersionGet()
        {
            return ApplicationDataAccess.KLVersionGet();
        }
    }
}
