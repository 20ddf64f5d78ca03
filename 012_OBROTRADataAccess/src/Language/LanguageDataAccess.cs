/*
 * Reads the language list through one stored procedure, either buffered as a DataSet or as a
 * reader the caller must dispose. Both forms call the Database methods directly instead of the
 * BaseDataAccess helpers. The default connection is cached in a static field from DBKSIInstance
 * when the class is first used.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Language
{
    public class LanguageDataAccess : BaseDataAccess
    {
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        public static DataSet GetAllLanguage()
        {
            return GetAllLanguage(_dbOBROTRA);
        }
        public static DataSet GetAllLanguage(Database db)
        {
            DbCommand c = db.GetStoredProcCommand("spLanguageGetAll");
            return db.ExecuteDataSet(c);
        }

        public static IDataReader GetAll()
        {
            return GetAll(_dbOBROTRA);
        }
        public static IDataReader GetAll(Database db)
        {
            DbCommand c = db.GetStoredProcCommand("spLanguageGetAll");
            return db.ExecuteReader(c);
        }
    }
}
