/*
 * Fetches the contract-type list as a DataSet. The parameterless overload supplies the Database
 * that ConnectionManager's DBKSIInstance returns, resolved once when the class is first used; the
 * other overload takes any Database.
 */
using OBROTRA.Util;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;

namespace OBROTRA.DataAccess.ContractType
{
    /// <summary>
    /// ContractTypeDataAccess
    /// </summary>
    public class ContractTypeDataAccess : BaseDataAccess
    {
        #region Propriedades
        /// <summary>
        /// Instância do banco
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();
        #endregion

        /// <summary>
        /// GetAllContractType
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllContractType()
        {
            return GetAllContractType(_dbOBROTRA);
        }

        /// <summary>
        /// GetAllContractType
        /// </summary>
        /// <param name="db"></param>
        public static DataSet GetAllContractType(Database db)
        {
            // The procedure runs as a plain EXECUTE text given to the string overload of
            // SQLExecuteDataSet, not as a stored-procedure command built with
            // GetStoredProcCommand.
            string cmd = " EXECUTE [spContractTypeGetAll] ";
            return SQLExecuteDataSet(db, cmd);
        }
    }

}
