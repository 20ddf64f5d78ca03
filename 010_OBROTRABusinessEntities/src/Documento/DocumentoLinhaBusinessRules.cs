namespace OBROTRA.BusinessEntities.Documento
{
	using System;
	using System.Data;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using OBROTRA.DataAccess.Documento;
    using OBROTRA.Util;
	
	/// <summary>
	/// Summary description for vwDocumentoLinhaBusinessRules.
	/// </summary>
    [Obsolete("Use class DocumentLineBusinessRules (ZZ: 2010-03-05)")]
	public class DocumentoLinhaBusinessRules
	{
        public DocumentoLinhaBusinessRules()
		{
		}
        /// <summary>
        /// Insere as linhas de documento na tabela DocumentoLinha 
        /// </summary>
        /// <param name="documentoID">ID do documento</param>
        /// <param name="tds">DataSet com as linhas a inserir</param>
        public static void InsertInTrans(int documentoID, ref DSDocumento tds)
        {
            // The ConnectionManager instance is shared. If a transaction is already open, these
            // inserts join it. Otherwise the connection is created or opened if needed and a new
            // transaction is started. This method never commits or rolls back, so the caller owns
            // the outcome.
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction == null)
            {
                // GetConnection is called only when no connection exists yet, so one that is
                // already set is reused as it is.
                if (cm.Connection == null)
                    cm.Connection = cm.GetConnection();
                // BeginTransaction needs an open connection, so a closed one is opened first.
                if (cm.Connection.State != ConnectionState.Open)
                    cm.Connection.Open();
                cm.BeginTransaction();
            }
            // This walks the whole table rather than GetChanges, so every live row is inserted
            // under documentoID, whatever its RowState and whatever DocumentoID it carries.
            foreach (DSDocumento.DocumentoLinhaRow row in tds.DocumentoLinha)
            {
                // The columns of a Deleted row can't be read through the typed properties (that
                // throws), so those rows are skipped.
                if (row.RowState != DataRowState.Deleted)
                {
                    //Alteração: À data de Maio de 2005, alguns Documentos gravados na base de dados tem por exemplo
                    // na coluna DocumentoAnteriorID o valor 0 em linhas que não tem associado nenhum Documento que lhes deu origem.
                    // Os valores -1 estão na lógica do código.
                    // Se o dataset carregado do ficheiro possuir o valor DocumentoAnteriorID igual a 0 é por ter NULO na DB
                    // portanto carregam-se esses valores com -1
                    if( row.IsDocumentoAnteriorIDNull() ) { row.DocumentoAnteriorID = -1; }
                    // The typed getters throw on DBNull, so each nullable column must hold a value
                    // before the Insert call reads it. Missing ids become -1 and missing text
                    // becomes an empty string. These defaults are written back into the caller's
                    // rows.
                    if( row.IsLinhaAnteriorIDNull() ) { row.LinhaAnteriorID = -1; }
                    if( row.IsProdVasilhameIDNull() ) { row.ProdVasilhameID = -1; }
                    if( row.IsLoteIDNull() ) { row.LoteID = -1; }
                    if( row.IsProdIDNull() ) { row.ProdID = -1; }
                    if( row.IsUnidadeIDNull() ) { row.UnidadeID = -1; }
                    // Returnable-container text columns default to an empty string, matching the
                    // -1 container id above.
                    if( row.IsProdVasReferenciaNull() ) { row.ProdVasReferencia = ""; }
                    if( row.IsProdVasilhameNomeNull() ) { row.ProdVasilhameNome = ""; }
                    if( row.IsReferenciaNull() ) { row.Referencia = String.Empty; }
                    if( row.IsIDKLFolderNull() ) { row.IDKLFolder = -1; }
                    //Fim da Alteração
                    DocumentoLinhaDataAccess.Insert(cm.DBInstance(), 
                        cm.Transaction, 
                        documentoID,
                        row.NumeroLinha,
                        row.ProdID,
                        row.Referencia,
                        row.Descricao,
                        row.UnidadeID,
                        row.Quantidade,
                        row.Panterior,
                        row.MoedaId,
                        row.PrVendaMoeda,
                        row.CambioEur,
                        row.PrVendaEur,
                        row.Desconto,
                        row.IvaID,
                        row.IvaTaxa,
                        row.IvaIncluido,
                        row.ProdVasilhameID,
                        row.ProdVasReferencia,
                        row.ProdVasilhameNome,
                        row.Caixas,
                        row.DocumentoAnteriorID,
                        row.LinhaAnteriorID, 
                        row.Composto,
                        row.LoteID,
                        row.IDKLFolder
                        );
                }
            }
        }
        /// <summary>
        /// Actualiza as linhas de documento na tabela DocumentoLinha 
        /// </summary>
        /// <param name="tds"></param>
        public static void UpdateInTrans(ref DSDocumento tds)
        {
            // This joins the open transaction or starts one, as in InsertInTrans. Inserts, updates
            // and deletes below all run on cm.Transaction, and commit or rollback stays with the
            // caller.
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction == null)
            {
                if (cm.Connection == null)
                    cm.Connection = cm.GetConnection();
                if (cm.Connection.State != ConnectionState.Open)
                    cm.Connection.Open();
                cm.BeginTransaction();
            }

            // Apenas considera as linhas adicionadas ao DataSet
            DSDocumento.DocumentoLinhaDataTable modifiedRowsTable;
            // GetChanges returns a copy, or null when no row has that state. The -1 defaults below
            // are written to the copy, so the rows in tds keep their nulls.
            modifiedRowsTable = (DSDocumento.DocumentoLinhaDataTable)
                                    tds.DocumentoLinha.GetChanges(DataRowState.Added);
            if( modifiedRowsTable != null )
            {
                // Added rows are inserted with their own DocumentoID, unlike InsertInTrans, which
                // forces one id on every row.
                foreach (DSDocumento.DocumentoLinhaRow row in modifiedRowsTable)
                {
                    //Alteração: À data de Maio de 2005, alguns Documentos gravados na base de dados tem por exemplo
                    // na coluna DocumentoAnteriorID o valor 0 em linhas que não tem associado nenhum Documento que lhes deu origem.
                    // Os valores -1 estão na lógica do código.
                    // Se o dataset carregado do ficheiro possuir o valor DocumentoAnteriorID igual a 0 é por ter NULO na DB
                    // portanto carregam-se esses valores com -1
                    if( row.IsDocumentoAnteriorIDNull() ) { row.DocumentoAnteriorID = -1; }
                    if( row.IsLinhaAnteriorIDNull() ) { row.LinhaAnteriorID = -1; }
                    if( row.IsProdVasilhameIDNull() ) { row.ProdVasilhameID = -1; }
                    if( row.IsLoteIDNull() ) { row.LoteID = -1; }
                    // This branch also defaults IDKLFolder and ProdID, as InsertInTrans does. Any
                    // other null column read for the Insert call still throws.
                    if( row.IsProdVasilhameNomeNull() ) { row.ProdVasilhameNome = String.Empty; }
                    if( row.IsIDKLFolderNull() ) { row.IDKLFolder = -1; }
                    if (row.IsProdIDNull()) { row.ProdID = -1; }
                    //Fim da Alteração
                    DocumentoLinhaDataAccess.Insert(cm.DBInstance(), cm.Transaction, 
                        row.DocumentoID,
                        row.NumeroLinha,
                        row.ProdID,
                        row.Referencia,
                        row.Descricao,
                        row.UnidadeID,
                        row.Quantidade,
                        row.Panterior,
                        row.MoedaId,
                        row.PrVendaMoeda,
                        row.CambioEur,
                        row.PrVendaEur,
                        row.Desconto,
                        row.IvaID,
                        row.IvaTaxa,
                        row.IvaIncluido,
                        row.ProdVasilhameID,
                        row.ProdVasReferencia,
                        row.ProdVasilhameNome,
                        row.Caixas,
                        row.DocumentoAnteriorID,
                        row.LinhaAnteriorID, 
                        row.Composto,
                        row.LoteID,
                        row.IDKLFolder
                        );
                }
            }

            // Apenas considera as linhas alteradas
            modifiedRowsTable = (DSDocumento.DocumentoLinhaDataTable)
                                    tds.DocumentoLinha.GetChanges(DataRowState.Modified);
            // Modified rows go to Update by DocumentoLinhaID, so every row here must already carry
            // the key it was loaded with.
            if( modifiedRowsTable != null )
            {
                foreach (DSDocumento.DocumentoLinhaRow row in modifiedRowsTable)
                {
                    //Alteração: À data de Maio de 2005, alguns Documentos gravados na base de dados tem por exemplo
                    // na coluna DocumentoAnteriorID o valor 0 em linhas que não tem associado nenhum Documento que lhes deu origem.
                    // Os valores -1 estão na lógica do código.
                    // Se o dataset carregado do ficheiro possuir o valor DocumentoAnteriorID igual a 0 é por ter NULO na DB
                    // portanto carregam-se esses valores com -1

                    if (row.IsDocumentoAnteriorIDNull()) { row.DocumentoAnteriorID = -1; }
                    if (row.IsLinhaAnteriorIDNull()) { row.LinhaAnteriorID = -1; }
                    // When there is no returnable container, its reference and name are cleared
                    // together with the id, so no container text is stored without an id.
                    if (row.IsProdVasilhameIDNull())
                    {
                        row.ProdVasilhameID = -1;
                        row.ProdVasReferencia = String.Empty;
                        row.ProdVasilhameNome = String.Empty;
                    }
                    if (row.IsLoteIDNull()) { row.LoteID = -1; }
                    //Fim da Alteração
                    if( row.IsIvaIDNull() ) { row.IvaID = -1; }
                    if( row.IsIDKLFolderNull()) { row.IDKLFolder = -1; }
                    if( row.IsMatterInternalReferenceNull()) { row.MatterInternalReference = String.Empty; }
                    if (row.IsProdIDNull()) { row.ProdID = -1; }
                    if (row.IsUnidadeIDNull()) { row.UnidadeID = -1; }
                    if (row.IsRetencaoIdNull()) { row.RetencaoId = -1; }
                    // RetencaoActiva defaults to 0, the off value, while RetencaoId uses the -1
                    // sentinel.
                    if (row.IsRetencaoActivaNull()) { row.RetencaoActiva = 0; }
                    // Update takes more columns than Insert. The global-line, NIF and flag
                    // arguments are fixed values, as the inline notes say, so this call overwrites
                    // whatever those columns held.
                    DocumentoLinhaDataAccess.Update(cm.DBInstance(), cm.Transaction, 
                        row.DocumentoLinhaID,
                        row.DocumentoID,
                        row.NumeroLinha,
                        row.ProdID,
                        row.Referencia,
                        row.Descricao,
                        row.UnidadeID,
                        row.Quantidade,
                        row.Panterior,
                        row.MoedaId,
                        row.PrVendaMoeda,
                        row.CambioEur,
                        row.PrVendaEur,
                        row.Desconto,
                        row.IvaID,
                        row.IvaTaxa,
                        row.IvaIncluido,
                        row.ProdVasilhameID,
                        row.ProdVasReferencia,
                        row.ProdVasilhameNome,
                        row.Caixas,
                        row.DocumentoAnteriorID,
                        row.LinhaAnteriorID,
                        row.Composto,
                        row.LoteID,
                        row.IDKLFolder,
                        -1, //Este campo fica por defeito a -1, não vem do ecran! O Campo é o DocumentoGlobalLinha que e actualizado posteriormente
                        String.Empty, //Este campo fica a string vazia, não vem do ecran! O Campo é o DocumentoGlobalLinha
                        //que e actualizado posteriormente
                        String.Empty, //Este campo é o Nif String.Empty, não vem do ecran! Está aqui presente porque o xml de informaçao de documento
                        //vem do Billing! Na pesquisa de documento é igual! O campo é igual para todas as linhas e como tal é actualizado apenas 1 vez
                        false, //Este campo fica a false, não vem do ecran! Neste momento, não é guardado à base de dados, 
                        row.RetencaoId,
                        row.RetencaoActiva,
                        row.RetencaoTaxa,
                        string.Empty,
                        row.MatterInternalReference,
                        row.AmountSecondCurrency
                        );
                }
            }

            // Apenas considera as linhas eliminadas
            modifiedRowsTable = (DSDocumento.DocumentoLinhaDataTable)
                                    tds.DocumentoLinha.GetChanges(DataRowState.Deleted);
            // Deletes run last, after inserts and updates, in the same transaction.
            if( modifiedRowsTable != null )
            {
                foreach (DSDocumento.DocumentoLinhaRow row in modifiedRowsTable)
                {
                    //Delete
                    DocumentoLinhaDataAccess.Delete(cm.DBInstance(), cm.Transaction, 
                        int.Parse(row["DocumentoLinhaID", DataRowVersion.Original].ToString()));
                }
            }
        }


		/// <summary>
		/// Carrega as linhas de documento para um DataSet
		/// </summary>
		/// <param name="tds"></param>
		public static void UpdateDataSet(ref DSDocumento tds, int documentoID)
		{
			// This path passes no ConnectionManager transaction to the helpers it calls. After the
			// changes it reloads the lines from the database.
			DSDocumento.DocumentoLinhaDataTable modifiedRowsTable;	

			//Get the changes
			modifiedRowsTable = (DSDocumento.DocumentoLinhaDataTable) tds.DocumentoLinha.GetChanges(DataRowState.Added);
			if( modifiedRowsTable != null )
			{
				// Added rows are inserted through the single-row Insert, which passes no
				// transaction.
				Insert( ref modifiedRowsTable );
			}

			//Get the changes
			modifiedRowsTable = (DSDocumento.DocumentoLinhaDataTable)tds.DocumentoLinha.GetChanges(DataRowState.Modified);
			if( modifiedRowsTable != null )
			{
				Update( ref modifiedRowsTable );
			}

			//Get the changes
			modifiedRowsTable = (DSDocumento.DocumentoLinhaDataTable) tds.DocumentoLinha.GetChanges(DataRowState.Deleted);
			if( modifiedRowsTable != null )
			{
				// DeleteDataSet is handed the whole dataset rather than the filtered copy; this
				// call only decides whether to make it.
				DeleteDataSet(ref tds);
			}

			// This reload runs even when there were no changes, so the lines in tds reflect what
			// the database returns for documentoID.
			LoadDataSet(ref tds, documentoID);
		}


		/// <summary>
		/// Insere as linhas de documento na tabela DocumentoLinha 
		/// </summary>
		/// <param name="tds"></param>
		public static void InsertDataSet(ref DSDocumento tds)
		{
			// This is the live table, not a copy, so the defaults Insert writes land in tds.
			DSDocumento.DocumentoLinhaDataTable modifiedRowsTable = tds.DocumentoLinha;

			Insert( ref modifiedRowsTable );

			// The reload takes the document id from the first row of the table.
			LoadDataSet(ref tds);
		}


		/// <summary>
		/// Carrega as linhas de documento para um DataSet
		/// </summary>
		/// <param name="tds"></param>
		public static void LoadDataSet(ref DSDocumento tds)
		{
			// All rows are taken to belong to one document, and only the first row's DocumentoID
			// is used. An empty table loads with -1.
			int documentoID = -1;
			if( tds.DocumentoLinha.Rows.Count > 0 )
			{
				DSDocumento.DocumentoLinhaRow dr = (DSDocumento.DocumentoLinhaRow)tds.DocumentoLinha.Rows[0];
 
				documentoID = dr.DocumentoID;
			}

			// The data-access layer fills tds in place; ref here only lets the caller see the same
			// reference.
			DocumentoLinhaDataAccess.LoadDataSet(tds, documentoID);
		}


		/// <summary>
		/// Carrega as linhas de documento para um DataSet
		/// </summary>
		/// <param name="tds"></param>
		public static void LoadDataSet(ref DSDocumento tds, int documentoID)
		{
			DocumentoLinhaDataAccess.LoadDataSet(tds, documentoID);
		}

		/// <summary>
		/// Insere as linhas de documento na tabela DocumentoLinha
		/// a partir de um DataTable
		/// </summary>
		/// <param name="tdsDocumentoLinha"></param>
		public static void Insert(ref DSDocumento.DocumentoLinhaDataTable tdsDocumentoLinha)
		{
			// Only four columns are defaulted here. Any other nullable column must already hold a
			// value, or its typed getter throws.
			foreach (DSDocumento.DocumentoLinhaRow row in tdsDocumentoLinha)
			{
				//Alteração: À data de Maio de 2005, alguns Documentos gravados na base de dados tem por exemplo
				// na coluna DocumentoAnteriorID o valor 0 em linhas que não tem associado nenhum Documento que lhes deu origem.
				// Os valores -1 estão na lógica do código.
				// Se o dataset carregado do ficheiro possuir o valor DocumentoAnteriorID igual a 0 é por ter NULO na DB
				// portanto carregam-se esses valores com -1
				if( row.IsDocumentoAnteriorIDNull() ) { row.DocumentoAnteriorID = -1; }
				if( row.IsLinhaAnteriorIDNull() ) { row.LinhaAnteriorID = -1; }
				if( row.IsProdVasilhameIDNull() ) { row.ProdVasilhameID = -1; }
				if( row.IsLoteIDNull() ) { row.LoteID = -1; }
				//Fim da Alteração

				DocumentoLinhaBusinessRules.Insert( 
					row.DocumentoID,
					row.NumeroLinha,
					row.ProdID,
					row.Referencia,
					row.Descricao,
					row.UnidadeID,
					row.Quantidade,
					row.Panterior,
					row.MoedaId,
					row.PrVendaMoeda,
					row.CambioEur,
					row.PrVendaEur,
					row.Desconto,
					row.IvaID,
					row.IvaTaxa,
					row.IvaIncluido,
					row.ProdVasilhameID,
					row.ProdVasReferencia,
					row.ProdVasilhameNome,
					row.Caixas,
					row.DocumentoAnteriorID,
					row.LinhaAnteriorID, 
					row.Composto,
					row.LoteID,
					row.IDKLFolder
					);
			}
		}


		/// <summary>
		/// Insere uma Linha de documento na tabela DocumentoLinha
		/// </summary>
		/// <param name="tdDocumentoLinha"></param>
		public static void Insert(
			int documentoID,
			int numeroLinha,
			int prodID,
			string referencia,
			string descricao,
			int unidadeID,
			double quantidade,
			double panterior,
			int moedaId,
			decimal prVendaMoeda,
			decimal cambioEur,
			decimal prVendaEur,
			double desconto,
			int ivaID,
			double ivaTaxa,
			int ivaIncluido,
			int prodVasilhameID,
			string prodVasReferencia,
			string prodVasilhameNome,
			double caixas,
			int documentoAnteriorID,
			int linhaAnteriorID,
			bool composto,
			int loteID,
			int idKLFolder)
		{

			// Each line is written on its own, outside any ConnectionManager transaction. A
			// failure partway leaves the earlier lines stored.
			DocumentoLinhaDataAccess.Insert(documentoID,
				numeroLinha,
				prodID,
				referencia,
				descricao,
				unidadeID,
				quantidade,
				panterior,
				moedaId,
				prVendaMoeda,
				cambioEur,
				prVendaEur,
				desconto,
				ivaID,
				ivaTaxa,
				ivaIncluido,
				prodVasilhameID,
				prodVasReferencia,
				prodVasilhameNome,
				caixas,
				documentoAnteriorID,
				linhaAnteriorID,
				composto,
				loteID, idKLFolder);
		}

		/// <summary>
		/// Actualiza as linhas de documento na tabela DocumentoLinha 
		/// </summary>
		/// <param name="tdsDocumentoLinha"></param>
		public static void Update(ref DSDocumento.DocumentoLinhaDataTable tdsDocumentoLinha)
		{
			// Rows must not be Deleted; reading a deleted row's columns throws.
			foreach (DSDocumento.DocumentoLinhaRow row in tdsDocumentoLinha)
			{
				//Alteração: À data de Maio de 2005, alguns Documentos gravados na base de dados tem por exemplo
				// na coluna DocumentoAnteriorID o valor 0 em linhas que não tem associado nenhum Documento que lhes deu origem.
				// Os valores -1 estão na lógica do código.
				// Se o dataset carregado do ficheiro possuir o valor DocumentoAnteriorID igual a 0 é por ter NULO na DB
				// portanto carregam-se esses valores com -1

				if( row.IsDocumentoAnteriorIDNull() ) { row.DocumentoAnteriorID = -1; }
				if( row.IsLinhaAnteriorIDNull() ) { row.LinhaAnteriorID = -1; }
				// As in UpdateInTrans, a missing container id also clears its reference and name.
				if( row.IsProdVasilhameIDNull() )
				{
					row.ProdVasilhameID = -1;
					row.ProdVasReferencia = "";
					row.ProdVasilhameNome = "";
				}
				if( row.IsLoteIDNull() ) { row.LoteID = -1; }
				//Fim da Alteração

				DocumentoLinhaBusinessRules.Update(
					row.DocumentoLinhaID,
					row.DocumentoID,
					row.NumeroLinha,
					row.ProdID,
					row.Referencia,
					row.Descricao,
					row.UnidadeID,
					row.Quantidade,
					row.Panterior,
					row.MoedaId,
					row.PrVendaMoeda,
					row.CambioEur,
					row.PrVendaEur,
					row.Desconto,
					row.IvaID,
					row.IvaTaxa,
					row.IvaIncluido,
					row.ProdVasilhameID,
					row.ProdVasReferencia,
					row.ProdVasilhameNome,
					row.Caixas,
					row.DocumentoAnteriorID,
					row.LinhaAnteriorID,
					row.Composto,
					row.LoteID, row.IsIDKLFolderNull() ? -1 : row.IDKLFolder
					);
			}
		}


		/// <summary>
		/// Actualiza uma das linhas de um documento
		/// </summary>
		/// <param name="documentoLinhaID"></param>
		/// <param name="documentoID"></param>
		/// <param name="numeroLinha"></param>
		/// <param name="prodID"></param>
		/// <param name="referencia"></param>
		/// <param name="descricao"></param>
		/// <param name="unidadeID"></param>
		/// <param name="quantidade"></param>
		/// <param name="panterior"></param>
		/// <param name="prVenda"></param>
		/// <param name="desconto"></param>
		/// <param name="ivaID"></param>
		/// <param name="ivaTaxa"></param>
		/// <param name="ivaIncluido"></param>
		/// <param name="prodVasilhameID"></param>
		public static void Update(
			int documentoLinhaID,
			int documentoID,
			int numeroLinha,
			int prodID,
			string referencia,
			string descricao,
			int unidadeID,
			double quantidade,
			double panterior,
			int moedaId,
			decimal prVendaMoeda,
			decimal cambioEur,
			decimal prVendaEur,
			double desconto,
			int ivaID,
			double ivaTaxa,
			int ivaIncluido,
			int prodVasilhameID,
			string prodVasReferencia,
			string prodVasilhameNome,
			double caixas,
			int documentoAnteriorID,
			int linhaAnteriorID,
			bool composto,
			int loteID,
			int dossierID
			)
		{
			DocumentoLinhaDataAccess.Update(
				documentoLinhaID,
				documentoID,
				numeroLinha,
				prodID,
				referencia,
				descricao,
				unidadeID,
				quantidade,
				panterior,
				moedaId,
				prVendaMoeda,
				cambioEur,
				prVendaEur,
				desconto,
				ivaID,
				ivaTaxa,
				ivaIncluido,
				prodVasilhameID,
				prodVasReferencia,
				prodVasilhameNome,
				caixas,
				documentoAnteriorID,
				linhaAnteriorID,
				composto,
				loteID,
				dossierID
				);
		}


		/// <summary>
		/// Apaga as linhas de documento da tabela DocumentoLinha a partir de um DataTable
		/// </summary>
		/// <param name="tdsDocumentoLinha"></param>
		public static void Delete(ref DSDocumento.DocumentoLinhaDataTable tdsDocumentoLinha)
		{
			// This reads DocumentoLinhaID through the typed property, so the rows passed in must
			// not be in the Deleted state.
			foreach (DSDocumento.DocumentoLinhaRow row in tdsDocumentoLinha)
			{
				DocumentoLinhaBusinessRules.Delete(row.DocumentoLinhaID);
			}
		}

		/// <summary>
		/// Apaga uma Linha de um documento
		/// </summary>
		/// <param name="documentoLinhaID"></param>
		public static void Delete(int documentoLinhaID)
		{
			// This deletes by key alone, with no transaction.
			DocumentoLinhaDataAccess.Delete(documentoLinhaID);
		}

		/// <summary>
		/// Remove as linhas de documento removidas
		/// </summary>
		/// <param name="tds"></param>
		public static void DeleteDataSet(ref DSDocumento tds)
		{
			DocumentoLinhaDataAccess.DeleteDataSet(tds);
		}


		/// <summary>
		/// Carraga o resumo de iva para o documento referido
		/// </summary>
		/// <param name="tds"></param>
		public static void LoadResumoIvaDataSet(ref DSDocumento tds)
		{
			// As in LoadDataSet, the document is taken from the first line, and -1 is used when
			// there are no lines.
			int documentoID = -1;
			if( tds.DocumentoLinha.Rows.Count > 0 )
			{
				DSDocumento.DocumentoLinhaRow dr = (DSDocumento.DocumentoLinhaRow)tds.DocumentoLinha.Rows[0];
				documentoID = dr.DocumentoID;
			}

			DocumentoLinhaBusinessRules.LoadResumoIvaDataSet(ref tds, documentoID);
		}


		/// <summary>
		/// Carraga o resumo de iva para o documento referido
		/// </summary>
		/// <param name="tds"></param>
		/// <param name="documentoID"></param>
		public static void LoadResumoIvaDataSet(ref DSDocumento tds, int documentoID)
		{
			// This fills the VAT summary table of tds for the given document.
			DocumentoLinhaDataAccess.LoadResumoIvaDataSet(tds, documentoID);
		}
	}
}
