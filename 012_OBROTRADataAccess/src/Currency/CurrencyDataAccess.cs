/*
 * Reads and writes currency and exchange-rate data through stored procedures, using two default
 * databases: _dbOBROTRA from DBKSIInstance and _dbKG from the replica connection. Both are
 * properties that are read again on every access, so they follow whatever the connection manager
 * holds at that moment. Each short overload picks one of them and passes it to an overload that
 * takes a Database, which builds the command, adds parameters and executes it. The local-DB exists
 * and insert methods point the manager at the sync database for the length of the call and then
 * run against _dbOBROTRA, so they touch state shared by the whole process.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.Currency
{
    /// <summary>
    /// Summary description for CurrencyDataAccess
    /// </summary>
    public class CurrencyDataAccess : BaseDataAccess
    {
        /// <summary>
        /// A property, not a field: each read asks the connection manager again. This is what lets
        /// the temporary database switch in the local-DB methods take effect.
        /// </summary>
        private static Database _dbOBROTRA
        {
            get { return OBROTRA.Util.ConnectionManager.GetInstance().DBKSIInstance(); }
        }

        #region GetAllCurrency()

        public static DataSet GetAllCurrency()
        {
            return GetAllCurrency(_dbOBROTRA);
        }
        #endregion

        #region GetAllCurrency(Database db)

        public static DataSet GetAllCurrency(Database db)
        {
            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spCurrencyGetAll");

            return db.ExecuteDataSet(cmd);
        }
        #endregion

        /// <summary>
        /// The replica database, also looked up on every read. It is used by the currency lookups,
        /// the exchange-rate reads and the exchange-rate update.
        /// </summary>
        private static Database _dbKG
        {
            get { return OBROTRA.Util.ConnectionManager.GetInstance().GetDatabase(OBROTRA.Util.Enums.EnumConnection.Replica); }
        }

        #region GetCurrency(int currencyID)

        /// <summary>
        /// Reads from the replica database, not from _dbOBROTRA; use the offlineMode overload to
        /// read from the other one.
        /// </summary>
        public static IDataReader GetCurrency(int currencyID)
        {
            return GetCurrency(_dbKG, currencyID);
        }
        #endregion

        #region GetCurrencyAll()

        /// <summary>
        /// Passes -1 as the currency id to the same procedure that GetCurrency uses; how -1 is
        /// handled is decided by spCurrencyGetAll.
        /// </summary>
        public static IDataReader GetCurrencyAll()
        {
            return GetCurrency(_dbKG, -1);
        }
        #endregion

        #region GetCurrency(int currencyID, bool offlineMode)

        /// <summary>
        /// offlineMode true reads from _dbOBROTRA and false reads from the replica. For example,
        /// GetCurrency(5, true) queries the DBKSIInstance database.
        /// </summary>
        public static IDataReader GetCurrency(int currencyID, bool offlineMode)
        {
            if (offlineMode)
                return GetCurrency(_dbOBROTRA, currencyID);
            else
                return GetCurrency(_dbKG, currencyID);
        }
        #endregion
        #region GetCurrency(Database db, int currencyID)

        public static IDataReader GetCurrency(Database db, int currencyID)
        {
            DbCommand cmd;

            // Same procedure name as GetAllCurrency, but here it is given @CurrencyID and its
            // result is returned as a reader rather than a DataSet.
            cmd = db.GetStoredProcCommand("spCurrencyGetAll");
            SPAddInParameter(db, cmd, "@CurrencyID", currencyID);

            return SQLExecuteReader(db, cmd);
        }

        #endregion

        #region GetExchangeRate(int currencyID)

        public static IDataReader GetExchangeRate(int currencyID)
        {
            return GetExchangeRate(_dbKG, currencyID);
        }

        #endregion
        #region GetExchangeRate(Database db, int currencyID)

        public static IDataReader GetExchangeRate(Database db, int currencyID)
        {
            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spExchangeRateGet");

            SPAddInParameter(db, cmd, "@CurrencyID", currencyID);

            return SQLExecuteReader(db, cmd);
        }
        #endregion

        #region ExistCurrencyAtLocalDB()

        public static bool ExistsCurrencyAtLocalDB(int IDCurrency, String Currency, String Acronym)
        {
            // Changes shared state in the connection manager: while OBROTRADataBase is "SyncLocalDB",
            // _dbOBROTRA resolves to the sync database for every caller in the process.
            OBROTRA.Util.ConnectionManager.GetInstance().OBROTRADataBase = "SyncLocalDB";
            try
            {
                // If the sync database cannot be opened, the method returns false without
                // querying. Callers cannot tell this apart from a currency that does not exist.
                bool c = OBROTRA.Util.ConnectionManager.GetInstance().ConnectionCanOpen(OBROTRA.Util.ConnectionManager.GetInstance().OBROTRADataBase);

                if (c == true)
                {
                    // The finally block restores "OBROTRA01" even if this call throws.
                    int value = ExistsCurrencyAtLocalDB(_dbOBROTRA, IDCurrency, Currency, Acronym);
                    // Any positive value from spCurrencyExists counts as existing; zero or a
                    // negative value gives false.
                    if (value > 0)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            finally
            {
                OBROTRA.Util.ConnectionManager.GetInstance().OBROTRADataBase = "OBROTRA01";
            }
        }
        #endregion
        #region ExistCurrencyAtLocalDB(Database db)

        /// <summary>
        /// Returns the procedure's scalar result as converted by the base helper SQLExecuteScalar.
        /// The bool wrapper treats any value above zero as a match.
        /// </summary>
        public static int ExistsCurrencyAtLocalDB(Database db, int IDCurrency, String Currency, String Acronym)
        {
            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spCurrencyExists");

            SPAddInParameter(db, cmd, "@IDCurrency", IDCurrency);
            SPAddInParameter(db, cmd, "@Currency", Currency);
            SPAddInParameter(db, cmd, "@Acronym", Acronym);

            return SQLExecuteScalar(db, cmd);
        }
        #endregion

        #region InsertCurrencyAtLocalDB()

        /// <summary>
        /// Follows the same connection switch and restore as ExistsCurrencyAtLocalDB; the restore
        /// also happens when the insert throws or the connection cannot open.
        /// </summary>
        public static Boolean InsertCurrencyAtLocalDB(int MoedaID, String DescMoeda, String CodigoMoeda, String FormatoMoeda, int CasasDecimais, int? CasasDecimaisGravar, int? ZonaEuro, String Simbolo, String ExtensoUnidade, String ExtensoDecimal)
        {
            OBROTRA.Util.ConnectionManager.GetInstance().OBROTRADataBase = "SyncLocalDB";
            try
            {
                // A connection that cannot open gives false and nothing is inserted. True means
                // the insert procedure ran without throwing.
                bool c = OBROTRA.Util.ConnectionManager.GetInstance().ConnectionCanOpen(OBROTRA.Util.ConnectionManager.GetInstance().OBROTRADataBase);

                if (c == true)
                {
                    InsertCurrencyAtLocalDB(_dbOBROTRA, MoedaID, DescMoeda, CodigoMoeda, FormatoMoeda, CasasDecimais, CasasDecimaisGravar, ZonaEuro, Simbolo, ExtensoUnidade, ExtensoDecimal);
                    return true;
                }
                else
                    return false;
            }
            finally
            {
                OBROTRA.Util.ConnectionManager.GetInstance().OBROTRADataBase = "OBROTRA01";
            }
        }
        #endregion
        #region InsertCurrencyAtLocalDB(Database db)

        /// <summary>
        /// The nullable CasasDecimaisGravar and ZonaEuro are passed to SPAddInParameter as they
        /// are, so a null value reaches the helper unchanged.
        /// </summary>
        public static void InsertCurrencyAtLocalDB(Database db, int MoedaID, String DescMoeda, String CodigoMoeda, String FormatoMoeda, int CasasDecimais, int? CasasDecimaisGravar, int? ZonaEuro, String Simbolo, String ExtensoUnidade, String ExtensoDecimal)
        {
            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spInsertCurrencyLocal");

            SPAddInParameter(db, cmd, "@MoedaID", MoedaID);
            SPAddInParameter(db, cmd, "@DescMoeda", DescMoeda);
            SPAddInParameter(db, cmd, "@CodigoMoeda", CodigoMoeda);
            SPAddInParameter(db, cmd, "@FormatoMoeda", FormatoMoeda);
            SPAddInParameter(db, cmd, "@CasasDecimais", CasasDecimais);
            SPAddInParameter(db, cmd, "@CasasDecimaisGravar", CasasDecimaisGravar);
            SPAddInParameter(db, cmd, "@ZonaEuro", ZonaEuro);
            SPAddInParameter(db, cmd, "@Simbolo", Simbolo);
            SPAddInParameter(db, cmd, "@ExtensoUnidade", ExtensoUnidade);
            SPAddInParameter(db, cmd, "@ExtensoDecimal", ExtensoDecimal);

            SQLExecuteNonQuery(db, cmd);
        }
        #endregion

        #region GetFolderHourValueCurrency

        public static IDataReader GetFolderHourValueCurrency(int idFolder)
        {
            return GetFolderHourValueCurrency(_dbOBROTRA, idFolder);
        }

        public static IDataReader GetFolderHourValueCurrency(Database db, int idFolder)
        {
            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spCurrencyGetFolderHourValueCurrency");

            SPAddInParameter(db, cmd, "@IDKLFolder", idFolder);

            // Calls the library's ExecuteReader directly rather than the base helper. The returned
            // reader keeps its connection open until the caller closes it.
            return db.ExecuteReader(cmd);
        }

        #endregion

        #region UpdateExchangeRate
        public static void UpdateExchangeRate(int idCurrency, decimal exchangeRate, DateTime exchangeDate, int idUser)
        {
            UpdateExchangeRate(_dbKG, idCurrency, exchangeRate, exchangeDate, idUser);
        }

        /// <summary>
        /// Private, so every exchange-rate update goes to the replica database through the public
        /// overload.
        /// </summary>
        private static void UpdateExchangeRate(Database db, int idCurrency, decimal exchangeRate, DateTime exchangeDate, int idUser)
        {
            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spExchangeRateUpdate");

            SPAddInParameter(db, cmd, "@CurrencyID", idCurrency);
            SPAddInParameter(db, cmd, "@ExchangeRate", exchangeRate);
            SPAddInParameter(db, cmd, "@ExchangeDate", exchangeDate);
            SPAddInParameter(db, cmd, "@ModifyByUser", idUser);

            // Runs through the library's ExecuteNonQuery directly, so the affected-row count is
            // discarded.
            db.ExecuteNonQuery(cmd);
        }
        #endregion
    }
}
