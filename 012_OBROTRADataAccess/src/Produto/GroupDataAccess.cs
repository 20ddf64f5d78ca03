/*
 * Loads all product groups through a stored procedure on the OBROTRA connection from GetDatabase.
 * It calls the Database's ExecuteDataSet directly rather than BaseDataAccess helpers, and the
 * parameterless overload resolves the connection on each call.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Produto
{
    public class GroupDataAccess
    {
        public static DataSet GetAll()
        {
            Database db = ConnectionManager.GetInstance().GetDatabase(Util.Enums.EnumConnection.OBROTRA);
            return GetAll(db);
        }

        public static DataSet GetAll(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spGroupGet");
            return db.ExecuteDataSet(dbCommand);
        }
    }
}
