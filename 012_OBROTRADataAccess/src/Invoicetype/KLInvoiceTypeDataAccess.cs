/*
 * Lists the invoice types flagged as available to KL agreements by running a stored procedure with
 * that flag fixed to true. The parameterless overload uses a database resolved once from
 * DBKSIInstance when the class is first used.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Invoicetype
{
    public class KLInvoiceTypeDataAccess : BaseDataAccess
    {
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        public static DataSet GetAllAvailableToAgreement()
        {
            return GetAllAvailableToAgreement(_dbOBROTRA);
        }
        public static DataSet GetAllAvailableToAgreement(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spKLInvoiceTypeGetAll");
            SPAddInParameter(db, dbCommand, "@AvailableToKLAgreement", true);
            return SQLExecuteDataSet(db, dbCommand);
        }
    }
}
