using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using OBROTRA.BusinessObjects;

namespace OBROTRA.DataAccess.File
{
    public class FileTypeDataAccess : BaseDataAccess
    {
        #region Private Static Properties

        /// <summary>
        /// Returns 
        ///     the Database Data Block Instance to connect to the OBROTRA DataBase
        /// </summary>
        private static Database _dbOBROTRA
        {
            // Read fresh on every call, so the connection manager decides which instance each
            // query uses.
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
        ///     Dataset from the spFileTypeGetAll stored procedure 
        /// Input 
        ///     Database object
        /// </summary>
        public static DataSet GetAll(Database db)
        {
            // Takes no parameters and returns the file types in whatever shape the procedure
            // produces.
            DbCommand cmd = db.GetStoredProcCommand("spFileTypeGetAll");
            return BaseDataAccess.SQLExecuteDataSet(db, cmd);
        }

        #endregion
    }
}
