using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using OBROTRA.BusinessObjects;

namespace OBROTRA.DataAccess.File
{
    public class FileExtensionDataAccess : BaseDataAccess
    {
        #region Private Static Properties

        /// <summary>
        /// Returns 
        ///     the Database Data Block Instance to connect to the OBROTRA DataBase
        /// </summary>
        private static Database _dbOBROTRA
        {
            // The property resolves the database on every read rather than caching it, so each
            // call picks up whatever instance the connection manager hands out at that moment.
            get { return ConnectionManager.GetInstance().DBKSIInstance(); }
        }

        #endregion

        #region InterFace Methods

        /// <summary>
        /// Overloaded method which Accepts no parameter
        /// Intended to be called form the Business layer
        /// </summary>
        /// <param> NONE</param>
        /// <returns>Dataset</returns>
        public static DataSet GetAll()
        {
            return GetAll(_dbOBROTRA);
        }

        /// <summary>
        /// Returns 
        ///     Dataset from the spFileExtensionGetAll stored procedure 
        /// Input 
        ///     Database object
        /// </summary>
        public static DataSet GetAll(Database db)
        {
            // Takes the database as a parameter so a caller can run the same procedure against
            // another database than the default one.
            DbCommand cmd = db.GetStoredProcCommand("spFileExtensionGetAll");
            return BaseDataAccess.SQLExecuteDataSet(db, cmd);
        }

        #endregion

    }
}
