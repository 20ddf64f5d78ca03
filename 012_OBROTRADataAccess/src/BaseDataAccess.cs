/*
 * Wraps the Enterprise Library Database object in static helpers that build a DbCommand from
 * inline SQL or a stored procedure name, apply the command timeout held by the ConnectionManager
 * singleton, optionally bind the command to a transaction, run it, and turn the result into an
 * int, long, decimal, bool, string, reader or DataSet. Overloads that take no Database pick one
 * from ConnectionManager and delegate to the overload that takes a Database. Stored-procedure
 * helpers add a parameter only when its name is non-empty and, for several types, only when the
 * value passes a test, so values that fail the test never reach the command. Provider checks,
 * schema readers and a two-query concurrency check complete the class.
 */
#region DLLs

using System;
using System.Text;
using System.Data;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using OBROTRA.Util;

using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.OleDb;


#endregion DLLs

namespace OBROTRA.DataAccess
{
    /// <summary>
    /// Holds no instance state and every member is static. The only shared state is what
    /// ConnectionManager.GetInstance() returns, and it is read again on every call, so a changed
    /// timeout or connection is seen by the next command.
    /// </summary>
    public class BaseDataAccess
    {
        #region Propiedades

        /// <summary>
        /// Re-evaluated on every access rather than cached, so each use asks ConnectionManager for
        /// DBKSIInstance(). Only the SQLExecuteNonQuery(string) and SQLLoadDataSet(string, ...)
        /// shortcuts go through it; every other shortcut without a Database argument uses
        /// DBInstance() instead.
        /// </summary>
        private static Database _db
        {
            get
            {
                // Usa la conexion a DB con Enterprise Librery
                return ConnectionManager.GetInstance().DBKSIInstance();
            }
        }
        /// <summary>
        /// Message returned by SQLConcurrencyCheck when the row no longer exists. The English text
        /// is passed as the second argument to DBUtils.GetResourceString, and whatever that call
        /// returns becomes the message.
        /// </summary>
        private static string MsgConcurrencyDelete
        {
            get
            {
                return DBUtils.GetResourceString("",
                  "The operation was canceled." +
                  "\nThe record you attempted to edit was deleted after you got the original value." +
                  "\nPlease return back.");
            }
        }

        /// <summary>
        /// Same pattern, for a row that was changed after the caller read it. SQLConcurrencyCheck
        /// uses it when its second query finds a newer ModifyDate.
        /// </summary>
        private static string MsgConcurrencyUpdate
        {
            get
            {
                return DBUtils.GetResourceString("",
                  "The operation was canceled." +
                  "\nThe record you attempted to edit was modified after you got the original value." +
                  "\nThe edit operation was canceled and the current values in the database have been displayed.");
            }
        }
        #endregion Propiedades

        #region Metodos con SQL Inline

        /// <summary>
        /// Runs inline SQL on the DBKSIInstance database through _db, with no transaction and no
        /// result.
        /// </summary>
        public static void SQLExecuteNonQuery(string sql)
        {

            SQLExecuteNonQuery(_db, sql);
        }

        /// <summary>
        /// Same as the shortcut above, but against DBInstance(), the database that most other
        /// shortcuts here use.
        /// </summary>
        public static void SQLExecuteNonQueryACCESS(string sql)
        {

             SQLExecuteNonQuery(ConnectionManager.GetInstance().DBInstance(), sql);
        }

        /// <summary>
        /// Core inline non-query. It wraps sql in a text command and applies the shared timeout
        /// before execution. Provider exceptions reach the caller unchanged.
        /// </summary>
        public static void SQLExecuteNonQuery(Database db, string sql)
        {
            DbCommand cmd = db.GetSqlStringCommand(sql);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            cmd.CommandType = CommandType.Text;
            db.ExecuteNonQuery(cmd);
        }
        /// <summary>
        /// Passes a null transaction, so the three-argument overload runs the command outside any
        /// transaction.
        /// </summary>
        public static void SQLExecuteNonQuery(Database db, DbCommand cmd)
        {
            SQLExecuteNonQuery(db, cmd, null);
        }

        /// <summary>
        /// Only the timeout is overwritten; the CommandType, text and parameters that the caller
        /// prepared are kept. A non-null trans runs the command on that transaction, so it commits
        /// or rolls back with it. The early return keeps the command from running a second time.
        /// </summary>
        public static void SQLExecuteNonQuery(Database db, DbCommand cmd, DbTransaction trans)
        {
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            if (trans != null)
            {
                db.ExecuteNonQuery(cmd, trans);
                return;
            }
            
            // Para todos los demas
            db.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Inline-SQL counterpart of the overload above. A null trans runs the command without a
        /// transaction.
        /// </summary>
        public static void SQLExecuteNonQuery(Database db, DbTransaction trans, string sql)
        {
            DbCommand cmd = db.GetSqlStringCommand(sql);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            cmd.CommandType = CommandType.Text;

            if (trans != null)
            {
                db.ExecuteNonQuery(cmd, trans);
                return;
            }
            db.ExecuteNonQuery(cmd);
        }


        /// <summary>
        /// Uses DBInstance(), not _db, even though the non-query shortcut with the same signature
        /// uses _db.
        /// </summary>
        public static int SQLExecuteScalar(string sql)
        {
            return SQLExecuteScalar(ConnectionManager.GetInstance().DBInstance(), sql);
        }

        /// <summary>
        /// The unboxing cast needs the first column of the first row to be a boxed int. A bigint or
        /// decimal result throws InvalidCastException, as does SQL NULL (DBNull), and a query that
        /// returns no row gives null, which throws NullReferenceException. Use
        /// SQLExecuteScalarOrNull or SQLExecuteLong when those cases can occur.
        /// </summary>
        public static int SQLExecuteScalar(Database db, string sql)
        {
            DbCommand cmd = db.GetSqlStringCommand(sql);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            cmd.CommandType = CommandType.Text;
            return (int)db.ExecuteScalar(cmd);
        }

        /// <summary>
        /// Same int-only rule as above, for a command the caller built; its CommandType is left as
        /// the caller set it.
        /// </summary>
        public static int SQLExecuteScalar(Database db, DbCommand cmd)
        {
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            return (int)db.ExecuteScalar(cmd);
        }

        /// <summary>
        /// Delegates with a null transaction.
        /// </summary>
        public static int? SQLExecuteScalarOrNull(Database db, DbCommand cmd)
        {
            return SQLExecuteScalarOrNull(db, cmd, null);
        }
        /// <summary>
        /// Maps both "no row" (null) and SQL NULL (DBNull) to a null int?. Any other value must be
        /// a boxed int or the cast throws. Example: SELECT MAX(Id) over an empty table returns
        /// DBNull, so this returns null instead of throwing.
        /// </summary>
        public static int? SQLExecuteScalarOrNull(Database db, DbCommand cmd, DbTransaction trans)
        {
            object value = null;
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            if (trans != null)
            {
                value = db.ExecuteScalar(cmd, trans);
            }
            else
            {
                value = db.ExecuteScalar(cmd);
            }
            if (value == DBNull.Value || value == null)
            {
                return null;
            }
            return (int?)value;
        }

        /// <summary>
        /// Only DBNull is tested here. A query that returns no row still ends as null, because
        /// casting a null object to int? yields null.
        /// </summary>
        public static int? SQLExecuteScalarOrNull(Database db, string sql)
        {
            DbCommand cmd = db.GetSqlStringCommand(sql);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            cmd.CommandType = CommandType.Text;
            object value = db.ExecuteScalar(cmd);
            if (value == DBNull.Value)
            {
                return null;
            }
            return (int?)value;
        }

        /// <summary>
        /// The procedure name goes through GetSqlStringCommand and the command is then switched to
        /// StoredProcedure, so the name itself is the command text. timeOut replaces the shared
        /// ConnectionManager timeout for this one call. The int-only cast rule of SQLExecuteScalar
        /// applies.
        /// </summary>
        public static int SQLExecuteStoredProcedureScalar(Database db, string SPName, int timeOut)
        {
            string sp = SPName;
            DbCommand cmd = db.GetSqlStringCommand(sp);
            cmd.CommandTimeout = timeOut;
            cmd.CommandType = CommandType.StoredProcedure;
            return (int)db.ExecuteScalar(cmd);
        }

        /// <summary>
        /// Same as the overload above, using the shared ConnectionManager timeout.
        /// </summary>
        public static int SQLExecuteStoredProcedureScalar(Database db, string SPName)
        {
            string sp = SPName;
            DbCommand cmd = db.GetSqlStringCommand(sp);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            cmd.CommandType = CommandType.StoredProcedure;
            return (int)db.ExecuteScalar(cmd);
        }

        /// <summary>
        /// The cast requires a boxed bool, which a SQL Server bit column returns through SqlClient.
        /// NULL, a numeric result or no row throws; SQLExecuteBoolean is the looser variant.
        /// </summary>
        public static bool SQLExecuteBool(Database db, string sql)
        {
            DbCommand cmd = db.GetSqlStringCommand(sql);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            cmd.CommandType = CommandType.Text;
            return (bool)db.ExecuteScalar(cmd);
        }

        /// <summary>
        /// Calling ToString on a null result throws, and the catch turns that into an empty string.
        /// Any database error is caught the same way. DBNull also gives an empty string, because
        /// DBNull.ToString() returns one. So no row, NULL, an empty value and a failed query all
        /// come back as string.Empty.
        /// </summary>
        public static string SQLExecuteString(Database db, string sql)
        {
            string result = null;
            DbCommand cmd = db.GetSqlStringCommand(sql);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            cmd.CommandType = CommandType.Text;
            try
            {
                result = db.ExecuteScalar(cmd).ToString();
            }
            catch (Exception)
            {
                result = string.Empty;
            }

            if (result != string.Empty)
                return result;
            else
                return string.Empty;
        }

        /// <summary>
        /// Same rules as the inline-SQL overload. The value is turned into a string at once, so
        /// DBNull becomes empty, a null result throws inside the try, and every failure, including
        /// errors raised by the database, returns string.Empty.
        /// </summary>
        public static string SQLExecuteString(Database db, DbCommand cmd)
        {
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            try
            {
                object result = db.ExecuteScalar(cmd).ToString();

                if (result != null && result != DBNull.Value && !result.Equals(string.Empty))
                    return result.ToString();
                else
                    return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Passes trans straight to ExecuteScalar without a null test, unlike the overload that
        /// takes a DbCommand. The int-only cast rule applies.
        /// </summary>
        public static int SQLExecuteScalar(Database db, DbTransaction trans, string sql)
        {
            DbCommand cmd = db.GetSqlStringCommand(sql);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            cmd.CommandType = CommandType.Text;

            return (int)db.ExecuteScalar(cmd, trans);
        }

        /// <summary>
        /// Runs inside the transaction only when trans is not null, as the non-query overloads do.
        /// </summary>
        public static int SQLExecuteScalar(Database db, DbTransaction trans, DbCommand cmd)
        {
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            if (trans != null)
                return (int)db.ExecuteScalar(cmd, trans);
            else
                // Para todos los demas
                return (int)db.ExecuteScalar(cmd);
        }

        /// <summary>
        /// Parses the text form instead of unboxing, so any numeric type that prints as a whole
        /// number works. Examples: int 42 prints "42" and returns 42; a bigint 5000000000 parses
        /// unchanged; decimal 12.5 prints "12.5", which fails to parse and returns -1. NULL or no
        /// row returns 0, so 0 stands both for "no value" and for a real zero.
        /// </summary>
        public static long SQLExecuteLong(Database db, DbCommand cmd)
        {
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;

            object value = db.ExecuteScalar(cmd);

            if (value != null && value != DBNull.Value)
            {
                long result;
                if (long.TryParse(value.ToString(), out result))
                    return result;
                else
                    return -1;
            }
            else
                return 0;
        }

        /// <summary>
        /// Same mapping as above: 0 for no row or NULL, -1 for text that does not parse. The
        /// command runs on trans, which is passed through without a null test.
        /// </summary>
        public static long SQLExecuteLong(Database db, DbTransaction trans, DbCommand cmd)
        {
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;

            object value = db.ExecuteScalar(cmd, trans);

            if (value != null && value != DBNull.Value)
            {
                long result;
                if (long.TryParse(value.ToString(), out result))
                    return result;
                else
                    return -1;
            }
            else
                return 0;
        }

        /// <summary>
        /// The direct (double) cast accepts only a boxed double, which a SQL Server float column
        /// returns. A decimal, real or int result throws InvalidCastException. NULL or no row
        /// returns 0.
        /// </summary>
        public static double SQLExecuteDouble(Database db, string sql)
        {
            DbCommand cmd = db.GetSqlStringCommand(sql);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            cmd.CommandType = CommandType.Text;

            object value = db.ExecuteScalar(cmd);

            if (value != null && value != DBNull.Value)
                return (double)value;
            else
                return 0;
        }

        /// <summary>
        /// Does not set the timeout here; the DbCommand overload sets it before running the
        /// command.
        /// </summary>
        public static decimal SQLExecuteDecimal(Database db, string sql)
        {
            DbCommand cmd = db.GetSqlStringCommand(sql);
            cmd.CommandType = CommandType.Text;

            return SQLExecuteDecimal(db, cmd);            
        }

        /// <summary>
        /// DBNull prints as an empty string, so NULL and no row both return 0m. Any other value
        /// goes through Convert.ToDecimal: int 7 gives 7m and double 2.5 gives 2.5m. A string
        /// result is parsed using the current culture and can throw.
        /// </summary>
        public static decimal SQLExecuteDecimal(Database db, DbCommand cmd)
        {
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;

            object value = db.ExecuteScalar(cmd);

            if (value != null && !string.IsNullOrEmpty(value.ToString()))
                return Convert.ToDecimal(value);
            else
                return 0m;
        }

        /// <summary>
        /// Convert.ToBoolean treats any non-zero number as true and parses the strings "True" and
        /// "False". No row returns false. A NULL result makes Convert.ToBoolean throw instead of
        /// returning false.
        /// </summary>
        public static bool SQLExecuteBoolean(Database db, string sql)
        {
            DbCommand cmd = db.GetSqlStringCommand(sql);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            cmd.CommandType = CommandType.Text;
            object value = db.ExecuteScalar(cmd);
            return (value != null && Convert.ToBoolean(value));
        }
        
        /// <summary>
        /// Only "no row" falls back to bReturnDefault. A value that is present must be a boxed
        /// bool, so NULL or a numeric 1 throws InvalidCastException.
        /// </summary>
        public static bool SQLExecuteBoolean(Database db, DbCommand cmd, bool bReturnDefault)
        {
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            object value =db.ExecuteScalar(cmd);
            if (value != null)
            {
                return (bool)value;
            }
            return bReturnDefault;
        }
        /// <summary>
        /// Same conversion rules as the inline-SQL overload, for a prepared command.
        /// </summary>
        public static bool SQLExecuteBoolean(Database db, DbCommand cmd)
        {
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            object value = db.ExecuteScalar(cmd);
            return (value != null && Convert.ToBoolean(value));
        }

        /// <summary>
        /// Reader methods hand back an open reader. The caller must close or dispose it to release
        /// the connection behind it. This shortcut reads DBInstance(); DBKSIInstance is reached
        /// only by passing a Database.
        /// </summary>
        public static IDataReader SQLExecuteReader(string sql)
        {
            return SQLExecuteReader(ConnectionManager.GetInstance().DBInstance(), sql);
        }

        /// <summary>
        /// The command keeps its own CommandType; only the timeout is replaced.
        /// </summary>
        public static IDataReader SQLExecuteReader(Database db, DbCommand cmd)
        {
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            return db.ExecuteReader(cmd);
        }

        public static IDataReader SQLExecuteReader(Database db, string sql)
        {
            DbCommand cmd = db.GetSqlStringCommand(sql);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            cmd.CommandType = CommandType.Text;
            return db.ExecuteReader(cmd);
        }

        /// <summary>
        /// Runs the reader inside trans, which is passed through without a null test.
        /// </summary>
        public static IDataReader SQLExecuteReader(Database db, DbTransaction trans, string sql)
        {
            DbCommand cmd = db.GetSqlStringCommand(sql);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            cmd.CommandType = CommandType.Text;
            return db.ExecuteReader(cmd, trans);
        }

        /// <summary>
        /// A null trans runs the reader outside any transaction.
        /// </summary>
        public static IDataReader SQLExecuteReader(Database db, DbTransaction trans, DbCommand cmd)
        {
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            if (trans != null)
                return db.ExecuteReader(cmd, trans);
            else
                return db.ExecuteReader(cmd);
        }

        /// <summary>
        /// ExecuteDataSet creates and returns a new DataSet, whereas the SQLLoadDataSet methods
        /// fill a DataSet the caller supplies.
        /// </summary>
        public static DataSet SQLExecuteDataSet(string sql)
        {
            return SQLExecuteDataSet(ConnectionManager.GetInstance().DBInstance(), sql);
        }

        public static DataSet SQLExecuteDataSet(Database db, string sql)
        {
            DbCommand cmd = db.GetSqlStringCommand(sql);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            cmd.CommandType = CommandType.Text;
            return db.ExecuteDataSet(cmd);
        }

        /// <summary>
        /// The prepared command keeps its CommandType; only the timeout is set.
        /// </summary>
        public static DataSet SQLExecuteDataSet(Database db, DbCommand cmd)
        {
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            return db.ExecuteDataSet(cmd);
        }

        /// <summary>
        /// Metodo generico que es invocado desde las implementaciones de 
        /// consecutivos y multitipos..
        /// </summary>
        /// NOTE: CUANDO SE CREEN METODOS OVERLOAD DE EJECUCION (POR DEFECTO SE LLAMARAN ESTA).
        /// SI DESEA UTILIZAR MULTIPLES DB ENTONCES CREE OVERLOAD DE ESTE METODO
        /// <param name="sql"></param>
        /// <param name="ds"></param>
        /// <param name="sTableName"></param>
        public static void SQLLoadDataSet(string sql, DataSet ds, string sTableName)
        {
            // Wraps the single name in an array and so ends up on _db.
            SQLLoadDataSet(sql, ds, new string[] { sTableName });
        }

        /// <summary>
        /// Single-name wrapper that works against DBInstance().
        /// </summary>
        public static void SQLLoadDataSetACCESS(string sql, DataSet ds, string sTableName)
        {
            SQLLoadDataSetACCESS(sql, ds, new string[] { sTableName });
        }

        /// <summary>
        /// Les carga informacion de manera multiple con tablas.
        /// </summary>
        /// NOTE: CUANDO SE CREEN METODOS OVERLOAD DE EJECUCION (POR DEFECTO SE LLAMARAN ESTA).
        /// SI DESEA UTILIZAR MULTIPLES DB ENTONCES CREE OVERLOAD DE ESTE METODO
        /// <param name="sql"></param>
        /// <param name="ds"></param>
        /// <param name="sTablesNames"></param>
        public static void SQLLoadDataSet(string sql, DataSet ds, string[] sTablesNames)
        {
            // When the configured timeout differs from the default, it is passed explicitly to the
            // timeout overload. Otherwise the plain overload runs, which reads the same
            // CommandTimeOut itself and also sets CommandType.Text. Either way the command runs
            // with ConnectionManager's CommandTimeOut.
            if (ConnectionManager.GetInstance().CommandTimeOut != ConnectionManager.GetInstance().DefaultCommandTimeOut)
            {
                SQLLoadDataSet(_db, ConnectionManager.GetInstance().CommandTimeOut, sql, ds, sTablesNames);
            }
            else
            {
                SQLLoadDataSet(_db, sql, ds, sTablesNames);
            }
        }

        /// <summary>
        /// Always calls the plain overload on DBInstance(), with no comparison of timeouts.
        /// </summary>
        public static void SQLLoadDataSetACCESS(string sql, DataSet ds, string[] sTablesNames)
        {
            SQLLoadDataSet(ConnectionManager.GetInstance().DBInstance(), sql, ds, sTablesNames);
        }

        /// <summary>
        /// Metodo generico que es invocado desde las implementaciones de 
        /// consecutivos y multitipos..
        /// </summary>
        /// NOTE: CUANDO SE CREEN METODOS OVERLOAD DE EJECUCION (POR DEFECTO SE LLAMARAN ESTA).
        /// SI DESEA UTILIZAR MULTIPLES DB ENTONCES CREE OVERLOAD DE ESTE METODO
        /// <param name="db"></param>
        /// <param name="sql"></param>
        /// <param name="ds"></param>
        /// <param name="sTableName"></param>
        public static void SQLLoadDataSet(Database db, string sql, DataSet ds, string sTableName)
        {
            SQLLoadDataSet(db, sql, ds, new string[] { sTableName });
        }


        /// <summary>
        /// Les carga informacion de manera multiple con tablas.
        /// </summary>
        /// NOTE: CUANDO SE CREEN METODOS OVERLOAD DE EJECUCION (POR DEFECTO SE LLAMARAN ESTA).
        /// SI DESEA UTILIZAR MULTIPLES DB ENTONCES CREE OVERLOAD DE ESTE METODO
        /// <param name="db"></param>
        /// <param name="sql"></param>
        /// <param name="ds"></param>
        /// <param name="sTablesNames"></param>
        public static void SQLLoadDataSet(Database db, string sql, DataSet ds, string[] sTablesNames)
        {
            // Result sets map to tables by position: the first fills sTablesNames[0], the second
            // sTablesNames[1], and so on. The SQL must therefore return its result sets in the
            // same order as the names.
            DbCommand cmd = db.GetSqlStringCommand(sql);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            cmd.CommandType = CommandType.Text;
            db.LoadDataSet(cmd, ds, sTablesNames);
        }


        /// <summary>
        /// Les carga informacion de manera multiple con tablas. Es posible utilizar overloads de este metodo
        /// para cambiar el atributo TimeOut del CommandText
        /// </summary>
        /// INVOCADOR: SQLLoadDataSet.
        /// <param name="db"></param>
        /// <param name="commandTimeout"></param>
        /// <param name="sql"></param>
        /// <param name="ds"></param>
        /// <param name="sTablesNames"></param>
        public static void SQLLoadDataSet(Database db, int commandTimeout, string sql, DataSet ds, string[] sTablesNames)
        {
            // Uses commandTimeout as given instead of the shared value, and leaves CommandType as
            // GetSqlStringCommand created it.
            DbCommand cmd = db.GetSqlStringCommand(sql);
            cmd.CommandTimeout = commandTimeout;
            db.LoadDataSet(cmd, ds, sTablesNames);
        }
        #endregion Metodos con SQL Inline

        #region Stored Procedures

        /// <summary>
        /// Runs on DBInstance() with no transaction.
        /// </summary>
        public static void SPExecuteNonQueryWithSingleID(string sSPCommand, string sqlNameID, int valueID)
        {
            SPExecuteNonQueryWithSingleID(ConnectionManager.GetInstance().DBInstance(), null, sSPCommand, sqlNameID, valueID);
        }

        /// <summary>
        /// Passes an empty second name and -1, so the second parameter is never added.
        /// </summary>
        public static void SPExecuteNonQueryWithSingleID(Database db, DbTransaction trans, string sSPCommand, string sqlNameID, int valueID)
        {
            SPExecuteNonQueryWithIDs(db, trans, sSPCommand, sqlNameID, valueID, "", -1);
        }

        public static void SPExecuteNonQueryWithIDs(string sSPCommand, string sqlNameID1, int valueID1, string sqlNameID2, int valueID2)
        {
            SPExecuteNonQueryWithIDs(ConnectionManager.GetInstance().DBInstance(), null, sSPCommand, sqlNameID1, valueID1, sqlNameID2, valueID2);
        }

        public static void SPExecuteNonQueryWithIDs(Database db, DbTransaction trans, string sSPCommand,
                                             string sqlNameID1, int valueID1, string sqlNameID2, int valueID2)
        {

            DbCommand cmd = db.GetStoredProcCommand(sSPCommand);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            if (sqlNameID1.Length > 0 && sqlNameID1 != null && valueID1 > 0)
                db.AddInParameter(cmd, sqlNameID1, DbType.Int32, valueID1);

            if (sqlNameID2.Length > 0 && sqlNameID2 != null && valueID2 > 0)
                db.AddInParameter(cmd, sqlNameID2, DbType.Int32, valueID2);

            // Picks the transactional call only when trans is not null.
            if (trans != null)
                db.ExecuteNonQuery(cmd, trans);
            else
                db.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Runs on DBInstance() with no transaction.
        /// </summary>
        public static int SPExecuteScalarWithSingleID(string sSPCommand, string sqlNameID, int valueID)
        {
            return SPExecuteScalarWithSingleID(ConnectionManager.GetInstance().DBInstance(), null, sSPCommand, sqlNameID, valueID);
        }

        /// <summary>
        /// Same empty-name and -1 placeholder as the non-query variant, so only one parameter can
        /// be added.
        /// </summary>
        public static int SPExecuteScalarWithSingleID(Database db, DbTransaction trans, string sSPCommand, string sqlNameID, int valueID)
        {
            return SPExecuteScalarWithIDs(db, trans, sSPCommand, sqlNameID, valueID, "", -1);
        }

        /// <summary>
        /// Passes both IDs on DBInstance() with no transaction.
        /// </summary>
        public static int SPExecuteScalarWithID(string sSPCommand, string sqlNameID1, int valueID1, string sqlNameID2, int valueID2)
        {
            return SPExecuteScalarWithIDs(ConnectionManager.GetInstance().DBInstance(), null, sSPCommand, sqlNameID1, valueID1, sqlNameID2, valueID2);
        }
        /// <summary>
        /// Same optional-parameter rule as SPExecuteNonQueryWithIDs. The first column of the first
        /// row must be a boxed int or the cast throws.
        /// </summary>
        public static int SPExecuteScalarWithIDs(Database db, DbTransaction trans, string sSPCommand,string sqlNameID1, int valueID1, string sqlNameID2, int valueID2)
        {
            DbCommand cmd = db.GetStoredProcCommand(sSPCommand);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            if (sqlNameID1.Length > 0 && sqlNameID1 != null && valueID1 > 0)
                db.AddInParameter(cmd, sqlNameID1, DbType.Int32, valueID1);

            if (sqlNameID2.Length > 0 && sqlNameID2 != null && valueID2 > 0)
                db.AddInParameter(cmd, sqlNameID2, DbType.Int32, valueID2);

            if (trans != null)
                return (int)db.ExecuteScalar(cmd, trans);
            else
                return (int)db.ExecuteScalar(cmd);
        }

        /// <summary>
        /// Runs on DBInstance() with no transaction.
        /// </summary>
        public static bool SPExecuteScalarWithSingleBool(string sSPCommand, string sqlName, bool value)
        {
            return SPExecuteScalarWithSingleBool(ConnectionManager.GetInstance().DBInstance(), null, sSPCommand, sqlName, value);
        }

        /// <summary>
        /// Unlike the ID helpers, the bool parameter is always added, false included. The result
        /// must be a boxed bool.
        /// </summary>
        public static bool SPExecuteScalarWithSingleBool(Database db, DbTransaction trans, string sSPCommand, string sqlName, bool value)
        {
            DbCommand cmd = db.GetStoredProcCommand(sSPCommand);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;

            db.AddInParameter(cmd, sqlName, DbType.Boolean, value);
            if (trans != null)
                return (bool)db.ExecuteScalar(cmd, trans);
            else
                return (bool)db.ExecuteScalar(cmd);
        }

        /// <summary>
        /// Procedure without parameters on DBInstance(); the caller must close the reader.
        /// </summary>
        public static IDataReader SPExecuteReader(string sSPCommand)
        {
            return SPExecuteReader(ConnectionManager.GetInstance().DBInstance(), sSPCommand);
        }

        /// <summary>
        /// Only the timeout is set; the procedure runs without parameters and without a
        /// transaction.
        /// </summary>
        public static IDataReader SPExecuteReader(Database db, string sSPCommand)
        {
            DbCommand cmd = db.GetStoredProcCommand(sSPCommand);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            return db.ExecuteReader(cmd);
        }

        /// <summary>
        /// Runs on DBInstance().
        /// </summary>
        public static IDataReader SPExecuteReaderWithSingleID(string sSPCommand, string sqlNameID, int valueID)
        {
            return SPExecuteReaderWithSingleID(ConnectionManager.GetInstance().DBInstance(), sSPCommand, sqlNameID, valueID);
        }

        /// <summary>
        /// The ID is added even when it is zero or negative, unlike the WithIDs helpers.
        /// </summary>
        public static IDataReader SPExecuteReaderWithSingleID(Database db, string sSPCommand, string sqlNameID, int valueID)
        {
            DbCommand cmd = db.GetStoredProcCommand(sSPCommand);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            db.AddInParameter(cmd, sqlNameID, DbType.Int32, valueID);
            return db.ExecuteReader(cmd);
        }

        /// <summary>
        /// Runs on DBInstance().
        /// </summary>
        public static IDataReader SPExecuteReaderWithSingleString(string sSPCommand, string sqlName, string value)
        {
            return SPExecuteReaderWithSingleString(ConnectionManager.GetInstance().DBInstance(), sSPCommand, sqlName, value);
        }

        /// <summary>
        /// The string is added as given, empty or null included, unlike SPAddInParameterString.
        /// </summary>
        public static IDataReader SPExecuteReaderWithSingleString(Database db, string sSPCommand, string sqlName, string value)
        {
            DbCommand cmd = db.GetStoredProcCommand(sSPCommand);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            db.AddInParameter(cmd, sqlName, DbType.String, value);
            return db.ExecuteReader(cmd);
        }

        /// <summary>
        /// The DateID wrappers pass empty names to switch slots of the full overload off. Here only
        /// the start date is used. dataInicial is repeated in the final-date slot only to fill it,
        /// since the empty name keeps it off the command.
        /// </summary>
        public static void SPLoadDataSetWithDateID(string sSPCommand, string sqlNameInicial, DateTime dataInicial,
                                                    DataSet ds, string sTableName)
        {
            SPLoadDataSetWithDateID(ConnectionManager.GetInstance().DBInstance(), sSPCommand, sqlNameInicial, dataInicial,
                                    "", dataInicial, "", -1, "",-1, ds, sTableName);
        }

        /// <summary>
        /// Start and end date, no IDs.
        /// </summary>
        public static void SPLoadDataSetWithDateID(string sSPCommand, string sqlNameInicial, DateTime dataInicial,
                                                   string sqlNameFinal, DateTime dataFinal, DataSet ds, string sTableName)
        {
            SPLoadDataSetWithDateID(ConnectionManager.GetInstance().DBInstance(), sSPCommand, sqlNameInicial, dataInicial,
                                    sqlNameFinal, dataFinal, "", -1, "", -1, ds, sTableName);
        }

        /// <summary>
        /// Start date plus one ID.
        /// </summary>
        public static void SPLoadDataSetWithDateID(string sSPCommand, string sqlNameInicial, DateTime dataInicial,
                                                    string sqlNameID1, int valueID1, DataSet ds, string sTableName)
        {
            SPLoadDataSetWithDateID(ConnectionManager.GetInstance().DBInstance(), sSPCommand, sqlNameInicial, dataInicial,
                                    "", dataInicial, sqlNameID1, valueID1, "", -1, ds, sTableName);
        }

        /// <summary>
        /// ID only. DateTime.Now just fills the date slots, whose empty names keep those dates off
        /// the command.
        /// </summary>
        public static void SPLoadDataSetWithDateID(string sSPCommand, string sqlNameID, int valueID,
                                                   DataSet ds, string sTableName)
        {
            SPLoadDataSetWithDateID(ConnectionManager.GetInstance().DBInstance(), sSPCommand, "", DateTime.Now, "", DateTime.Now,
                                    sqlNameID, valueID, "", -1, ds, sTableName);
        }

        /// <summary>
        /// Forwards every argument to the Database overload on DBInstance().
        /// </summary>
        public static void SPLoadDataSetWithDateID(string sSPCommand, string sqlNameInicial, DateTime dataInicial,
                                                   string sqlNameFinal, DateTime dataFinal,
                                                   string sqlNameID1, int valueID1, string sqlNameID2, int valueID2,
                                                   DataSet ds, string sTableName)
        {
            SPLoadDataSetWithDateID(ConnectionManager.GetInstance().DBInstance(), sSPCommand, sqlNameInicial, dataInicial, sqlNameFinal,
                                    dataFinal, sqlNameID1, valueID1, sqlNameID2, valueID2, ds, sTableName);
        }

        /// <summary>
        /// A date parameter is added whenever its name is non-empty, whatever its value, and is
        /// bound as DbType.Date, whereas SPAddInParameterDateTime uses DbType.DateTime. An ID is
        /// added only when its name is non-empty and its value is positive. The single result set
        /// fills the table sTableName.
        /// </summary>
        public static void SPLoadDataSetWithDateID(Database db, string sSPCommand, string sqlNameInicial, DateTime dataInicial,
                                                   string sqlNameFinal, DateTime dataFinal,
                                                   string sqlNameID1, int valueID1, string sqlNameID2, int valueID2,
                                                   DataSet ds, string sTableName)
        {
            DbCommand cmd = db.GetStoredProcCommand(sSPCommand);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            if (sqlNameInicial.Length > 0 && sqlNameInicial != null)
                db.AddInParameter(cmd, sqlNameInicial, DbType.Date, dataInicial);

            if (sqlNameFinal.Length > 0 && sqlNameFinal != null)
                db.AddInParameter(cmd, sqlNameFinal, DbType.Date, dataFinal);

            if (sqlNameID1.Length > 0 && sqlNameID1 != null && valueID1 > 0)
                db.AddInParameter(cmd, sqlNameID1, DbType.Int32, valueID1);

            if (sqlNameID2.Length > 0 && sqlNameID2 != null && valueID2 > 0)
                db.AddInParameter(cmd, sqlNameID2, DbType.Int32, valueID2);

            db.LoadDataSet(cmd, ds, sTableName);
        }

        /// <summary>
        /// Start date only, on DBInstance(), returning a new DataSet.
        /// </summary>
        public static DataSet SPExecuteDataSetWithDateID(string sSPCommand, string sqlNameInicial, DateTime dataInicial)
        {
            return SPExecuteDataSetWithDateID(ConnectionManager.GetInstance().DBInstance(), sSPCommand, sqlNameInicial, dataInicial,
                                "", dataInicial, "", -1, "", -1);
        }

        /// <summary>
        /// Start and end date.
        /// </summary>
        public static DataSet SPExecuteDataSetWithDateID(string sSPCommand, string sqlNameInicial, DateTime dataInicial,
                                                   string sqlNameFinal, DateTime dataFinal)
        {
            return SPExecuteDataSetWithDateID(ConnectionManager.GetInstance().DBInstance(), sSPCommand, sqlNameInicial, dataInicial,
                                    sqlNameFinal, dataFinal, "", -1, "", -1);
        }

        /// <summary>
        /// Start date plus one ID.
        /// </summary>
        public static DataSet SPExecuteDataSetWithDateID(string sSPCommand, string sqlNameInicial, DateTime dataInicial, string sqlNameID1, int valueID1)
        {
            return SPExecuteDataSetWithDateID(ConnectionManager.GetInstance().DBInstance(), sSPCommand, sqlNameInicial, dataInicial,
                                "", dataInicial, sqlNameID1, valueID1, "", -1);
        }

        /// <summary>
        /// ID only; DateTime.Now only fills slots whose empty names keep them off the command.
        /// </summary>
        public static DataSet SPExecuteDataSetWithDateID(string sSPCommand, string sqlNameID, int valueID)
        {
            return SPExecuteDataSetWithDateID(ConnectionManager.GetInstance().DBInstance(), sSPCommand, "", DateTime.Now, "",
                         DateTime.Now, sqlNameID, valueID, "", -1);
        }

        /// <summary>
        /// Forwards all values to the Database overload on DBInstance().
        /// </summary>
        public static DataSet SPExecuteDataSetWithDateID(string sSPCommand, string sqlNameInicial, DateTime dataInicial,
                                                   string sqlNameFinal, DateTime dataFinal,
                                                   string sqlNameID1, int valueID1, string sqlNameID2, int valueID2)
        {
            return SPExecuteDataSetWithDateID(ConnectionManager.GetInstance().DBInstance(), sSPCommand, sqlNameInicial, dataInicial, sqlNameFinal,
                                    dataFinal, sqlNameID1, valueID1, sqlNameID2, valueID2);
        }

        /// <summary>
        /// Same parameter rules as SPLoadDataSetWithDateID, but returns a new DataSet from
        /// ExecuteDataSet instead of filling one.
        /// </summary>
        public static DataSet SPExecuteDataSetWithDateID(Database db, string sSPCommand, string sqlNameInicial, DateTime dataInicial,
                                                   string sqlNameFinal, DateTime dataFinal,
                                                   string sqlNameID1, int valueID1, string sqlNameID2, int valueID2)
        {
            DbCommand cmd = db.GetStoredProcCommand(sSPCommand);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            if (sqlNameInicial.Length > 0 && sqlNameInicial != null)
                db.AddInParameter(cmd, sqlNameInicial, DbType.Date, dataInicial);

            if (sqlNameFinal.Length > 0 && sqlNameFinal != null)
                db.AddInParameter(cmd, sqlNameFinal, DbType.Date, dataFinal);

            if (sqlNameID1.Length > 0 && sqlNameID1 != null && valueID1 > 0)
                db.AddInParameter(cmd, sqlNameID1, DbType.Int32, valueID1);

            if (sqlNameID2.Length > 0 && sqlNameID2 != null && valueID2 > 0)
                db.AddInParameter(cmd, sqlNameID2, DbType.Int32, valueID2);

            return db.ExecuteDataSet(cmd);
        }

        /// <summary>
        /// The Mix wrappers switch slots off with empty names; the placeholder values next to those
        /// names never reach the command.
        /// </summary>
        public static DataSet SPExecuteDataSetWithMix(Database db, string sSPCommand, 
                                                    string sqlNameID1, int valueID1)
        {
            return SPExecuteDataSetWithMix(db, sSPCommand, "", DateTime.Now, "", DateTime.Now, sqlNameID1, valueID1, "", -1, "", "", "" ,false);
        }

        public static DataSet SPExecuteDataSetWithMix(Database db, string sSPCommand,
                                                  string sqlNameID1, int valueID1, string sqlNameID2, int valueID2)
        {
            return SPExecuteDataSetWithMix(db, sSPCommand, "", DateTime.Now, "", DateTime.Now, sqlNameID1, valueID1, sqlNameID2, valueID2, "", "", "", false);
        }

        public static DataSet SPExecuteDataSetWithMix(Database db, string sSPCommand,
                                                  string sqlNameID1, int valueID1, string sqlNameID4, bool valueID4)
        {
            return SPExecuteDataSetWithMix(db, sSPCommand, "", DateTime.Now, "", DateTime.Now, sqlNameID1, valueID1, "", -1,"", "" ,sqlNameID4, valueID4);
        }

        public static DataSet SPExecuteDataSetWithMix(Database db, string sSPCommand,
                                                  string sqlNameID1, int valueID1, string sqlNameID3, string valueID3)
        {
            return SPExecuteDataSetWithMix(db, sSPCommand, "", DateTime.Now, "", DateTime.Now, sqlNameID1, valueID1, "", -1, sqlNameID3, valueID3, "",false);
        }

        public static DataSet SPExecuteDataSetWithMix(Database db, string sSPCommand,
                                                  string sqlNameID1, int valueID1, string sqlNameID3, string valueID3, string sqlNameID4, bool valueID4)
        {
            return SPExecuteDataSetWithMix(db, sSPCommand, "", DateTime.Now, "", DateTime.Now, sqlNameID1, valueID1, "", -1, sqlNameID3, valueID3, sqlNameID4, valueID4);
        }

        public static DataSet SPExecuteDataSetWithMix(Database db, string sSPCommand,
                                                  string sqlNameID1, int valueID1, string sqlNameID2, int valueID2, string sqlNameID4, bool valueID4)
        {
            return SPExecuteDataSetWithMix(db, sSPCommand, "", DateTime.Now, "", DateTime.Now, sqlNameID1, valueID1, sqlNameID2, valueID2, "", "", sqlNameID4, valueID4);
        }

        public static DataSet SPExecuteDataSetWithMix(Database db, string sSPCommand, string sqlNameInicial, DateTime dataInicial,
                                                    string sqlNameFinal, DateTime dataFinal, string sqlNameID1, int valueID1, 
                                                    string sqlNameID2, int valueID2, string sqlNameID3, string valueID3, string sqlNameID4, bool valueID4)
        {
            DbCommand cmd = db.GetStoredProcCommand(sSPCommand);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            if (sqlNameInicial.Length > 0 && sqlNameInicial != null)
                db.AddInParameter(cmd, sqlNameInicial, DbType.Date, dataInicial);

            if (sqlNameFinal.Length > 0 && sqlNameFinal != null)
                db.AddInParameter(cmd, sqlNameFinal, DbType.Date, dataFinal);

            if (sqlNameID1.Length > 0 && sqlNameID1 != null)
                db.AddInParameter(cmd, sqlNameID1, DbType.Int32, valueID1);

            if (sqlNameID2.Length > 0 && sqlNameID2 != null)
                db.AddInParameter(cmd, sqlNameID2, DbType.Int32, valueID2);

            if (sqlNameID3.Length > 0 && sqlNameID3 != null)
                db.AddInParameter(cmd, sqlNameID3, DbType.String, valueID3);
            
            if (sqlNameID4.Length > 0 && sqlNameID4 != null)
                db.AddInParameter(cmd, sqlNameID4, DbType.Boolean, valueID4);
            return db.ExecuteDataSet(cmd);
        }

        /// <summary>
        /// Only a positive value is added; 0 and negatives leave the parameter off the command.
        /// </summary>
        public static void SPAddInParameterInt(Database db,DbCommand cmd,string sDBParameter, int iValue)
        {
            if (iValue > 0)
                db.AddInParameter(cmd, sDBParameter, System.Data.DbType.Int32, iValue);
        }

        /// <summary>
        /// A null or empty string leaves the parameter off.
        /// </summary>
        public static void SPAddInParameterString(Database db, DbCommand cmd, string sDBParameter, string sValue)
        {
            if (sValue != null && sValue.Length > 0)
                db.AddInParameter(cmd, sDBParameter, System.Data.DbType.String, sValue);
        }

        /// <summary>
        /// Always added, false included.
        /// </summary>
        public static void SPAddInParameterBool(Database db, DbCommand cmd, string sDBParameter, bool bValue)
        {
            db.AddInParameter(cmd, sDBParameter, System.Data.DbType.Boolean, bValue);
        }

        /// <summary>
        /// DateTime.MinValue and MaxValue mean "no date" and leave the parameter off; any other
        /// value is bound as DbType.DateTime.
        /// </summary>
        public static void SPAddInParameterDateTime(Database db, DbCommand cmd, string sDBParameter, DateTime dtValue)
        {
            if (dtValue != DateTime.MinValue && dtValue != DateTime.MaxValue)
                db.AddInParameter(cmd, sDBParameter, System.Data.DbType.DateTime, dtValue);
        }

        /// <summary>
        /// Always added, zero included.
        /// </summary>
        public static void SPAddInParameterDecimal(Database db, DbCommand cmd, string sDBParameter, decimal dValue)
        {
            db.AddInParameter(cmd, sDBParameter, System.Data.DbType.Decimal, dValue);
        }

        /// <summary>
        /// Always added, zero included.
        /// </summary>
        public static void SPAddInParameterDouble(Database db, DbCommand cmd, string sDBParameter, double dValue)
        {
            db.AddInParameter(cmd, sDBParameter, System.Data.DbType.Double, dValue);
        }

        /// <summary>
        /// A null array is left off, but an empty array is added.
        /// </summary>
        public static void SPAddInParameterBinary(Database db, DbCommand cmd, string sDBParameter, byte[] dValue)
        {
            if (dValue != null)
                db.AddInParameter(cmd, sDBParameter, System.Data.DbType.Binary, dValue);
        }

        /// <summary>
        /// Always added, Guid.Empty included.
        /// </summary>
        public static void SPAddInParameterGuid(Database db, DbCommand cmd, string sDBParameter, Guid gValue)
        {
            db.AddInParameter(cmd, sDBParameter, System.Data.DbType.Guid, gValue);
        }

        /// <summary>
        /// Always adds the parameter and passes null through. Unlike SPAddInParameterInt, 0 and
        /// negatives are sent.
        /// </summary>
        public static void SPAddInParameterIntAllowNull(Database db, DbCommand cmd, string sDBParameter, int? iValue)
        {
            db.AddInParameter(cmd, sDBParameter, System.Data.DbType.Int32, iValue);            
        }

        /// <summary>
        /// Always adds the parameter, with null or empty strings passed as given.
        /// </summary>
        public static void SPAddInParameterStringAllowNull(Database db, DbCommand cmd, string sDBParameter, string sValue)
        {
            db.AddInParameter(cmd, sDBParameter, System.Data.DbType.String, sValue);            
        }

        /// <summary>
        /// Always adds the parameter, with null passed through.
        /// </summary>
        public static void SPAddInParameterBoolAllowNull(Database db, DbCommand cmd, string sDBParameter, bool? bValue)
        {
            db.AddInParameter(cmd, sDBParameter, System.Data.DbType.Boolean, bValue);            
        }

        /// <summary>
        /// Always adds the parameter. Unlike SPAddInParameterDateTime, MinValue and MaxValue are
        /// sent too.
        /// </summary>
        public static void SPAddInParameterDateTimeAllowNull(Database db, DbCommand cmd, string sDBParameter, DateTime? dtValue)
        {
            db.AddInParameter(cmd, sDBParameter, System.Data.DbType.DateTime, dtValue);            
        }

        /// <summary>
        /// Always adds the parameter, with null passed through.
        /// </summary>
        public static void SPAddInParameterDecimalAllowNull(Database db, DbCommand cmd, string sDBParameter, decimal? dValue)
        {
            db.AddInParameter(cmd, sDBParameter, System.Data.DbType.Decimal, dValue);            
        }

        /// <summary>
        /// Only a positive value is added, as with SPAddInParameterInt.
        /// </summary>
        public static void SPAddInParameterSingle(Database db, DbCommand cmd, string sDBParameter, Single sValue)
        {
            if (sValue > 0)
                db.AddInParameter(cmd, sDBParameter, System.Data.DbType.Single, sValue);
        }

        /// <summary>
        /// Generico
        /// </summary>
        /// <param name="db"></param>
        /// <param name="cmd"></param>
        /// <param name="sDBParameter"></param>
        /// <param name="Value"></param>
        public static void SPAddInParameter(Database db, DbCommand cmd, string sDBParameter, object Value)
        {
            // Dispatches on the runtime type name to the typed helpers, so their rules for leaving
            // a value off apply: Int32 0, empty strings and DateTime.MinValue are dropped. A null
            // Value adds nothing. A boxed int? arrives as Int32 or as null, because boxing a
            // nullable yields the underlying value or null. Any other type, such as Int64 or char,
            // throws NotImplementedException.
            if (Value != null)
            {
                Type t = Value.GetType();
                switch (t.FullName)
                {
                    case "System.Int32":
                        BaseDataAccess.SPAddInParameterInt(db, cmd, sDBParameter, (Int32)Value);
                        break;
                    case "System.String":
                        BaseDataAccess.SPAddInParameterString(db, cmd, sDBParameter, (String)Value);
                        break;
                    case "System.Boolean":
                        BaseDataAccess.SPAddInParameterBool(db, cmd, sDBParameter, (Boolean)Value);
                        break;
                    case "System.DateTime":
                        BaseDataAccess.SPAddInParameterDateTime(db, cmd, sDBParameter, (DateTime)Value);
                        break;
                    case "System.Decimal":
                        BaseDataAccess.SPAddInParameterDecimal(db, cmd, sDBParameter, (Decimal)Value);
                        break;
                    case "System.Double":
                        BaseDataAccess.SPAddInParameterDouble(db, cmd, sDBParameter, (Double)Value);
                        break;
                    case "System.Byte[]":
                        BaseDataAccess.SPAddInParameterBinary(db, cmd, sDBParameter, (byte[])Value);
                        break;
                    case "System.Guid":
                        BaseDataAccess.SPAddInParameterGuid(db, cmd, sDBParameter, (Guid)Value);
                        break;
                    case "System.Single":
                        BaseDataAccess.SPAddInParameterSingle(db, cmd, sDBParameter, (Single)Value);
                        break;                        
                    default:
                        throw new NotImplementedException("SPAddInParameter: Not Implemented to type " + t.FullName);
                }
            }
        }

        /// <summary>
        /// Always adds the parameter. A positive ID is sent as is; 0 or a negative value is sent as
        /// null rather than left off as in SPAddInParameterInt.
        /// </summary>
        public static void SPAddInParameterIntFK(Database db, DbCommand cmd, string sDBParameter, int iValue)
        {
            if (iValue > 0)
            {
                db.AddInParameter(cmd, sDBParameter, System.Data.DbType.Int32, iValue);
            }
            else
            {
                db.AddInParameter(cmd, sDBParameter, System.Data.DbType.Int32, null);
            }
        }
        #endregion Stored Procedures

        /// <summary>
        /// Compares against the provider factory's ToString(), which for the standard factories is
        /// the type's full name; System.Data.OleDb.OleDbFactory contains "OLEDB" once upper-cased.
        /// A null database gives false.
        /// </summary>
        public static bool IsOleDB(Database mdb)
        {
            if (mdb != null)
            {
                if (mdb.DbProviderFactory.ToString().ToUpper().Contains("OLEDB"))
                    return true;
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Same test for "SQLCLIENT", which System.Data.SqlClient.SqlClientFactory matches.
        /// </summary>
        public static bool IsSQLDB(Database mdb)
        {
            if (mdb != null)
            {
                if (mdb.DbProviderFactory.ToString().ToUpper().Contains("SQLCLIENT"))
                    return true;
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// OLE DB is tested first. A provider that matches neither test throws. The result has one
        /// row per column of the table, as the provider describes it.
        /// </summary>
        public static DataTable GetSchemTable(Database db, string sTableName)
        {
            if (IsOleDB(db))
            {
                return GetOleSchemTable(db, sTableName);
            }
            else if (IsSQLDB(db))
            {
                return GetSQLSchemTable(db, sTableName);
            }
            else
            {
                throw new Exception("Not implemented");
            }
        }
        

        /// <summary>
        /// Runs on DBInstance().
        /// </summary>
        public static DataTable GetOleSchemTable(string sTableName)
        {
            return GetOleSchemTable(ConnectionManager.GetInstance().DBInstance(), sTableName);
        }

        /// <summary>
        /// Opens a fresh connection from db, outside Enterprise Library's command handling; the
        /// cast requires an OLE DB provider. The name is bracket-quoted with each "]" doubled, so
        /// "Order]s" becomes "[Order]]s]", and a null name gives "[]". KeyInfo makes the schema
        /// table carry key information such as IsKey.
        /// </summary>
        public static DataTable GetOleSchemTable(Database db, string sTableName)
        {
            OleDbConnection conn;
            OleDbCommand oleCmd = new OleDbCommand();            

            conn = (OleDbConnection)db.CreateConnection();
            conn.Open();
            oleCmd.Connection = conn;

            oleCmd.CommandText = "SELECT * FROM [" + (sTableName ?? string.Empty).Replace("]", "]]") + "]";

            DataTable tbl;

            OleDbDataReader reader = oleCmd.ExecuteReader(CommandBehavior.KeyInfo);

            tbl = reader.GetSchemaTable();

            // The reader is closed before the connection it reads from.
            reader.Close();
            conn.Close();

            return tbl;
        }

        /// <summary>
        /// Runs on DBInstance() and dispatches by provider.
        /// </summary>
        public static DataTable GetSchemTable(string sTableName)
        {
            return GetSchemTable(ConnectionManager.GetInstance().DBInstance(), sTableName);
        }

        /// <summary>
        /// SqlClient counterpart of GetOleSchemTable. The same quoting and KeyInfo apply, and the
        /// cast requires a SqlClient provider.
        /// </summary>
        public static DataTable GetSQLSchemTable(Database db, string sTableName)
        {
            System.Data.SqlClient.SqlConnection conn;
            System.Data.SqlClient.SqlCommand oleCmd = new System.Data.SqlClient.SqlCommand();

            conn = (System.Data.SqlClient.SqlConnection)db.CreateConnection();
            conn.Open();
            oleCmd.Connection = conn;

            oleCmd.CommandText = "SELECT * FROM [" + (sTableName ?? string.Empty).Replace("]", "]]") + "]";

            DataTable tbl;

            System.Data.SqlClient.SqlDataReader reader = oleCmd.ExecuteReader(CommandBehavior.KeyInfo);

            tbl = reader.GetSchemaTable();

            reader.Close();
            conn.Close();

            return tbl;
        }

        public static List<string> GetSPParameters(Database db, string sp)
        {
            System.Data.SqlClient.SqlConnection conn;
            System.Data.SqlClient.SqlCommand oleCmd = new System.Data.SqlClient.SqlCommand();

            conn = (System.Data.SqlClient.SqlConnection)db.CreateConnection();
            conn.Open();
            oleCmd.Connection = conn;
            oleCmd.CommandText = "select * from information_schema.parameters where specific_name = @sp";
            oleCmd.Parameters.AddWithValue("@sp", sp ?? string.Empty);

            System.Data.SqlClient.SqlDataReader reader = oleCmd.ExecuteReader();
            List<string> results = new List<string>();

            while (reader.Read())
            {
                if (!reader.IsDBNull(reader.GetOrdinal("PARAMETER_NAME")))
                {
                    results.Add(reader.GetString(reader.GetOrdinal("PARAMETER_NAME")));
                }
            }

            reader.Close();
            conn.Close();

            return results;
        }

        /// <summary>
        /// Se verifica si un registro ha sido actualizado con base en la marca del datetime = M
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tableName"></param>
        /// <param name="idTableName"></param>
        /// <param name="idTable"></param>
        /// <returns></returns>
        public static string SQLConcurrencyCheck(Database db, string tableName, string idTableName, int idTable)
        {
            // Passes no reference time, so the longer overload falls back to its floor date.
            return SQLConcurrencyCheck(db, tableName, idTableName, idTable, null);
        }

        /// <summary>
        /// Es posible cambiar la hora/fecha contra la que compara:
        /// En caso de que todos los datos sean nulos se toma como fecha 1753-1-1, la fecha minima de SQL,
        /// esto il otrata de validar el tiempo en que se abrio el formulario para saber si el registro se ha modificado
        /// en dicho tiempo inclusive.
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tableName"></param>
        /// <param name="idTableName"></param>
        /// <param name="idTable"></param>
        /// <param name="modifiedDate"></param>
        /// <returns></returns>
        public static string SQLConcurrencyCheck(Database db, string tableName, string idTableName, int idTable, DateTime? modifiedDate)
        {
            // Returns an empty string when the row exists and is unchanged, otherwise the
            // "deleted" or "modified" message. The table name, column name and ID are spliced into
            // the SQL with string.Format, so they must be valid identifiers. Only
            // DBConcurrencyException is caught; connection and SQL errors propagate to the caller.
            string result = string.Empty;
            try
            {
                int id = 0;
                DataContext context = new DataContext(db.ConnectionString);
                // FirstOrDefault yields 0 when no row matches, which is read as "deleted". A row
                // whose stored ID is 0 or negative is reported the same way.
                id = context.ExecuteQuery<int>(string.Format("select {1} from {0} where {1} in ({2})", tableName, idTableName, idTable)).FirstOrDefault();
                if (id <= 0)
                {
                    throw new DBConcurrencyException(MsgConcurrencyDelete);
                }
                // With no reference time, the floor date is used. isnull substitutes the same
                // value for a missing ModifyDate, so a row with a null ModifyDate never counts as
                // modified.
                if (!modifiedDate.HasValue)
                {
                    modifiedDate = new DateTime(1753, 1, 1);
                }
                // The reference time is formatted with the invariant culture in an ISO-style
                // pattern with milliseconds, so the literal does not depend on the thread's
                // culture. A row counts as changed only when its ModifyDate is strictly later than
                // modifiedDate; an equal time passes.
                id = context.ExecuteQuery<int>(string.Format("select {1} from {0} where {1} in ({2}) and isnull(ModifyDate, '1753-1-1') > '{3}'",
                    tableName, idTableName, idTable, modifiedDate.Value.ToString("yyyy-MM-dd'T'HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture))).FirstOrDefault();
                if (id > 0)
                {
                    throw new DBConcurrencyException(MsgConcurrencyUpdate);
                }

            }
            catch (DBConcurrencyException ex)
            {
                result = ex.Message;
            }
            return result;
        }
 }
}
