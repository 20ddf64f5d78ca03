/*
 * Returns the job list as a DataSet by running spJobGetAll. The parameterless overload uses the
 * Database resolved once at class load, and the other accepts any Database.
 */
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using OBROTRA.BusinessObjects;
using OBROTRA.Util;
using OBROTRA.BusinessObjects.WorkFlow;

namespace OBROTRA.DataAccess.Job
{
    public class JobDataAccess : BaseDataAccess 
    {
        /// <summary>
        /// Instância do banco
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        /// <summary>
        /// GetAllJobs
        /// </summary>
        /// <returns>DataSet </returns>
        public static DataSet GetAllJobs() 
        {
            return GetAllJobs(_dbOBROTRA);
        }

        /// <summary>
        /// The command is built from the given Database, so the query can target a connection other
        /// than the cached one.
        /// </summary>
        public static DataSet GetAllJobs(Database db) 
        {
            DbCommand cmd = db.GetStoredProcCommand("spJobGetAll");
            return SQLExecuteDataSet(db, cmd); 
        }
    }
}
