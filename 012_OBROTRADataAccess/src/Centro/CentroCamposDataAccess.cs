/*
 * Loads the field definitions of a form through the spCentroCamposSelectByFormID procedure. The
 * two overloads differ in whether a culture key is sent and in which execution path they use.
 */
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util.Enums;
using OBROTRA.Util;
using OBROTRA.DataAccess;

namespace OBROTRA.DataAccess.Centro
{
    public class CentroCamposDataAccess : BaseDataAccess
    {
        protected static Database _db = ConnectionManager.GetInstance().DBKSIInstance();

        public static IDataReader SelectByForm(int formID, string cultureKey)
        {
            DbCommand cmd = _db.GetStoredProcCommand("spCentroCamposSelectByFormID");
            SPAddInParameter(_db, cmd, "@IDForm", formID);
            SPAddInParameter(_db, cmd, "@CultureKey", cultureKey);
            return _db.ExecuteReader(cmd);
        }

        public static IDataReader SelectByForm(int formID)
        {
            return SPExecuteReaderWithSingleID("spCentroCamposSelectByFormID", "@IDForm", formID);
        }
    }
}
