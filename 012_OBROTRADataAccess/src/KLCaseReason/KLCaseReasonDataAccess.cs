/*
 * Loads the case-reason list as a DataSet through spKLCaseReasonGetAll. The parameterless overload
 * uses the Database resolved once at class load, and the other overload takes any Database.
 */
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.KLCaseReason
{
    public class KLCaseReasonDataAccess : BaseDataAccess
    {
        #region Propriedades

        /// <summary>
        /// Instância do banco
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();
        
        #endregion

		#region GetAll

        /// <summary>
  		/// GetAll
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAll()
        {
            return GetAll(_dbOBROTRA);
        }
		
		/// <summary>
        /// GetAll
        /// </summary>
        /// <param name="db"></param>
        public static DataSet GetAll(Database db)
        {
            // The command is built from the given Database, so the list can be read from another
            // connection.
            DbCommand cmd = db.GetStoredProcCommand("spKLCaseReasonGetAll");
            return SQLExecuteDataSet(db, cmd);
        }
		
		#endregion
    }
}
