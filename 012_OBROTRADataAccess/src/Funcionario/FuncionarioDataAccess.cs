/*
 * Lists commercial staff from the KG database through one stored procedure; the public method
 * supplies the KG database and the private overload builds and runs the command.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using OBROTRA.BusinessObjects;

namespace OBROTRA.DataAccess.Funcionario
{
    public class FuncionarioDataAccess:BaseDataAccess
    {
        #region Private Static Properties

        /// <summary>
        /// Returns 
        ///     the Database Data Block Instance to connect to the KG DataBase
        /// </summary>
        private static Database _dbKG = ConnectionManager.GetInstance().GetDatabase(OBROTRA.Util.Enums.EnumConnection.KG);

        #endregion

        public static DataSet ComercialSelect()
        {
            return ComercialSelect(_dbKG);
        }

        private static DataSet ComercialSelect(Database db)
        {
            DbCommand cmd = db.GetStoredProcCommand("spFuncionarioComercialSelect");
            return BaseDataAccess.SQLExecuteDataSet(db, cmd);
        }
    }
}
