using OBROTRA.Util;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.Retencao
{
    /// <summary>
    /// Acesso a basse de dados para Retenções na Fonte.
    /// </summary>
    public class RetencaoDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Only SelectAllHKL uses this cached instance. SelectAll asks ConnectionManager for
        /// DBInstance on every call.
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        /// <summary>
        /// SelectAll
        /// </summary>
        /// <returns>Retorna data set</returns>
        public static DataSet SelectAll()
        {
            return SelectAll(ConnectionManager.GetInstance().DBInstance());
        }

        /// <summary>
        /// SelectAll
        /// </summary>
        /// <param name="db">Database</param>
        /// <returns>Retorna data set</returns>
        public static DataSet SelectAll(Database db)
        {
            // Rows come back ordered by the Retencao column.
            string query = @"SELECT * FROM RetencaoFonte ORDER BY Retencao";
            return SQLExecuteDataSet(db, query);
        }

        /// <summary>
        /// SelectAllHKL
        /// </summary>
        /// <returns>Retorna data set</returns>
        public static DataSet SelectAllHKL()
        {
            return SelectAllHKL(_dbOBROTRA);
        }

        /// <summary>
        /// SelectAllHKL
        /// </summary>
        /// <param name="db">Database</param>
        /// <returns>Retorna data set</returns>
        public static DataSet SelectAllHKL(Database db)
        {
            // Same shape of query as SelectAll, but against KL_RetencaoFonte on the OBROTRA
            // database.
            string query = @"SELECT * FROM KL_RetencaoFonte ORDER BY Retencao";
            return SQLExecuteDataSet(db, query);
        }
    }
}
