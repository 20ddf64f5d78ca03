/*
 * Fetches the full case responsibility list from one stored procedure in two shapes. GetAll loads
 * it into a disconnected DataSet, while GetAllDR returns an open reader that the caller must
 * close. Overloads without a Database argument use the shared static connection.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.CaseResponsability
{
    public class CaseResponsabilityDataAccess : BaseDataAccess
    {
        static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();
        public static DataSet GetAll()
        {
            return GetAll(_dbOBROTRA);
        }
        public static DataSet GetAll(Database db)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKlCaseResponsabilityGetAll");
            return SQLExecuteDataSet(db, cmd);
        }
        public static IDataReader GetAllDR()
        {
            return GetAllDR(_dbOBROTRA);
        }
        public static IDataReader GetAllDR(Database db)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKlCaseResponsabilityGetAll");
            return SQLExecuteReader(db, cmd);
        }   
    }
}
