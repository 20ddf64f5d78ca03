/*
 * Reads country data through stored procedures. Each overload without a Database argument passes
 * the default database to a twin that takes one, so callers can point the same query at another
 * connection. The Database overloads build the procedure command, add any input parameter through
 * the base class helper and run it. They return a DataSet, or a boolean for CountryIsPT.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.Country
{
    /// <summary>
    /// Summary description for CountryDataAccess
    /// </summary>
    public class CountryDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Resolved once, when the class is first initialised. This field keeps that Database
        /// object even if the connection manager's settings change later.
        /// </summary>
        private static Database _dbOBROTRA = OBROTRA.Util.ConnectionManager.GetInstance().DBKSIInstance();

        #region GetAllCountry()
        public static DataSet GetAllCountry()
        {
            return GetAllCountry(_dbOBROTRA);
        }
        #endregion
        #region GetAllCountry(Database db)

        public static DataSet GetAllCountry(Database db)
        {
            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spCountryGetAll");

            return db.ExecuteDataSet(cmd);
        }
        #endregion

        #region GetAllCountry(string CultureKey)
        public static DataSet GetAllCountry(string CultureKey)
        {
            return GetAllCountry(_dbOBROTRA, CultureKey);
        }
        #endregion

        #region GetAllCountry(Database db, string CultureKey)

        public static DataSet GetAllCountry(Database db, string CultureKey)
        {
            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spKGCountryGetAll");
            SPAddInParameter(db, cmd, "@CultureKey", CultureKey);

            return db.ExecuteDataSet(cmd);
        }
        #endregion

        #region CountryIsPT(int iDCountry)
        public static bool CountryIsPT(int iDCountry)
        {
            return CountryIsPT(_dbOBROTRA, iDCountry);
        }
        #endregion
        #region CountryIsPT(Database db, int iDCountry)

        public static bool CountryIsPT(Database db, int iDCountry)
        {
            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spCountryIsPT");

            SPAddInParameter(db, cmd, "@IDCountry", iDCountry);

            // The boolean comes from the base helper SQLExecuteBoolean, applied to what
            // spCountryIsPT returns for the given id.
            return SQLExecuteBoolean(db, cmd);
        }
        #endregion
    }
}
