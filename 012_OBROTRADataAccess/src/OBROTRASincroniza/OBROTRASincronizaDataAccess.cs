/*
 * Manages rows of the OBROTRASincroniza table, each holding a table name, key column, key value,
 * action type and an optional group number in SingleTransactionID. Every operation builds SQL text
 * and runs it inside the caller's DbTransaction when one is given, otherwise directly on the
 * Database. Parameterless overloads use DBInstance. A number from NextTransactionID can tag
 * inserted rows so they can later be selected or deleted together by group. CountRemaining reports
 * how many rows the table still holds.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Text;

namespace OBROTRA.DataAccess.OBROTRASincroniza
{
	public class OBROTRASincronizaDataAccess : BaseDataAccess
	{
        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, for example a'b
        /// becomes a''b. A null passes through as null, which StringBuilder.Append writes as
        /// nothing, leaving an empty literal ''.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

		#region Insert

        public static void Insert(string sTableName, string sKeyName, int iKeyValue, int idActionType, int iSingleTransactionID)
		{
			Database db = Util.ConnectionManager.GetInstance().DBInstance();
            Insert(db, null, sTableName, sKeyName, iKeyValue, idActionType, iSingleTransactionID);
        }
        /// <summary>
        /// Inserts one row of literal values: the table and key names are stored as quoted text,
        /// and the key value and action type as numbers. A non-positive iSingleTransactionID is
        /// written as SQL null, so 0 or -1 leave the row in no group. For example, ("Product",
        /// "IDProduct", 42, 1, 0) produces Values ( 'Product', 'IDProduct', 42, 1, null ).
        /// </summary>
        public static void Insert(Database db, DbTransaction trans, string sTableName, string sKeyName, int iKeyValue, int idActionType, int iSingleTransactionID)
        {
            StringBuilder sqlComando = new StringBuilder();
            sqlComando.Append(" Insert OBROTRASincroniza ");
            sqlComando.Append(" ( TableName , KeyName, KeyValue, IDActionType, SingleTransactionID) ");
            sqlComando.Append(" Values ( '");
            sqlComando.Append(EscapeLiteral(sTableName));
            sqlComando.Append("', '");
            sqlComando.Append(EscapeLiteral(sKeyName));
            sqlComando.Append("', ");
            sqlComando.Append(iKeyValue.ToString());
            sqlComando.Append(", ");
            sqlComando.Append(idActionType.ToString());
            sqlComando.Append(", ");
            if (iSingleTransactionID > 0) sqlComando.Append(iSingleTransactionID.ToString());
            else sqlComando.Append("null ");
            sqlComando.Append(" ) ");
            // With a transaction, the insert commits or rolls back together with the caller's
            // other changes; without one, it stands alone.
            if (trans != null)
            {
                OBROTRASincronizaDataAccess.SQLExecuteNonQuery(db, trans, sqlComando.ToString());
            }
            else
            {
                OBROTRASincronizaDataAccess.SQLExecuteNonQuery(db, sqlComando.ToString());
            }
        }
        
        public static void Insert(string sTableName, string sKeyName, string keyValueInClause, int idActionType, int iSingleTransactionID)
        {
            Database db = Util.ConnectionManager.GetInstance().DBInstance();
            Insert(db, null, sTableName, sKeyName, keyValueInClause, idActionType, iSingleTransactionID);
        }
        /// <summary>
        /// Inserts one row per distinct key found in sTableName where sKeyName is in
        /// keyValueInClause, using INSERT ... SELECT, and DISTINCT collapses repeated keys. The
        /// names are escaped only where they appear as quoted literals. In the select list, FROM
        /// and WHERE they are inserted unquoted, so they must be valid column and table names. For
        /// example, a clause of "(1, 2, 3)" yields rows with KeyValue 1, 2 and 3, provided those
        /// keys exist.
        /// </summary>
        public static void Insert(Database db, DbTransaction trans, string sTableName, string sKeyName, string keyValueInClause, int idActionType, int iSingleTransactionID)
        {
            StringBuilder sqlComando = new StringBuilder();
            sqlComando.Append(" Insert OBROTRASincroniza ");
            sqlComando.Append(" ( TableName , KeyName, KeyValue, IDActionType, SingleTransactionID) ");
            sqlComando.Append(" select distinct ");
            sqlComando.Append("'");
            sqlComando.Append(EscapeLiteral(sTableName));
            sqlComando.Append("' as TableName, '");
            sqlComando.Append(EscapeLiteral(sKeyName));
            sqlComando.Append("' as KeyName, ");
            // This selects the key column itself, so KeyValue takes each matching row's value
            // rather than a literal.
            sqlComando.Append(sKeyName);
            sqlComando.Append(" as KeyValue, ");
            sqlComando.Append(idActionType.ToString());
            sqlComando.Append(" as IDActionType, ");
            if (iSingleTransactionID > 0)
            {
                sqlComando.Append(iSingleTransactionID.ToString());
            }
            else
            {
                sqlComando.Append("null ");
            }
            sqlComando.Append(" as SingleTransactionID from  ");
            sqlComando.Append(sTableName);
            sqlComando.Append(" where  ");
            sqlComando.Append(sKeyName);
            sqlComando.Append(" in  ");
            // The clause is appended as given, with no parentheses added, so the caller must
            // supply them, for example "(1,2)". An empty list "()" is not valid SQL.
            sqlComando.Append(keyValueInClause);
            if (trans != null)
            {
                OBROTRASincronizaDataAccess.SQLExecuteNonQuery(db, trans, sqlComando.ToString());
            }
            else
            {
                OBROTRASincronizaDataAccess.SQLExecuteNonQuery(db, sqlComando.ToString());
            }
        }

		#endregion
		#region Delete
		
		public static void DeleteTransaction(int iSingleTransactionID)
		{
			
			Database db = Util.ConnectionManager.GetInstance().DBInstance();
            DeleteTransaction(db, null, iSingleTransactionID);
		}
        /// <summary>
        /// Removes every row tagged with this group number. Rows whose SingleTransactionID is null
        /// never match the equality test.
        /// </summary>
        public static void DeleteTransaction(Database db, DbTransaction trans, int iSingleTransactionID)
        {
            StringBuilder sqlComando = new StringBuilder();
            sqlComando.Append(" Delete ");
            // For OLE DB connections this uses the DELETE FROM form. For other providers it keeps
            // the bare DELETE table form, which SQL Server accepts.
            if (IsOleDB(db))
            {
                sqlComando.Append(" from ");
            }
            sqlComando.Append(" OBROTRASincroniza ");
            sqlComando.Append(" where SingleTransactionID=");
            sqlComando.Append(iSingleTransactionID.ToString());
            if (trans != null)
            {
                OBROTRASincronizaDataAccess.SQLExecuteNonQuery(db, trans, sqlComando.ToString());
            }
            else
            {
                OBROTRASincronizaDataAccess.SQLExecuteNonQuery(db, sqlComando.ToString());
            }
        }

		public static void Delete(int idSincroniza)
		{
			
			Database db = Util.ConnectionManager.GetInstance().DBInstance();
            Delete(db, null, idSincroniza);
		}
        public static void Delete(Database db, DbTransaction trans, int idSincroniza)
        {
            StringBuilder sqlComando = new StringBuilder();
            sqlComando.Append(" Delete ");
            if (IsOleDB(db))
            {
                sqlComando.Append(" from ");
            }
            sqlComando.Append(" OBROTRASincroniza ");
            sqlComando.Append(" where IDSincroniza=");
            sqlComando.Append(idSincroniza.ToString());
            if (trans != null)
            {
                OBROTRASincronizaDataAccess.SQLExecuteNonQuery(db, trans, sqlComando.ToString());
            }
            else
            {
                OBROTRASincronizaDataAccess.SQLExecuteNonQuery(db, sqlComando.ToString());
            }
        }
        public static void Delete(string idSincronizaInClause)
        {
            Database db = Util.ConnectionManager.GetInstance().DBInstance();
            Delete(db, null, idSincronizaInClause);
        }
        /// <summary>
        /// Works like the single-id delete, except that idSincronizaInClause is appended unchanged
        /// after IN, so it must carry its own parentheses, for example "(5,6,7)".
        /// </summary>
        public static void Delete(Database db, DbTransaction trans, string idSincronizaInClause)
        {
            StringBuilder sqlComando = new StringBuilder();
            sqlComando.Append(" Delete ");
            if (IsOleDB(db))
            {
                sqlComando.Append(" from ");
            }
            sqlComando.Append(" OBROTRASincroniza ");
            sqlComando.Append(" where IDSincroniza in ");
            sqlComando.Append(idSincronizaInClause);
            if (trans != null)
            {
                OBROTRASincronizaDataAccess.SQLExecuteNonQuery(db, trans, sqlComando.ToString());
            }
            else
            {
                OBROTRASincronizaDataAccess.SQLExecuteNonQuery(db, sqlComando.ToString());
            }
        }

		#endregion
		#region Select

		/// <summary>
		/// Passing range -1 skips the join in the range overload, so this returns every row in the
		/// table.
		/// </summary>
		public static IDataReader Select()
		{
			Database db = Util.ConnectionManager.GetInstance().DBInstance();
            return Select(db, null, -1, true);
		}
        public static IDataReader Select(int transactionID)
        {
            Database db = Util.ConnectionManager.GetInstance().DBInstance();
            return Select(db, null, transactionID);
        }
        public static IDataReader Select(int range, bool bLastIn)
        {
            Database db = Util.ConnectionManager.GetInstance().DBInstance();
            return Select(db, null, range, bLastIn);
        }
        public static IDataReader Select(Database db, DbTransaction trans)
        {
            return Select(db, trans, -1, true);
        }
        public static IDataReader Select(Database db, DbTransaction trans, int transactionID)
        {
            StringBuilder sqlComando = new StringBuilder();
            sqlComando.Append("select * from OBROTRASincroniza where SingleTransactionID =");
            sqlComando.Append(transactionID.ToString());
            if (trans != null)
            {
                return OBROTRASincronizaDataAccess.SQLExecuteReader(db, trans, sqlComando.ToString());
            }
            else
            {
                return OBROTRASincronizaDataAccess.SQLExecuteReader(db, sqlComando.ToString());
            }
        }
        /// <summary>
        /// When range is above 0, this picks the top range ids, newest first when bLastIn is true
        /// and oldest first otherwise. It then joins back on either IDSincroniza or
        /// SingleTransactionID, so every row sharing a group with a picked row also returns. For
        /// example, with range 2 and bLastIn true, ids 9 and 10 are picked; if 9 is in group 4,
        /// group 4's rows 7 and 8 come back too. DISTINCT removes the duplicates the OR join
        /// creates. The outer query has no ORDER BY.
        /// </summary>
        public static IDataReader Select(Database db, DbTransaction trans, int range, bool bLastIn)
        {
            StringBuilder sqlComando = new StringBuilder();
            sqlComando.Append("select Distinct OBROTRASincroniza.* from OBROTRASincroniza ");
            if (range > 0)
            {
                sqlComando.Append(" Inner Join ( Select top ");
                sqlComando.Append(range.ToString());
                sqlComando.Append(" IDSincroniza, SingleTransactionID from OBROTRASincroniza order by IDSincroniza");
                if (bLastIn) sqlComando.Append(" DESC ");
                else sqlComando.Append(" ASC ");
                sqlComando.Append(" ) as K on k.IDSincroniza = OBROTRASincroniza.IDSincroniza or k.SingleTransactionID = OBROTRASincroniza.SingleTransactionID ");
            }
            if (trans != null)
            {
                return OBROTRASincronizaDataAccess.SQLExecuteReader(db, trans, sqlComando.ToString());
            }
            else
            {
                return OBROTRASincronizaDataAccess.SQLExecuteReader(db, sqlComando.ToString());
            }
        }

		#endregion

        public static int NextTransactionID()
        {
            Database db = Util.ConnectionManager.GetInstance().DBInstance();
            return NextTransactionID(db);
        }
        /// <summary>
        /// The lock guards lastTransactionID so that concurrent callers in this process cannot
        /// receive the same number.
        /// </summary>
        private static readonly object transactionIdLock = new object();
        private static int lastTransactionID;

        /// <summary>
        /// Takes max(SingleTransactionID)+1 from the table, or 1 when the table is empty, then
        /// raises it above the last number issued by this process, because numbers handed out but
        /// not yet inserted are invisible to the query. For example, if the table max is 5 and 6
        /// was already returned, the query gives 6 again and the method returns 7. The lock and
        /// counter cover this process only.
        /// </summary>
        public static int NextTransactionID(Database db)
        {
            lock (transactionIdLock)
            {
                int next = SQLExecuteScalar(db, " Select IsNull(max(SingleTransactionID),0)+1 From OBROTRASincroniza ");
                if (next <= lastTransactionID) next = lastTransactionID + 1;
                lastTransactionID = next;
                return next;
            }
        }

        public static int CountRemaining()
        {
            Database db = Util.ConnectionManager.GetInstance().DBInstance();
            return CountRemaining(db);
        }
        /// <summary>
        /// Counts the rows still in the table, that is, those not yet removed by the Delete
        /// methods.
        /// </summary>
        public static int CountRemaining(Database db)
        {
            return SQLExecuteScalar(db, " Select count(IDSincroniza) From OBROTRASincroniza ");
        }
    }
}
