/*
 * ComercialSelect forwards to FuncionarioDataAccess.ComercialSelect and returns its DataSet
 * unchanged, adding no filtering or checks in this layer.
 */
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SqlClient;
using OBROTRA.BusinessObjects;
using OBROTRA.Util;
using OBROTRA.DataAccess.Funcionario;
using OBROTRA.DataAccess;

namespace OBROTRA.BusinessEntities.Funcionario
{
    public class FuncionarioBusinessRules : BaseBusinessRules
    {
        #region Funções
        public static DataSet ComercialSelect()
        {
            return FuncionarioDataAccess.ComercialSelect();
        }

        #endregion
    }
}
