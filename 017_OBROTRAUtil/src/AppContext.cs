/*
 * Holds an application's name, type and build details, and fills the build date and file version
 * from the running assembly's attributes through ApplicationInfo.
 */
using System;

namespace OBROTRA.Util
{
    public class AppContext
    {
        public string AppName;
        public Enums.EnumAplication AppType;
        public string BuildVersion;
        public string BuildDate;
        public string BuildYear;

        public AppContext()
        {
        }

        public AppContext(string appName, Enums.EnumAplication AppType)
        {
            try
            {
                AppName = appName;
                this.AppType = AppType;
                // Any exception while reading is caught and ignored, which leaves BuildDate and
                // BuildVersion null.
                using (ApplicationInfo oApp = new ApplicationInfo(true))
                {
                    BuildDate = oApp.AppBuildDate;
                    BuildVersion = oApp.AppFileVersion;
                }
            }
            catch
            {
            }
        }
    }
}
