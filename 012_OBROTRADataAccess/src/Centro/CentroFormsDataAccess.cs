/*
 * Reads form metadata through stored procedures and lets callers run SQL text against the database
 * through the base helpers.
 */
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util.Enums;
using OBROTRA.Util;
using OBROTRA.DataAccess;

namespace OBROTRA.DataAccess.Centro
{
    public class CentroFormsDataAccess : BaseDataAccess
    {
        protected static Database _db = ConnectionManager.GetInstance().DBKSIInstance();

        public static IDataReader Get(int formID, string cultureKey)
        {
            DbCommand cmd = _db.GetStoredProcCommand("spCentroFormsGet");
            SPAddInParameter(_db, cmd, "@IDForm", formID);
            SPAddInParameter(_db, cmd, "@CultureKey", cultureKey);
            return _db.ExecuteReader(cmd);
        }

        /// <summary>
        /// Runs the SQL string exactly as given, with no parameters added.
        /// </summary>
        public static DataSet LoadTabela(string sql)
        {
            return SQLExecuteDataSet(sql);
        }

        public static void TabelaExecuteNonQuery(string sql)
        {
            SQLExecuteNonQuery(sql);
        }

        public static DataSet GetBasicListTypes()
        {
            DbCommand cmd = _db.GetStoredProcCommand("spCentroFormsGetAll");
            SPAddInParameter(_db, cmd, "@BasicList", true);
            return _db.ExecuteDataSet(cmd);
        }

        public static IDataReader Get(int formID)
        {
            return SPExecuteReaderWithSingleID("spCentroFormsGet", "@IDForm", formID);
        }
    }
}
