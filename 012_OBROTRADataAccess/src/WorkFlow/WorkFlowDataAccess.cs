/*
 * Reads and saves workflow configuration: classes, object types, status types, transition rules,
 * and the status history of registered objects. Each public read comes in a pair, one taking a
 * Database and one that forwards to the shared static Database. Reads build SQL text or call
 * stored procedures with named parameters, and return a DataSet, IDataReader, int or bool; callers
 * own any returned reader and must close it. The save methods take a DataView of edited rows and
 * switch its RowStateFilter to pick out deleted, added and, for status types, modified rows. Each
 * of those groups is sent as one generated T-SQL batch whose values are formatted through
 * SqlInteger and SqlBit.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.WorkFlow;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Text;
using System.Globalization;

namespace OBROTRA.DataAccess.WorkFlow
{
    public class WorkFlowDataAccess : BaseDataAccess
    {
        #region " * Database "
        /// <summary>
        /// Set once when the type is initialized, from the ConnectionManager singleton. Every
        /// overload without a Database parameter uses it.
        /// </summary>
        static private Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();
        #endregion
        #region "WorkFlow Status and Objects type"

        public static DataSet GetAllStatusByIDWClass(int IDWClass)
        {
            return GetAllStatusByIDWClass(_dbOBROTRA, IDWClass);
        }
        public static DataSet GetAllStatusByIDWClass(Database db, int IDWClass)
        {
            StringBuilder sbSQL = new StringBuilder();
            // Returns one row per status type, with its object type's id and name alongside.
            sbSQL.Append("SELECT wost.IDWObjectType, wot.Nome, wost.IDWObjectStatusType, wost.StatusType ");
            sbSQL.Append("FROM WObjectStatusType wost  ");
            sbSQL.Append("LEFT JOIN WObjectType wot ON wost.IDWObjectType = wot.IDWObjectType ");
            sbSQL.Append("LEFT JOIN WClass wc ON wc.IDWClass = wot.IDWClass ");
            // Because the filter tests a column of the second joined table, status types whose
            // object type or class has no match are dropped. In effect the joins behave as inner
            // joins.
            sbSQL.Append("WHERE wc.IDWclass = " + IDWClass);
            return SQLExecuteDataSet(db, sbSQL.ToString());
        }

        public static IDataReader GetAllStatusByIDWClassDR(int IDWClass)
        {
            return GetAllStatusByIDWClassDR(_dbOBROTRA, IDWClass);
        }
        public static IDataReader GetAllStatusByIDWClassDR(Database db, int IDWClass)
        {
            // Same filter as the DataSet overload, but done by a stored procedure.
            DbCommand oCommand = db.GetStoredProcCommand("spWObjectStatusTypeGetAllByWClass");
            SPAddInParameter(db, oCommand, "@IDWClass", IDWClass);
            return SQLExecuteReader(db, oCommand);
        }

        public static DataSet GetAllStatusByIDWObjectType(int IDWObjectType)
        {
            return GetAllStatusByIDWObjectType(_dbOBROTRA, IDWObjectType);
        }
        public static DataSet GetAllStatusByIDWObjectType(Database db, int IDWObjectType)
        {
            // The id is written into the EXEC text as a positional argument rather than passed as
            // a named parameter.
            string strSQL = " Execute [spWObjectStatusGetAllByType] " + IDWObjectType;
            return SQLExecuteDataSet(db, strSQL.ToString());
        }

        [Obsolete("Use GetAllWObjectType(EnumWClass.Unknown)")]
        public static DataSet GetAllWObjectType()
        {
            return GetAllWObjectType(_dbOBROTRA);
        }
        [Obsolete("Use GetAllWObjectType(db, EnumWClass.Unknown)")]
        public static DataSet GetAllWObjectType(Database db)
        {
            // Runs a procedure with no arguments, so nothing is filtered by class.
            string strSQL = " Execute [spGetAllWObjectType] ";
            return SQLExecuteDataSet(db, strSQL.ToString());
        }

        public static DataSet GetAllWObjectType(EnumWClass wClass)
        {
            return GetAllWObjectType(_dbOBROTRA, wClass);
        }

        public static DataSet GetAllWObjectType(Database db, EnumWClass wClass)
        {
            DbCommand oCommand = db.GetStoredProcCommand("spWObjectTypeGetAll");
            // The enum is cast to its int value. Callers are pointed to EnumWClass.Unknown when
            // they want all object types.
            SPAddInParameter(db, oCommand, "@IDWClass", (int)wClass);
            // Calls the Enterprise Library Database directly instead of the base-class helper.
            return db.ExecuteDataSet(oCommand);
        }

        public static IDataReader GetObjectType(int iIDWClass, int iAttributeValue)
        {
            return GetObjectType(_dbOBROTRA, iIDWClass, iAttributeValue);
        }

        public static IDataReader GetObjectType(Database db, int iIDWClass, int iAttributeValue)
        {
            // Looks up the object type within a class that matches the given attribute value.
            DbCommand oCommand = db.GetStoredProcCommand("spWObjectTypeGet");
            SPAddInParameter(db, oCommand, "@IDWClass", iIDWClass);
            SPAddInParameter(db, oCommand, "@AttributeValue", iAttributeValue);
            return SQLExecuteReader(db, oCommand);
        }
        public static IDataReader GetClassAttribute(EnumWClass wClass)
        {
            return GetClassAttribute(_dbOBROTRA, wClass);
        }

        public static IDataReader GetClassAttribute(Database db, EnumWClass wClass)
        {
            DbCommand oCommand = db.GetStoredProcCommand("spWClassGetAttribute");
            SPAddInParameter(db, oCommand, "@IDWClass", (int)wClass);
            return SQLExecuteReader(db, oCommand);
        }

        public static DataSet GetStatusByObjectType(int idWObjectType)
        {
            return GetStatusByObjectType(_dbOBROTRA, idWObjectType);
        }

        public static DataSet GetStatusByObjectType(Database db, int idWObjectType)
        {
            // Sends only @IDWObjectType; the reader overload below calls the same procedure with
            // two more parameters.
            DbCommand oCommand = db.GetStoredProcCommand("spWObjectStatusTypeGetAllByObjectType");
            SPAddInParameter(db, oCommand, "@IDWObjectType", idWObjectType);
            return db.ExecuteDataSet(oCommand);
        }

        public static IDataReader GetStatusByObjectTypeDR(objWObjectType oWObjectType)
        {
            return GetStatusByObjectTypeDR(_dbOBROTRA, oWObjectType);
        }
        public static IDataReader GetStatusByObjectTypeDR(Database db, objWObjectType oWObjectType)
        {
            // Calls the same procedure as GetStatusByObjectType, but also passes IDWClass and
            // AttributeValue from the object type.
            DbCommand oCommand = db.GetStoredProcCommand("spWObjectStatusTypeGetAllByObjectType");
            SPAddInParameter(db, oCommand, "@IDWObjectType", oWObjectType.IDWObjectType);
            SPAddInParameter(db, oCommand, "@IDWClass", oWObjectType.IDWClass);
            SPAddInParameter(db, oCommand, "@AttributeValue", oWObjectType.AttributeValue);
            // Uses Database.ExecuteReader directly. The connection stays open until the caller
            // closes the reader.
            return db.ExecuteReader(oCommand);
        }
        #endregion
        #region * Rule's Save Block

        public static void WRuleSave(DataView dvRule, int iIDWObjectType, int iIDUser)
        {
            // Deleted rows are handled first. In a view filtered to Deleted, each DataRowView
            // exposes the original row version, so the IDWRule of removed rows can still be read.
            dvRule.RowStateFilter = DataViewRowState.Deleted;
            if (dvRule.Count > 0)
            {
                // The delete batch and the insert batch go out as two separate calls.
                SQLExecuteNonQuery(WRuleBuildSQLDelete(dvRule));
            }
            // Rows in the Modified state are not written by this method. The view's filter is left
            // at Added when the method returns.
            dvRule.RowStateFilter = DataViewRowState.Added;
            if (dvRule.Count > 0)
            {
                SQLExecuteNonQuery(WRuleBuildSQLInsert(dvRule, iIDWObjectType, iIDUser));
            }
        }

        private static string WRuleBuildSQLInsert(DataView dvRule, int iIDWObjectType, int iIDUser)
        {
            System.Text.StringBuilder sbSQL = new System.Text.StringBuilder();
            //' Declarações                       
            sbSQL.AppendLine("declare @IDWRule int ");
            sbSQL.AppendLine("declare @IDWObjectType int ");
            sbSQL.AppendLine("declare @IDUser int ");
            // The new ids are produced inside the batch: start from the highest existing IDWRule,
            // or 0 when the table is empty, and add 1 per row. For example, with a maximum of 41
            // and two added rows, the rows get 42 and 43.
            sbSQL.AppendLine("set @IDWRule = isnull((select max([IDWRule]) from [dbo].[WRule]), 0)");
            sbSQL.Append(" set @IDWObjectType = ");
            // The object type and user are set once as batch variables and reused by every INSERT.
            sbSQL.AppendLine(iIDWObjectType.ToString());
            sbSQL.Append(" set @IDUser = ");
            sbSQL.AppendLine(iIDUser.ToString());
            foreach (DataRowView myDataRow in dvRule)
            {
                sbSQL.AppendLine(" set @IDWRule = @IDWRule + 1 ");
                sbSQL.AppendLine("INSERT INTO [dbo].[WRule] ");
                sbSQL.AppendLine("([IDWRule],[IDWObjectType],[IDActualStatus],[IDNextStatus],[IDNextWObjectType],[CreatedByUser],[CreateDate])");
                sbSQL.Append("VALUES (@IDWRule, @IDWObjectType,");
                // The current and next status ids come from the row. SqlInteger throws on DBNull,
                // so both columns must hold values.
                sbSQL.Append(SqlInteger(myDataRow["IDActualStatus"])); sbSQL.Append(",");
                sbSQL.Append(SqlInteger(myDataRow["IDNextStatus"]));
                // The next object type is always stored as NULL, and the creation date is the
                // database server's time.
                sbSQL.AppendLine(",NULL,@IDUser, getdate())");
            }
            return sbSQL.ToString();
        }
        private static string WRuleBuildSQLDelete(DataView dvRule)
        {
            // Returns empty for an empty view; WRuleSave only calls it when the view has rows.
            if (dvRule.Count == 0)
            {
                return string.Empty;
            }
            System.Text.StringBuilder sbSQL = new System.Text.StringBuilder();
            sbSQL.AppendLine("DELETE [dbo].[WRule] Where [IDWRule] in (");
            int iCounter = 0;
            foreach (DataRowView myDataRow in dvRule)
            {
                sbSQL.Append(SqlInteger(myDataRow["IDWRule"]));
                iCounter += 1;
                // A comma goes after every id except the last. Three rows with ids 5, 8 and 9 give
                // "in (5,8,9)".
                if (iCounter < dvRule.Count)
                {
                    sbSQL.Append(",");
                }
            }
            sbSQL.AppendLine(")");
            return sbSQL.ToString();
        }

        private static string SqlInteger(object value)
        {
            // Formats an integer-convertible value as SQL text with invariant culture. For
            // example, a boxed int 7 or the string "7" both give "7". DBNull and non-numeric
            // strings throw from Convert.ToInt64.
            return Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Turns a flag into SQL bit text. DBNull gives "0" and a bool gives "1" or "0". The
        /// strings "True" and "false" are parsed as bools, in any letter case.
        /// </summary>
        private static string SqlBit(object value)
        {
            if (Convert.IsDBNull(value))
            {
                return "0";
            }
            if (value is bool)
            {
                return (bool)value ? "1" : "0";
            }
            bool bValue;
            if (bool.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), out bValue))
            {
                return bValue ? "1" : "0";
            }
            // Any other value goes through SqlInteger and is not clamped. For example, "1" gives
            // "1", while 2 gives "2".
            return SqlInteger(value);
        }

        #endregion

        #region * Status type Save Block
        public static void WObjectStatusTypeSave(DataView dvSatusType, int iIDWObjectType, int iIDUser)
        {
            // Runs in the order delete, insert, update, with one batch per group. Each group is
            // written only when the view holds rows of that state.
            dvSatusType.RowStateFilter = DataViewRowState.Deleted;
            if (dvSatusType.Count > 0)
            {
                SQLExecuteNonQuery(StatusTypeBuildSQLDelete(dvSatusType));
            }
            dvSatusType.RowStateFilter = DataViewRowState.Added;
            if (dvSatusType.Count > 0)
            {
                SQLExecuteNonQuery(StatusTypeBuildSQLInsert(dvSatusType, iIDWObjectType, iIDUser));
            }
            // ModifiedCurrent makes each DataRowView expose the edited values, so the update sends
            // the new data. The view's filter is left at ModifiedCurrent afterwards.
            dvSatusType.RowStateFilter = DataViewRowState.ModifiedCurrent;
            if (dvSatusType.Count > 0)
            {
                SQLExecuteNonQuery(StatusTypeBuildSQLUpdate(dvSatusType, iIDUser));
            }
        }

        private static string StatusTypeBuildSQLDelete(DataView dvSatusType)
        {
            if (dvSatusType.Count == 0)
            {
                return string.Empty;
            }
            System.Text.StringBuilder sbSQL = new System.Text.StringBuilder();
            // Same id-list shape as WRuleBuildSQLDelete, keyed on IDWObjectStatusType and read
            // from the original version of each deleted row.
            sbSQL.AppendLine("DELETE [dbo].[WObjectStatusType] Where [IDWObjectStatusType] in (");
            int iCounter = 0;
            foreach (DataRowView myDataRow in dvSatusType)
            {
                sbSQL.Append(SqlInteger(myDataRow["IDWObjectStatusType"]));
                iCounter += 1;
                if (iCounter < dvSatusType.Count)
                {
                    sbSQL.Append(",");
                }
            }
            sbSQL.AppendLine(")");
            return sbSQL.ToString();
        }

        private static string StatusTypeBuildSQLInsert(DataView dvSatusType, int iIDWObjectType, int iIDUser)
        {
            System.Text.StringBuilder sbSQL = new System.Text.StringBuilder();
            //' Declarações                       
            sbSQL.AppendLine("declare @IDWObjectType int ");
            sbSQL.AppendLine("declare @IDUser int ");
            sbSQL.Append(" set @IDWObjectType = ");
            sbSQL.AppendLine(iIDWObjectType.ToString());
            sbSQL.Append(" set @IDUser = ");
            sbSQL.AppendLine(iIDUser.ToString());
            foreach (DataRowView myDataRow in dvSatusType)
            {
                // Arguments are positional, in this order: object type, status text, IsDefault,
                // ReasonRequired, user, IsTerminator. Reordering them changes which procedure
                // parameter gets which value.
                sbSQL.Append(" execute [dbo].[spWObjectStatusTypeInsert] @IDWObjectType, '");
                // Single quotes are doubled so the text stays inside the SQL string literal. For
                // example, Won't start becomes 'Won''t start'.
                sbSQL.Append(myDataRow["StatusType"].ToString().Replace("'", "''"));
                sbSQL.Append("', ");
                sbSQL.Append(SqlBit(myDataRow["IsDefault"]));
                sbSQL.Append(", ");
                sbSQL.Append(SqlBit(myDataRow["ReasonRequired"]));
                sbSQL.Append(", @IDUser, ");
                // DBNull and empty strings both print as empty, and both map to "0" here. SqlBit
                // would turn an empty string into a FormatException through SqlInteger.
                if (string.IsNullOrEmpty(myDataRow["IsTerminator"].ToString()))
                {
                    // AppendLine ends each EXEC with a newline, so statements in the batch stay
                    // separated.
                    sbSQL.AppendLine("0");
                }
                else
                {
                    sbSQL.AppendLine(SqlBit(myDataRow["IsTerminator"]));
                }
            }
            return sbSQL.ToString();
        }

        private static string StatusTypeBuildSQLUpdate(DataView dvSatusType, int iIDUser)
        {
            System.Text.StringBuilder sbSQL = new System.Text.StringBuilder();
            //' Declarações                       
            sbSQL.AppendLine("declare @IDUser int ");
            sbSQL.Append(" set @IDUser = ");
            sbSQL.AppendLine(iIDUser.ToString());
            foreach (DataRowView myDataRow in dvSatusType)
            {
                // The first positional argument is the row's own status-type id, so the object
                // type is not sent on update.
                sbSQL.Append(" execute [dbo].[spWObjectStatusTypeUpdate] ");
                sbSQL.Append(SqlInteger(myDataRow["IDWObjectStatusType"]));
                sbSQL.Append(", '");
                sbSQL.Append(myDataRow["StatusType"].ToString().Replace("'", "''"));
                sbSQL.Append("', ");
                sbSQL.Append(SqlBit(myDataRow["IsDefault"]));
                sbSQL.Append(", ");
                sbSQL.Append(SqlBit(myDataRow["ReasonRequired"]));
                sbSQL.Append(", @IDUser, ");
                // Same empty-to-"0" handling as in the insert builder.
                if (string.IsNullOrEmpty(myDataRow["IsTerminator"].ToString()))
                {
                    sbSQL.AppendLine("0");
                }
                else
                {
                    sbSQL.AppendLine(SqlBit(myDataRow["IsTerminator"]));
                }
            }
            return sbSQL.ToString();
        }
        #endregion

        #region * WObject Block

        public static IDataReader GetWObjectByRegister(WObject oWObject)
        {
            return GetWObjectByRegister(_dbOBROTRA, oWObject);
        }

        public static IDataReader GetWObjectByRegister(Database db, WObject oWObject)
        {
            DbCommand oCommand = db.GetStoredProcCommand("spWObjectGetByRegister");
            // The object is found by its register id together with its class; no other properties
            // of the WObject are read.
            SPAddInParameter(db, oCommand, "@IDRegister", oWObject.IDRegister);
            SPAddInParameter(db, oCommand, "@IDWClass", oWObject.IDWClass);
            return SQLExecuteReader(db, oCommand);
        }
        public static IDataReader GetWObjectStatusHistoric(int iIDRegister, int iIDWClass)
        {
            return GetWObjectStatusHistoric(_dbOBROTRA, iIDRegister, iIDWClass);
        }
        public static IDataReader GetWObjectStatusHistoric(Database db, int iIDRegister, int iIDWClass)
        {
            // Returns the status history of the object identified by register id and class.
            DbCommand oCommand = db.GetStoredProcCommand("spWObjectStatusGetAllByIDWObject");
            SPAddInParameter(db, oCommand, "@IDRegister", iIDRegister);
            SPAddInParameter(db, oCommand, "@IDWClass", iIDWClass);
            return SQLExecuteReader(db, oCommand);
        }
        #endregion

        #region * WObjectStatusType Block
        public static int CanDeleteWObjectStatusType(int iIDWObjectStatusType, int iIDWClass)
        {
            return CanDeleteWObjectStatusType(_dbOBROTRA, iIDWObjectStatusType, iIDWClass);
        }
        public static int CanDeleteWObjectStatusType(Database db, int iIDWObjectStatusType, int iIDWClass)
        {
            DbCommand oCommand = db.GetStoredProcCommand("spWObjectStatusTypeCanDelete");
            SPAddInParameter(db, oCommand, "@IDWObjectStatusType", iIDWObjectStatusType);
            SPAddInParameter(db, oCommand, "@IDWClass", iIDWClass);
            // Returns the int produced by the base helper for this procedure. How that number
            // should be read depends on the procedure.
            return SQLExecuteScalar(db, oCommand);
        }

        /// <summary>
        /// The parameter order here is new id then old id. Callers passing arguments by position
        /// must keep that order.
        /// </summary>
        public static bool ReplaceWObjectStatusType(int iIDWClass, int newIDWObjectStatusType, int oldIDWObjectStatusType)
        {
            return ReplaceWObjectStatusType(_dbOBROTRA, iIDWClass, newIDWObjectStatusType, oldIDWObjectStatusType);
        }
        public static bool ReplaceWObjectStatusType(Database db, int iIDWClass, int newIDWObjectStatusType, int oldIDWObjectStatusType)
        {
            DbCommand oCommand = db.GetStoredProcCommand("spWObjectStatusTypeReplaceID");
            // Parameters are bound by name, so the order of these calls does not affect which
            // value the procedure receives.
            SPAddInParameter(db, oCommand, "@OldIDWObjectStatusType", oldIDWObjectStatusType);
            SPAddInParameter(db, oCommand, "@NewIDWObjectStatusType", newIDWObjectStatusType);
            SPAddInParameter(db, oCommand, "@IDWClass", iIDWClass);
            return SQLExecuteBoolean(db, oCommand);
        }

        #endregion
    }
}
