/*
 * Reads and writes rows of the DocumentoVasilhame table for one document through stored
 * procedures, using the Enterprise Library Database abstraction. Each write operation has a short
 * overload and a full overload. The short one takes its Database from ConnectionManager and passes
 * no transaction. The full one takes a Database and an optional DbTransaction, so several writes
 * can share one transaction. Single-row Insert, Update and Delete bind values from arguments,
 * while UpdateDataSet and DeleteDataSet bind parameters to DataSet columns and let the adapter
 * pick the procedure from each row's state.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Documento
{
	/// <summary>
	/// Holds no state; every member is static and relies on helpers inherited from BaseDataAccess.
	/// </summary>
	public class DocumentoVasilhameDataAccess : BaseDataAccess
	{
		public static void LoadDataSet(DataSet ds, int documentoID)
		{
			// Clearing first keeps rows from an earlier load into the same DataSet from sitting
			// beside the rows loaded for documentoID; if the table does not exist yet, nothing is
			// cleared.
			if (ds.Tables.Contains("DocumentoVasilhame")) ds.Tables["DocumentoVasilhame"].Clear();
			SPLoadDataSetWithDateID("spDocumentoVasilhameSelectByDocumento", "@DocumentoID", documentoID, ds, "DocumentoVasilhame");
		}
		
		/// <summary>
		/// Runs outside any transaction; use the Database/DbTransaction overload when the line must
		/// commit or roll back together with other writes.
		/// </summary>
		public static void Insert(int documentoID, int numeroLinhaVasilhame, int prodID, string referencia, string descricao, int unidadeID, double quantidade, int moedaId, decimal prVendaMoeda, decimal cambioEur, decimal prVendaEur, int ivaID, double ivaTaxa, int ivaIncluido, int vasilhameDevolvido)
		{
			Insert(ConnectionManager.GetInstance().DBInstance(), null, documentoID, numeroLinhaVasilhame, prodID, referencia, descricao, unidadeID, quantidade, moedaId, prVendaMoeda, cambioEur, prVendaEur, ivaID, ivaTaxa, ivaIncluido, vasilhameDevolvido);
		}
        
        /// <summary>
        /// No DocumentoVasilhameID parameter is sent, so the row's key is not chosen here; only the
        /// fifteen line values go to the procedure.
        /// </summary>
        public static void Insert(Database db, System.Data.Common.DbTransaction trans, int documentoID, int numeroLinhaVasilhame, int prodID, string referencia, string descricao, int unidadeID, double quantidade, int moedaId, decimal prVendaMoeda, decimal cambioEur, decimal prVendaEur, int ivaID, double ivaTaxa, int ivaIncluido, int vasilhameDevolvido)
		{
			System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("spDocumentoVasilhameInsert");

			db.AddInParameter(cmd, "@DocumentoID", DbType.Int32, documentoID);
			db.AddInParameter(cmd, "@NumeroLinhaVasilhame", DbType.Int32, numeroLinhaVasilhame);
			db.AddInParameter(cmd, "@ProdID", DbType.Int32, prodID);
			db.AddInParameter(cmd, "@Referencia", DbType.String, referencia);
			db.AddInParameter(cmd, "@Descricao", DbType.String, descricao);
			db.AddInParameter(cmd, "@UnidadeID", DbType.Int32, unidadeID);
			db.AddInParameter(cmd, "@Quantidade", DbType.Double, quantidade);
			db.AddInParameter(cmd, "@MoedaId", DbType.Int32, moedaId);
			db.AddInParameter(cmd, "@PrVendaMoeda", DbType.Currency, prVendaMoeda);
			db.AddInParameter(cmd, "@CambioEur", DbType.Decimal, cambioEur);
			db.AddInParameter(cmd, "@PrVendaEur", DbType.Decimal, prVendaEur);
			db.AddInParameter(cmd, "@IvaID", DbType.Int32, ivaID);
			db.AddInParameter(cmd, "@IvaTaxa", DbType.Double, ivaTaxa);
			db.AddInParameter(cmd, "@IvaIncluido", DbType.Int32, ivaIncluido);
			db.AddInParameter(cmd, "@VasilhameDevolvido", DbType.Int32, vasilhameDevolvido);

			// A null trans runs the command on its own; a non-null trans enlists it in the
			// caller's transaction, which the caller must then commit or roll back.
			if (trans != null)
				db.ExecuteNonQuery(cmd, trans);
			else
				db.ExecuteNonQuery(cmd);
		}
		
		/// <summary>
		/// Same short form as Insert, targeting the existing line given by documentoVasilhameID.
		/// </summary>
		public static void Update(int documentoVasilhameID, int documentoID, int numeroLinhaVasilhame, int prodID, string referencia, string descricao, int unidadeID, double quantidade, int moedaId, decimal prVendaMoeda, decimal cambioEur, decimal prVendaEur, int ivaID, double ivaTaxa, int ivaIncluido, int vasilhameDevolvido)
		{
			Update(ConnectionManager.GetInstance().DBInstance(), null, documentoVasilhameID, documentoID, numeroLinhaVasilhame, prodID, referencia, descricao, unidadeID, quantidade, moedaId, prVendaMoeda, cambioEur, prVendaEur, ivaID, ivaTaxa, ivaIncluido, vasilhameDevolvido);
		}
        
        public static void Update(Database db, System.Data.Common.DbTransaction trans, int documentoVasilhameID, int documentoID, int numeroLinhaVasilhame, int prodID, string referencia, string descricao, int unidadeID, double quantidade, int moedaId, decimal prVendaMoeda, decimal cambioEur, decimal prVendaEur, int ivaID, double ivaTaxa, int ivaIncluido, int vasilhameDevolvido)
		{
			System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("spDocumentoVasilhameUpdate");
			
			// The key picks the row, and all fifteen other values are sent with it, so callers
			// pass the full line rather than only the changed fields.
			db.AddInParameter(cmd, "@DocumentoVasilhameID", DbType.Int32, documentoVasilhameID);
			db.AddInParameter(cmd, "@DocumentoID", DbType.Int32, documentoID);
			db.AddInParameter(cmd, "@NumeroLinhaVasilhame", DbType.Int32, numeroLinhaVasilhame);
			db.AddInParameter(cmd, "@ProdID", DbType.Int32, prodID);
			db.AddInParameter(cmd, "@Referencia", DbType.String, referencia);
			db.AddInParameter(cmd, "@Descricao", DbType.String, descricao);
			db.AddInParameter(cmd, "@UnidadeID", DbType.Int32, unidadeID);
			db.AddInParameter(cmd, "@Quantidade", DbType.Double, quantidade);
			db.AddInParameter(cmd, "@MoedaId", DbType.Int32, moedaId);
			db.AddInParameter(cmd, "@PrVendaMoeda", DbType.Currency, prVendaMoeda);
			db.AddInParameter(cmd, "@CambioEur", DbType.Decimal, cambioEur);
			db.AddInParameter(cmd, "@PrVendaEur", DbType.Decimal, prVendaEur);
			db.AddInParameter(cmd, "@IvaID", DbType.Int32, ivaID);
			db.AddInParameter(cmd, "@IvaTaxa", DbType.Double, ivaTaxa);
			db.AddInParameter(cmd, "@IvaIncluido", DbType.Int32, ivaIncluido);
			db.AddInParameter(cmd, "@VasilhameDevolvido", DbType.Int32, vasilhameDevolvido);

			if (trans != null)
				db.ExecuteNonQuery(cmd, trans);
			else
				db.ExecuteNonQuery(cmd);
		}
		
		/// <summary>
		/// Removes one line by key, without a transaction.
		/// </summary>
		public static void Delete(int documentoVasilhameID)
		{
			Delete(ConnectionManager.GetInstance().DBInstance(), null, documentoVasilhameID);
		}
        
        /// <summary>
        /// Hands the procedure name, its single key parameter and trans (null meaning none) to the
        /// base helper.
        /// </summary>
        public static void Delete(Database db, System.Data.Common.DbTransaction trans, int documentoVasilhameID)
		{
			SPExecuteNonQueryWithSingleID(db, trans, "spDocumentoVasilhameDelete", "@DocumentoVasilhameID", documentoVasilhameID);
		}
        
        /// <summary>
        /// Writes back every pending change in the DocumentoVasilhame table without a transaction
        /// and returns the count reported by Database.UpdateDataSet.
        /// </summary>
        public static int UpdateDataSet(DataSet ds)
        {
			return UpdateDataSet(ConnectionManager.GetInstance().DBInstance(), null, ds);
        }
        
        /// <summary>
        /// Builds three commands whose parameters are bound to column names instead of values. The
        /// adapter runs insertCmd for Added rows, updateCmd for Modified rows and deleteCmd for
        /// Deleted rows, filling parameters from each row, and skips Unchanged rows. Example: a
        /// table with one added, one modified and one deleted row leads to one call of each
        /// procedure and, if each affects one row, a result of 3.
        /// </summary>
        public static int UpdateDataSet(Database db, System.Data.Common.DbTransaction trans, DataSet ds)
        {
			int result =0;
			
			// Current is the value as edited in memory; the key column is not bound, so an added
			// row's DocumentoVasilhameID never reaches the database.
			System.Data.Common.DbCommand insertCmd = db.GetStoredProcCommand("spDocumentoVasilhameInsert");

			db.AddInParameter(insertCmd, "@DocumentoID", DbType.Int32, "DocumentoID", DataRowVersion.Current);
			db.AddInParameter(insertCmd, "@NumeroLinhaVasilhame", DbType.Int32, "NumeroLinhaVasilhame", DataRowVersion.Current);
			db.AddInParameter(insertCmd, "@ProdID", DbType.Int32, "ProdID", DataRowVersion.Current);
			db.AddInParameter(insertCmd, "@Referencia", DbType.String, "Referencia", DataRowVersion.Current);
			db.AddInParameter(insertCmd, "@Descricao", DbType.String, "Descricao", DataRowVersion.Current);
			db.AddInParameter(insertCmd, "@UnidadeID", DbType.Int32, "UnidadeID", DataRowVersion.Current);
			db.AddInParameter(insertCmd, "@Quantidade", DbType.Double, "Quantidade", DataRowVersion.Current);
			db.AddInParameter(insertCmd, "@MoedaId", DbType.Int32, "MoedaId", DataRowVersion.Current);
			db.AddInParameter(insertCmd, "@PrVendaMoeda", DbType.Decimal, "PrVendaMoeda", DataRowVersion.Current);
			db.AddInParameter(insertCmd, "@CambioEur", DbType.Decimal, "CambioEur", DataRowVersion.Current);
			db.AddInParameter(insertCmd, "@PrVendaEur", DbType.Decimal, "PrVendaEur", DataRowVersion.Current);
			db.AddInParameter(insertCmd, "@IvaID", DbType.Int32, "IvaID", DataRowVersion.Current);
			db.AddInParameter(insertCmd, "@IvaTaxa", DbType.Double, "IvaTaxa", DataRowVersion.Current);
			db.AddInParameter(insertCmd, "@IvaIncluido", DbType.Int32, "IvaIncluido", DataRowVersion.Current);
			db.AddInParameter(insertCmd, "@VasilhameDevolvido", DbType.Int32, "VasilhameDevolvido", DataRowVersion.Current);

			System.Data.Common.DbCommand updateCmd = db.GetStoredProcCommand("spDocumentoVasilhameUpdate");

			// The key is read from the Original version, the value as loaded, so the procedure
			// targets the stored row even if the key column was changed in memory.
			db.AddInParameter(updateCmd, "@DocumentoVasilhameID", DbType.Int32, "DocumentoVasilhameID", DataRowVersion.Original);
			db.AddInParameter(updateCmd, "@DocumentoID", DbType.Int32, "DocumentoID", DataRowVersion.Current);
			db.AddInParameter(updateCmd, "@NumeroLinhaVasilhame", DbType.Int32, "NumeroLinhaVasilhame", DataRowVersion.Current);
			db.AddInParameter(updateCmd, "@ProdID", DbType.Int32, "ProdID", DataRowVersion.Current);
			db.AddInParameter(updateCmd, "@Referencia", DbType.String, "Referencia", DataRowVersion.Current);
			db.AddInParameter(updateCmd, "@Descricao", DbType.String, "Descricao", DataRowVersion.Current);
			db.AddInParameter(updateCmd, "@UnidadeID", DbType.Int32, "UnidadeID", DataRowVersion.Current);
			db.AddInParameter(updateCmd, "@Quantidade", DbType.Double, "Quantidade", DataRowVersion.Current);
			db.AddInParameter(updateCmd, "@MoedaId", DbType.Int32, "MoedaId", DataRowVersion.Current);
			db.AddInParameter(updateCmd, "@PrVendaMoeda", DbType.Decimal, "PrVendaMoeda", DataRowVersion.Current);
			db.AddInParameter(updateCmd, "@CambioEur", DbType.Decimal, "CambioEur", DataRowVersion.Current);
			db.AddInParameter(updateCmd, "@PrVendaEur", DbType.Decimal, "PrVendaEur", DataRowVersion.Current);
			db.AddInParameter(updateCmd, "@IvaID", DbType.Int32, "IvaID", DataRowVersion.Current);
			db.AddInParameter(updateCmd, "@IvaTaxa", DbType.Double, "IvaTaxa", DataRowVersion.Current);
			db.AddInParameter(updateCmd, "@IvaIncluido", DbType.Int32, "IvaIncluido", DataRowVersion.Current);
			db.AddInParameter(updateCmd, "@VasilhameDevolvido", DbType.Int32, "VasilhameDevolvido", DataRowVersion.Current);

			System.Data.Common.DbCommand deleteCmd = db.GetStoredProcCommand("spDocumentoVasilhameDelete");

			// Deleted rows have no Current version, and reading it would throw, so the key must
			// come from Original.
			db.AddInParameter(deleteCmd, "@DocumentoVasilhameID", DbType.Int32, "DocumentoVasilhameID", DataRowVersion.Original);

			// With a transaction, the transaction overload is used. Without one,
			// UpdateBehavior.Continue lets the adapter carry on with the remaining rows when one
			// row fails, leaving the error on that row instead of stopping the batch.
			if (trans != null)
				result = db.UpdateDataSet(ds, "DocumentoVasilhame", insertCmd, updateCmd, deleteCmd, trans);
			else
				result = db.UpdateDataSet(ds, "DocumentoVasilhame", insertCmd, updateCmd, deleteCmd, UpdateBehavior.Continue);

			return result;
		}
        
        /// <summary>
        /// Sends only pending deletions of the DocumentoVasilhame table, without a transaction.
        /// </summary>
        public static int DeleteDataSet(DataSet ds)
        {
			return DeleteDataSet(ConnectionManager.GetInstance().DBInstance(), ds);
        }
        
        /// <summary>
        /// No transaction parameter exists here, so these deletes cannot be grouped with other
        /// writes.
        /// </summary>
        public static int DeleteDataSet(Database db, DataSet ds)
        {
			int result =0;
			
			System.Data.Common.DbCommand deleteCmd = db.GetStoredProcCommand("spDocumentoVasilhameDelete");

			db.AddInParameter(deleteCmd, "@DocumentoVasilhameID", DbType.Int32, "DocumentoVasilhameID", DataRowVersion.Original);

			// Insert and update commands are null, so only the delete procedure is supplied; the
			// table is expected to carry deletions only.
			result = db.UpdateDataSet(ds, "DocumentoVasilhame", null, null, deleteCmd, UpdateBehavior.Continue);

			return result;
		}
		
		/// <summary>
		/// Returns a DataSet from the resumo procedure instead of filling a caller's DataSet, so
		/// the DocumentoVasilhame table used by LoadDataSet and UpdateDataSet is left untouched.
		/// </summary>
		public static DataSet LoadResumoDataSet(int documentoID)
		{
			return SPExecuteDataSetWithDateID("spDocumentoVasilhameGetResumo", "@DocumentoID", documentoID);
		}
		
		/// <summary>
		/// Same pattern as LoadResumoDataSet, using the movimentado procedure and keyed only by
		/// documentoID.
		/// </summary>
		public static DataSet LoadMovimentadoDataSet(int documentoID)
		{
			return SPExecuteDataSetWithDateID("spDocumentoVasilhameGetMovimentado", "@DocumentoID", documentoID);
		}
	}
}
