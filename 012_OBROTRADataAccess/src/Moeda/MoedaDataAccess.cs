/*
 * Returns every currency row in KL_Moeda as a DataSet with the MoedaID and abreviatura columns,
 * unfiltered and unsorted. It runs on the shared connection or on a given Database. The class is
 * marked Obsolete, which points callers to CurrencyDataAccess.
 */
using System;
using System.Text;
using OBROTRA.Util.Enums;
using OBROTRA.Util;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;


namespace OBROTRA.DataAccess.Moeda
{
    [Obsolete("Use class CurrencyDataAccess (XY: 2010-02-19)")]
    public class MoedaDataAccess : BaseDataAccess
    {
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();
        
        public static DataSet GetAllCoins()
        {
            return GetAllCoins(_dbOBROTRA);
        }


        public static DataSet GetAllCoins(Database db)
        {
            // The query has no WHERE or ORDER BY, so row order is whatever the database returns.
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT MoedaID, abreviatura ");
            sql.Append("FROM KL_Moeda ");

            return SQLExecuteDataSet(db, sql.ToString());

        }


    }
}
