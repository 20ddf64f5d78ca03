/*
 * Reads every family row through the spFamilyGet stored procedure into a DataSet, either from the
 * Clients connection or from a Database the caller passes in.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.BusinessObjects.Product;

namespace OBROTRA.DataAccess.Family
{
    public class FamilyDataAccess 
    {
        public static DataSet GetAll()
        {
            return GetAll(ConnectionManager.GetInstance().GetDatabase(EnumConnection.Clients));
        }

        public static DataSet GetAll(Database db)
        {
            using (DbCommand cmd = db.GetStoredProcCommand("spFamilyGet"))
            {
                return db.ExecuteDataSet(cmd);
            }
        }
    }
}
