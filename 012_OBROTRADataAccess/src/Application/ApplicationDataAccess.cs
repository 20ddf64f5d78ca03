using System;
using System.Data.Common;
using OBROTRA.Util;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.Application
{
    /// <summary>
    /// Summary description for ApplicationDataAccess.
    /// </summary>
    public class ApplicationDataAccess : BaseDataAccess
    {
        #region Name: Shared Fields
        /// <value>Database access with <seealso cref="OBROTRA.Util.ConnectionManager.DBKSIInstance"/></value>
        private static Database _dbOBROTRA
        {
            // Unlike the other data-access classes, this property calls the connection manager on
            // every access instead of caching one instance in a static field.
            get { return ConnectionManager.GetInstance().DBKSIInstance(); }
        }
        #endregion Name: Shared Fields

        #region Name: Constants
        #region Security

        #region ApplicationVersionCheck
        /// <summary>
        /// Check Application Version
        /// </summary>
        /// <param name="sAppVersion">Application Version</param>
        /// <returns>int version value</returns>
        public static int ApplicationVersionCheck(string sAppVersion)
        {
            return ApplicationDataAccess.ApplicationVersionCheck(_dbOBROTRA, sAppVersion);
        }

        /// <summary>
        /// Check Application Version
        /// </summary>
        /// <param name="db">The managed Database</param>
        /// <param name="sAppVersion">Application Version</param>
        /// <returns>int version value</returns>
        public static int ApplicationVersionCheck(Database db, string sAppVersion)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spApplicationVersionCheck");
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@AppVersion", sAppVersion);

            // This is a direct cast of the scalar to int. It throws if the procedure returns null,
            // DBNull or another numeric type such as decimal or bigint. The same holds for every
            // version check below.
            return (int)db.ExecuteScalar(dbCommand);
        }
        #endregion ApplicationVersionCheck

        #region ApplicationWordAddinVersionCheck
        /// <summary>
        /// Check WordAddin Version
        /// </summary>
        /// <param name="sAppWordAddinVersion">WordAddin Version</param>
        /// <returns>int version value</returns>
        public static int ApplicationWordAddinVersionCheck(string sAppWordAddinVersion)
        {
            return ApplicationDataAccess.ApplicationWordAddinVersionCheck(_dbOBROTRA, sAppWordAddinVersion);
        }

        /// <summary>
        /// Check WordAddin Version
        /// </summary>
        /// <param name="db">The managed Database</param>
        /// <param name="sAppWordAddinVersion">WordAddin Version</param>
        /// <returns>int version value</returns>
        public static int ApplicationWordAddinVersionCheck(Database db, string sAppWordAddinVersion)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spApplicationWordAddinVersionCheck");
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@AppWordAddinVersion", sAppWordAddinVersion);

            // Same direct int cast as the application check: the procedure has to return an int
            // value.
            return (int)db.ExecuteScalar(dbCommand);
        }
        #endregion ApplicationWordAddinVersionCheck

        #region ApplicationOutlookAddinVersionCheck
        /// <summary>
        /// Check OutlookAddin Version
        /// </summary>
        /// <param name="sAppOutlookdAddinVersion">OutlookAddin Version</param>
        /// <returns>int version value</returns>
        public static int ApplicationOutlookAddinVersionCheck(string sAppOutlookdAddinVersion)
        {
            return ApplicationDataAccess.ApplicationOutlookAddinVersionCheck(_dbOBROTRA, sAppOutlookdAddinVersion);
        }

        /// <summary>
        /// Check OutlookAddin Version
        /// </summary>
        /// <param name="db">The managed Database</param>
        /// <param name="sAppOutlookdAddinVersion">OutlookAddin Version</param>
        /// <returns>int version value</returns>
        public static int ApplicationOutlookAddinVersionCheck(Database db, string sAppOutlookdAddinVersion)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spApplicationOutlookAddinVersionCheck");
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@AppOutlookdAddinVersion", sAppOutlookdAddinVersion);

            // The parameter name @AppOutlookdAddinVersion has to match the procedure's parameter
            // name exactly as spelled.
            return (int)db.ExecuteScalar(dbCommand);
        }
        #endregion ApplicationOutlookAddinVersionCheck

        #region ApplicationExcelAddinVersionCheck
        /// <summary>
        /// Check ExcelAddin Version
        /// </summary>
        /// <param name="sAppExcelAddinVersion">ExcelAddin Version</param>
        /// <returns>int version value</returns>
        public static int ApplicationExcelAddinVersionCheck(string sAppExcelAddinVersion)
        {
            return ApplicationDataAccess.ApplicationExcelAddinVersionCheck(_dbOBROTRA, sAppExcelAddinVersion);
        }

        /// <summary>
        /// Check ExcelAddin Version
        /// </summary>
        /// <param name="db">The managed Database</param>
        /// <param name="sAppExcelAddinVersion">ExcelAddin Version</param>
        /// <returns>int version value</returns>
        public static int ApplicationExcelAddinVersionCheck(Database db, string sAppExcelAddinVersion)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spApplicationExcelAddinVersionCheck");
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@AppExcelAddinVersion", sAppExcelAddinVersion);

            return (int)db.ExecuteScalar(dbCommand);
        }
        #endregion ApplicationExcelAddinVersionCheck

        #region ApplicationPowerPointAddinVersionCheck
        /// <summary>
        /// Check PowerPointAddin Version
        /// </summary>
        /// <param name="sAppPowerPointAddinVersion">PowerPointAddin Version</param>
        /// <returns>int version value</returns>
        public static int ApplicationPowerPointAddinVersionCheck(string sAppPowerPointAddinVersion)
        {
            return ApplicationDataAccess.ApplicationPowerPointAddinVersionCheck(_dbOBROTRA, sAppPowerPointAddinVersion);
        }

        /// <summary>
        /// Check PowerPointAddin Version
        /// </summary>
        /// <param name="db">The managed Database</param>
        /// <param name="sAppPowerPointAddinVersion">PowerPointAddin Version</param>
        /// <returns>int version value</returns>
        public static int ApplicationPowerPointAddinVersionCheck(Database db, string sAppPowerPointAddinVersion)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spApplicationPowerPointAddinVersionCheck");
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@AppPowerPointAddinVersion", sAppPowerPointAddinVersion);

            return (int)db.ExecuteScalar(dbCommand);
        }
        #endregion ApplicationPowerPointAddinVersionCheck

        #region ApplicationKLPOSVersionCheck
        /// <summary>
        /// Check KLPOS Version
        /// </summary>
        /// <param name="sAppKLPOSVersion">KLPOS Version</param>
        /// <returns>int version value</returns>
        public static int ApplicationKLPOSVersionCheck(string sAppKLPOSVersion)
        {
            return ApplicationDataAccess.ApplicationKLPOSVersionCheck(_dbOBROTRA, sAppKLPOSVersion);
        }

        /// <summary>
        /// Check KLPOS Version
        /// </summary>
        /// <param name="db">The managed Database</param>
        /// <param name="sAppKLPOSVersion">KLPOS Version</param>
        /// <returns>int version value</returns>
        public static int ApplicationKLPOSVersionCheck(Database db, string sAppKLPOSVersion)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spApplicationKLPOSVersionCheck");
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@AppKLPOSVersion", sAppKLPOSVersion);

            return (int)db.ExecuteScalar(dbCommand);
        }
        #endregion ApplicationKLPOSVersionCheck

        #endregion Security

        #region KLVersionGet
        /// <summary>
        /// Get Application Version in OBROTRA Database
        /// </summary>
        /// <returns>string version value</returns>
        public static string KLVersionGet()
        {
            return ApplicationDataAccess.KLVersionGet(_dbOBROTRA);
        }

        /// <summary>
        /// Get Application Version in OBROTRA Database
        /// </summary>
        /// <param name="db">The managed Database</param>
        /// <returns>string version value</returns>
        public static string KLVersionGet(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spKLVersionGet");
            // Converter.ToStr is used here instead of a cast, so this call is not subject to the
            // cast failure the int-returning checks have. What it returns for a null scalar
            // depends on that helper.
            return Converter.ToStr(db.ExecuteScalar(dbCommand));
        }
        #endregion KLVersionGet
        #endregion Name: Constants
    }
}
