/*
 * Reads tax reference data in pairs of methods. Each parameterless overload resolves a connection
 * and delegates to an overload that takes a Database, so a caller can supply its own. Most queries
 * look up DBInstance afresh on each call. The KL tax list instead uses a connection cached in a
 * static field from DBKSIInstance.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Iva
{
    public class IvaDataAccess : BaseDataAccess
    {
        public static DataSet GetAllTaxes()
        {
            Database db = ConnectionManager.GetInstance().DBInstance();
            return GetAllTaxes(db);
        }
        public static DataSet GetAllTaxes(Database db)
        {
            DbCommand c = db.GetStoredProcCommand("spIVASelect");
            return SQLExecuteDataSet(db, c);
        }

        /// <summary>
        /// Runs the same procedure as GetAllTaxes but returns a reader instead of a buffered
        /// DataSet, so the caller must read and dispose it.
        /// </summary>
        public static IDataReader GetAll()
        {
            Database db = ConnectionManager.GetInstance().DBInstance();
            return GetAll(db);
        }
        public static IDataReader GetAll(Database db)
        {
            DbCommand c = db.GetStoredProcCommand("spIVASelect");
            return SQLExecuteReader(db, c);
        }

        public static DataSet SelectAll()
        {
            Database db = ConnectionManager.GetInstance().DBInstance();
            return SelectAll(db);
        }
        /// <summary>
        /// Unlike GetAllTaxes, this bypasses the stored procedure and returns every column of the
        /// table as it stands, ordered by the Iva column.
        /// </summary>
        public static DataSet SelectAll(Database db)
        {
            String c = "SELECT * FROM Iva ORDER BY Iva";
            return SQLExecuteDataSet(db, c);
        }

        public static DataSet SelectAllMotivoIsencao()
        {
            Database db = ConnectionManager.GetInstance().DBInstance();
            return SelectAllMotivoIsencao(db);
        }
        public static DataSet SelectAllMotivoIsencao(Database db)
        {
            String c = "SELECT * FROM IvaMotivoIsencao ORDER BY ordem";
            return SQLExecuteDataSet(db, c);
        }

        /// <summary>
        /// This is resolved once by the static initializer, so every KL tax call shares this
        /// instance, unlike the per-call DBInstance lookups above.
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        public static DataSet GetAllKLTaxes()
        {
            return GetAllKLTaxes(_dbOBROTRA);
        }
        public static DataSet GetAllKLTaxes(Database db)
        {
            DbCommand c = db.GetStoredProcCommand("spTaxGetAll");
            return SQLExecuteDataSet(db, c);
        }
    }
}
