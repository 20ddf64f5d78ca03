/*
 * Writes the DocumentoVasilhame rows of a DSDocumento to the database and reads them back.
 * InsertInTrans and UpdateInTrans work inside the transaction held by the ConnectionManager
 * singleton, so they can share one transaction with other writers; nothing in this class commits
 * or rolls it back. UpdateDataSet, InsertDataSet and the Insert/Update overloads call
 * DocumentoVasilhameDataAccess without a transaction. Row-based methods replace a null IvaIncluido
 * with 0 and pass each row's columns on. Update paths split the table by row state with
 * GetChanges: added rows are inserted, modified rows are updated and deleted rows are removed, in
 * that order.
 */
namespace OBROTRA.BusinessEntities.Documento
{
	using System.Data;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using OBROTRA.DataAccess.Documento;
    using OBROTRA.Util;
	
	/// <summary>
	/// Summary description for vwDocumentoVasilhameBusinessRules.
	/// </summary>
	public class DocumentoVasilhameBusinessRules
	{
		/// <summary>
		/// Every other member is static, so an instance carries no state.
		/// </summary>
		public DocumentoVasilhameBusinessRules()
		{
		}


        /// <summary>
        /// Insere os vasilhame de documento na tabela DocumentoVasilhame 
        /// </summary>
        /// <param name="documentoID">ID do documento</param>
        /// <param name="tds">DataSet com as linhas a inserir</param>
        public static void InsertInTrans(int documentoID, ref DSDocumento tds)
        {
            // An open transaction is reused as it is, so the caller decides when to commit.
            // Otherwise a connection is created if missing, opened if closed, and a transaction is
            // begun on it.
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction == null)
            {
                if (cm.Connection == null)
                    cm.Connection = cm.GetConnection();
                // The state check matters because opening an ADO.NET connection that is already
                // open throws.
                if (cm.Connection.State != ConnectionState.Open)
                    cm.Connection.Open();
                cm.BeginTransaction();
            }
            // This loops over the live table, not a GetChanges copy. Every row that is not deleted
            // is inserted, whatever its state, and each row is written under the documentoID
            // argument rather than its own DocumentoID.
            foreach (DSDocumento.DocumentoVasilhameRow row in tds.DocumentoVasilhame)
            {
                // Reading the current values of a Deleted row throws, so such rows are skipped.
                if (row.RowState != DataRowState.Deleted)
                {
                    // Tratamento de valores null
                    if( row.IsIvaIncluidoNull() ) { row.IvaIncluido = 0; }
                    // IvaIncluido is defaulted just above because a typed row accessor throws when
                    // the column holds DBNull. No other column is defaulted, so any other null
                    // column read for this call throws.
                    DocumentoVasilhameDataAccess.Insert(
                        cm.DBInstance(),
                        cm.Transaction,
                        documentoID,
                        row.NumeroLinhaVasilhame,
                        row.ProdID,
                        row.Referencia,
                        row.Descricao,
                        row.UnidadeID,
                        row.Quantidade,
                        row.MoedaId,
                        row.PrVendaMoeda,
                        row.CambioEur,
                        row.PrVendaEur,
                        row.IvaID,
                        row.IvaTaxa,
                        row.IvaIncluido,
                        row.VasilhameDevolvido
                        );
                }
            }
        }

        /// <summary>
        /// Actualiza os vasilhame de documento na tabela DocumentoVasilhame 
        /// </summary>
        /// <param name="tds"></param>
        public static void UpdateInTrans(ref DSDocumento tds)
        {
            // Same connection and transaction setup as InsertInTrans, so both methods can share
            // the singleton's transaction.
            ConnectionManager cm = ConnectionManager.GetInstance();
            if( cm.Transaction == null )
            {
                if( cm.Connection == null )
                    cm.Connection = cm.GetConnection();
                if( cm.Connection.State != ConnectionState.Open )
                    cm.Connection.Open();
                cm.BeginTransaction();
            }
            // One variable holds the Added, Modified and Deleted copies in turn. None of them is
            // merged back, and AcceptChanges is not called, so tds keeps its row states after this
            // method returns.
            DSDocumento.DocumentoVasilhameDataTable modifiedRowsTable;
            // Apenas considera as linhas adicionadas ao DataSet
            modifiedRowsTable = (DSDocumento.DocumentoVasilhameDataTable)
                                    tds.DocumentoVasilhame.GetChanges(DataRowState.Added);
            // GetChanges returns null when no row has the requested state. For example, a table
            // with 2 added rows and 1 deleted row gives 2 rows here, null for Modified and 1 row
            // for Deleted.
            if( modifiedRowsTable != null )
            {
                // The rows here belong to a copy, so setting IvaIncluido to 0 changes only the
                // values sent to the database, not tds.
                foreach( DSDocumento.DocumentoVasilhameRow row in modifiedRowsTable )
                {
                    // Tratamento de valores null
                    if( row.IsIvaIncluidoNull() ) { row.IvaIncluido = 0; }
                    // Unlike InsertInTrans, this uses each row's own DocumentoID, so added rows
                    // must already carry their document's ID.
                    DocumentoVasilhameDataAccess.Insert( 
                        cm.DBInstance(), 
                        cm.Transaction, 
                        row.DocumentoID,
                        row.NumeroLinhaVasilhame,
                        row.ProdID,
                        row.Referencia,
                        row.Descricao,
                        row.UnidadeID,
                        row.Quantidade,
                        row.MoedaId,
                        row.PrVendaMoeda,
                        row.CambioEur,
                        row.PrVendaEur,
                        row.IvaID,
                        row.IvaTaxa,
                        row.IvaIncluido,
                        row.VasilhameDevolvido
                        );
                }
            }

            // Apenas considera as linhas alteradas
            modifiedRowsTable = (DSDocumento.DocumentoVasilhameDataTable)
                                    tds.DocumentoVasilhame.GetChanges(DataRowState.Modified);
            if( modifiedRowsTable != null )
            {
                foreach( DSDocumento.DocumentoVasilhameRow row in modifiedRowsTable )
                {
                    // Tratamento de valores null
                    if( row.IsIvaIncluidoNull() ) { row.IvaIncluido = 0; }
                    // The update is keyed by DocumentoVasilhameID, so a modified row must hold the
                    // ID of an existing database row.
                    DocumentoVasilhameDataAccess.Update( 
                        cm.DBInstance(), 
                        cm.Transaction,
                        row.DocumentoVasilhameID,
                        row.DocumentoID,
                        row.NumeroLinhaVasilhame,
                        row.ProdID,
                        row.Referencia,
                        row.Descricao,
                        row.UnidadeID,
                        row.Quantidade,
                        row.MoedaId,
                        row.PrVendaMoeda,
                        row.CambioEur,
                        row.PrVendaEur,
                        row.IvaID,
                        row.IvaTaxa,
                        row.IvaIncluido,
                        row.VasilhameDevolvido
                        );
                }
            }

            // Apenas considera as linhas eliminadas
            modifiedRowsTable = (DSDocumento.DocumentoVasilhameDataTable)
                                    tds.DocumentoVasilhame.GetChanges(DataRowState.Deleted);
            if( modifiedRowsTable != null )
            {
                // Rows in the Deleted copy are still in the Deleted state. Their current values
                // cannot be read, so the key comes from DataRowVersion.Original. An original value
                // of DBNull turns into an empty string, and int.Parse then throws.
                foreach( DSDocumento.DocumentoVasilhameRow row in modifiedRowsTable )
                {
                    //Delete
                    DocumentoVasilhameDataAccess.Delete(cm.DBInstance(), cm.Transaction, 
                        int.Parse(row["DocumentoVasilhameID", DataRowVersion.Original].ToString()));
                }
            }
        }

 
        /// <summary>
        /// Carrega os vasilhame de documento para um DataSet
        /// </summary>
        /// <param name="tds"></param>
        public static void UpdateDataSet(ref DSDocumento tds, int documentoID)
        {
            // This path passes no transaction, so each insert, update or delete is its own
            // database call. A failure partway through leaves the earlier writes in place.
            DSDocumento.DocumentoVasilhameDataTable modifiedRowsTable;	
            //Get the changes
            modifiedRowsTable = (DSDocumento.DocumentoVasilhameDataTable)
                tds.DocumentoVasilhame.GetChanges(DataRowState.Added);
            if( modifiedRowsTable != null )
            {
                // Insert receives the GetChanges copy, so defaulting IvaIncluido does not touch
                // tds.
                Insert( ref modifiedRowsTable );
            }

            //Get the changes
            modifiedRowsTable = (DSDocumento.DocumentoVasilhameDataTable)
                tds.DocumentoVasilhame.GetChanges(DataRowState.Modified);
            if( modifiedRowsTable != null )
            {
                Update( ref modifiedRowsTable );
            }

            //Get the changes
            modifiedRowsTable = (DSDocumento.DocumentoVasilhameDataTable)
                tds.DocumentoVasilhame.GetChanges(DataRowState.Deleted);
            if( modifiedRowsTable != null )
            {
                // The Deleted copy only decides whether to call DeleteDataSet, which receives the
                // whole tds and not the copy.
                DeleteDataSet(ref tds);
            }
            // Runs after all writes so that tds is refilled from the database for documentoID.
            LoadDataSet(ref tds, documentoID);
        }

        /// <summary>
        /// Insere os vasilhame de documento na tabela DocumentoVasilhame 
        /// </summary>
        /// <param name="tds"></param>
        public static void InsertDataSet(ref DSDocumento tds)
        {
            // This is the live table, not a GetChanges copy. Every row is inserted whatever its
            // state, so the table must not hold deleted rows, because reading their columns
            // throws.
            DSDocumento.DocumentoVasilhameDataTable modifiedRowsTable = tds.DocumentoVasilhame;
            Insert( ref modifiedRowsTable );
            // The reload takes the document ID from the table's first row.
            LoadDataSet(ref tds);
        }

        /// <summary>
        /// Carrega os vasilhame de documento para um DataSet
        /// </summary>
        /// <param name="tds"></param>
        public static void LoadDataSet(ref DSDocumento tds)
        {
            // -1 is the document ID passed on when the table has no rows.
            int documentoID = -1;
            if( tds.DocumentoVasilhame.Rows.Count > 0 )
            {
                // Only the first row is read, so every row is expected to belong to the same
                // document. If that first row is deleted, reading DocumentoID throws.
                DSDocumento.DocumentoVasilhameRow dr = (DSDocumento.DocumentoVasilhameRow)
                    tds.DocumentoVasilhame.Rows[0];
                documentoID = dr.DocumentoID;
            }
            LoadDataSet(ref tds, documentoID);
        }

        /// <summary>
        /// Carrega os vasilhames de documento para um DataSet
        /// </summary>
        /// <param name="tds"></param>
        public static void LoadDataSet(ref DSDocumento tds, int documentoID)
        {
            DocumentoVasilhameDataAccess.LoadDataSet(tds, documentoID);
        }

		/// <summary>
		/// Insere as linhas de vasilhame de documento na tabela DocumentoVasilhame
		/// a partir de um DataTable
		/// </summary>
		/// <param name="tdDocumentoVasilhame"></param>
		public static void Insert(ref DSDocumento.DocumentoVasilhameDataTable tdDocumentoVasilhame)
		{
			// This changes IvaIncluido on the table it is given. Under UpdateDataSet that table is
			// a copy, but under InsertDataSet it is the live table of tds.
			foreach (DSDocumento.DocumentoVasilhameRow row in tdDocumentoVasilhame)
			{
                // Tratamento de valores null
                if( row.IsIvaIncluidoNull() ) { row.IvaIncluido = 0; }
				// Goes through the single-row overload, which writes with no transaction.
				DocumentoVasilhameBusinessRules.Insert( 
					row.DocumentoID,
					row.NumeroLinhaVasilhame,
					row.ProdID,
					row.Referencia,
					row.Descricao,
					row.UnidadeID,
					row.Quantidade,
					row.MoedaId,
					row.PrVendaMoeda,
					row.CambioEur,
                    row.PrVendaEur,
					row.IvaID,
					row.IvaTaxa,
					row.IvaIncluido,
					row.VasilhameDevolvido
					);
			}
		}
 
 
		/// <summary>
		/// Insere uma Linha de documento na tabela DocumentoVasilhame
		/// </summary>
		/// <param name="tdDocumentoVasilhame"></param>
		public static void Insert(
			int documentoID,
			int numeroLinhaVasilhame,
			int prodID,
			string referencia,
			string descricao,
			int unidadeID,
			double quantidade,
			int moedaId,
			decimal prVendaMoeda,
			decimal cambioEur,
			decimal prVendaEur,
			int ivaID,
			double ivaTaxa,
			int ivaIncluido,
			int vasilhameDevolvido
			)
		{

			// This data-access overload takes no database instance or transaction, unlike the one
			// InsertInTrans uses.
			DocumentoVasilhameDataAccess.Insert(
				documentoID,
				numeroLinhaVasilhame,
				prodID,
				referencia,
				descricao,
				unidadeID,
				quantidade,
				moedaId,
				prVendaMoeda,
				cambioEur,
				prVendaEur,
				ivaID,
				ivaTaxa,
				ivaIncluido,
				vasilhameDevolvido
				);
		}

		/// <summary>
		/// Actualiza as linhas de documento na tabela DocumentoVasilhame 
		/// </summary>
		/// <param name="tdDocumentoVasilhame"></param>
		public static void Update(ref DSDocumento.DocumentoVasilhameDataTable tdDocumentoVasilhame)
		{
			foreach (DSDocumento.DocumentoVasilhameRow row in tdDocumentoVasilhame)
			{
                // Tratamento de valores null
                if( row.IsIvaIncluidoNull() ) { row.IvaIncluido = 0; }
				// Keyed by DocumentoVasilhameID in the same way as the transactional update.
				DocumentoVasilhameBusinessRules.Update(
					row.DocumentoVasilhameID,
					row.DocumentoID,
					row.NumeroLinhaVasilhame,
					row.ProdID,
					row.Referencia,
					row.Descricao,
					row.UnidadeID,
					row.Quantidade,
					row.MoedaId,
					row.PrVendaMoeda,
					row.CambioEur,
                    row.PrVendaEur,
					row.IvaID,
					row.IvaTaxa,
					row.IvaIncluido,
					row.VasilhameDevolvido
					);
			}
		}


		/// <summary>
		/// Actualiza uma das linhas de vasilhame de um documento
		/// </summary>
		/// <param name="documentoVasilhameID"></param>
		/// <param name="documentoID"></param>
		/// <param name="numeroLinhaVasilhame"></param>
		/// <param name="prodID"></param>
		/// <param name="referencia"></param>
		/// <param name="descricao"></param>
		/// <param name="unidadeID"></param>
		/// <param name="quantidade"></param>
		/// <param name="prVenda"></param>
		/// <param name="ivaID"></param>
		/// <param name="ivaTaxa"></param>
		/// <param name="ivaIncluido"></param>
		/// <param name="vasilhameDevolvido"></param>
		public static void Update(
			int documentoVasilhameID,
			int documentoID,
			int numeroLinhaVasilhame,
			int prodID,
			string referencia,
			string descricao,
			int unidadeID,
			double quantidade,
			int moedaId,
			decimal prVendaMoeda,
			decimal cambioEur,
			decimal prVendaEur,
			int ivaID,
			double ivaTaxa,
			int ivaIncluido,
			int vasilhameDevolvido)
		{
			DocumentoVasilhameDataAccess.Update(
				documentoVasilhameID,
				documentoID,
				numeroLinhaVasilhame,
				prodID,
				referencia,
				descricao,
				unidadeID,
				quantidade,
				moedaId,
				prVendaMoeda,
				cambioEur,
				prVendaEur,
				ivaID,
				ivaTaxa,
				ivaIncluido,
				vasilhameDevolvido);
		}

		/// <summary>
		/// Remove as linhas de documento de Vasilhame removidas
		/// </summary>
		/// <param name="tds"></param>
		public static void DeleteDataSet(ref DSDocumento tds)
		{
			// Only the DataSet is passed on, so choosing which rows to delete happens in the
			// data-access layer.
			DocumentoVasilhameDataAccess.DeleteDataSet(tds);
		}

		public static DataTable LoadMovimentadoDataTable(int documentoID)
		{
			// Only the first table of the returned DataSet is kept. A result with no tables makes
			// Tables[0] throw.
			return DocumentoVasilhameDataAccess.LoadMovimentadoDataSet(documentoID).Tables[0];
		}


		public static DataTable LoadResumoDataTable(int documentoID)
		{
			// As above, any tables after the first are dropped, and a result with no tables
			// throws.
			return DocumentoVasilhameDataAccess.LoadResumoDataSet(documentoID).Tables[0];
		}
	}
}
