/*
 * Creates, saves, issues, annuls, locks and reads sales and purchase documents, and maps
 * data-reader rows onto Documento, HCCDocument, MovementDocument and invoice objects. Most writes
 * pass straight to DocumentoDataAccess. When the ConnectionManager singleton holds an ambient
 * transaction, they use the overload that takes its database and transaction, so one transaction
 * can cover the header, lines, vasilhame rows and payments. Row locking uses the ConnLock and
 * TransLock fields carried on each Documento: LockDocumento opens them, UpdateDocumento, Emite and
 * Anula run inside them, and UnlockDocumento releases them. The query methods return readers,
 * lists or DataSets, and several DataSets gain parent-child DataRelations before they are
 * returned.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;

using OBROTRA;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.DataAccess.Documento;
using OBROTRA.BusinessEntities;
using OBROTRA.BusinessEntities.Opcoes;

namespace OBROTRA.BusinessEntities.Documento
{
    /// <summary>
    /// Every member is static and the class declares no fields, so all shared state lives in the
    /// ConnectionManager singleton and in the lock fields of the Documento passed in. The Obsolete
    /// attribute makes each use raise a compiler warning that names DocumentBusinessRules.
    /// </summary>
    [Obsolete("Use class DocumentBusinessRules (ZQ: 2010-02-18)")]
    public class DocumentoBusinessRules
    {
        #region Emitir

        /// <summary>
        /// Saves a new document in one transaction: the header, then its lines and vasilhame rows,
        /// then payment rows and the amount-in-words text when the document type allows payments. A
        /// document that already has a positive number is left as it is. The commit or rollback
        /// happens here even if the transaction was already open on entry. The manager's connection
        /// and transaction are cleared afterwards on every path.
        /// </summary>
        public static void InsertDocumento(ref Documento registo, 
                                           ref DSDocumento tdsDocumento, 
                                           int certificacaoID, 
                                           int idUser, 
                                           int applicationID)
        {
            // A positive DocumentoNumero means the document already carries a number, so nothing
            // is inserted a second time. Zero or negative values continue to the insert.
            if (registo.DocumentoNumero > 0)
                return;

            // Shared singleton. Every helper called below reads its Transaction to decide whether
            // to join the work started here.
            ConnectionManager connManager = ConnectionManager.GetInstance();
            try
            {
                // A connection and transaction are opened only when none is ambient. An ambient
                // transaction is reused, and the unconditional commit below ends it, including one
                // a caller opened earlier.
                if (connManager.Transaction == null)
                {
                    // Reuses a connection the manager already holds. A new one is created only
                    // when the slot is null.
                    if (connManager.Connection == null)
                        connManager.Connection = connManager.GetConnection();
                    // Opening is skipped for an already open connection, so calling Open twice on
                    // the same connection is avoided.
                    if (connManager.Connection.State != System.Data.ConnectionState.Open)
                        connManager.Connection.Open();
                    // After this call the manager holds the transaction, so CriaDocumento,
                    // UpdatePOS and the InTrans helpers all see it and join it.
                    connManager.BeginTransaction();
                }

                // Must run first. It stores the new key in registo.IDDocumento, and every later
                // insert uses that key as the parent key.
                InsertDocumento(ref registo, certificacaoID, idUser, applicationID);
                // Lines are inserted only when the typed dataset has a line table with at least
                // one row. A null or empty table skips the call, and the header is still
                // committed.
                if (tdsDocumento.DocumentoLinha != null && tdsDocumento.DocumentoLinha.Rows.Count > 0)
                    OBROTRA.BusinessEntities.Documento.DocumentoLinhaBusinessRules.InsertInTrans(registo.IDDocumento, ref tdsDocumento);
                // The vasilhame insert is gated by the same line-table test as the lines. It
                // therefore runs only when the document has lines.
                if (tdsDocumento.DocumentoLinha != null && tdsDocumento.DocumentoLinha.Rows.Count > 0)
                    OBROTRA.BusinessEntities.Documento.DocumentoVasilhameBusinessRules.InsertInTrans(registo.IDDocumento, ref tdsDocumento);

                // AllowPayments is computed from the document type in Get. For types without
                // payments, neither payment rows nor the amount-in-words fields are written.
                if (registo.AllowPayments)
                {
                    if (tdsDocumento.DocumentPayment != null && tdsDocumento.DocumentPayment.Rows.Count > 0)
                        OBROTRA.BusinessEntities.Documento.DocumentPaymentBusinessRules.InsertInTrans(ref registo, ref tdsDocumento);

                    // Joins the transaction opened above, because UpdateExtensive checks the
                    // manager for an ambient transaction.
                    DocumentoBusinessRules.UpdateExtensive(registo);
                }

                // Commits the header, lines, vasilhame rows and payments together. None of them
                // become visible separately.
                connManager.CommitTransaction();
            }
            catch
            {
                // On any failure, everything written since the transaction began is rolled back.
                // The bare throw below rethrows the original exception with its stack.
                connManager.RollBackTransaction();
                connManager.Transaction = null;
                connManager.Connection = null;
                throw;
            }
            finally
            {
                // The finally repeats the reset, so the singleton never keeps this connection
                // after success or failure. Later calls then start with no ambient transaction and
                // run on their own.
                connManager.Transaction = null;
                connManager.Connection = null;
            }
        }

        /// <summary>
        /// Writes the two amount-in-words texts and their culture names for the document. With an
        /// ambient transaction it uses the overload taking the manager's database and transaction,
        /// so the write commits or rolls back with the rest. Without one, the data layer runs the
        /// update on its own.
        /// </summary>
        private static void UpdateExtensive(Documento registo)
        {
            ConnectionManager connManager = ConnectionManager.GetInstance();
            if (connManager.Transaction == null)
                DocumentoDataAccess.UpdateExtensive(registo.IDDocumento,
                                                    registo.Extensive, registo.ExtensiveCulture,
                                                    registo.Extensive2, registo.Extensive2Culture);
            else
                DocumentoDataAccess.UpdateExtensive(connManager.DBInstance(),
                                                    connManager.Transaction,
                                                    registo.IDDocumento,
                                                    registo.Extensive, registo.ExtensiveCulture,
                                                    registo.Extensive2, registo.Extensive2Culture);
        }

        /// <summary>
        /// Creates the header row and writes the POS fields, then reloads the whole object from the
        /// database. The reload makes the number, state, totals and derived type fields reflect
        /// what was stored. No lines are written and no transaction is opened here. Each step runs
        /// on its own unless the caller already set an ambient transaction.
        /// </summary>
        public static void InsertAndGetDocumento(ref Documento registo, 
                                                 int certificacao, 
                                                 int idUser, 
                                                 int applicationID)
        {
            // IDDocumento receives the new key, which UpdatePOS and Get both use. A 0 from
            // CriaDocumento, returned for an unsupported entity type, is stored unchanged and
            // passed on.
            registo.IDDocumento = CriaDocumento(registo.IDDocumentoTipo,
                                                registo.IDSerie,
                                                registo.IDCliente,
                                                registo.IDEntidadeTipo,
                                                certificacao,
                                                registo.IDCompany,
                                                registo.SerieLetra,
                                                idUser,
                                                applicationID);

            UpdatePOS(ref registo, idUser, applicationID);

            // Get overwrites every field for which the row has a non-NULL value, so values the
            // caller set before this point may be replaced.
            Get(ref registo);
        }

        /// <summary>
        /// Saves an existing document in one transaction: POS header fields, lines, vasilhame rows,
        /// and payments plus the amount-in-words text where payments are allowed. An annulled
        /// document (Anulado &gt; 0) is left as it is. The transaction is either the document's
        /// lock transaction or a new one on its lock connection. It is committed or rolled back
        /// here.
        /// </summary>
        public static void UpdateDocumento(ref Documento registo, 
                                           ref DSDocumento tdsDocumento, 
                                           int idUser, 
                                           int applicationID)
        {
            // Any positive Anulado value blocks the update. Zero or negative values continue.
            if (registo.Anulado > 0)
                return;

            ConnectionManager connManager = ConnectionManager.GetInstance();

            // Holds the result of switching on the admin permission for issued documents. The
            // reset near the end runs only while this is false, including when the enabling step
            // was skipped.
            bool allowChanges = false;
            // Stays true only when the rollback in the catch throws before it is cleared. In that
            // case the finally resets the admin permission through the non-transactional call.
            bool endTrans = true;

            try
            {
                // Lock (object must be already LOCKED)
                if (registo.TransLock == null)
                {
                    // Without a lock transaction, the lock connection is created when missing and
                    // stored on the document. UnlockDocumento can then close it later.
                    if (registo.ConnLock == null)
                        registo.ConnLock = connManager.GetConnection();
                    connManager.Connection = registo.ConnLock;
                    // Making the new transaction ambient lets UpdatePOS, the InTrans helpers and
                    // UpdateExtensive all join it.
                    connManager.Transaction = connManager.BeginTransaction();
                }
                else
                { // Locked conn and transaction (Database object not open)
                    // With an existing lock, the work runs inside the lock transaction, so the
                    // rows held by LockDocumento are written by the same transaction that holds
                    // them.
                    connManager.Connection = registo.ConnLock;
                    connManager.Transaction = registo.TransLock;
                }

                // Permitir alteracoes em documento ja emitido
                if (registo.DocumentoNumero > 0 && registo.AlteraEmitido)
                    allowChanges = OpcoesBusinessRules.UpdateAdminAlteraInTrans(true);

                // Header POS fields are written before lines and vasilhame rows, all joining the
                // ambient transaction.
                UpdatePOS(ref registo, idUser, applicationID);
                // The line and vasilhame helpers receive the whole typed dataset and take their
                // changes from it.
                OBROTRA.BusinessEntities.Documento.DocumentoLinhaBusinessRules.UpdateInTrans(ref tdsDocumento);
                OBROTRA.BusinessEntities.Documento.DocumentoVasilhameBusinessRules.UpdateInTrans(ref tdsDocumento);

                if (registo.AllowPayments)
                {
                    // Payment rows and the amount-in-words text are saved only for types where Get
                    // set AllowPayments.
                    OBROTRA.BusinessEntities.Documento.DocumentPaymentBusinessRules.UpdateInTrans(ref registo, ref tdsDocumento);
                    DocumentoBusinessRules.UpdateExtensive(registo);
                }

                // Repor o estado de permissao dos admins
                if (!allowChanges)
                    OpcoesBusinessRules.UpdateAdminAlteraInTrans(false);

                // Temp para nao passar no bloco catch
                connManager.CommitTransaction();
                // Cleared right after the commit, so the finally skips its out-of-transaction
                // reset.
                endTrans = false;
            }
            catch
            {
                // Rolls back every write of this call, including an admin permission change made
                // inside the transaction.
                connManager.RollBackTransaction();
                endTrans = false;
                connManager.Transaction = null;
                connManager.Connection = null;
                throw;
            }
            finally
            {
                // Runs only in the case described for endTrans: the rollback itself failed.
                if (endTrans)
                    OpcoesBusinessRules.UpdateAdminAltera(false);
                // UnLock (commit)

                connManager.Transaction = null;
                // The manager is cleared, but the document keeps its ConnLock and TransLock
                // references. UnlockDocumento releases those.
                connManager.Connection = null;
            }
        }

        /// <summary>
        /// Creates the header row, stores the new key on registo, defaults the due date and writes
        /// the POS fields. Lines are not touched. When called from the transactional
        /// InsertDocumento, both writes join its transaction.
        /// </summary>
        public static void InsertDocumento(ref Documento registo, 
                                           int certificacaoID, 
                                           int idUser, 
                                           int applicationID)
        {
            registo.IDDocumento = CriaDocumento(registo.IDDocumentoTipo,
                                                registo.IDSerie,
                                                registo.IDCliente,
                                                registo.IDEntidadeTipo,
                                                certificacaoID,
                                                registo.IDCompany,
                                                registo.SerieLetra,
                                                idUser,
                                                applicationID);

            // An unset due date (DateTime.MinValue) becomes the emission date on the object as
            // well, matching what UpdatePOS stores. For example, with emission day D and no due
            // date, both end up as D.
            if (registo.DataVencimento == DateTime.MinValue)
                registo.DataVencimento = registo.DataEmissao;
            // Passes the updated object, so the defaulted due date is the one written.
            UpdatePOS(ref registo, idUser, applicationID);
        }

		/// <summary>
		/// Creates a document with default series, certification, company, user and application,
		/// then sets its emission date. The date is written only when creation returned a positive
		/// key. An unsupported entity type, which yields 0, returns 0 with no further write.
		/// </summary>
		public static int CriaDocumentoAtDate(int documentoTipoID, int entidadeID, int entidadeTipoID, DateTime dtEmissao)
		{
			// Passes series 0, an empty series letter, and -1 for certification, company, user and
			// application. These values reach the data layer unchanged.
			int iDocumentoID = CriaDocumento(documentoTipoID, 0, entidadeID, entidadeTipoID, -1, -1, string.Empty, -1, -1);

			// Zero or negative keys skip the date update and are returned as they are.
			if (iDocumentoID > 0)
				UpdateDataEmissao(iDocumentoID, dtEmissao);

			return iDocumentoID;
		}

        /// <summary>
        /// Uses the same defaults as CriaDocumentoAtDate but leaves the emission date as the data
        /// layer set it.
        /// </summary>
        public static int CriaDocumento(int documentoTipoID, int entidadeID, int entidadeTipoID)
        {
            return CriaDocumento(documentoTipoID, 0, entidadeID, entidadeTipoID, -1, -1, string.Empty, -1, -1);
        }

        /// <summary>
        /// Takes type, series, entity, entity type, company and series letter from the object, with
        /// -1 for user and application. The object is not changed, not even IDDocumento, so the
        /// caller must store the returned key.
        /// </summary>
        public static int CriaDocumento(ref Documento registo, int certificacaoID)
        {
            return CriaDocumento(registo.IDDocumentoTipo,
                                 registo.IDSerie,
                                 registo.IDCliente,
                                 registo.IDEntidadeTipo,
                                 certificacaoID,
                                 registo.IDCompany,
                                 registo.SerieLetra,
                                 -1,
                                 -1);
        }

        /// <summary>
        /// Dispatches on entidadeTipoID: 1 creates a customer document, 2 a supplier document, and
        /// any other value returns 0 without writing. The supplier call receives neither the series
        /// id nor the certification id. Inside an ambient transaction only type 1 is created. Every
        /// other type, including 2, returns 0.
        /// </summary>
        public static int CriaDocumento(int documentoTipoID,
                                        int serieID,
                                        int entidadeID,
                                        int entidadeTipoID,
                                        int certificacaoID,
                                        int idCompany,
                                        string sAcronymBilling,
                                        int idUser,
                                        int applicationID)
        {
            ConnectionManager connManager = ConnectionManager.GetInstance();
            if (connManager.Transaction == null)
            {
                // Example: entidadeTipoID 1 with no ambient transaction calls
                // CriaDocumentoCliente. A value of 3 falls to the final else and returns 0.
                if (entidadeTipoID == 1)
                {
                    return DocumentoDataAccess.CriaDocumentoCliente(documentoTipoID, serieID, entidadeID, certificacaoID, idCompany, sAcronymBilling, idUser, applicationID);
                }
                else if (entidadeTipoID == 2)
                {
                    return DocumentoDataAccess.CriaDocumentoFornecedor(documentoTipoID, entidadeID, idCompany, sAcronymBilling, idUser, applicationID);
                }
                else
                    return 0;
            }
            else
            {
                // Only the customer creation has a transactional overload here. The new row
                // commits or rolls back with the caller's transaction.
                if (entidadeTipoID == 1)
                {
                    return DocumentoDataAccess.CriaDocumentoCliente(connManager.DBInstance(),
                                                                    connManager.Transaction,
                                                                    documentoTipoID, serieID, entidadeID, certificacaoID, idCompany, sAcronymBilling, idUser, applicationID);
                }
                else
                    return 0;
            }
        }

        /// <summary>
        /// Unpacks the object's header fields into the long overload. The object itself is not
        /// modified, so a MinValue due date stays MinValue on registo even though the stored value
        /// is defaulted.
        /// </summary>
        public static void UpdatePOS(ref Documento registo, int idUser, int applicationID)
        {
            UpdatePOS(registo.IDDocumento,
                      registo.DataEmissao,
					  registo.IDFormaPagamento,
                      registo.DataVencimento,
                      registo.Expedicao,
                      registo.IDCurrency2,
                      registo.ExchangeCurrency2,
                      registo.IDCompany,
                      registo.SerieLetra,
                      idUser,
                      applicationID,
                      registo.IDCliente,
                      registo.Obs, registo.ClientToCheck);
        }
        /// <summary>
        /// Writes the POS header fields of an existing document. The due-date default is applied
        /// before the branch, so it holds in both modes. With an ambient transaction the write
        /// joins it; otherwise the data layer runs it alone.
        /// </summary>
        public static void UpdatePOS(int documentoID,
                                     DateTime dataEmissao,
									 int formaPagamentoID,
                                     DateTime dataVencimento,
                                     string expedicao,
                                     int IDCurrency2,
                                     decimal ExchangeCurrency2,
                                     int idCompany,
                                     string SerieLetra,
                                     int idUser,
                                     int applicationID, int clienteid,
                                     string notes, bool clientToCheck)
        {
            // Example: due date MinValue and emission date D give a stored due date of D. Any
            // other due date is kept as given, even one earlier than D.
            if (dataVencimento == DateTime.MinValue)
                dataVencimento = dataEmissao;

            ConnectionManager connManager = ConnectionManager.GetInstance();
            // Same test as the other helpers. Null means there is no shared transaction to join.
            if (connManager.Transaction == null)
            {
                DocumentoDataAccess.UpdatePOS(documentoID,
                                              dataEmissao,
                                              formaPagamentoID,
                                              dataVencimento,
                                              expedicao,
                                              IDCurrency2,
                                              ExchangeCurrency2,
                                              idCompany,
                                              SerieLetra,
                                              idUser,
                                              applicationID, clienteid, notes, clientToCheck);
            }
            else
            {
                // The transactional overload takes the manager's database and transaction ahead of
                // the same field list.
                DocumentoDataAccess.UpdatePOS(connManager.DBInstance(),
                                              connManager.Transaction,
                                              documentoID,
                                              dataEmissao,
                                              formaPagamentoID,
                                              dataVencimento,
                                              expedicao,
                                              IDCurrency2,
                                              ExchangeCurrency2,
                                              idCompany,
                                              SerieLetra,
                                              idUser,
                                              applicationID, clienteid, notes, clientToCheck);
            }
        }

        /// <summary>
        /// Issues the document through the data layer. With a lock transaction, the work runs
        /// inside it and is committed here. Without one, it uses whatever transaction the manager
        /// currently holds, possibly null, and commits nothing itself.
        /// </summary>
        public static void Emite(ref Documento registo)
        {
            ConnectionManager connManager = ConnectionManager.GetInstance();

            try
            {
                // Se documento anterior estiver locked, provavelmente foi criado como novo documento ou foi alterado. (LockedTrans created in -> DocumentoWidget.OpenDocumento)
                if (registo.TransLock != null)
                {    
                    // Installs the document's lock connection and transaction as the manager's
                    // ambient pair, so DBInstance and Transaction below refer to them.
                    connManager.Connection = registo.ConnLock;
                    connManager.Transaction = registo.TransLock;
                }

                // Emitir Documento (calcular e numerar)
                DocumentoDataAccess.Emite(connManager.DBInstance(), connManager.Transaction, registo.IDDocumento);

                // Only the lock path commits. A caller-owned ambient transaction is left for the
                // caller to end.
                if (registo.TransLock != null)
                    connManager.CommitTransaction();
            }
            catch
            {
                // Rollback and manager reset happen only on the lock path. Otherwise the exception
                // simply propagates, and any ambient transaction is left for the caller to
                // resolve.
                if (registo.TransLock != null)
                {
                    connManager.RollBackTransaction();
                    connManager.Transaction = null;
                    connManager.Connection = null;
                }

                throw;
            }
        }
        /// <summary>
        /// Issues by key without passing a database or transaction.
        /// </summary>
        public static void Emite(int documentoID)
        {
            DocumentoDataAccess.Emite(documentoID);
        }
        /// <summary>
        /// Reverses the issue of a document, passing the document number and issue-number text to
        /// the data layer unchanged.
        /// </summary>
        public static void DesEmite(int documentoID,
                                    int iNumeroDocumento,
                                    string sNumeroEmissao)
        {
            DocumentoDataAccess.DesEmite(documentoID, iNumeroDocumento, sNumeroEmissao);
        }

        #endregion

        #region Consulta

        /// <summary>
        /// Builds a fresh object with only the key set, so IDLanguage and the other inputs Get
        /// reads keep their defaults.
        /// </summary>
        public static Documento Get(int documentoID)
        {
            Documento registo = new Documento();
            registo.IDDocumento = documentoID;
            Get(ref registo);
            return registo;
        }
        /// <summary>
        /// Replaces the caller's object with a new one. Any lock connection or transaction the old
        /// object referenced is no longer reachable through registo.
        /// </summary>
        public static void Get(ref Documento registo, int documentoID)
        {
            registo = new Documento();
            registo.IDDocumento = documentoID;
            Get(ref registo);
        }
        /// <summary>
        /// Fills the object from the document row, read in registo.IDLanguage and the current UI
        /// culture name. Each column is copied only when it is not NULL, so NULL columns keep
        /// whatever the object held before. With several rows the last row wins. With none, only
        /// the derived fields at the end change.
        /// </summary>
        public static void Get(ref Documento registo)
        {
            // The using block disposes the reader, and with it the data-layer resources behind it,
            // even if a cast below throws.
            using (IDataReader dr = DocumentoDataAccess.Get(registo.IDDocumento, registo.IDLanguage, Util.ResourcesManager.CurrentCulture.Name, null))
            {
                while (dr.Read())
                {
                    if (!dr.IsDBNull(dr.GetOrdinal("TipoDocumentoID")))
                        registo.IDDocumentoTipo = dr.GetInt32(dr.GetOrdinal("TipoDocumentoID"));
                    if (!dr.IsDBNull(dr.GetOrdinal("NumeroDocumento")))
                        registo.DocumentoNumero = dr.GetInt32(dr.GetOrdinal("NumeroDocumento"));
                    if (!dr.IsDBNull(dr.GetOrdinal("DataEmissao")))
                        registo.DataEmissao = dr.GetDateTime(dr.GetOrdinal("DataEmissao"));
                    if (!dr.IsDBNull(dr.GetOrdinal("EstadoID")))
                        registo.IDEstado = dr.GetInt32(dr.GetOrdinal("EstadoID"));
                    if (!dr.IsDBNull(dr.GetOrdinal("ClienteID")))
                        registo.IDCliente = dr.GetInt32(dr.GetOrdinal("ClienteID"));
                    // DescClt may come back as a double or as a decimal. The first read tries
                    // double, and if that throws, the catch reads it as decimal and converts. A
                    // NULL DescClt skips both.
                    try
                    {
                        if (!dr.IsDBNull(dr.GetOrdinal("DescClt")))
                            registo.DescontoCliente = dr.GetDouble(dr.GetOrdinal("DescClt"));
                    }
                    catch
                    {
                        registo.DescontoCliente = Convert.ToDouble(dr.GetDecimal(dr.GetOrdinal("DescClt")));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("FornecedorID")))
                        registo.IDFornecedor = dr.GetInt32(dr.GetOrdinal("FornecedorID"));
                    if (!dr.IsDBNull(dr.GetOrdinal("FormaPagamentoID")))
                        registo.IDFormaPagamento = dr.GetInt32(dr.GetOrdinal("FormaPagamentoID"));
                    if (!dr.IsDBNull(dr.GetOrdinal("DataVencimento")))
                        registo.DataVencimento = dr.GetDateTime(dr.GetOrdinal("DataVencimento"));
                    if (!dr.IsDBNull(dr.GetOrdinal("DataCarga")))
                        registo.DataCarga = dr.GetDateTime(dr.GetOrdinal("DataCarga"));
                    // Ano is read as a 16-bit integer, so the column must be of that width or
                    // GetInt16 throws.
                    if (!dr.IsDBNull(dr.GetOrdinal("Ano")))
                        registo.Ano = dr.GetInt16(dr.GetOrdinal("Ano"));
                    if (!dr.IsDBNull(dr.GetOrdinal("NumeroEmissao")))
                        registo.NumeroEmissao = dr.GetString(dr.GetOrdinal("NumeroEmissao"));
                    if (!dr.IsDBNull(dr.GetOrdinal("LocalCarga")))
                        registo.LocalCarga = dr.GetString(dr.GetOrdinal("LocalCarga"));
                    if (!dr.IsDBNull(dr.GetOrdinal("LocalDescarga")))
                        registo.LocalDescarga = dr.GetString(dr.GetOrdinal("LocalDescarga"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Expedicao")))
                        registo.Expedicao = dr.GetString(dr.GetOrdinal("Expedicao"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Anulado")))
                        registo.Anulado = dr.GetInt32(dr.GetOrdinal("Anulado"));
                    if (!dr.IsDBNull(dr.GetOrdinal("SubTotalEur")))
                        registo.ValorIliquidoEur = dr.GetDecimal(dr.GetOrdinal("SubTotalEur"));
                    if (!dr.IsDBNull(dr.GetOrdinal("DescClienteEur")))
                        registo.ValorDescontoClienteEur = dr.GetDecimal(dr.GetOrdinal("DescClienteEur"));
                    if (!dr.IsDBNull(dr.GetOrdinal("DescLinhaEur")))
                        registo.ValorDescontoLinhaEur = dr.GetDecimal(dr.GetOrdinal("DescLinhaEur"));
                    if (!dr.IsDBNull(dr.GetOrdinal("IliquidoEur")))
                        registo.ValorLiquidoEur = dr.GetDecimal(dr.GetOrdinal("IliquidoEur"));
                    if (!dr.IsDBNull(dr.GetOrdinal("IVAEur")))
                        registo.ValorIVAEur = dr.GetDecimal(dr.GetOrdinal("IVAEur"));
                    if (!dr.IsDBNull(dr.GetOrdinal("TotalEur")))
                        registo.ValorTotalEur = dr.GetDecimal(dr.GetOrdinal("TotalEur"));
                    if (!dr.IsDBNull(dr.GetOrdinal("DocumentoSeguinteID")))
                        registo.IDDocumentoSeguinte = dr.GetInt32(dr.GetOrdinal("DocumentoSeguinteID"));
                    if (!dr.IsDBNull(dr.GetOrdinal("FraseCertificacao")))
                        registo.FraseCertificacao = dr.GetString(dr.GetOrdinal("FraseCertificacao"));
                    if (!dr.IsDBNull(dr.GetOrdinal("RequereFraseNaoFactura")))
                        registo.RequereFraseNaoFactura = dr.GetBoolean(dr.GetOrdinal("RequereFraseNaoFactura"));
                    if (!dr.IsDBNull(dr.GetOrdinal("RequereAssinatura")))
                        registo.RequereAssinatura = dr.GetBoolean(dr.GetOrdinal("RequereAssinatura"));
                    if (!dr.IsDBNull(dr.GetOrdinal("AssinaturaImprimir")))
                        registo.AssinaturaImprimir = dr.GetString(dr.GetOrdinal("AssinaturaImprimir"));
                    // Series, currencies, exchange rate, company, amount-in-words texts, notes and
                    // ClientToCheck are read here. UpdatePOS and UpdateExtensive write them back.
                    if (!dr.IsDBNull(dr.GetOrdinal("SerieID")))
						registo.IDSerie = dr.GetInt32(dr.GetOrdinal("SerieID"));
					if (!dr.IsDBNull(dr.GetOrdinal("MoedaId")))
                        registo.IDCurrency1 = dr.GetInt32(dr.GetOrdinal("MoedaId"));
					if (!dr.IsDBNull(dr.GetOrdinal("SegundaMoedaID")))
                        registo.IDCurrency2 = dr.GetInt32(dr.GetOrdinal("SegundaMoedaID"));
					if (!dr.IsDBNull(dr.GetOrdinal("CambioSegundaMoeda")))
                        registo.ExchangeCurrency2 = dr.GetDecimal(dr.GetOrdinal("CambioSegundaMoeda"));
					if (!dr.IsDBNull(dr.GetOrdinal("IDCompany")))
                        registo.IDCompany = dr.GetInt32(dr.GetOrdinal("IDCompany"));
					if (!dr.IsDBNull(dr.GetOrdinal("Extenso")))
                        registo.Extensive = dr.GetString(dr.GetOrdinal("Extenso"));
					if (!dr.IsDBNull(dr.GetOrdinal("ExtensoCulture")))
                        registo.ExtensiveCulture = dr.GetString(dr.GetOrdinal("ExtensoCulture"));
					if (!dr.IsDBNull(dr.GetOrdinal("Extenso2")))
                        registo.Extensive2 = dr.GetString(dr.GetOrdinal("Extenso2"));
					if (!dr.IsDBNull(dr.GetOrdinal("Extenso2Culture")))
                        registo.Extensive2Culture = dr.GetString(dr.GetOrdinal("Extenso2Culture"));
					if (!dr.IsDBNull(dr.GetOrdinal("Obs")))
                        registo.Obs = dr.GetString(dr.GetOrdinal("Obs"));
					if (!dr.IsDBNull(dr.GetOrdinal("ClientToCheck")))
						registo.ClientToCheck = dr.GetBoolean(dr.GetOrdinal("ClientToCheck"));
                }
            }

            // Entity type is derived from which key is positive, and customer takes priority over
            // supplier. With neither positive, IDEntidadeTipo keeps its previous value.
            // CriaDocumento dispatches on this value.
            if (registo.IDCliente > 0)
                registo.IDEntidadeTipo = 1;
            else if (registo.IDFornecedor > 0)
                registo.IDEntidadeTipo = 2;

            // Total discount is the customer discount plus the line discount. For example, 10.00 +
            // 2.50 gives 12.50.
            registo.ValorDescontoEur = registo.ValorDescontoClienteEur + registo.ValorDescontoLinhaEur;
            // The numeric type id is turned into text and parsed back into the enum. Type 7, for
            // instance, becomes the enum member whose value is 7.
            registo.DocumentType = (Util.Enums.EnumDocumentType)Enum.Parse(typeof(Util.Enums.EnumDocumentType), registo.IDDocumentoTipo.ToString());
            // AllowPayments comes from the type through DocumentBusinessRules. It gates payment
            // saving in InsertDocumento and UpdateDocumento.
            registo.AllowPayments = DocumentBusinessRules.DocumentAllowPayments(registo.DocumentType);
            // State is mapped the same way, from IDEstado to the enum member with that numeric
            // value.
            registo.DocumentState = (Util.Enums.EnumDocumentState)Enum.Parse(typeof(Util.Enums.EnumDocumentState), registo.IDEstado.ToString());
        }
        /// <summary>
        /// Reads from the database instance named by sDBName and reads a shorter column list. It
        /// sets a display name from a fixed table. DocumentType, AllowPayments and DocumentState
        /// are not touched and keep their previous values.
        /// </summary>
        public static void Get(ref Documento registo, string sDBName)
        {
            // The final null argument is passed as is, matching the default-database variant
            // above.
            using (IDataReader dr = DocumentoDataAccess.Get(ConnectionManager.GetInstance().DBInstance(sDBName), registo.IDDocumento, registo.IDLanguage, Util.ResourcesManager.CurrentCulture.Name, null))
            {
                while (dr.Read())
                {
                    if (!dr.IsDBNull(dr.GetOrdinal("TipoDocumentoID")))
                        registo.IDDocumentoTipo = dr.GetInt32(dr.GetOrdinal("TipoDocumentoID"));
                    if (!dr.IsDBNull(dr.GetOrdinal("NumeroDocumento")))
                        registo.DocumentoNumero = dr.GetInt32(dr.GetOrdinal("NumeroDocumento"));
                    if (!dr.IsDBNull(dr.GetOrdinal("DataEmissao")))
                        registo.DataEmissao = dr.GetDateTime(dr.GetOrdinal("DataEmissao"));
                    if (!dr.IsDBNull(dr.GetOrdinal("EstadoID")))
                        registo.IDEstado = dr.GetInt32(dr.GetOrdinal("EstadoID"));
                    if (!dr.IsDBNull(dr.GetOrdinal("ClienteID")))
                        registo.IDCliente = dr.GetInt32(dr.GetOrdinal("ClienteID"));
                    // DescClt is read only as double here, without the decimal fallback used in
                    // Get(ref Documento).
                    if (!dr.IsDBNull(dr.GetOrdinal("DescClt")))
                        registo.DescontoCliente = dr.GetDouble(dr.GetOrdinal("DescClt"));
                    if (!dr.IsDBNull(dr.GetOrdinal("FornecedorID")))
                        registo.IDFornecedor = dr.GetInt32(dr.GetOrdinal("FornecedorID"));
                    if (!dr.IsDBNull(dr.GetOrdinal("FormaPagamentoID")))
                        registo.IDFormaPagamento = dr.GetInt32(dr.GetOrdinal("FormaPagamentoID"));
                    if (!dr.IsDBNull(dr.GetOrdinal("DataVencimento")))
                        registo.DataVencimento = dr.GetDateTime(dr.GetOrdinal("DataVencimento"));
                    if (!dr.IsDBNull(dr.GetOrdinal("DataCarga")))
                        registo.DataCarga = dr.GetDateTime(dr.GetOrdinal("DataCarga"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Ano")))
                        registo.Ano = dr.GetInt16(dr.GetOrdinal("Ano"));
                    if (!dr.IsDBNull(dr.GetOrdinal("NumeroEmissao")))
                        registo.NumeroEmissao = dr.GetString(dr.GetOrdinal("NumeroEmissao"));
                    if (!dr.IsDBNull(dr.GetOrdinal("LocalCarga")))
                        registo.LocalCarga = dr.GetString(dr.GetOrdinal("LocalCarga"));
                    if (!dr.IsDBNull(dr.GetOrdinal("LocalDescarga")))
                        registo.LocalDescarga = dr.GetString(dr.GetOrdinal("LocalDescarga"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Expedicao")))
                        registo.Expedicao = dr.GetString(dr.GetOrdinal("Expedicao"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Anulado")))
                        registo.Anulado = dr.GetInt32(dr.GetOrdinal("Anulado"));
                    if (!dr.IsDBNull(dr.GetOrdinal("SubTotalEur")))
                        registo.ValorIliquidoEur = dr.GetDecimal(dr.GetOrdinal("SubTotalEur"));
                    if (!dr.IsDBNull(dr.GetOrdinal("DescClienteEur")))
                        registo.ValorDescontoClienteEur = dr.GetDecimal(dr.GetOrdinal("DescClienteEur"));
                    if (!dr.IsDBNull(dr.GetOrdinal("DescLinhaEur")))
                        registo.ValorDescontoLinhaEur = dr.GetDecimal(dr.GetOrdinal("DescLinhaEur"));
                    if (!dr.IsDBNull(dr.GetOrdinal("IliquidoEur")))
                        registo.ValorLiquidoEur = dr.GetDecimal(dr.GetOrdinal("IliquidoEur"));
                    if (!dr.IsDBNull(dr.GetOrdinal("IVAEur")))
                        registo.ValorIVAEur = dr.GetDecimal(dr.GetOrdinal("IVAEur"));
                    if (!dr.IsDBNull(dr.GetOrdinal("TotalEur")))
                        registo.ValorTotalEur = dr.GetDecimal(dr.GetOrdinal("TotalEur"));
                    if (!dr.IsDBNull(dr.GetOrdinal("DocumentoSeguinteID")))
                        registo.IDDocumentoSeguinte = dr.GetInt32(dr.GetOrdinal("DocumentoSeguinteID"));
                }
            }
            // Entity type and total discount are derived exactly as in the default-database Get.
            if (registo.IDCliente > 0)
                registo.IDEntidadeTipo = 1;
            else if (registo.IDFornecedor > 0)
                registo.IDEntidadeTipo = 2;
            registo.ValorDescontoEur = registo.ValorDescontoClienteEur + registo.ValorDescontoLinhaEur;
            // Only positive type ids are mapped. DocumentoNome is left unchanged for 0, for
            // negatives, for ids with no case, and for the ids grouped before the first break.
            if (registo.IDDocumentoTipo > 0)
                switch (registo.IDDocumentoTipo)
                {
                    // These ids fall through to the break and leave DocumentoNome as it was.
                    case 15:
                    case 16:
                    case 17:
                    case 18:
                    case 20:
                    case 30:
                    case 35:
                    case 36:
                    case 37:
                    case 40:
                    case 41:
                    case 42:
                    case 43:
                    case 44:
                    case 45:
                    case 46:
                    case 47:
                    case 48:
                    case 49:
                    case 50:
                    case 51:
                        break;
                    // Several names repeat for two ids. For example, 1 and 21 both give "Factura",
                    // 2 gives "Recibo", and 22 gives "Pagamento".
                    case 1: registo.DocumentoNome = "Factura"; break;
                    case 2: registo.DocumentoNome = "Recibo"; break;
                    case 3: registo.DocumentoNome = "Nota Crédito"; break;
                    case 4: registo.DocumentoNome = "Orçamento"; break;
                    case 5: registo.DocumentoNome = "Encomenda"; break;
                    case 6: registo.DocumentoNome = "Guia Transporte"; break;
                    case 7: registo.DocumentoNome = "Factura/Recibo"; break;
                    case 8: registo.DocumentoNome = "Guia Remessa"; break;
                    case 9: registo.DocumentoNome = "Nota de Débito"; break;
                    case 10: registo.DocumentoNome = "Talão POS"; break;
                    case 11: registo.DocumentoNome = "Factura Pro-Form"; break;
                    case 12: registo.DocumentoNome = "Venda a Dinheiro"; break;
                    case 13: registo.DocumentoNome = "Guia de Consignação"; break;
                    case 14: registo.DocumentoNome = "Guia de Devolução"; break;
                    case 19: registo.DocumentoNome = "Abertura"; break;
                    case 21: registo.DocumentoNome = "Factura"; break;
                    case 22: registo.DocumentoNome = "Pagamento"; break;
                    case 23: registo.DocumentoNome = "Nota Crédito"; break;
                    case 24: registo.DocumentoNome = "Orçamento"; break;
                    case 25: registo.DocumentoNome = "Encomenda"; break;
                    case 26: registo.DocumentoNome = "Guia Transporte"; break;
                    case 27: registo.DocumentoNome = "Factura/Recibo"; break;
                    case 28: registo.DocumentoNome = "Guia Remessa"; break;
                    case 29: registo.DocumentoNome = "Nota de Débito"; break;
                    case 31: registo.DocumentoNome = "Factura Pro-Forma"; break;
                    case 32: registo.DocumentoNome = "Venda a Dinheiro"; break;
                    case 33: registo.DocumentoNome = "Guia de Consignação"; break;
                    case 34: registo.DocumentoNome = "Guia de Devolução"; break;
                    case 38: registo.DocumentoNome = "Actual. de Stock"; break;
                    case 39: registo.DocumentoNome = "Abertura"; break;
                    case 52: registo.DocumentoNome = "Recibo Adiantamento"; break;
                    case 53: registo.DocumentoNome = "Nota Lançamento"; break;
                    case 54: registo.DocumentoNome = "Recibo Quitação"; break;
                    case 55: registo.DocumentoNome = "Nota Provisão"; break;
                    case 56: registo.DocumentoNome = "Nota de Honorário e Depesas"; break;
                }
        }
        /// <summary>
        /// Returns the open reader from the data layer. The caller owns it and should dispose it,
        /// as the Get methods here do with using.
        /// </summary>
        public static IDataReader Search(int documentoTipoID,
                                         int documentoEmitido,
                                         int documentoAnulado,
                                         string clienteNome,
                                         string clienteNC,
                                         string clienteReferencia,
                                         DateTime dataInicial,
                                         DateTime dataFinal)
        {
            return DocumentoDataAccess.Search(documentoTipoID,
                                              documentoEmitido,
                                              documentoAnulado,
                                              clienteNome,
                                              clienteNC,
                                              clienteReferencia,
                                              dataInicial,
                                              dataFinal);
        }
        /// <summary>
        /// Takes the same filters as Search plus a culture key and the SemDocumentoAnterior flag,
        /// and returns a filled DataSet instead of a reader.
        /// </summary>
        public static DataSet SearchDataSet(int documentoTipoID,
                                            int documentoEmitido,
                                            int documentoAnulado,
                                            string clienteNome,
                                            string clienteNC,
                                            string clienteReferencia,
                                            DateTime dataInicial,
                                            DateTime dataFinal,
                                            string sCultureKey, bool SemDocumentoAnterior)
        {
            return DocumentoDataAccess.SearchDataSet(documentoTipoID,
                                                     documentoEmitido,
                                                     documentoAnulado,
                                                     clienteNome,
                                                     clienteNC,
                                                     clienteReferencia,
                                                     dataInicial,
                                                     dataFinal,
                                                     sCultureKey, SemDocumentoAnterior);
        }

        // TEMP "Documento em dívida"
        public static DataSet DebtsDocuments(int documentoTipoID, int clienteID, string sCultureKey)
        {
            // Forwards type, customer and culture key. The DataSet comes back as the data layer
            // built it.
            return DocumentoDataAccess.DebtsDocuments(documentoTipoID, clienteID, sCultureKey);
        }

        #endregion

        #region Anular

        /// <summary>
        /// Returns false when the data layer counts one or more following documents for this one,
        /// and true when the count is zero or below.
        /// </summary>
        public static bool AnularPode(int documentoID)
        {
            //numerossequencial docs seguintes
            if (DocumentoDataAccess.NumeroDocumentosSeguintes(documentoID) > 0)
                return false;

            return true;

        }

        /// <summary>
        /// Annuls the document under the same transaction rules as Emite(ref Documento). The lock
        /// transaction is committed here; otherwise the manager's current transaction is used and
        /// nothing is committed.
        /// </summary>
        public static void Anula(ref Documento registo)
        {
            ConnectionManager connManager = ConnectionManager.GetInstance();

            try
            {
                // Se documento anterior estiver locked, provavelmente foi criado como novo documento ou foi alterado. (LockedTrans created in -> DocumentoWidget.OpenDocumento)
                if (registo.TransLock != null)
                {
                    // Installs the lock pair as the manager's ambient connection and transaction
                    // before the annul call reads them.
                    connManager.Connection = registo.ConnLock;
                    connManager.Transaction = registo.TransLock;
                }

                // Anular documento
                DocumentoDataAccess.Anula(connManager.DBInstance(), connManager.Transaction, registo.IDDocumento);

                if (registo.TransLock != null)
                    connManager.CommitTransaction();
            }
            catch
            {
                // As in Emite, cleanup happens only on the lock path, and every exception is
                // rethrown.
                if (registo.TransLock != null)
                {
                    connManager.RollBackTransaction();
                    connManager.Transaction = null;
                    connManager.Connection = null;
                }

                throw;
            }
        }
        /// <summary>
        /// Annuls by key without passing a database or transaction.
        /// </summary>
        public static void Anula(int documentoID)
        {
            DocumentoDataAccess.Anula(documentoID);
        }
        #endregion

        /// <summary>
        /// Builds the display name, including the annulled marker whenever Anulado is positive.
        /// </summary>
        public static string GetDocumentoNome(ref Documento documento)
        {
            return GetDocumentoNome(documento.DocumentoSigla,
                                    documento.DocumentoNumero,
                                    documento.NumeroEmissao,
                                    documento.Anulado);
        }
        /// <summary>
        /// With bWithoutAnnul set, the annulled flag is passed as 0, so the suffix is never added.
        /// </summary>
        public static string GetDocumentoNome(ref Documento documento, bool bWithoutAnnul)
        {
            if (bWithoutAnnul)
                return GetDocumentoNome(documento.DocumentoSigla, documento.DocumentoNumero, documento.NumeroEmissao, 0);
            else
                return GetDocumentoNome(documento.DocumentoSigla, documento.DocumentoNumero, documento.NumeroEmissao, documento.Anulado);
        }
        /// <summary>
        /// Builds the name from the acronym, an optional not-issued marker, the issue number and an
        /// optional annulled marker, joined by spaces. Example, when the resource lookups return
        /// their second arguments: "FT", -1, "7", 1 gives "FT NE 7 ( Anulado ) ". With number 5 and
        /// flag 0 it gives "FT 7".
        /// </summary>
        public static string GetDocumentoNome(string sDocumentoSigla,
                                              int documentoNumero,
                                              string sDocumentoNumeroEmissao,
                                              int documentoAnulado)
        {
            string documentoNome = sDocumentoSigla;

            // Only a negative number adds the marker. A number of 0 does not.
            if (documentoNumero < 0)
                documentoNome = documentoNome + " " + Util.DBUtils.GetResourceString("NotIssued_Short", "NE");

            // Appended even when the issue number is empty or null. A null appends nothing, and
            // the result then ends with a space.
            documentoNome = documentoNome + " " + sDocumentoNumeroEmissao;

            if (documentoAnulado > 0)
                documentoNome = documentoNome + " ( " + Util.DBUtils.GetResourceString("Annulled", "Anulado") + " ) ";

            return documentoNome;
        }
        /// <summary>
        /// Asks the data layer to format the issue number from the document number, the year as
        /// text, a format code and the series letter. It stores the result on the object and
        /// returns the same string.
        /// </summary>
        public static string GetDocumentIssuedNumber(ref Documento documento, int iNumberFormat)
        {
            documento.NumeroEmissao = DocumentoDataAccess.GetDocumentIssuedNumber(documento.DocumentoNumero,
                                                                                  documento.Ano.ToString(),
                                                                                  iNumberFormat,
                                                                                  documento.SerieLetra);
            return documento.NumeroEmissao;
        }
        /// <summary>
        /// Reads the emission date, year, issue-number text and LastDataEmissao for one document.
        /// The outputs start at MinValue, 0 and empty, and keep those values when no row or NULL
        /// columns come back. With several rows the last row wins.
        /// </summary>
        public static void CheckInfo(int iIDDocumento,
                                     out DateTime dtDocumentoDataEmissao,
                                     out int iDocumentoAno,
                                     out string strNumDoc,
                                     out DateTime dtLastDataEmissao)
        {
            dtDocumentoDataEmissao = DateTime.MinValue;
            iDocumentoAno = 0;
            strNumDoc = string.Empty;
            dtLastDataEmissao = DateTime.MinValue;

            // The using block closes the reader even when a cast fails partway through a row.
            using (IDataReader dr = DocumentoDataAccess.CheckInfo(iIDDocumento))
            {
                while (dr.Read())
                {
                    if (!dr.IsDBNull(dr.GetOrdinal("DocumentoDataEmissao")))
                        dtDocumentoDataEmissao = dr.GetDateTime(dr.GetOrdinal("DocumentoDataEmissao"));
                    if (!dr.IsDBNull(dr.GetOrdinal("DocumentoAno")))
                        iDocumentoAno = dr.GetInt32(dr.GetOrdinal("DocumentoAno"));
                    if (!dr.IsDBNull(dr.GetOrdinal("DocumentoNumeroEmissao")))
                        strNumDoc = dr.GetString(dr.GetOrdinal("DocumentoNumeroEmissao"));
                    if (!dr.IsDBNull(dr.GetOrdinal("LastDataEmissao")))
                        dtLastDataEmissao = dr.GetDateTime(dr.GetOrdinal("LastDataEmissao"));
                }
            }
        }

        /// <summary>
        /// Returns the InfoAssinar text and the emission date of a document. It returns an empty
        /// string and MinValue when they are missing.
        /// </summary>
        public static string GetInfoParaAssinar(int iIDDocumento, out DateTime dtDataEmissao)
        {
            string strInfoParaAssinar = string.Empty;
            dtDataEmissao = DateTime.MinValue;

            using (IDataReader dr = DocumentoDataAccess.GetInfoParaAssinar(iIDDocumento))
            {
                while (dr.Read())
                {
                    if (!dr.IsDBNull(dr.GetOrdinal("InfoAssinar")))
                        strInfoParaAssinar = dr.GetString(dr.GetOrdinal("InfoAssinar"));
                    if (!dr.IsDBNull(dr.GetOrdinal("DataEmissao")))
                        dtDataEmissao = dr.GetDateTime(dr.GetOrdinal("DataEmissao"));
                }
            }

            return strInfoParaAssinar;
        }

        /// <summary>
        /// Stores a signature with its certification id and key version. For a non-empty signature,
        /// ids of 0 or below become 1, so (9, 0, -1, "x") is stored with 1 and 1. With a null or
        /// empty signature the ids pass through as given. The write joins an ambient transaction
        /// when one exists.
        /// </summary>
        public static void SetAssinatura(int iIDDocumento, int iIDCertificacao, int iCertificacaoChaveVersao, string sDocAssinatura)
        {
            if (!string.IsNullOrEmpty(sDocAssinatura))
            {
                if (iIDCertificacao <= 0)
                    iIDCertificacao = 1;

                if (iCertificacaoChaveVersao <= 0)
                    iCertificacaoChaveVersao = 1;
            }

            ConnectionManager connManager = ConnectionManager.GetInstance();
            if (connManager.Transaction == null)
            {
                DocumentoDataAccess.SetAssinatura(iIDDocumento, iIDCertificacao, iCertificacaoChaveVersao, sDocAssinatura);
            }
            else
            {
                DocumentoDataAccess.SetAssinatura(connManager.DBInstance(), connManager.Transaction, iIDDocumento, iIDCertificacao, iCertificacaoChaveVersao, sDocAssinatura);
            }
        }

        /// <summary>
        /// Takes a database lock on the document row and keeps it open in ConnLock and TransLock
        /// for later updates, issuing or annulling. It returns at once when the document is already
        /// locked with a live transaction. Errors are not rethrown: on failure the transaction is
        /// disposed, the connection closed and Locked set to false. Callers must therefore check
        /// Locked.
        /// </summary>
        public static void LockDocumento(ref Documento registo)
        {
            if (registo.Locked && registo.TransLock != null)
                return;

            ConnectionManager connManager = ConnectionManager.GetInstance();
            // The lock connection is created from the database directly rather than taken from the
            // manager, so it belongs to the document.
            Microsoft.Practices.EnterpriseLibrary.Data.Database db = connManager.DBInstance();

            IDataReader dr = null;

            try
            {
                // An existing lock connection is reused, including one closed by an earlier failed
                // attempt.
                if (registo.ConnLock == null)
                    registo.ConnLock = db.CreateConnection();
                // A new repeatable-read transaction is started only when the document has none.
                // The connection is opened first if needed.
                if (registo.TransLock == null)
                {
                    if (registo.ConnLock.State != System.Data.ConnectionState.Open)
                        registo.ConnLock.Open();
                    registo.TransLock = registo.ConnLock.BeginTransaction(System.Data.IsolationLevel.RepeatableRead);
                }

                // The update sets a column to its own value, so no data changes. It still has to
                // acquire a write lock on the row, which waits behind any other transaction
                // holding that row.
                DbCommand dbCommand = db.GetSqlStringCommand("Update doc_documento set TipoDocumentoID = TipoDocumentoID where documentoid = @DocumentoID");
                db.AddInParameter(dbCommand, "@DocumentoID", DbType.Int32, registo.IDDocumento);
                db.ExecuteNonQuery(dbCommand, registo.TransLock);

                // Committing ends the first transaction and releases its write lock. A fresh
                // repeatable-read transaction then takes its place on the same connection.
                registo.TransLock.Commit();
                registo.TransLock.Dispose();
                registo.TransLock = null;
                registo.TransLock = registo.ConnLock.BeginTransaction(System.Data.IsolationLevel.RepeatableRead);

                // Transaction on LOCK level used on object create/edit when not commited
                // SELECT document row as Locked in DB and close reader, this should not close transaction.
                DbCommand dbCommand2 = db.GetSqlStringCommand("Select * from doc_documento where documentoid = @DocumentoID" +
                    " Select documentoLinhaID from doc_documentolinha where documentoid=@DocumentoID");
                // The batch reads the header row and the ids of its lines. Under repeatable read,
                // rows that have been read are held against changes by other transactions until
                // TransLock ends.
                db.AddInParameter(dbCommand2, "@DocumentoID", DbType.Int32, registo.IDDocumento);
                dr = db.ExecuteReader(dbCommand2, registo.TransLock);
                // Only the first row of the first result is read before the reader closes. Closing
                // the reader leaves the transaction open.
                dr.Read();
                dr.Close();

                // Set only after every step above has succeeded.
                registo.Locked = true;
            }
            catch
            {
                // Closes a reader left open by a failure, so the connection can be closed below.
                if (dr != null && !dr.IsClosed)
                    dr.Close();

                if (registo.TransLock != null)
                {
                    registo.TransLock.Dispose();
                    registo.TransLock = null;
                }

                // The lock connection is closed but kept on the object. A later LockDocumento
                // reuses and reopens it.
                if (registo.ConnLock.State != System.Data.ConnectionState.Closed)
                    registo.ConnLock.Close();

                registo.Locked = false;
            }

            // Clears the manager's ambient state, whatever it held on entry, so later calls start
            // without a transaction.
            connManager.Transaction = null;
            connManager.Connection = null;
        }
        /// <summary>
        /// Releases the lock. Disposing the uncommitted transaction ends it without a commit and
        /// frees its row locks. The connection is then closed, disposed and detached. Work done in
        /// TransLock that was not committed is lost. When nothing is locked, the only effect is
        /// that Locked becomes false.
        /// </summary>
        public static void UnlockDocumento(ref Documento registo)
        {
            // NOTE: Lock transaction object should only be commited ot rolled back in ConnectionManager object.
            //       Removed try-catch due to removal of transaction processing
            if (registo.TransLock != null)
            {
                registo.TransLock.Dispose();
                registo.TransLock = null;
            }

            if (registo.ConnLock != null)
            {
                if (registo.ConnLock.State != System.Data.ConnectionState.Closed)
                    registo.ConnLock.Close();
                registo.ConnLock.Dispose();
                registo.ConnLock = null;
            }

            registo.Locked = false;
        }

        /// <summary>
        /// Returns the Name column of every row in reader order. An empty result gives an empty
        /// array.
        /// </summary>
        public static string[] GetAllResponsibleByIDHCCDocument(int IDDocument)
        {
            List<String> lNames = new List<string>();
            using (IDataReader r = DocumentoDataAccess.GetAllResponsibleByIDHCCDocument(IDDocument))
            {
                while (r.Read())
                {
                    lNames.Add(r.GetString(r.GetOrdinal("Name")));
                }
            }
            return lNames.ToArray();
        }
        /// <summary>
        /// Returns the data layer's DataSet as is.
        /// </summary>
        public static DataSet GetAllHCCDocuments()
        {
            return DocumentoDataAccess.GetAllHCCDocuments();
        }

        /// <summary>
        /// Same shape as GetAllResponsibleByIDHCCDocument, using a different data-layer query.
        /// </summary>
        public static string[] GetPatientEntitiesByIDHCCDocument(int IDDocument)
        {
            List<String> lNames = new List<string>();
            using (IDataReader r = DocumentoDataAccess.GetPatientEntitiesByIDHCCDocument(IDDocument))
            {
                while (r.Read())
                {
                    lNames.Add(r.GetString(r.GetOrdinal("Name")));
                }
            }
            return lNames.ToArray();
        }

        /// <summary>
        /// Builds an HCCDocument from the rows for the key. IDHCCDocument is set only inside the
        /// loop, so when no row comes back the returned object keeps its default id.
        /// </summary>
        public static HCCDocument LoadHCCDocument(int documentoID)
        {
            HCCDocument registo = new HCCDocument();

            using (IDataReader dr = DocumentoDataAccess.LoadHCCDocument(documentoID))
            {
                while (dr.Read())
                {
                    registo.IDHCCDocument = documentoID;
                    if (!dr.IsDBNull(dr.GetOrdinal("EnterNumber")))
                        registo.EnterNumber = dr.GetInt32(dr.GetOrdinal("EnterNumber"));
                    if (!dr.IsDBNull(dr.GetOrdinal("EnterDate")))
                        registo.EnterDate = dr.GetDateTime(dr.GetOrdinal("EnterDate"));
                    if (!dr.IsDBNull(dr.GetOrdinal("IDWObjectStatus")))
                        registo.IDWObjectStatus = dr.GetInt32(dr.GetOrdinal("IDWObjectStatus"));
                    if (!dr.IsDBNull(dr.GetOrdinal("IDKLCase")))
                        registo.IDKLCase = dr.GetInt32(dr.GetOrdinal("IDKLCase"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Date")))
                        registo.Date = dr.GetDateTime(dr.GetOrdinal("Date"));
                    if (!dr.IsDBNull(dr.GetOrdinal("AssistenceDate")))
                        registo.AssistenceDate = dr.GetDateTime(dr.GetOrdinal("AssistenceDate"));
                    if (!dr.IsDBNull(dr.GetOrdinal("EndAssistenceDate")))
                        registo.EndAssistenceDate = dr.GetDateTime(dr.GetOrdinal("EndAssistenceDate"));
                    if (!dr.IsDBNull(dr.GetOrdinal("PrescriptionDate")))
                        registo.PrescriptionDate = dr.GetDateTime(dr.GetOrdinal("PrescriptionDate"));
                    if (!dr.IsDBNull(dr.GetOrdinal("CancelDate")))
                        registo.CancelDate = dr.GetDateTime(dr.GetOrdinal("CancelDate"));
                    if (!dr.IsDBNull(dr.GetOrdinal("AssistenceCause")))
                        registo.AssistenceCause = dr.GetString(dr.GetOrdinal("AssistenceCause"));
                    if (!dr.IsDBNull(dr.GetOrdinal("IDParent")))
                        registo.IDParent = dr.GetInt32(dr.GetOrdinal("IDParent"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Notes")))
                        registo.Notes = dr.GetString(dr.GetOrdinal("Notes"));

                }
            }

            return registo;
        }
        #region Faturas

            /// <summary>
            /// Reads invoices for a folder from a separately named database instance, passing the
            /// filter text and user name through.
            /// </summary>
            public static DataSet GetAllInvoicesByIDKLFolder(int iIDKLFolder, string sFilter, string sUserName)
            {
                return DocumentoDataAccess.GetAllInvoicesByIDKLFolder(ConnectionManager.GetInstance().DBInstance("FensatiaGest002"), iIDKLFolder, sFilter, sUserName);
            }

            /// <summary>
            /// Loads documents for a folder and links table 0 to table 1 on the pair
            /// CCTipoDocumentoID and SerieID. Adding the relation also adds a unique constraint on
            /// the parent pair and a foreign key on the child pair. Duplicate parent pairs or child
            /// rows without a parent therefore make Relations.Add throw.
            /// </summary>
            public static DataSet GetAllDocumentsByIDKLFolder(int iIDKLFolder, bool withAccounting, bool disponivelPT)
            {
                DataSet ds = DocumentoDataAccess.GetAllDocumentsByIDKLFolder(iIDKLFolder, withAccounting, disponivelPT);

                // Every document DataSet built in this class uses the relation name DR_Document.
                string sRelationName = "DR_Document";
                DataColumn[] dcParentColumns = new DataColumn[] {ds.Tables[0].Columns["CCTipoDocumentoID"],
                                                                 ds.Tables[0].Columns["SerieID"]};

                DataColumn[] dcChildColumns = new DataColumn[] { ds.Tables[1].Columns["CCTipoDocumentoID"],
                                                                 ds.Tables[1].Columns["SerieID"] };


                // The relation is constructed here but added only after acronym translation has
                // run on the same DataSet.
                DataRelation drDocument = new DataRelation(sRelationName, dcParentColumns, dcChildColumns);
                // translate the Document Table
                OBROTRA.Util.DBUtils.DSTranslateFK(ref ds, "Document_Acronym", "SerieID", "CCTipoDocumentoID", "Documento");

                ds.Relations.Add(drDocument);

                return ds;

            }
            /// <summary>
            /// Same as the overload above, with an added bIssue filter passed to the data layer.
            /// </summary>
            public static DataSet GetAllDocumentsByIDKLFolder(int iIDKLFolder, bool bIssue, bool withAccounting, bool disponivelPT)
            {
                DataSet ds = DocumentoDataAccess.GetAllDocumentsByIDKLFolder(iIDKLFolder, bIssue, withAccounting, disponivelPT);

                string sRelationName = "DR_Document";
                DataColumn[] dcParentColumns = new DataColumn[] {ds.Tables[0].Columns["CCTipoDocumentoID"],
                                                                 ds.Tables[0].Columns["SerieID"]};

                DataColumn[] dcChildColumns = new DataColumn[] { ds.Tables[1].Columns["CCTipoDocumentoID"],
                                                                 ds.Tables[1].Columns["SerieID"] };


                DataRelation drDocument = new DataRelation(sRelationName, dcParentColumns, dcChildColumns);
                // translate the Document Table
                OBROTRA.Util.DBUtils.DSTranslateFK(ref ds, "Document_Acronym", "SerieID", "CCTipoDocumentoID", "Documento");

                ds.Relations.Add(drDocument);
                return ds;

            }

            /// <summary>
            /// Forwards folder, issue flag, type and culture key to the data layer.
            /// </summary>
            public static DataSet GetDocumentsByFolderAndTipoDoc(int iIDKLFolder, bool bIssue, int iTipoDocumentoID, string sCultureKey)
            {
                return DocumentoDataAccess.GetDocumentsByFolderAndTipoDoc(iIDKLFolder, bIssue, iTipoDocumentoID, sCultureKey);
            }
            
            /// <summary>
            /// Chooses the query by account type: 1 and 4 use the current-account query, and every
            /// other value uses the item-account query. Type 2, for example, goes to
            /// GetItemAccount.
            /// </summary>
            public static DataSet GetCurrentAccount(int iIDKLFolder, int iTipoContaID, string sCultueKey)
            {
                DataSet ds;
                if (iTipoContaID == 1 || iTipoContaID == 4) // Corrente ou Total
                    ds = DocumentoDataAccess.GetCurrentAccount(iIDKLFolder, iTipoContaID, sCultueKey);
                else
                    ds = DocumentoDataAccess.GetItemAccount(iIDKLFolder, iTipoContaID, sCultueKey);

                return ds;

            }

            /// <summary>
            /// Returns the integer the data layer produces for the folder and user, read from the
            /// separately named database instance.
            /// </summary>
            public static int GetAllDebtNotesByIDKLFolder(int iIDKLFolder, string sUserName)
            {
                return DocumentoDataAccess.GetAllDebtNotesByIDKLFolder(ConnectionManager.GetInstance().DBInstance("FensatiaGest002"), iIDKLFolder, sUserName);
            }

            /// <summary>
            /// Same as the debt-note call, for the invoice-receipt query.
            /// </summary>
            public static int GetAllInvoiceReceiptByIDKLFolder(int iIDKLFolder, string sUserName)
            {
                return DocumentoDataAccess.GetAllInvoiceReceiptByIDKLFolder(ConnectionManager.GetInstance().DBInstance("FensatiaGest002"), iIDKLFolder, sUserName);
            }

            /// <summary>
            /// The enum is passed as its underlying integer value.
            /// </summary>
            public static DataSet GetBalanceByIDEntityCustomer(OBROTRA.Util.Enums.EnumContaCorrenteTipo balanceType, int iIDEntity, int iCompanyID)
            {
                return DocumentoDataAccess.GetBalanceByIDEntityCustomer((int)balanceType, iIDEntity, iCompanyID);
            }


            /// <summary>
            /// Reads the authentication and certificate fields for transport guides from the first
            /// row only. With no row, the returned object holds only its defaults. NULL columns
            /// leave the matching property unset.
            /// </summary>
            public static Autenticacao getEGuiaTransporteAutenticacao()
            {
                Autenticacao autenticacao = new Autenticacao();

                using (IDataReader dr = DocumentoDataAccess.getEGuiaTransporteAutenticacao())
                {
                    // A single if rather than a loop, so rows after the first are ignored.
                    if (dr.Read())
                    {
                        if (!dr.IsDBNull(dr.GetOrdinal("AutenticacaoID")))
                            autenticacao.AutenticacaoID = Convert.ToInt32(dr.GetInt32(dr.GetOrdinal("AutenticacaoID")));
                        if (!dr.IsDBNull(dr.GetOrdinal("user")))
                            autenticacao.user = dr.GetString(dr.GetOrdinal("user"));
                        if (!dr.IsDBNull(dr.GetOrdinal("url")))
                            autenticacao.url = dr.GetString(dr.GetOrdinal("url")).ToString();
                        if (!dr.IsDBNull(dr.GetOrdinal("password")))
                            autenticacao.password = dr.GetString(dr.GetOrdinal("password"));
                        if (!dr.IsDBNull(dr.GetOrdinal("ChavePublica")))
                            autenticacao.ChavePublica = dr.GetString(dr.GetOrdinal("ChavePublica"));
                        if (!dr.IsDBNull(dr.GetOrdinal("Certificado")))
                            autenticacao.Certificado = dr.GetString(dr.GetOrdinal("Certificado")).ToString();
                        if (!dr.IsDBNull(dr.GetOrdinal("PassCertificado")))
                            autenticacao.PassCertificado = dr.GetString(dr.GetOrdinal("PassCertificado")).ToString();
                    }

                }



                return autenticacao;

            }

            /// <summary>
            /// Defaults withAccounting to true.
            /// </summary>
            public static DataSet GetDocumentsIssuedByEntityCustomerID(int iIDEntity,bool disponivelPT,string cultureKey, int iCompanyID)
            {
                return GetDocumentsIssuedByEntityCustomerID(iIDEntity, true, disponivelPT, cultureKey, iCompanyID);
            }
            /// <summary>
            /// Translates document acronyms first, then links table 0 to table 1 on
            /// CCTipoDocumentoID and SerieID. The relation constraints require unique parent pairs
            /// and a parent for every child pair.
            /// </summary>
            public static DataSet GetDocumentsIssuedByEntityCustomerID(int iIDEntity, bool withAccounting, bool disponivelPT, string cultureKey, int iCompanyID)
            {
                DataSet ds = DocumentoDataAccess.GetDocumentsIssuedByEntityCustomerID(iIDEntity, withAccounting, disponivelPT, cultureKey, iCompanyID);
                // translate the Document Table
                OBROTRA.Util.DBUtils.DSTranslateFK(ref ds, "Document_Acronym", "SerieID", "CCTipoDocumentoID", "Documento");

                String relationName = "DR_Document";
                DataColumn[] parentColumn = new DataColumn[] {
                                                                ds.Tables[0].Columns["CCTipoDocumentoID"],
                                                                ds.Tables[0].Columns["SerieID"]
                                                             };

                DataColumn[] childColumn = new DataColumn[] {
                                                                ds.Tables[1].Columns["CCTipoDocumentoID"],
                                                                ds.Tables[1].Columns["SerieID"]
                                                            };


                DataRelation relDocument = new DataRelation(relationName, parentColumn, childColumn);

                ds.Relations.Add(relDocument);

                return ds;

            }
            /// <summary>
            /// Defaults withAccounting to true.
            /// </summary>
            public static DataSet GetDocumentsNotIssuedByEntityCustomerID(int iIDEntity, bool disponivelPT, string cultureKey, int iCompanyID)
            {
                return GetDocumentsNotIssuedByEntityCustomerID(iIDEntity, true, disponivelPT, cultureKey, iCompanyID);
            }
            /// <summary>
            /// Same build as the issued variant, for documents not yet issued: translation, then
            /// the two-column DR_Document relation.
            /// </summary>
            public static DataSet GetDocumentsNotIssuedByEntityCustomerID(int iIDEntity, bool withAccounting, bool disponivelPT, string cultureKey, int iCompanyID)
            {
                DataSet ds = DocumentoDataAccess.GetDocumentsNotIssuedByEntityCustomerID(iIDEntity, withAccounting, disponivelPT, cultureKey, iCompanyID);
                // translate the Document Table
                OBROTRA.Util.DBUtils.DSTranslateFK(ref ds, "Document_Acronym", "SerieID", "CCTipoDocumentoID", "Documento");

                String relationName = "DR_Document";
                DataColumn[] parentColumn = new DataColumn[]{ds.Tables[0].Columns["CCTipoDocumentoID"],
                                                             ds.Tables[0].Columns["SerieID"]};

                DataColumn[] childColumn = new DataColumn[]{ds.Tables[1].Columns["CCTipoDocumentoID"],
                                                            ds.Tables[1].Columns["SerieID"]};


                DataRelation relDocument = new DataRelation(relationName, parentColumn, childColumn);
                
                ds.Relations.Add(relDocument);

                return ds;


            }
            /// <summary>
            /// Links folder table 0 to table 1 on IDKLFolder as DR_IDKLFolder, with the same
            /// uniqueness and matching rules on that single column.
            /// </summary>
            public static DataSet GetBalanceFolderByIDEntityCustomer(OBROTRA.Util.Enums.EnumContaCorrenteTipo balanceType, int iIDEntity, int iCompanyID)
            {
                DataSet ds;

                ds = DocumentoDataAccess.GetBalanceFolderByIDEntityCustomer((int)balanceType, iIDEntity, iCompanyID);

                DataRelation relFolder = new DataRelation("DR_IDKLFolder", ds.Tables[0].Columns["IDKLFolder"], ds.Tables[1].Columns["IDKLFolder"]);
                ds.Relations.Add(relFolder);

                return ds;
            }
            /// <summary>
            /// Uses the current UI culture name as the culture key.
            /// </summary>
            public static DataSet GetInAdvanceDocumentByEntityCustomerID(int iIDEntity, bool disponivelPT, int iCompanyID)
            {
                return GetInAdvanceDocumentByEntityCustomerID(iIDEntity, OBROTRA.Util.ResourcesManager.CurrentCulture.Name, disponivelPT, iCompanyID);
            }
            /// <summary>
            /// Same translation and two-column relation as the issued-documents build.
            /// </summary>
            public static DataSet GetInAdvanceDocumentByEntityCustomerID(int iIDEntity, string sCultureKey, bool disponivelPT, int iCompanyID)
            {
                DataSet ds = DocumentoDataAccess.GetInAdvanceDocumentByEntityCustomerID(iIDEntity, sCultureKey, disponivelPT, iCompanyID);
                // translate the Document Table
                OBROTRA.Util.DBUtils.DSTranslateFK(ref ds, "Document_Acronym", "SerieID", "CCTipoDocumentoID", "Documento");

                String relationName = "DR_Document";
                DataColumn[] parentColumn = new DataColumn[] { 
                                                                ds.Tables[0].Columns["CCTipoDocumentoID"],
                                                                ds.Tables[0].Columns["SerieID"]
                                                             };

                DataColumn[] childColumn = new DataColumn[] { 
                                                                ds.Tables[1].Columns["CCTipoDocumentoID"] ,
                                                                ds.Tables[1].Columns["SerieID"]
                                                            };


                DataRelation relDocument = new DataRelation(relationName, parentColumn, childColumn);

                ds.Relations.Add(relDocument);

                return ds;
            }

            /// <summary>
            /// Returns the data layer's DataSet of overdue items for the entity and company.
            /// </summary>
            public static DataSet GetFinanceOverdueByIDEntity(int iIDEntity, string currentCulture, int iCompanyID)
            {
                return DocumentoDataAccess.GetFinanceOverdueByIDEntity(iIDEntity, currentCulture, iCompanyID);
            }
            /// <summary>
            /// Counterpart returning the items that are not yet overdue.
            /// </summary>
            public static DataSet GetFinanceNotOverdueByIDEntity(int iIDEntity, string currentCulture, int iCompanyID)
            {
                return DocumentoDataAccess.GetFinanceNotOverdueByIDEntity(iIDEntity, currentCulture, iCompanyID);
            }


            /// <summary>
            /// Forwards the flag and culture key. No relation is added.
            /// </summary>
            public static DataSet GetDocumentDebit(bool disponivelPT, string cultureKey)
            {
                return DocumentoDataAccess.GetDocumentDebit(disponivelPT, cultureKey);
            }
            /// <summary>
            /// Creates a document from a fee and returns the integer from the data layer. The
            /// expenses clause text and flags are passed through unchanged.
            /// </summary>
            public static int NewByFeeID(int clienteID, int iIDFee, int iTipoDocumentoID, string sExpensesInClause, bool bExpensesLineWithDate, int serieID, int companyID, int idCurrency, decimal exchange)
            {
                return DocumentoDataAccess.NewByFeeID(clienteID, iIDFee, iTipoDocumentoID, sExpensesInClause, bExpensesLineWithDate, serieID, companyID, idCurrency, exchange);
            }
            /// <summary>
            /// Creates a document from tasks, forwarding the task and expenses clause texts and
            /// flags unchanged.
            /// </summary>
            public static int NewByTasks(int clienteID, int iTipoDocumentoID, string sTasksInClause, bool bValueInTasks, string sLineDescritionWithValue, string sExpensesInClause, bool bExpensesLineWithDate, int serieID, int companyID, int idCurrency, decimal exchange)
            {
                return DocumentoDataAccess.NewByTasks(clienteID, iTipoDocumentoID, sTasksInClause, bValueInTasks, sLineDescritionWithValue, sExpensesInClause, bExpensesLineWithDate, serieID, companyID, idCurrency, exchange);
            }       

            #endregion
            #region Fornecedor

            /// <summary>
            /// Supplier balance, with the enum passed as its integer value.
            /// </summary>
            public static DataSet GetBalanceByIDEntitySupplier(OBROTRA.Util.Enums.EnumContaCorrenteTipo balanceType, int iIDEntity)
            {
                return DocumentoDataAccess.GetBalanceByIDEntitySupplier((int)balanceType, iIDEntity);
            }

            /// <summary>
            /// Supplier variant: a one-column relation on CCTipoDocumentoID and no acronym
            /// translation. The parent values must be unique for Relations.Add to succeed.
            /// </summary>
            public static DataSet GetDocumentsIssuedByEntitySupplierID(int iIDEntity)
            {
                DataSet ds;

                ds = DocumentoDataAccess.GetDocumentsIssuedByEntitySupplierID(iIDEntity);

                DataRelation relDocument = new DataRelation("DR_Document", ds.Tables[0].Columns["CCTipoDocumentoID"], ds.Tables[1].Columns["CCTipoDocumentoID"]);
                ds.Relations.Add(relDocument);

                return ds;
            }
            /// <summary>
            /// Same as the issued supplier variant, for documents not yet issued.
            /// </summary>
            public static DataSet GetDocumentsNotIssuedByEntitySupplierID(int iIDEntity)
            {
                DataSet ds;

                ds = DocumentoDataAccess.GetDocumentsNotIssuedByEntitySupplierID(iIDEntity);

                DataRelation relDocument = new DataRelation("DR_Document", ds.Tables[0].Columns["CCTipoDocumentoID"], ds.Tables[1].Columns["CCTipoDocumentoID"]);
                ds.Relations.Add(relDocument);

                return ds;
            }

        #endregion
        #region e-factura

            #region exporta e-factura
                /// <summary>
                /// Maps the movement-document header for one document from the first row only. With
                /// no row, the object keeps its defaults.
                /// </summary>
                public static MovementDocument DocumentoGetMovementDocument(int DocumentoID)
                {


                    MovementDocument md = new MovementDocument();

                    using (IDataReader dr = DocumentoDataAccess.DocumentoGetMovementDocument(DocumentoID))
                    {
                        if (dr.Read())
                        {
                            if (!dr.IsDBNull(dr.GetOrdinal("NIFEmitente")))
                                md.NIFEmitente = dr.GetString(dr.GetOrdinal("NIFEmitente"));
                            if (!dr.IsDBNull(dr.GetOrdinal("CompanyName")))
                                md.CompanyName = dr.GetString(dr.GetOrdinal("CompanyName"));
                            if (!dr.IsDBNull(dr.GetOrdinal("AddressDetail")))
                                md.AddressDetail = dr.GetString(dr.GetOrdinal("AddressDetail"));
                            if (!dr.IsDBNull(dr.GetOrdinal("City")))
                                md.City = dr.GetString(dr.GetOrdinal("City"));
                            if (!dr.IsDBNull(dr.GetOrdinal("PostalCode")))
                                md.PostalCode = dr.GetString(dr.GetOrdinal("PostalCode"));
                            if (!dr.IsDBNull(dr.GetOrdinal("Country")))
                                md.Country = dr.GetString(dr.GetOrdinal("Country"));
                            if (!dr.IsDBNull(dr.GetOrdinal("DocumentoID")))
                                md.DocumentoID = dr.GetInt32(dr.GetOrdinal("DocumentoID"));
                            if (!dr.IsDBNull(dr.GetOrdinal("DocumentNumber")))
                                md.DocumentNumber = dr.GetString(dr.GetOrdinal("DocumentNumber"));
                            if (!dr.IsDBNull(dr.GetOrdinal("ATDocCodeID")))
                                md.ATDocCodeID = dr.GetString(dr.GetOrdinal("ATDocCodeID"));
                            if (!dr.IsDBNull(dr.GetOrdinal("MovementStatus")))
                                md.MovementStatus = dr.GetString(dr.GetOrdinal("MovementStatus"));
                            if (!dr.IsDBNull(dr.GetOrdinal("MovementDate")))
                                md.MovementDate = dr.GetDateTime(dr.GetOrdinal("MovementDate"));
                            if (!dr.IsDBNull(dr.GetOrdinal("MovementType")))
                                md.MovementType = dr.GetString(dr.GetOrdinal("MovementType"));
                            if (!dr.IsDBNull(dr.GetOrdinal("CustomerTaxID")))
                                md.CustomerTaxID = dr.GetString(dr.GetOrdinal("CustomerTaxID"));
                            if (!dr.IsDBNull(dr.GetOrdinal("SupplierTaxID")))
                                md.SupplierTaxID = dr.GetString(dr.GetOrdinal("SupplierTaxID"));
                            if (!dr.IsDBNull(dr.GetOrdinal("CustomerName")))
                                md.CustomerName = dr.GetString(dr.GetOrdinal("CustomerName"));
                            if (!dr.IsDBNull(dr.GetOrdinal("CustomerAddress_AddressDetail")))
                                md.CustomerAddress_AddressDetail = dr.GetString(dr.GetOrdinal("CustomerAddress_AddressDetail"));
                            if (!dr.IsDBNull(dr.GetOrdinal("CustomerAddress_City")))
                                md.CustomerAddress_City = dr.GetString(dr.GetOrdinal("CustomerAddress_City"));
                            if (!dr.IsDBNull(dr.GetOrdinal("CustomerAddress_PostalCode")))
                                md.CustomerAddress_PostalCode = dr.GetString(dr.GetOrdinal("CustomerAddress_PostalCode"));
                            if (!dr.IsDBNull(dr.GetOrdinal("CustomerAddress_Country")))
                                md.CustomerAddress_Country = dr.GetString(dr.GetOrdinal("CustomerAddress_Country"));
                            if (!dr.IsDBNull(dr.GetOrdinal("AddressTo_AddressDetail")))
                                md.AddressTo_AddressDetail = dr.GetString(dr.GetOrdinal("AddressTo_AddressDetail"));
                            if (!dr.IsDBNull(dr.GetOrdinal("AddressTo_City")))
                                md.AddressTo_City = dr.GetString(dr.GetOrdinal("AddressTo_City"));
                            if (!dr.IsDBNull(dr.GetOrdinal("AddressTo_PostalCode")))
                                md.AddressTo_PostalCode = dr.GetString(dr.GetOrdinal("AddressTo_PostalCode"));
                            if (!dr.IsDBNull(dr.GetOrdinal("AddressTo_Country")))
                                md.AddressTo_Country = dr.GetString(dr.GetOrdinal("AddressTo_Country"));
                            if (!dr.IsDBNull(dr.GetOrdinal("AddressFrom_AddressDetail")))
                                md.AddressFrom_AddressDetail = dr.GetString(dr.GetOrdinal("AddressFrom_AddressDetail"));
                            if (!dr.IsDBNull(dr.GetOrdinal("AddressFrom_City")))
                                md.AddressFrom_City = dr.GetString(dr.GetOrdinal("AddressFrom_City"));
                            if (!dr.IsDBNull(dr.GetOrdinal("AddressFrom_PostalCode")))
                                md.AddressFrom_PostalCode = dr.GetString(dr.GetOrdinal("AddressFrom_PostalCode"));
                            if (!dr.IsDBNull(dr.GetOrdinal("AddressFrom_Country")))
                                md.AddressFrom_Country = dr.GetString(dr.GetOrdinal("AddressFrom_Country"));
                            if (!dr.IsDBNull(dr.GetOrdinal("MovementStartTime")))
                                md.MovementStartTime = dr.GetDateTime(dr.GetOrdinal("MovementStartTime"));
                            if (!dr.IsDBNull(dr.GetOrdinal("MovementEndTime")))
                                md.MovementEndTime = dr.GetDateTime(dr.GetOrdinal("MovementEndTime"));
                            if (!dr.IsDBNull(dr.GetOrdinal("VehicleID")))
                                md.VehicleID = dr.GetString(dr.GetOrdinal("VehicleID"));
                       



                        }
                    }

                    return md;

                }

                /// <summary>
                /// The nullable emission date is forwarded as is, so a null reaches the data layer.
                /// </summary>
                public static void DocumentoATGTInsert(int documentoID, DateTime? dataEmissao, DateTime dataSubmissao, string returnCode, string description,
                                                    string ATDocCodeID, string sDocumentStatus) 
                     {

                     DocumentoDataAccess.DocumentoATGTInsert( documentoID,  dataEmissao,  dataSubmissao,  returnCode,  description,
                                                    ATDocCodeID,  sDocumentStatus); 

                     }

                /// <summary>
                /// Forwards to DocumentoUpdateATDocCode. UpdateATDocCode below forwards the same
                /// arguments to a separate data-layer method.
                /// </summary>
                public static void DocumentoUpdateATDocCode(int documentoID, string ATDocCodeID)
                     {
                     DocumentoDataAccess.DocumentoUpdateATDocCode(documentoID, ATDocCodeID);

                     }

                public static void UpdateATDocCode(int DocumentoId, string ATDocCodeID)
                     {
                     DocumentoDataAccess.UpdateATDocCode( DocumentoId, ATDocCodeID);

                     }
                /// <summary>
                /// Writes only the emission date. CriaDocumentoAtDate calls it after a successful
                /// creation.
                /// </summary>
                public static void UpdateDataEmissao(int DocumentoId, DateTime dtEmissao)
                    {
                    DocumentoDataAccess.UpdateDataEmissao(DocumentoId, dtEmissao);

                    }
                


                /// <summary>
                /// Returns one line object per row, in reader order. An empty result gives an empty
                /// list.
                /// </summary>
                public static List<MovementDocumentLine> DocumentoGetMovementDocumentLines(int documentoID)
                {
                    List<MovementDocumentLine> lmdl = new List<MovementDocumentLine>();


                    using (IDataReader dr = DocumentoDataAccess.DocumentoGetMovementDocumentLines(documentoID))
                    {
                        while (dr.Read())
                        {
                            MovementDocumentLine mdl = new MovementDocumentLine();
                            if (!dr.IsDBNull(dr.GetOrdinal("DocumentoID")))
                                mdl.DocumentoID = dr.GetInt32(dr.GetOrdinal("DocumentoID"));
                            if (!dr.IsDBNull(dr.GetOrdinal("DocumentoLinhaID")))
                                mdl.DocumentoLinhaID = dr.GetInt32(dr.GetOrdinal("DocumentoLinhaID"));
                            if (!dr.IsDBNull(dr.GetOrdinal("ProductDescription")))
                                mdl.ProductDescription = dr.GetString(dr.GetOrdinal("ProductDescription"));
                            if (!dr.IsDBNull(dr.GetOrdinal("Quantity")))
                                mdl.Quantity = dr.GetDouble(dr.GetOrdinal("Quantity"));
                            if (!dr.IsDBNull(dr.GetOrdinal("UnitOfMeasure")))
                                mdl.UnitOfMeasure = dr.GetString(dr.GetOrdinal("UnitOfMeasure"));
                            if (!dr.IsDBNull(dr.GetOrdinal("UnitPrice")))
                                mdl.UnitPrice = dr.GetDecimal(dr.GetOrdinal("UnitPrice"));
                            // OrderDate is stored as short-date text in the current thread
                            // culture, so its format depends on the machine's culture settings.
                            if (!dr.IsDBNull(dr.GetOrdinal("OrderDate"))) 
                                mdl.OrderDate = dr.GetDateTime(dr.GetOrdinal("OrderDate")).ToShortDateString();

                            lmdl.Add(mdl);
                        }
                    }



                    return lmdl;
                }
                #endregion

            #region envia e-factura

                /// <summary>
                /// Returns one DocumentLine per row. Amount and tax values become text through
                /// ToString, which uses the current culture's decimal separator.
                /// </summary>
                public static List<BusinessObjects.Document.DocumentLine> DocumentLineDataRead(int idDocumento)
                {

                    List<BusinessObjects.Document.DocumentLine> documentLine = new List<BusinessObjects.Document.DocumentLine>();

                    using (IDataReader dr = DocumentoDataAccess.getLinhasDocumento(idDocumento))
                    {
                        while (dr.Read())
                        {
                            BusinessObjects.Document.DocumentLine docLine  = new BusinessObjects.Document.DocumentLine();
                             
                            if (!dr.IsDBNull(dr.GetOrdinal("TaxExemptionReason")))
                                docLine.TaxExemptionReason = dr.GetString(dr.GetOrdinal("TaxExemptionReason"));
                            if (!dr.IsDBNull(dr.GetOrdinal("AmountItemName")))
                                docLine.AmountItemName = dr.GetString(dr.GetOrdinal("AmountItemName"));
                            if (!dr.IsDBNull(dr.GetOrdinal("AmountItemValue")))
                                docLine.AmountItemValue = dr.GetDecimal(dr.GetOrdinal("AmountItemValue")).ToString();
                            if (!dr.IsDBNull(dr.GetOrdinal("TaxType")))
                                docLine.TaxType = dr.GetString(dr.GetOrdinal("TaxType"));
                            if (!dr.IsDBNull(dr.GetOrdinal("TaxCountryRegion")))
                                docLine.TaxCountryRegion = dr.GetString(dr.GetOrdinal("TaxCountryRegion"));
                            // TaxItemValue is read as a double, not a decimal, before it is turned
                            // into text.
                            if (!dr.IsDBNull(dr.GetOrdinal("TaxItemValue")))
                                docLine.TaxItemValue = dr.GetDouble(dr.GetOrdinal("TaxItemValue")).ToString();

                            documentLine.Add(docLine);

                        }
                    }
                    return documentLine;
                }
                /// <summary>
                /// Fills one invoice object. With several rows, later rows overwrite earlier
                /// values; with none, the object keeps its defaults. Money columns become strings
                /// through current-culture ToString.
                /// </summary>
                public static BusinessObjects.Document.DocumentInvoice DocumentDataRead(int idDocumento)
                {

                    BusinessObjects.Document.DocumentInvoice normalInvoice = new BusinessObjects.Document.DocumentInvoice();

                    using (IDataReader dr = DocumentoDataAccess.getDadosDocumento(idDocumento))
                    {

                        while (dr.Read())
                        {

                            if (!dr.IsDBNull(dr.GetOrdinal("NIFEmitente")))
                                normalInvoice.NIFEmitente = dr.GetString(dr.GetOrdinal("NIFEmitente"));

                            if (!dr.IsDBNull(dr.GetOrdinal("InvoiceNo")))
                                normalInvoice.invoiceNo = dr.GetString(dr.GetOrdinal("InvoiceNo")).ToString();
                            

                            if (!dr.IsDBNull(dr.GetOrdinal("InvoiceDate")))
                                normalInvoice.InvoiceDate = dr.GetDateTime(dr.GetOrdinal("InvoiceDate"));
                            if (!dr.IsDBNull(dr.GetOrdinal("InvoiceType")))
                                normalInvoice.InvoiceType = dr.GetString(dr.GetOrdinal("InvoiceType"));
                            if (!dr.IsDBNull(dr.GetOrdinal("NIFAdquirente")))
                                normalInvoice.NIFAdquirente = dr.GetString(dr.GetOrdinal("NIFAdquirente"));
                            if (!dr.IsDBNull(dr.GetOrdinal("TaxIDCountry")))
                                normalInvoice.TaxIDCountry = dr.GetString(dr.GetOrdinal("TaxIDCountry"));
                            if (!dr.IsDBNull(dr.GetOrdinal("TaxPayable")))
                                normalInvoice.TaxPayable =  dr.GetDecimal(dr.GetOrdinal("TaxPayable")).ToString();
                            if (!dr.IsDBNull(dr.GetOrdinal("NetTotal")))
                                normalInvoice.NetTotal = dr.GetDecimal(dr.GetOrdinal("NetTotal")).ToString();
                            if (!dr.IsDBNull(dr.GetOrdinal("GrossTotal")))
                                normalInvoice.GrossTotal = dr.GetDecimal(dr.GetOrdinal("GrossTotal")).ToString();
                            if (!dr.IsDBNull(dr.GetOrdinal("TotalCredit")))
                                normalInvoice.TotalCredit = dr.GetDecimal(dr.GetOrdinal("TotalCredit")).ToString();
                            if (!dr.IsDBNull(dr.GetOrdinal("TotalDebit")))
                                normalInvoice.TotalDebit = dr.GetDecimal(dr.GetOrdinal("TotalDebit")).ToString();
                            if (!dr.IsDBNull(dr.GetOrdinal("InvoiceStatus")))
                                normalInvoice.InvoiceStatus = dr.GetString(dr.GetOrdinal("InvoiceStatus")).ToString();


                        }

                    }

                    return normalInvoice;

                }

                #endregion



        #endregion
        /// <summary>
        /// The enum is passed as its integer value.
        /// </summary>
        public static DataSet GetBalanceJointByIDEntity(OBROTRA.Util.Enums.EnumContaCorrenteTipo balanceType, int idEntity)
        {
            return DocumentoDataAccess.GetBalanceJointByIDEntity((int)balanceType, idEntity);
        }
        /// <summary>
        /// FREEMIUM: Get number of document.
        /// </summary>
        /// <returns></returns>
        public static int CountDocument()
        {
            // FreeLimitExceeded below compares this count with 100 and returns true at 100 or
            // more. A count of 99 gives false.
            return DocumentoDataAccess.CountDocument();
        }
        /// <summary>
        /// FREEMIUM: Verify if free limit has been exceeded.
        /// </summary>
        /// <returns></returns>
        public static bool FreeLimitExceeded()
        {
            // FREEMIUM: Limit document creation
            return CountDocument() >= 100;
        }

		/// <summary>
		/// Adds a DR_Folder relation on IDKLFolder only when byFolder is set and exactly two tables
		/// came back. Otherwise the DataSet is returned as loaded.
		/// </summary>
		public static DataSet GetItemBalanceByIDEntityCustomer(int idEntity, bool byFolder, int iCompanyID)
		{
			DataSet ds = DocumentoDataAccess.GetItemBalanceByIDEntityCustomer(idEntity, byFolder, iCompanyID);
			if (byFolder && ds.Tables.Count == 2)
			{
				DataRelation relFolder = new DataRelation("DR_Folder", ds.Tables[0].Columns["IDKLFolder"], ds.Tables[1].Columns["IDKLFolder"]);
				ds.Relations.Add(relFolder);
			}
			return ds;
		}
    }
}
