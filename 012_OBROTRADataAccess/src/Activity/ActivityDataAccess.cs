using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using OBROTRA.BusinessObjects;
using OBROTRA.Util;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.Activity
{
    /// <summary>
    /// Summary description for ActivityDataAccess.
    /// </summary>
    public class ActivityDataAccess:BaseDataAccess
    {
        #region Name: Shared Fields
        /// <value>Database access with <seealso cref="OBROTRA.Util.ConnectionManager.DBKSIInstance"/></value>
        static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();
        #endregion Name: Shared Fields

        #region Name: Shared Methods

        #region Get
        #region GetAllFolder

        /// <summary>
        /// Retrieves all Activity rows from Business Activity table.
        /// </summary>
        /// <returns>A Dataset object</returns>
        public static DataSet GetAllActivity()
        {
            // The parameterless overload fetches a fresh instance from the connection manager
            // instead of the static _dbOBROTRA field.
            return ActivityDataAccess.GetAllActivity(ConnectionManager.GetInstance().DBKSIInstance()); ;
        }

        /// <summary>
        /// Retrieves all Activity rows from Business Activity table.
        /// </summary>
        /// <param name="db">The managed Database</param>
        /// <returns>A Dataset object</returns>
        public static DataSet GetAllActivity(Database db)
        {
            // The procedure is run as a text batch, not through GetStoredProcCommand, so it takes
            // no parameters. Any parameter would have to be written into the string.
            string strQryActivityGet = " EXECUTE [spBusinessActivityGetAll] ";

            return BaseDataAccess.SQLExecuteDataSet(db, strQryActivityGet);
        }
        #endregion GetAllActivity
        #endregion Get

        #endregion Name: Shared Methods
    }
}
