/*
 * Returns all payment method types as a DataSet by running spPaymentMethodTypeGetAll as EXECUTE
 * text.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.Util;
using OBROTRA.Util.Enums;

namespace OBROTRA.DataAccess.PaymentMethodType
{
    public class PaymentMethodTypeDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Resolved once, when the type is first used, and shared by every shortcut call.
        /// </summary>
        private static Microsoft.Practices.EnterpriseLibrary.Data.Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

         public static DataSet GetAllPaymentMethodType()
         {
            return GetAllPaymentMethodType(_dbOBROTRA);
        }

         public static DataSet GetAllPaymentMethodType(Database db)
         {
            string sql = " EXECUTE [spPaymentMethodTypeGetAll] ";
            return SQLExecuteDataSet(db, sql);
        }
    }
}
