/*
 * Hands back an IDataReader over every row that spKSISPSNewFieldsGetAll returns, for the caller to
 * consume. The parameterless overload uses a connection captured once in a static field when the
 * class is first used.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

using OBROTRA.BusinessObjects;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using OBROTRA.Util.Enums;

namespace OBROTRA.DataAccess.Folder
{
    public class KSISPSNewFieldDataAccess : BaseDataAccess
    {
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        public static IDataReader GetAllNewFields()
        {
            return GetAllNewFields(_dbOBROTRA);
        }
        public static IDataReader GetAllNewFields(Database db)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKSISPSNewFieldsGetAll");
            return SQLExecuteReader(db,cmd);
        }
    }
}
