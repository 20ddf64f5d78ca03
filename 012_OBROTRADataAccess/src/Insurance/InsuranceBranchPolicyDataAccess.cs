/*
 * Loads every insurance branch policy row into a DataSet through spInsuranceBranchPolicyGetAll.
 * The parameterless overload forwards to the Database overload, passing a connection captured once
 * in a static field when the class is first used.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

using OBROTRA.BusinessObjects;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using OBROTRA.Util.Enums;

namespace OBROTRA.DataAccess.Insurance
{
    public class InsuranceBranchPolicyDataAccess : BaseDataAccess
    {
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        #region Get

        public static DataSet GetAll()
        {
            return GetAll(_dbOBROTRA);
        }
        public static DataSet GetAll(Database db)
        {
            DbCommand cmd = db.GetStoredProcCommand("spInsuranceBranchPolicyGetAll");
            return SQLExecuteDataSet(db, cmd);
        }
        #endregion

    }
}
