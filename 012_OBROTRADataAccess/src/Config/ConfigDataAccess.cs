using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.Util;

namespace OBROTRA.DataAccess.Config
{
    /// <summary>
    /// Reads configuration rows from the OBROTRAConfig table through stored procedures.
    /// </summary>
    public class ConfigDataAccess : BaseDataAccess
    {
        #region Vars
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();
        #endregion

        #region Metodos

        //Vai buscar um valor de configuração pela Key da tabela de OBROTRAConfig
        public static string GetDBConfigIfExists(string key)
        {
            return GetDBConfigIfExists(_dbOBROTRA, key);
        }
        /// <summary>
        /// Goes through SQLExecuteString with the key as the only parameter.
        /// </summary>
        public static string GetDBConfigIfExists(Database db, string key)
        {
            DbCommand oDbCommand = db.GetStoredProcCommand("spOBROTRAConfigGetValueByKey");
            SPAddInParameter(db, oDbCommand, "@Key", key);

            return SQLExecuteString(db, oDbCommand);
        }

        /// <summary>
        /// Metodo que obtém todos os dados de Config
        /// </summary>
        public static IDataReader GetAllConfig()
        {
            return GetAllConfig(ConnectionManager.GetInstance().DBKSIInstance());
        }

        /// <summary>
        /// Metodo que obtém todos os dados de Config
        /// </summary>
        public static IDataReader GetAllConfig(Database db)
        {
            // Returns an open reader over every config row, which the caller must close.
            DbCommand oDbCommand = db.GetStoredProcCommand("spOBROTRAConfigGetAll");

            return SQLExecuteReader(db, oDbCommand);
        }

        #endregion
    }
}
