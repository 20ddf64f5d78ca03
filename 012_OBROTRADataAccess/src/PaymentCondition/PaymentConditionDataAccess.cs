/*
 * Reads the payment conditions in two ways: all of them as a DataSet from the DBKSIInstance
 * database, or as a reader from the Billing database, each through its own procedure.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.Util;
using OBROTRA.Util.Enums;


namespace OBROTRA.DataAccess.PaymentCondition
{
    public class PaymentConditionDataAccess : BaseDataAccess
    {
         /// <summary>
         /// Both databases are resolved once, when the type is first used, and reused by every
         /// shortcut; an exception from ConnectionManager here surfaces as a
         /// TypeInitializationException.
         /// </summary>
         private static Microsoft.Practices.EnterpriseLibrary.Data.Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();
         private static Microsoft.Practices.EnterpriseLibrary.Data.Database _dbKG = ConnectionManager.GetInstance().GetDatabase(EnumConnection.Billing);


        public static DataSet GetAllPaymentCondition()
        {
            return GetAllPaymentCondition(_dbOBROTRA);
        }

        public static DataSet GetAllPaymentCondition(Database db)
        {
            string sql = " EXECUTE [spPaymentConditionGetAll] ";
            return SQLExecuteDataSet(db, sql);
        }

        public static IDataReader PaymentConditionGetAll()
        {
            return PaymentConditionGetAll(_dbKG);
        }

        public static IDataReader PaymentConditionGetAll(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spPaymentConditionSelect");
            return SQLExecuteReader(db, dbCommand);
        }
    }
}
