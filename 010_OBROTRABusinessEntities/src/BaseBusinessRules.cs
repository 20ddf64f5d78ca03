/*
 * Gives business rule classes a shared base of static helpers: thin wrappers that run SQL through
 * BaseDataAccess, and typed readers for IDataReader columns. The wrappers either use the default
 * connection or first resolve an EnumConnection to a Database through ConnectionManager. Each
 * GetDR reader looks the column up with HasColumn, then returns the typed value. When the column
 * is absent or null, it returns a fixed default instead: 0 for decimal and double, -1 for Int32,
 * false, DateTime.MinValue, or null. Derived classes such as KLAgreementBusinessRules call these
 * readers inside their reader loops.
 */
#region Includes
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.Entity;

using OBROTRA.DataAccess;

#endregion

namespace OBROTRA.BusinessEntities
{
    public class BaseBusinessRules
    {
        // ----------------------------------
        //  Data Access helper Methods
        // ----------------------------------

        /// <summary>
        ///  To optimize the OBROTRABusinessRules project are here the funcions
        ///  that acesses Data through Data Access layer.
        /// </summary>

        public static void SQLExecuteNonQuery(string sql, EnumConnection eConn)
        {
            // Resolves the enum to a Database through the ConnectionManager singleton on every
            // call, then runs the SQL on that database.
            BaseDataAccess.SQLExecuteNonQuery(ConnectionManager.GetInstance().GetDatabase(eConn), sql);
        }
        public static void SQLExecuteNonQuery(string sql)
        {
            BaseDataAccess.SQLExecuteNonQuery(sql);
        }

        /// <summary>
        /// With a null transaction, the statement runs on db outside any transaction. With a
        /// non-null one, it runs inside that transaction, so its effect commits or rolls back with
        /// the other statements in it.
        /// </summary>
        public static void SQLExecuteNonQuery(Database db, System.Data.Common.DbTransaction trans, string sql)
        {
            if (trans != null)
                BaseDataAccess.SQLExecuteNonQuery(db, trans, sql);
            else
                BaseDataAccess.SQLExecuteNonQuery(db, sql);
        }

        /// <summary>
        /// The scalar result comes back from BaseDataAccess already as an int. SQLExecuteDouble is
        /// the variant for a non-integer result.
        /// </summary>
        public static int SQLExecuteScalar(string sql)
        {
            return BaseDataAccess.SQLExecuteScalar(sql);
        }
        public static int SQLExecuteScalar(Database db, string sql)
        {
            return BaseDataAccess.SQLExecuteScalar(db, sql);
        }
        public static int SQLExecuteStoredProcedureScalar(Database db, string sql, int timeOut)
        {
            return BaseDataAccess.SQLExecuteStoredProcedureScalar(db, sql, timeOut);
        }
        public static double SQLExecuteDouble(Database db, string sql)
        {
            return BaseDataAccess.SQLExecuteDouble(db, sql);
        }

        /// <summary>
        /// The caller owns the returned reader and should dispose it, as the derived classes do
        /// with using blocks.
        /// </summary>
        public static IDataReader SQLExecuteReader(string sql)
        {
            return BaseDataAccess.SQLExecuteReader(sql);
        }
        public static IDataReader SQLExecuteReader(Database db, string sql)
        {
            return BaseDataAccess.SQLExecuteReader(db, sql);
        }

        public static DataSet SQLExecuteDataSet(string sql, EnumConnection eConn)
        {
            return BaseDataAccess.SQLExecuteDataSet(ConnectionManager.GetInstance().GetDatabase(eConn), sql);
        }
        public static DataSet SQLExecuteDataSet(Database db, string sql)
        {
            return BaseDataAccess.SQLExecuteDataSet(db, sql);
        }

        /// <summary>
        /// Wraps the single table name in a one-element array, so that both overloads share the
        /// array form of SQLLoadDataSet.
        /// </summary>
        public static void SQLLoadDataSet(string sql, DataSet ds, string sTableName)
        {
            BaseDataAccess.SQLLoadDataSet(sql, ds, new string[] { sTableName });
        }
        public static void SQLLoadDataSet(string sql, DataSet ds, string[] sTablesNames)
        {
            BaseDataAccess.SQLLoadDataSet(sql, ds, sTablesNames);
        }
        public static void SQLLoadDataSet(string sql, DataSet ds, string sTableName, EnumConnection eConn)
        {
            BaseDataAccess.SQLLoadDataSet(ConnectionManager.GetInstance().GetDatabase(eConn), sql, ds, new string[] { sTableName });
        }
        public static void SQLLoadDataSet(string sql, DataSet ds, string[] sTablesNames, EnumConnection eConn)
        {
            BaseDataAccess.SQLLoadDataSet(ConnectionManager.GetInstance().GetDatabase(eConn), sql, ds, sTablesNames);
        }

        public static DataTable GetSchemTable(Database db, string sTableName)
        {
            return BaseDataAccess.GetSchemTable(db, sTableName);
        }
        public static DataTable GetOleSchemTable(string sTableName)
        {
            return BaseDataAccess.GetOleSchemTable(sTableName);
        }
        public static DataTable GetOleSchemTable(Database db, string sTableName)
        {
            return BaseDataAccess.GetOleSchemTable(db, sTableName);
        }
        // ----------------------------------
        //  Data Reader handling methods
        // ----------------------------------


        public static decimal GetDRDecimal(IDataReader dr, string ColumnName)
        {
            // Looks the column up twice, once in HasColumn and again through GetOrdinal. It
            // returns 0 when the column is missing or holds DBNull, so a stored zero and a missing
            // value look the same.
            if (HasColumn(dr, ColumnName))
            {
                if (!dr.IsDBNull(dr.GetOrdinal(ColumnName)))
                    return dr.GetDecimal(dr.GetOrdinal(ColumnName));
            }

            return 0;
        }

        public static double GetDRDouble(IDataReader dr, string ColumnName)
        {
            if (HasColumn(dr, ColumnName))
            {
                if (!dr.IsDBNull(dr.GetOrdinal(ColumnName)))
                    return dr.GetDouble(dr.GetOrdinal(ColumnName));
            }

            return 0;
        }

        public static string GetDRString(IDataReader dr, string ColumnName)
        {
            return GetDRString(dr, ColumnName, true);
        }

        /// <summary>
        /// A missing or null column returns null when bAllowNull is true and string.Empty when it
        /// is false. The two-argument overload above passes true.
        /// </summary>
        public static string GetDRString(IDataReader dr, string ColumnName, bool bAllowNull)
        {
            if (HasColumn(dr, ColumnName))
            {
                if (!dr.IsDBNull(dr.GetOrdinal(ColumnName)))
                    return dr.GetString(dr.GetOrdinal(ColumnName));
            }
            if (bAllowNull == true)
                return null;

            return string.Empty;
        }

        /// <summary>
        /// Falls back to -1, not 0, so callers can test an ID against -1 to detect a missing or
        /// null value. A stored -1 looks the same.
        /// </summary>
        public static Int32 GetDRInt32(IDataReader dr, string ColumnName)
        {
            if (HasColumn(dr, ColumnName))
            {
                if (!dr.IsDBNull(dr.GetOrdinal(ColumnName)))
                    return dr.GetInt32(dr.GetOrdinal(ColumnName));
            }
            return -1;
        }

        public static bool GetDRBoolean(IDataReader dr, string ColumnName)
        {
            if (HasColumn(dr, ColumnName))
            {
                if (!dr.IsDBNull(dr.GetOrdinal(ColumnName)))
                    return dr.GetBoolean(dr.GetOrdinal(ColumnName));
            }
            return false;
        }

        /// <summary>
        /// Falls back to DateTime.MinValue. GetDRDateOrNull below returns null instead when the
        /// column is missing or null.
        /// </summary>
        public static DateTime GetDRDate(IDataReader dr, string ColumnName)
        {
            if (HasColumn(dr, ColumnName))
            {
                if (!dr.IsDBNull(dr.GetOrdinal(ColumnName)))
                    return dr.GetDateTime(dr.GetOrdinal(ColumnName));
            }
            return DateTime.MinValue;
        }

        public static DateTime? GetDRDateOrNull(IDataReader dr, string ColumnName)
        {
            if (HasColumn(dr, ColumnName))
            {
                if (!dr.IsDBNull(dr.GetOrdinal(ColumnName)))
                    return dr.GetDateTime(dr.GetOrdinal(ColumnName));
            }
            return null;
        }
        /// <summary>
        /// Check if the IDataReader has this column as one of its columns
        /// </summary>
        /// <param name="Reader"></param>
        /// <param name="ColumnName"></param>
        /// <returns></returns>
        public static bool HasColumn(IDataReader Reader, string ColumnName)
        {
            // Scans the reader's schema table on each call and compares names after ToUpper, so
            // "idKLFolder" matches "IDKLFolder". With N columns, every GetDR call does an O(N)
            // scan before reading.
            foreach (DataRow row in Reader.GetSchemaTable().Rows)
            {
                if (row["ColumnName"].ToString().ToUpper() == ColumnName.ToUpper())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns every row and column of the named table through the default connection. The name
        /// is concatenated into the SQL text; for example, "KLInvoiceType" gives Select * from
        /// KLInvoiceType.
        /// </summary>
        public static DataSet GetAllAnyTableDS(string sTableName)
        {
            //This method doesn't have a correspondent Base or Custom Data Access. We make it here so we don't have to create every single method inside a tableName DataAccessFile and so we don't have to call tables methods/values
            //demanding the files that contain them or dragging properties from designer.
            return BaseDataAccess.SQLExecuteDataSet("Select * from " + sTableName);
        }
    }
}
