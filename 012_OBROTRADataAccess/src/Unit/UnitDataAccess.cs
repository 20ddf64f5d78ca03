/*
 * Exposes the unit-type list from spUnitTypeGetAll in two shapes: a DataSet from GetAllUnitTypes
 * and an open IDataReader from GetAllUnitTypesDR. Each has an overload that uses the Database
 * cached in _dbOBROTRA when the type is initialized.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Unit
{
    public class UnitDataAccess : BaseDataAccess
    {
        private static readonly Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        public static DataSet GetAllUnitTypes()
        {
            return GetAllUnitTypes(_dbOBROTRA);
        }

        public static DataSet GetAllUnitTypes(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spUnitTypeGetAll");
            return SQLExecuteDataSet(db, dbCommand);
        }

        public static IDataReader GetAllUnitTypesDR()
        {
            return GetAllUnitTypesDR(_dbOBROTRA);
        }

        /// <summary>
        /// Runs the same procedure as GetAllUnitTypes, and the caller disposes the returned reader.
        /// </summary>
        public static IDataReader GetAllUnitTypesDR(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spUnitTypeGetAll");
            return SQLExecuteReader(db, dbCommand);
        }
    }
}
