/*
 * Reads every treatment row into a DataSet through the spKGTreatmentGetAll stored procedure. The
 * parameterless overload forwards to the Database overload, passing a connection that the static
 * field captures once, when the class is first used.
 */
#region Using_Directives

using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.Util;
using OBROTRA.Util.Enums;
#endregion
namespace OBROTRA.DataAccess.Document
{
    public class TreatmentDataAccess : OBROTRA.DataAccess.BaseDataAccess
    {
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        public static DataSet GetAllTreatment()
        {
            return GetAllTreatment(_dbOBROTRA);
        }
        public static DataSet GetAllTreatment(Database db)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKGTreatmentGetAll");
            return db.ExecuteDataSet(cmd);
        }

    }
}
