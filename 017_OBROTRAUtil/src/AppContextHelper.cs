/*
 * Builds an AppContext from the given name and type, plus the build date, build year and file
 * version that ApplicationInfo reads from the calling assembly.
 */
using System;
using System.Data.SqlClient;
using OBROTRA.Util.Enums;

namespace OBROTRA.Util
{
    public static class AppContextHelper
    {
        public static AppContext AppContext(string appName, EnumAplication AppType)
        {
            AppContext AppContext = new AppContext();
            // Any failure is swallowed. Fields assigned before the failure keep their values, the
            // rest stay unset, and the object is still returned.
            try
            {
                AppContext.AppName = appName;
                AppContext.AppType = AppType;
                using (ApplicationInfo ApplicationInfo = new ApplicationInfo(System.Reflection.Assembly.GetCallingAssembly()))
                {
                    AppContext.BuildDate = ApplicationInfo.AppBuildDate;
                    // The build year is the year part of AppBuildDate.
                    AppContext.BuildYear = Convert.ToDateTime(ApplicationInfo.AppBuildDate).Year.ToString();
                    AppContext.BuildVersion = ApplicationInfo.AppFileVersion;
                }
            }
            catch
            {
            }

            return AppContext;
        }
    }
}
