using System;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.Agreement
{
    public partial class KLAgreementDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Id of the folder's agreement that is active up to dateEndMax; 0 when there is none.
        /// </summary>
        public static int AgreementActiveGet(Database db, int idKLFolder, DateTime dateEndMax)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spKLAgreementActiveGet");
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLFolder", idKLFolder);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@DateEndMax", dateEndMax);
            object id = db.ExecuteScalar(dbCommand);
            return id == null || id == DBNull.Value ? 0 : Convert.ToInt32(id);
        }
    }
}
