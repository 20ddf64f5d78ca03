/*
 * Returns every row of the EFaturaPeriodo table as a DataSet, ordered by DataInicio descending,
 * through an inline SQL query. The parameterless overload looks up the EFATURA connection on each
 * call.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.Util;
using OBROTRA.Util.Enums;

namespace OBROTRA.DataAccess.EFatura
{
    public class EFaturaDataAccess : BaseDataAccess
    {
        public static DataSet GetAll()
        {
            return GetAll(ConnectionManager.GetInstance().GetDatabase(EnumConnection.EFATURA));
        }

        public static DataSet GetAll(Database db)
        {
            return SQLExecuteDataSet(db, "select * from EFaturaPeriodo order by DataInicio Desc");
        }
    }
}
