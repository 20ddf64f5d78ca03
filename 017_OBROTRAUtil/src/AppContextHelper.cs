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
            try
            {
                AppContext.AppName = appName;
                AppContext.AppType = AppType;
                // Build info is read from the assembly that called this method, not from this
                // library.
                using (ApplicationInfo ApplicationInfo = new ApplicationInfo(System.Reflection.Assembly.GetCallingAssembly()))
                {
                    AppContext.BuildDate = ApplicationInfo.AppBuildDate;
                    // The build year is the first four characters of AppBuildDate.
                    AppContext.BuildYear = Converter.Left(ApplicationInfo.AppBuildDate, 4);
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
