/*
 * Reads and updates Pin2 records on the default database through stored procedures. It uses one
 * handle, resolved when the type is initialized. The lookups return open data readers from the
 * base class helpers, and Actualiza binds two strings and runs the update without returning
 * anything.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.Pin
{
    public class Pin2DataAccess : BaseDataAccess
    {

        private static Database _dbMaster = OBROTRA.Util.ConnectionManager.GetInstance().DBDefaultInstance();

        public static IDataReader Get(int pin2ID)
        {           
            // The returned reader is owned by the caller, who must close it.
            return SPExecuteReaderWithSingleID(_dbMaster, "spPin2Get", "@pin2ID", pin2ID); 
        }

        public static IDataReader GetByPin2(string pin2)
        {
            return SPExecuteReaderWithSingleString(_dbMaster, "spPin2GetByPin2", "@pin2", pin2);
        }

        public static void Actualiza(string sPC, string sPin2)
        {
            DbCommand cmd = _dbMaster.GetStoredProcCommand("spPin2Actualiza");
            _dbMaster.AddInParameter(cmd, "@pc", System.Data.DbType.String, sPC);
            _dbMaster.AddInParameter(cmd, "@pin2", System.Data.DbType.String, sPin2);
            _dbMaster.ExecuteNonQuery(cmd);
        }      
    }
}
