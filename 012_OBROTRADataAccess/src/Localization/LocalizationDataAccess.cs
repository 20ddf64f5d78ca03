/*
 * Turns a localization id into a display path by calling the database function
 * dbo.fxGetLocalizationPath. It can also start from a folder, looking up that folder's
 * localization in KLFolder first. A null id, a zero id and an empty result all become the text
 * "N/A", so callers always get something they can print. Each public method has an overload
 * without a Database argument that uses the shared static connection.
 */
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Localization
{
    public class LocalizationDataAccess:BaseDataAccess
    {
        /// <summary>
        /// Set once, when the class is first used, and then shared by every overload that takes no
        /// Database.
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();
        
        public static string GetLocalizationPath(int? IDKLLocalization)
        {
            return GetLocalizationPath(  IDKLLocalization, _dbOBROTRA);
        }
        public static string GetLocalizationPath(int? IDKLLocalization, Database db)
        {
            // Both null and 0 mean "no localization", so the function is not called for them.
            if (IDKLLocalization == null || IDKLLocalization == 0)
                return "N/A";

            var sql = new StringBuilder();
            sql.Append(" SELECT dbo.fxGetLocalizationPath(" + IDKLLocalization.ToString() + ")");
           
            string path = SQLExecuteString(db, sql.ToString());
            // An empty string from the function is shown as "N/A", the same as a missing id.
            if (path == "")
                path = "N/A";

            return path;
        }
        public static string GetLocalizationPathByFolder(int? IDKLFolder)
        {
            return GetLocalizationPathByFolder(_dbOBROTRA, IDKLFolder);
        }
        public static string GetLocalizationPathByFolder(Database db, int? IDKLFolder)
        {
            int? iIDKLLocalization = null;
            StringBuilder sSql = new StringBuilder();
            sSql.Append("SELECT IDKLLocalization FROM KLFolder WHERE IDKLFolder = ");
            sSql.Append(IDKLFolder);

            // If this lookup gives null, GetLocalizationPath below returns "N/A" without going
            // back to the database.
            iIDKLLocalization = SQLExecuteScalarOrNull(db, sSql.ToString());

            return GetLocalizationPath(iIDKLLocalization, db);
        }

        public static DataSet GetAll()
        {
            return GetAll(_dbOBROTRA);
        }
        public static DataSet GetAll(Database db)
        {

            DbCommand dbCommand = db.GetStoredProcCommand("spKLLocalizationGetAll");
            return db.ExecuteDataSet(dbCommand);
        }

    }
}
