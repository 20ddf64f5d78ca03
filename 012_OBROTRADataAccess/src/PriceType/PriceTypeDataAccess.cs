/*
 * Returns every price type as a DataSet by running spPriceTypeGetAll as an EXECUTE text batch. It
 * uses the shared handle, resolved when the type is initialized, unless a Database is passed in.
 */
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.PriceType
{
    /// <summary>
    /// Price type access, using the OBROTRA database unless one is given.
    /// </summary>
    public class PriceTypeDataAccess : BaseDataAccess
    {
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();
        public static DataSet GetAllPriceType()
        {
            return GetAllPriceType(_dbOBROTRA);
        }
        public static DataSet GetAllPriceType(Database db)
        {
            // Sent as command text rather than as a stored-procedure command, so no parameters are
            // bound.
            string SQL = "EXECUTE [spPriceTypeGetAll]";
            return SQLExecuteDataSet(db, SQL);
        }
    }
}
