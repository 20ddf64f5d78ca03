/*
 * Records rows to be synchronized, each naming a table, a key column, a key value, a transaction
 * ID and an action type, and keeps them in a typed collection. The business rules hand out
 * transaction IDs, count what remains, insert, read and delete entries, and run SQL. Insert,
 * Delete and SQLExecute check the ConnectionManager singleton: when it has an open Transaction,
 * the work runs on its DB and that transaction; otherwise the data-access layer uses its own
 * connection. Reads go GetSincronizaCollection, then Select, which picks a query by transaction
 * ID, by range, or the full table.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using OBROTRA.Util;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util.Enums;
using OBROTRA.DataAccess.OBROTRASincroniza;

namespace OBROTRA.BusinessEntities.OBROTRASincroniza
{
	#region Incroniza
	/*THIS IS A BUSINESS ENTITY*/

	public class OBROTRASincroniza
	{
		#region Variables
		int sincronizaID;
		int transactionID;
		string tableName;
		string keyName;
		int keyValue;
		/// <summary>
		/// Defaults to Inserir in the constructor.
		/// </summary>
		EnumOBROTRAActionType enumActionType;
				
		#endregion

		#region Construtor
		/*THIS HOLDS THE DEFAULT VALUES*/
		public OBROTRASincroniza()
		{
            // IDs and the key value start at -1 and names at "" until set from a row or by the
            // caller.
            sincronizaID	= -1;
            tableName		= "";
            keyName			= "";
            keyValue		= -1;
            transactionID	= -1;
			enumActionType  = EnumOBROTRAActionType.Inserir; //Insert
		}
		#endregion

		#region Propriedades

		public int IDSincroniza
		{
			get
			{
				return sincronizaID;
			} 
			set
			{
				sincronizaID = value;
			} 
		}

		public string TableName
		{
			get
			{
				return tableName;
			} 
			set
			{
				tableName = value;
			} 
		}

		public string KeyName
		{
			get
			{
				return keyName;
			} 
			set
			{
				keyName = value;
			} 
		}

		public int KeyValue
		{
			get
			{
				return keyValue;
			} 
			set
			{
				keyValue = value;
			} 
		}

		public int TransactionID
		{
			get
			{
				return transactionID;
			} 
			set
			{
				transactionID = value;
			} 
		}

		public EnumOBROTRAActionType ActionType 
		{
			get{ return enumActionType;}
			set{ enumActionType = value;}
		}
		#endregion
		
    }



	/// <summary>
	/// Typed wrapper over CollectionBase, so only OBROTRASincroniza items go in through these
	/// members.
	/// </summary>
	public class  OBROTRASincronizaCollection : System.Collections.CollectionBase
	{
		public OBROTRASincronizaCollection()
		{
			
		}
		
		/// <summary>
		/// Returns the index at which the item was stored. Contains and Remove compare with Equals,
		/// and this class does not override it, so they match only the same object instance.
		/// </summary>
		public int Add(OBROTRASincroniza sincroniza)
		{
			return List.Add(sincroniza);
		}
		
		public void Insert(int index, OBROTRASincroniza sincroniza)
		{
			List.Insert(index, sincroniza);
		}
		
		public void Remove(OBROTRASincroniza sincroniza)
		{
			// CollectionBase throws an ArgumentException when the item is not in the list.
			List.Remove(sincroniza);
		}
		
		public bool Contains(OBROTRASincroniza sincroniza)
		{
			return List.Contains(sincroniza);
		}
		
		public OBROTRASincroniza this[int index]
		{
			get
			{
				// The cast cannot fail for items added through this class's typed members.
				return (OBROTRASincroniza) List[index];
			}
			set
			{
				List[index] = value;
			}
		}
	}
	#endregion

	#region Business
	public class OBROTRASincronizaBusinessRules : BaseBusinessRules
	{
        public OBROTRASincronizaBusinessRules()
		{
		}

        #region NextTransactionID
        /// <summary>
        /// NextTransactionID
        /// </summary>
        /// <returns>next transaction id</returns>
        public static int NextTransactionID() 
        {
            // The next ID is computed by the data-access layer on the configuration database
            // returned by ConnectionManager.
            return OBROTRASincronizaDataAccess.NextTransactionID(ConnectionManager.GetInstance().DBConfigInstance());
        }
        #endregion

        #region CountRemaining
        /// <summary>
        /// CountRemaining
        /// </summary>
        /// <returns>number of transactions</returns>
        public static int CountRemaining()
        {
            return OBROTRASincronizaDataAccess.CountRemaining();
        }
        #endregion

        #region Insert
        /// <summary>
        /// Insert
        /// </summary>
        public static void Insert(string sTableName, string sKeyName, int iKeyValue, int idActionType, int transactionID)
        {

            ConnectionManager conn1 = ConnectionManager.GetInstance();

            // An open shared transaction makes the insert part of it, so it commits or rolls back
            // with the caller's other work.
            if (conn1.Transaction != null)
                OBROTRASincronizaDataAccess.Insert(conn1.DB, conn1.Transaction, sTableName, sKeyName, iKeyValue, idActionType, transactionID);
            else
                OBROTRASincronizaDataAccess.Insert(sTableName, sKeyName, iKeyValue, idActionType, transactionID);
        }
        #endregion

        #region Insert
        /// <summary>
        /// Insert
        /// </summary>
        public static void Insert(string sTableName, string sKeyName, string keyValueInClause, int idActionType, int transactionID)
        {
            // Same transaction choice as the int overload; the key values are passed as one
            // string, whose format is handled by the data-access layer.
            ConnectionManager conn1 = ConnectionManager.GetInstance();

            if (conn1.Transaction != null)
                OBROTRASincronizaDataAccess.Insert(conn1.DB, conn1.Transaction, sTableName, sKeyName, keyValueInClause, idActionType, transactionID);
            else
                OBROTRASincronizaDataAccess.Insert(sTableName, sKeyName, keyValueInClause, idActionType, transactionID);
        }
        #endregion

        #region GetSincronizaCollection
        /// <summary>
        /// GetSincronizaCollection
        /// </summary>
        /// <returns>OBROTRASincronizaCollection</returns>
        public static OBROTRASincronizaCollection GetSincronizaCollection(int transactionID)
        {
            // Range -1 and empty order are only reached when transactionID is 0 or less, and then
            // Select returns every row.
            return OBROTRASincronizaBusinessRules.GetSincronizaCollection(transactionID, -1, "");
        }
        #endregion

        #region GetSincronizaCollection
        /// <summary>
        /// GetSincronizaCollection
        /// </summary>
        /// <returns>OBROTRASincronizaCollection</returns>
        public static OBROTRASincronizaCollection GetSincronizaCollection(int range, string order)
        {
            // Transaction ID -1 skips the per-transaction branch in Select, so range and order
            // decide the query.
            return OBROTRASincronizaBusinessRules.GetSincronizaCollection(-1, range, order);
        }
        #endregion

        #region GetSincronizaCollection
        /// <summary>
        /// GetSincronizaCollection
        /// </summary>
        /// <returns>OBROTRASincronizaCollection</returns>
        public static OBROTRASincronizaCollection GetSincronizaCollection(int transactionID, int range, string order)
        {
            OBROTRASincronizaCollection list = new OBROTRASincronizaCollection();

            OBROTRA.BusinessEntities.OBROTRASincroniza.OBROTRASincroniza sincroniza;

            // The reader is disposed when the loop ends. Strings are trimmed, SingleTransactionID
            // goes to TransactionID, and IDActionType is cast to the enum with no range check, so
            // an unknown number becomes an unnamed enum value.
            using (IDataReader datareader = OBROTRASincronizaBusinessRules.Select(transactionID, range, order))
            {
                while (datareader.Read())
                {
                    sincroniza = new OBROTRA.BusinessEntities.OBROTRASincroniza.OBROTRASincroniza();

                    if (!datareader.IsDBNull(datareader.GetOrdinal("IDSincroniza")))
                        sincroniza.IDSincroniza = datareader.GetInt32(datareader.GetOrdinal("IDSincroniza"));

                    if (!datareader.IsDBNull(datareader.GetOrdinal("TableName")))
                        sincroniza.TableName = datareader.GetString(datareader.GetOrdinal("TableName")).Trim();

                    if (!datareader.IsDBNull(datareader.GetOrdinal("KeyName")))
                        sincroniza.KeyName = datareader.GetString(datareader.GetOrdinal("KeyName")).Trim();

                    if (!datareader.IsDBNull(datareader.GetOrdinal("KeyValue")))
                        sincroniza.KeyValue = datareader.GetInt32(datareader.GetOrdinal("KeyValue"));

                    if (!datareader.IsDBNull(datareader.GetOrdinal("SingleTransactionID")))
                        sincroniza.TransactionID = datareader.GetInt32(datareader.GetOrdinal("SingleTransactionID"));

                    if (!datareader.IsDBNull(datareader.GetOrdinal("IDActionType")))
                        sincroniza.ActionType = (EnumOBROTRAActionType)datareader.GetInt32(datareader.GetOrdinal("IDActionType"));

                    list.Add(sincroniza);

                }
            }

            return list;
        }
        #endregion

        #region Select
        /// <summary>
        /// Select
        /// </summary>
        /// <returns>IDataReader</returns>
        public static IDataReader Select(int transactionID, int range, string order)
        {
            // A positive transactionID takes precedence, and range and order are then ignored.
            // Otherwise a positive range uses the ranged query, descending only when order is
            // "DESC" in any letter case: "desc" gives true, while "ASC" or "" give false. With
            // range > 0, order must not be null, because ToUpper is called on it.
            bool desc = false;

            if (transactionID > 0)
            {
                return OBROTRASincronizaDataAccess.Select(transactionID);
            }
            else
            {
                if (range > 0)
                {
                    if ((order != "") && (order.ToUpper() == "DESC"))
                        desc = true;

                    return OBROTRASincronizaDataAccess.Select(range, desc);
                }
                else
                {
                    return OBROTRASincronizaDataAccess.Select();
                }
            }
        }
        #endregion
       
        #region Delete
        /// <summary>
        /// Delete
        /// </summary>
        public static void Delete(int idSincroniza)
        {
            ConnectionManager conn1 = ConnectionManager.GetInstance();

            // Joins the shared transaction when one is open; otherwise the delete runs on its own.
            if (conn1.Transaction != null)
                OBROTRASincronizaDataAccess.Delete(conn1.DB, conn1.Transaction, idSincroniza);
            else
                OBROTRASincronizaDataAccess.Delete(idSincroniza);
        }
        #endregion

        #region Delete (overload for db operations with transactions)
        public static void Delete(Database db, DbTransaction trans, int idSincroniza)
        {
            // The caller supplies the database and transaction, so ConnectionManager is not
            // consulted.
            OBROTRASincronizaDataAccess.Delete(db, trans, idSincroniza);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Delete
        /// </summary>
        public static void Delete(string idSincronizaInClause)
        {
            // Deletes the IDs listed in one string; the transaction choice matches the single-ID
            // overload.
            ConnectionManager conn1 = ConnectionManager.GetInstance();

            if (conn1.Transaction != null)
                OBROTRASincronizaDataAccess.Delete(conn1.DB, conn1.Transaction, idSincronizaInClause);
            else
                OBROTRASincronizaDataAccess.Delete(idSincronizaInClause);
        }
        #endregion

        #region Delete (overload for db operations with transactions)
        public static void Delete(Database db, DbTransaction trans, string idSincronizaInClause)
        {
            OBROTRASincronizaDataAccess.Delete(db, trans, idSincronizaInClause);
        }
        #endregion

        #region SQLExecute
        /// <summary>
        /// Executa o comando sql passado como parametro
        /// </summary>
        /// <param name="sql">Comando sql a executar</param>

        public static void SQLExecute(string sql)
        {
            ConnectionManager conn1 = ConnectionManager.GetInstance();

            // The two SQLExecuteNonQuery overloads are called unqualified here; the open shared
            // transaction, when present, is passed to the one taking db and trans.
            if (conn1.Transaction != null)

                SQLExecuteNonQuery(conn1.DB, conn1.Transaction, sql);

            else
                SQLExecuteNonQuery(sql);
        }
        #endregion

        #region SQLExecute - Using Specific Conection
        /// <summary>
        /// Executa o comando sql passado como parametro
        /// </summary>
        /// <param name="db">Conexão a usar</param>
        /// <param name="trans">Transacção</param>
        /// <param name="sql">Comando sql a executar</param>
        public static void SQLExecute(Database db, DbTransaction trans, string sql)
        {
            // Always uses the given db and trans, whatever state ConnectionManager is in.
            SQLExecuteNonQuery(db, trans, sql);
        }
        #endregion
    }
	#endregion
}
