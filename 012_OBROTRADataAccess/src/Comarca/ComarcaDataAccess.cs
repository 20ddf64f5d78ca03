using System.Data;
using System.Data.SqlClient;
using System.Data.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.BusinessObjects.Entity;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Comarca
{
	/// <summary>
    /// Classe que acede à bd
	/// </summary>
    public class ComarcaDataAccess : BaseDataAccess
	{
        #region Vars
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();
        #endregion

        #region Metodos
        /// <summary>
        /// Metodo que vai buscar as Comarcas possiveis
        /// </summary>
        public static DataSet GetAllComarca()
        {
            return GetAllComarca(ConnectionManager.GetInstance().DBKSIInstance());
        }

        /// <summary>
        /// Metodo que vai buscar as Comarcas possiveis
        /// </summary>
        public static DataSet GetAllComarca(Database db)
        {
            // Runs as a text command with no parameters, so it goes through the SQLExecuteDataSet
            // overload that takes a SQL string.
            string strSQL = " EXECUTE spGetAllComarca";

            return SQLExecuteDataSet(db, strSQL);
        }

        #endregion
	}
}
