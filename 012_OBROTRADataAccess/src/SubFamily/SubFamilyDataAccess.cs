/*
 * Reads all sub-family rows into a DataSet through the spSubFamilyGet stored procedure, using the
 * Clients connection unless the caller passes another Database.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data.SqlClient;
using OBROTRA.Util;
using System.Data;
using OBROTRA.Util.Enums;

namespace OBROTRA.DataAccess.SubFamily
{
    public class SubFamilyDataAccess
    {
        public static DataSet GetAll()
        {
            return GetAll(ConnectionManager.GetInstance().GetDatabase(EnumConnection.Clients));
        }

        public static DataSet GetAll(Database db)
        {
            DbCommand cmd = db.GetStoredProcCommand("spSubFamilyGet");

            return db.ExecuteDataSet(cmd);
        }
    }
}
