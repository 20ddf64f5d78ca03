/*
 * Reads and writes document lines and their credit and VAT side rows through stored procedures run
 * on an Enterprise Library Database. The load methods clear their target DataTable before filling
 * it, so repeated loads replace rows instead of adding to them. Overloads without a Database get
 * one from ConnectionManager, and shorter Insert and Update overloads forward to the fullest
 * overload, filling every newer argument with a fixed default. Each single-row write takes an
 * optional DbTransaction: when it is null the command runs on its own, otherwise it joins the
 * caller's transaction, which the caller must commit or roll back. UpdateDataSet and DeleteDataSet
 * instead push a DataSet's pending row changes back through adapter-bound procedure commands.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.BusinessObjects;
using System.Linq;

namespace OBROTRA.DataAccess.Documento
{
    public class DocumentoLinhaDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Static Database resolved once, when the type is first used, from ConnectionManager's
        /// DBKSIInstance(); only the single-argument
        /// DocumentGetAvaliableCreditLineToInvoicingWizard overload reads it, while every other
        /// overload without a Database asks ConnectionManager for DBInstance() on each call.
        /// </summary>
        private static Database _dbOBROTRA = OBROTRA.Util.ConnectionManager.GetInstance().DBKSIInstance();

        /// <summary>
        /// 
        /// </summary>
        /// <param name="db"></param>
        /// <param name="ds"></param>
        /// <param name="documentoID"></param>
        public static void LoadDataSet(Database db, DataSet ds, int documentoID)
        {
            // Clearing first matters because LoadDataSet merges into an existing table: without
            // it, a second load for another document would leave the previous document's lines in
            // "DocumentLine". When the table does not exist yet, the load creates it.
            if (ds.Tables.Contains("DocumentLine"))
            {
                ds.Tables["DocumentLine"].Clear();
            }

            // The Database-based load methods fill tables named in English ("DocumentLine",
            // "DocumentLineVATSummary"), whereas the overloads without a Database and the batch
            // save methods use "DocumentoLinha" and "DocumentoLinhaResumoIVA". Callers must read
            // the table name that matches the overload they used.
            DbCommand comm = db.GetStoredProcCommand("spDocumentoLinhaSelectByDocumento");
            comm.CommandTimeout = OBROTRA.Util.ConnectionManager.GetInstance().CommandTimeOut;
            BaseDataAccess.SPAddInParameter(db, comm, "@DocumentoID", documentoID);
            // Only this load passes a culture key, taken from the name of ResourcesManager's
            // current culture at call time, so the same document can come back with different text
            // depending on the running thread's culture; the receipt and settlement-note loads
            // send no culture.
            BaseDataAccess.SPAddInParameter(db, comm, "@CultureKey", Util.ResourcesManager.CurrentCulture.Name);
            // Rows are loaded into the "DocumentLine" table of the caller's DataSet; this method
            // returns nothing, so results are read from ds afterwards.
            db.LoadDataSet(comm, ds, "DocumentLine");
        }

        /// <summary>
        /// Same clear-then-fill sequence as LoadDataSet, but it runs spDocumentoLinhaSelectByRecibo
        /// and sends no culture key; it writes into the same "DocumentLine" table, so calling it
        /// after LoadDataSet replaces those rows.
        /// </summary>
        public static void LoadReciboDataSet(Database db, DataSet ds, int documentoID)
        {
            if (ds.Tables.Contains("DocumentLine"))
            {
                ds.Tables["DocumentLine"].Clear();
            }

            // Only these load commands set CommandTimeout from ConnectionManager in this class;
            // the other commands built here leave the timeout untouched.
            DbCommand comm = db.GetStoredProcCommand("spDocumentoLinhaSelectByRecibo");
            comm.CommandTimeout = OBROTRA.Util.ConnectionManager.GetInstance().CommandTimeOut;
            BaseDataAccess.SPAddInParameter(db, comm, "@DocumentoID", documentoID);
            db.LoadDataSet(comm, ds, "DocumentLine");
        }

        /// <summary>
        /// Settlement-note variant of the same pattern: it clears and refills "DocumentLine" from
        /// spDocumentoLinhaSelectByNotaLiquidacao using only the document id.
        /// </summary>
        public static void LoadNotaLiquidacaoDataSet(Database db, DataSet ds, int documentoID)
        {
            if (ds.Tables.Contains("DocumentLine"))
            {
                ds.Tables["DocumentLine"].Clear();
            }

            DbCommand comm = db.GetStoredProcCommand("spDocumentoLinhaSelectByNotaLiquidacao");
            comm.CommandTimeout = OBROTRA.Util.ConnectionManager.GetInstance().CommandTimeOut;
            BaseDataAccess.SPAddInParameter(db, comm, "@DocumentoID", documentoID);
            db.LoadDataSet(comm, ds, "DocumentLine");
        }

        /// <summary>
        /// Fills a separate "DocumentLineVATSummary" table, so it can be loaded next to
        /// "DocumentLine" in the same DataSet without either clearing the other.
        /// </summary>
        public static void LoadResumoIvaDataSet(Database db, DataSet ds, int documentoID)
        {
            if (ds.Tables.Contains("DocumentLineVATSummary"))
            {
                ds.Tables["DocumentLineVATSummary"].Clear();
            }

            DbCommand comm = db.GetStoredProcCommand("spDocumentoLinhaGetResumoIVA");
            comm.CommandTimeout = OBROTRA.Util.ConnectionManager.GetInstance().CommandTimeOut;
            BaseDataAccess.SPAddInParameter(db, comm, "@DocumentoID", documentoID);
            db.LoadDataSet(comm, ds, "DocumentLineVATSummary");
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="db"></param>
        /// <param name="documentolinhaID"></param>
        /// <returns></returns>
        public static IDataReader Get(Database db, int documentolinhaID)
        {
            // No CommandTimeout is set here, unlike the load methods.
            DbCommand comm = db.GetStoredProcCommand("spDocumentoLinhaGet");
            BaseDataAccess.SPAddInParameter(db, comm, "@DocumentoLinhaID", documentolinhaID);
            // The reader comes from BaseDataAccess.SQLExecuteReader; the caller owns it and must
            // close or dispose it, because an open data reader keeps its connection busy.
            return BaseDataAccess.SQLExecuteReader(db, comm);
        }

        /// <summary>
        /// Actualiza a linha do documento
        /// </summary>
        /// <param name="db"></param>
        /// <param name="documentoLinhaID"></param>
        /// <param name="documentoID"></param>
        /// <param name="numeroLinha"></param>
        /// <param name="prodID"></param>
        /// <param name="referencia"></param>
        /// <param name="descricao"></param>
        /// <param name="unidadeID"></param>
        /// <param name="quantidade"></param>
        /// <param name="panterior"></param>
        /// <param name="moedaId"></param>
        /// <param name="prVendaMoeda"></param>
        /// <param name="cambioEur"></param>
        /// <param name="prVendaEur"></param>
        /// <param name="desconto"></param>
        /// <param name="ivaID"></param>
        /// <param name="ivaTaxa"></param>
        /// <param name="ivaIncluido"></param>
        /// <param name="prodVasilhameID"></param>
        /// <param name="prodVasReferencia"></param>
        /// <param name="prodVasilhameNome"></param>
        /// <param name="caixas"></param>
        /// <param name="documentoAnteriorID"></param>
        /// <param name="linhaAnteriorID"></param>
        /// <param name="composto"></param>
        /// <param name="loteID"></param>
        /// <param name="dossierID"></param>
        /// <param name="klRegistoID"></param>
        /// <param name="IVAMotivoIsencao"></param>
        /// <param name="CodigoIsencaoIVA"></param>
        /// <param name="Credito"></param>
        public static void Update(Database db, int documentoLinhaID, int documentoID, int numeroLinha, int prodID, string referencia, string descricao, int unidadeID, double quantidade, double panterior, int moedaId,
                                    decimal prVendaMoeda, decimal cambioEur, decimal prVendaEur, double desconto, int ivaID, double ivaTaxa, int ivaIncluido, int prodVasilhameID, string prodVasReferencia, string prodVasilhameNome,
                                    double caixas, int documentoAnteriorID, int linhaAnteriorID, bool composto, int loteID, int dossierID,
                                    int klRegistoID, string IVAMotivoIsencao, string CodigoIsencaoIVA, bool Credito)
        {
            // Forwards with no transaction and fixed defaults for the withholding and extra
            // fields: retencaoId -1, retencaoActiva 0, retencaoTaxa 0, empty item legal and matter
            // reference, and 0 for the second-currency amount, so those columns are always
            // overwritten with these values by this overload.
            Update(db, null, documentoLinhaID, documentoID, numeroLinha, prodID, referencia, descricao, unidadeID, quantidade, panterior, moedaId,
                                 prVendaMoeda, cambioEur, prVendaEur, desconto, ivaID, ivaTaxa, ivaIncluido, prodVasilhameID, prodVasReferencia, prodVasilhameNome,
                                 caixas, documentoAnteriorID, linhaAnteriorID, composto, loteID, dossierID,
                                 klRegistoID, IVAMotivoIsencao, CodigoIsencaoIVA, Credito, -1, 0, 0, string.Empty, string.Empty, 0);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="db"></param>
        /// <param name="documentoLinhaID"></param>
        public static void Delete(Database db, int documentoLinhaID)
        {
            // Runs the delete outside any transaction by passing null to the transactional
            // overload.
            Delete(db, null, documentoLinhaID);
        }

        public static void Insert(Database db, DbTransaction trans, int documentoID, int numeroLinha, int prodID, string referencia,
                                string descricao, int unidadeID, double quantidade, double panterior, int moedaId, decimal prVendaMoeda,
                                decimal cambioEur, decimal prVendaEur, double desconto, int ivaID, double ivaTaxa, int ivaIncluido, int prodVasilhameID, string prodVasReferencia, string prodVasilhameNome,
                                double caixas, int documentoAnteriorID, int linhaAnteriorID, bool composto, int loteID, int idKLFolder)
        {
            // The idKLFolder argument is forwarded into the dossierID position of the full Insert;
            // klRegistoID is sent as -1, the exemption reason and code as empty strings, Credito
            // as false, and the withholding fields as -1, 0 and 0.
            Insert(db, trans, documentoID, numeroLinha, prodID, referencia, descricao, unidadeID, quantidade, panterior, moedaId, prVendaMoeda, cambioEur, prVendaEur, desconto,
                                ivaID, ivaTaxa, ivaIncluido, prodVasilhameID, prodVasReferencia, prodVasilhameNome, caixas, documentoAnteriorID, linhaAnteriorID, composto, loteID,
                                idKLFolder, -1, "", "", false, -1, 0, 0, string.Empty, string.Empty, 0);
        }

        public static void Insert(Database db, DbTransaction trans, int documentoID, int numeroLinha, int prodID, string referencia,
                                string descricao, int unidadeID, double quantidade, double panterior, int moedaId, decimal prVendaMoeda,
                                decimal cambioEur, decimal prVendaEur, double desconto, int ivaID, double ivaTaxa, int ivaIncluido, int prodVasilhameID, string prodVasReferencia, string prodVasilhameNome,
                                double caixas, int documentoAnteriorID, int linhaAnteriorID, bool composto, int loteID, int dossierID,
            int klRegistoID, string IVAMotivoIsencao, string CodigoIsencaoIVA, bool Credito, int retencaoId, int retencaoActiva, double retencaoTaxa, string itemLegal, string matterInternalReference, decimal amountSecondCurrency)
        {
            // Builds the call to spDocumentoLinhaInsert. Parameters that are always sent come
            // first; optional foreign keys follow and are only attached when they hold a positive
            // id, so for a value of 0 or -1 the parameter is left off and the procedure's own
            // definition decides the stored value.
            DbCommand comm = db.GetStoredProcCommand("spDocumentoLinhaInsert");

            db.AddInParameter(comm, "@DocumentoID", DbType.Int32, documentoID);
            db.AddInParameter(comm, "@NumeroLinha", DbType.Int32, numeroLinha);
            // ProdID and UnidadeID go through BaseDataAccess.SPAddInParameterIntFK, while Update
            // attaches them only when they are greater than zero; a change to one method's
            // handling of these ids does not carry over to the other.
            BaseDataAccess.SPAddInParameterIntFK(db, comm, "@ProdID", prodID);
            db.AddInParameter(comm, "@Referencia", DbType.String, referencia);
            db.AddInParameter(comm, "@Descricao", DbType.String, descricao);
            BaseDataAccess.SPAddInParameterIntFK(db, comm, "@UnidadeID", unidadeID);
            db.AddInParameter(comm, "@Quantidade", DbType.Double, quantidade);
            db.AddInParameter(comm, "@Panterior", DbType.Double, panterior);
            db.AddInParameter(comm, "@MoedaId", DbType.Int32, moedaId);
            db.AddInParameter(comm, "@PrVendaMoeda", DbType.Currency, prVendaMoeda);
            db.AddInParameter(comm, "@CambioEur", DbType.Decimal, cambioEur);
            db.AddInParameter(comm, "@PrVendaEur", DbType.Currency, prVendaEur);
            db.AddInParameter(comm, "@Desconto", DbType.Double, desconto);
            db.AddInParameter(comm, "@IvaTaxa", DbType.Double, ivaTaxa);
            db.AddInParameter(comm, "@IvaIncluido", DbType.Int32, ivaIncluido);
            db.AddInParameter(comm, "@Caixas", DbType.Double, caixas);

            // Example: ivaID 0 or -1 means no @IvaID parameter at all, while ivaTaxa is still sent
            // above, so a line can carry a rate without a tax record reference.
            if (ivaID > 0)
            {
                db.AddInParameter(comm, "@IvaID", DbType.Int32, ivaID);
            }

            // Document and line references to a previous document are independent: either one may
            // be sent without the other, each only when positive.
            if (documentoAnteriorID > 0)
            {
                db.AddInParameter(comm, "@DocumentoAnteriorID", DbType.Int32, documentoAnteriorID);
            }

            if (linhaAnteriorID > 0)
            {
                db.AddInParameter(comm, "@LinhaAnteriorID", DbType.Int32, linhaAnteriorID);
            }

            // The returnable-container reference and name are sent only together with a positive
            // container id; when the id is 0 or less, any text passed in prodVasReferencia and
            // prodVasilhameNome is dropped.
            if (prodVasilhameID > 0)
            {
                db.AddInParameter(comm, "@ProdVasilhameID", DbType.Int32, prodVasilhameID);
                db.AddInParameter(comm, "@ProdVasReferencia", DbType.String, prodVasReferencia);
                db.AddInParameter(comm, "@ProdVasilhameNome", DbType.String, prodVasilhameNome);
            }

            db.AddInParameter(comm, "@Composto", DbType.Boolean, composto);

            // The parameter name here is "@loteID" with a lower-case l, matching the spelling used
            // in the adapter insert command further down.
            if (loteID > 0)
            {
                db.AddInParameter(comm, "@loteID", DbType.Int32, loteID);
            }

            // Int32.MinValue marks "no dossier" and leaves the parameter off. It is also the one
            // int that Math.Abs cannot negate (it throws OverflowException), so this check has to
            // stay before the call. Any other negative id is sent as its absolute value, e.g. -7
            // becomes 7.
            if (dossierID != System.Int32.MinValue)
            {
                SPAddInParameter(db, comm, "@DossierID", Math.Abs(dossierID));
            }

            // From here on every argument is always sent through BaseDataAccess.SPAddInParameter,
            // including sentinel values such as klRegistoID -1 or retencaoId -1 that the shorter
            // overloads pass.
            SPAddInParameter(db, comm, "@KLRegistoID", klRegistoID);

            SPAddInParameter(db, comm, "@ItemLegal", itemLegal);
            SPAddInParameter(db, comm, "@IVAMotivoIsencao", IVAMotivoIsencao);
            SPAddInParameter(db, comm, "@CodigoIsencaoIVA", CodigoIsencaoIVA);
            // Credito is sent as the bool received; the overloads that do not take it pass false.
            SPAddInParameter(db, comm, "@Credito", Credito);

            //Retenção
            SPAddInParameter(db, comm, "@RetencaoId", retencaoId);
            // Withholding values: retencaoActiva is an int flag rather than a bool, and
            // retencaoTaxa a double; the forwarding overloads supply -1, 0 and 0.
            SPAddInParameter(db, comm, "@RetencaoActiva", retencaoActiva);
            SPAddInParameter(db, comm, "@RetencaoTaxa", retencaoTaxa);
            SPAddInParameter(db, comm, "@MatterInternalReference", matterInternalReference);
            SPAddInParameter(db, comm, "@AmountSecondCurrency", amountSecondCurrency);

            // The same branch appears in every write here: with a transaction the command joins it
            // and is only durable once the caller commits; without one it runs on its own.
            if (trans != null)
            {
                db.ExecuteNonQuery(comm, trans);
            }
            else
            {
                db.ExecuteNonQuery(comm);
            }
        }

        /// <summary>
        /// Writes one credit (debt-settlement) row for a document and returns the id of the newest
        /// Doc_DocumentoCredito row belonging to idDocPrev, or -1 when there is none. With a
        /// transaction, both the insert and the lookup run inside it, so the lookup sees the row
        /// just written before the caller commits.
        /// </summary>
        public static int InsertDebtLine(Database db, DbTransaction trans, int idDocument, int idDocPrev, Boolean credit, int idDocCreditPrev, decimal amountEur, string cultureKey)
        {
            DbCommand comm = db.GetStoredProcCommand("spDocumentoLinhaCreditoInsert");

            SPAddInParameter(db, comm, "@DocumentoID", idDocument);
            // idDocPrev is attached directly as Int32 with no positive-id check, so 0 or -1 reach
            // the procedure unchanged; it is also the key for the id lookup below.
            db.AddInParameter(comm, "@DocumentoAnteriorID", DbType.Int32, idDocPrev);
            SPAddInParameter(db, comm, "@Credito", credit);

            // A previous credit id of 0 or less is sent as an explicit database NULL, so the
            // parameter is always present, unlike the optional ids in Insert that are simply left
            // off.
            if (idDocCreditPrev > 0)
            {
                db.AddInParameter(comm, "@DocumentoCreditoAnteriorID", DbType.Int32, idDocCreditPrev);
            }
            else
            {
                db.AddInParameter(comm, "@DocumentoCreditoAnteriorID", DbType.Int32, DBNull.Value);
            }

            SPAddInParameter(db, comm, "@MontanteEur", amountEur);
            SPAddInParameter(db, comm, "@CultureKey", cultureKey);

            // The insert has to complete before the scalar query runs, because the query reads the
            // row this call creates.
            if (trans != null)
            {
                db.ExecuteNonQuery(comm, trans);
            }
            else
            {
                db.ExecuteNonQuery(comm);
            }

            //Vai buscar o id do crédito que foi criado para preencher o campo 
            //na enregagem da factura
            string sqlquery = "select max(DocumentoCreditoID) from Doc_DocumentoCredito where DocumentoID = @DocumentoID";
            // Plain SQL text rather than a stored procedure; the value stays parameterised through
            // @DocumentoID.
            DbCommand comm2 = db.GetSqlStringCommand(sqlquery);
            // The lookup filters on idDocPrev, the value sent as @DocumentoAnteriorID, not on
            // idDocument. Taking max(DocumentoCreditoID) returns the highest id for that document,
            // which is the new row only while no other session inserts a higher one for the same
            // document at the same time.
            db.AddInParameter(comm2, "@DocumentoID", DbType.Int32, idDocPrev);

            object id = null;

            // Passing the same transaction matters: run outside it, the query could block on or
            // miss the row that is not yet committed.
            if (trans != null)
            {
                id = db.ExecuteScalar(comm2, trans);
            }
            else
            {
                id = db.ExecuteScalar(comm2);
            }

            // max() over no rows returns DBNull, and DBNull.Value.ToString() is empty, so this
            // test turns both a null result and a DBNull into the -1 below.
            if (id != null && !string.IsNullOrEmpty(id.ToString()))
            {
                return Convert.ToInt32(id);
            }
            else
            {
                // -1 tells the caller no credit row was found for idDocPrev.
                return -1;
            }
        }

        /// <summary>
        /// Insere os dados do documento de ajuste de IVA (nota de credito) na tabela
        /// DocumentoLinhaCreditoIVA
        /// </summary>
        /// <param name="db"></param>
        /// <param name="trans"></param>
        /// <param name="idDocument"></param>
        /// <param name="idDocPrev"></param>
        /// <param name="idTax"></param>
        /// <param name="amountEur"></param>

        public static void InsertCreditLine(Database db, DbTransaction trans, int idDocument, int idDocPrev, int idTax, decimal amountEur, string cultureKey)
        {
            // Unlike InsertDebtLine this returns nothing and reads nothing back; it only records
            // the VAT id and euro amount of one adjustment against the previous document.
            DbCommand comm = db.GetStoredProcCommand("spDocumentoLinhaCreditoIVAInsert");

            SPAddInParameter(db, comm, "@DocumentoID", idDocument);
            // As in InsertDebtLine, the previous document id is sent as is, with no check for
            // values of 0 or less.
            db.AddInParameter(comm, "@DocumentoAnteriorID", DbType.Int32, idDocPrev);
            SPAddInParameter(db, comm, "@IVAID", idTax);
            SPAddInParameter(db, comm, "@MontanteEur", amountEur);
            SPAddInParameter(db, comm, "@CultureKey", cultureKey);

            if (trans != null)
            {
                db.ExecuteNonQuery(comm, trans);
            }
            else
            {
                db.ExecuteNonQuery(comm);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="documentoID"></param>
        public static void LoadDataSet(System.Data.DataSet ds, int documentoID)
        {
            // Clears and refills the "DocumentoLinha" table, the table name that UpdateDataSet and
            // DeleteDataSet save from, so a load, edit and save round trip goes through this
            // overload rather than the Database one.
            if (ds.Tables.Contains("DocumentoLinha"))
            {
                ds.Tables["DocumentoLinha"].Clear();
            }

            // Runs the same spDocumentoLinhaSelectByDocumento procedure as the Database overload,
            // but through BaseDataAccess.SPLoadDataSetWithDateID, and without the @CultureKey
            // parameter.
            BaseDataAccess.SPLoadDataSetWithDateID("spDocumentoLinhaSelectByDocumento", "@DocumentoID", documentoID, ds, "DocumentoLinha");
        }

        /// <summary>
        /// Actualiza a linha do documento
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
        /// <param name="moedaId"></param>
        /// <param name="prVendaMoeda"></param>
        /// <param name="cambioEur"></param>
        /// <param name="prVendaEur"></param>
        /// <param name="desconto"></param>
        /// <param name="ivaID"></param>
        /// <param name="ivaTaxa"></param>
        /// <param name="ivaIncluido"></param>
        /// <param name="prodVasilhameID"></param>
        /// <param name="prodVasReferencia"></param>
        /// <param name="prodVasilhameNome"></param>
        /// <param name="caixas"></param>
        /// <param name="documentoAnteriorID"></param>
        /// <param name="linhaAnteriorID"></param>
        /// <param name="composto"></param>
        /// <param name="loteID"></param>
        /// <param name="dossierID"></param>
        public static void Update(int documentoLinhaID, int documentoID, int numeroLinha, int prodID, string referencia, string descricao, int unidadeID, double quantidade, double panterior,
                                    int moedaId, decimal prVendaMoeda, decimal cambioEur, decimal prVendaEur, double desconto, int ivaID, double ivaTaxa, int ivaIncluido, int prodVasilhameID,
                                    string prodVasReferencia, string prodVasilhameNome,
                                    double caixas, int documentoAnteriorID, int linhaAnteriorID, bool composto, int loteID, int dossierID)
        {
            // Connection comes from ConnectionManager for every call, and the update runs without
            // a transaction.
            Database db = OBROTRA.Util.ConnectionManager.GetInstance().DBInstance();
            // All fields added after dossierID are forced to defaults: klRegistoID -1, empty
            // exemption reason and code, Credito false, withholding -1, 0 and 0, empty item legal
            // and matter reference, and 0 for the second-currency amount. Calling this overload on
            // a line that had those values set overwrites them.
            Update(db, null, documentoLinhaID, documentoID, numeroLinha, prodID, referencia, descricao, unidadeID, quantidade, panterior, moedaId,
                                 prVendaMoeda, cambioEur, prVendaEur, desconto, ivaID, ivaTaxa, ivaIncluido, prodVasilhameID, prodVasReferencia, prodVasilhameNome,
                                 caixas, documentoAnteriorID, linhaAnteriorID, composto, loteID, dossierID, -1, "", "", false, -1, 0, 0, string.Empty, string.Empty, 0);
        }

        public static void Update(Database db, DbTransaction trans, int documentoLinhaID, int documentoID, int numeroLinha, int prodID, string referencia, string descricao, int unidadeID, double quantidade, double panterior, int moedaId,
                                   decimal prVendaMoeda, decimal cambioEur, decimal prVendaEur, double desconto, int ivaID, double ivaTaxa, int ivaIncluido, int prodVasilhameID, string prodVasReferencia, string prodVasilhameNome,
                                   double caixas, int documentoAnteriorID, int linhaAnteriorID, bool composto, int loteID, int dossierID, int klRegistoID, string IVAMotivoIsencao, string CodigoIsencaoIVA
            , bool Credito, int retencaoId, int retencaoActiva, double retencaoTaxa, string itemLegal, string matterInternalReference, decimal amountSecondCurrency)
        {
            // Mirrors the full Insert parameter for parameter, with two differences: the row key
            // @DocumentoLinhaID is sent first, and ProdID and UnidadeID are attached only when
            // positive instead of going through SPAddInParameterIntFK.
            DbCommand comm = db.GetStoredProcCommand("spDocumentoLinhaUpdate");
            // The row is found by this id alone; documentoID is sent as a value and not used here
            // to find the row.
            db.AddInParameter(comm, "@DocumentoLinhaID", DbType.Int32, documentoLinhaID);
            db.AddInParameter(comm, "@DocumentoID", DbType.Int32, documentoID);
            db.AddInParameter(comm, "@NumeroLinha", DbType.Int32, numeroLinha);
            db.AddInParameter(comm, "@Referencia", DbType.String, referencia);
            db.AddInParameter(comm, "@Descricao", DbType.String, descricao);
            db.AddInParameter(comm, "@Quantidade", DbType.Double, quantidade);
            db.AddInParameter(comm, "@Panterior", DbType.Double, panterior);
            db.AddInParameter(comm, "@MoedaId", DbType.Int32, moedaId);
            db.AddInParameter(comm, "@PrVendaMoeda", DbType.Currency, prVendaMoeda);
            db.AddInParameter(comm, "@CambioEur", DbType.Decimal, cambioEur);
            db.AddInParameter(comm, "@PrVendaEur", DbType.Currency, prVendaEur);
            db.AddInParameter(comm, "@Desconto", DbType.Double, desconto);
            db.AddInParameter(comm, "@IvaTaxa", DbType.Double, ivaTaxa);
            db.AddInParameter(comm, "@IvaIncluido", DbType.Int32, ivaIncluido);
            db.AddInParameter(comm, "@Caixas", DbType.Double, caixas);

            // A product id of 0 or less leaves @ProdID off the call, so the value stored for it is
            // then decided by the procedure's definition, not by this code.
            if (prodID > 0)
            {
                db.AddInParameter(comm, "@ProdID", DbType.Int32, prodID);
            }

            if (unidadeID > 0)
            {
                db.AddInParameter(comm, "@UnidadeID", DbType.Int32, unidadeID);
            }

            if (ivaID > 0)
            {
                db.AddInParameter(comm, "@IvaID", DbType.Int32, ivaID);
            }

            if (documentoAnteriorID > 0)
            {
                db.AddInParameter(comm, "@DocumentoAnteriorID", DbType.Int32, documentoAnteriorID);
            }

            if (linhaAnteriorID > 0)
            {
                db.AddInParameter(comm, "@LinhaAnteriorID", DbType.Int32, linhaAnteriorID);
            }

            // As in Insert, container reference and name travel only with a positive container id.
            if (prodVasilhameID > 0)
            {
                db.AddInParameter(comm, "@ProdVasilhameID", DbType.Int32, prodVasilhameID);
                db.AddInParameter(comm, "@ProdVasReferencia", DbType.String, prodVasReferencia);
                db.AddInParameter(comm, "@ProdVasilhameNome", DbType.String, prodVasilhameNome);
            }

            db.AddInParameter(comm, "@Composto", DbType.Boolean, composto);

            if (loteID > 0)
            {
                db.AddInParameter(comm, "@loteID", DbType.Int32, loteID);
            }

            // Same rule as Insert: Int32.MinValue omits @DossierID, and any other value is sent as
            // its absolute value, e.g. -12 becomes 12.
            if (dossierID != System.Int32.MinValue)
            {
                SPAddInParameter(db, comm, "@DossierID", Math.Abs(dossierID));
            }

            SPAddInParameter(db, comm, "@KLRegistoID", klRegistoID);

            SPAddInParameter(db, comm, "@ItemLegal", itemLegal);
            SPAddInParameter(db, comm, "@IVAMotivoIsencao", IVAMotivoIsencao);
            SPAddInParameter(db, comm, "@CodigoIsencaoIVA", CodigoIsencaoIVA);
            SPAddInParameter(db, comm, "@Credito", Credito);

            SPAddInParameter(db, comm, "@RetencaoId", retencaoId);
            SPAddInParameter(db, comm, "@RetencaoActiva", retencaoActiva);
            SPAddInParameter(db, comm, "@RetencaoTaxa", retencaoTaxa);
            SPAddInParameter(db, comm, "@MatterInternalReference", matterInternalReference);
            SPAddInParameter(db, comm, "@AmountSecondCurrency", amountSecondCurrency);

            // Shares the transaction rule of every other write: with trans the caller controls the
            // commit.
            if (trans != null)
            {
                db.ExecuteNonQuery(comm, trans);
            }
            else
            {
                db.ExecuteNonQuery(comm);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="documentoID"></param>
        /// <param name="numeroLinha"></param>
        /// <param name="prodID"></param>
        /// <param name="referencia"></param>
        /// <param name="descricao"></param>
        /// <param name="unidadeID"></param>
        /// <param name="quantidade"></param>
        /// <param name="panterior"></param>
        /// <param name="moedaId"></param>
        /// <param name="prVendaMoeda"></param>
        /// <param name="cambioEur"></param>
        /// <param name="prVendaEur"></param>
        /// <param name="desconto"></param>
        /// <param name="ivaID"></param>
        /// <param name="ivaTaxa"></param>
        /// <param name="ivaIncluido"></param>
        /// <param name="prodVasilhameID"></param>
        /// <param name="prodVasReferencia"></param>
        /// <param name="prodVasilhameNome"></param>
        /// <param name="caixas"></param>
        /// <param name="documentoAnteriorID"></param>
        /// <param name="linhaAnteriorID"></param>
        /// <param name="composto"></param>
        /// <param name="loteID"></param>
        public static void Insert(int documentoID, int numeroLinha, int prodID, string referencia,
                                string descricao, int unidadeID, double quantidade, double panterior, int moedaId, decimal prVendaMoeda,
                                decimal cambioEur, decimal prVendaEur, double desconto, int ivaID, double ivaTaxa, int ivaIncluido, int prodVasilhameID, string prodVasReferencia, string prodVasilhameNome,
                                double caixas, int documentoAnteriorID, int linhaAnteriorID, bool composto, int loteID)
        {
            // Both convenience Insert overloads without a Database open their connection through
            // ConnectionManager and insert outside any transaction.
            Database db = OBROTRA.Util.ConnectionManager.GetInstance().DBInstance();
            // Passes -1 for both dossierID and klRegistoID; because -1 is not Int32.MinValue, the
            // full Insert still attaches @DossierID, with the value Math.Abs(-1).
            Insert(db, null, documentoID, numeroLinha, prodID, referencia,
                                 descricao, unidadeID, quantidade, panterior, moedaId, prVendaMoeda,
                                 cambioEur, prVendaEur, desconto, ivaID, ivaTaxa, ivaIncluido, prodVasilhameID, prodVasReferencia, prodVasilhameNome,
                                 caixas, documentoAnteriorID, linhaAnteriorID, composto, loteID, -1, -1, "", "", false, -1, 0, 0, string.Empty, string.Empty, 0);
        }

        public static void Insert(int documentoID, int numeroLinha, int prodID, string referencia,
                                 string descricao, int unidadeID, double quantidade, double panterior, int moedaId, decimal prVendaMoeda,
                                 decimal cambioEur, decimal prVendaEur, double desconto, int ivaID, double ivaTaxa, int ivaIncluido, int prodVasilhameID, string prodVasReferencia, string prodVasilhameNome,
                                 double caixas, int documentoAnteriorID, int linhaAnteriorID, bool composto, int loteID, int idKLFolder)
        {
            // Same as the overload above except that the caller's idKLFolder takes the dossierID
            // slot.
            Database db = OBROTRA.Util.ConnectionManager.GetInstance().DBInstance();
            // Remaining fields default as in the other short overloads: klRegistoID -1, empty
            // exemption strings, Credito false, withholding -1, 0, 0, empty texts and a zero
            // second-currency amount.
            Insert(db, null, documentoID, numeroLinha, prodID, referencia,
                                descricao, unidadeID, quantidade, panterior, moedaId, prVendaMoeda,
                                cambioEur, prVendaEur, desconto, ivaID, ivaTaxa, ivaIncluido, prodVasilhameID, prodVasReferencia, prodVasilhameNome,
                                caixas, documentoAnteriorID, linhaAnteriorID, composto, loteID, idKLFolder, -1, "", "", false, -1, 0, 0, string.Empty, string.Empty, 0);
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="documentoLinhaID"></param>
        public static void Delete(int documentoLinhaID)
        {
            // Uses a fresh Database from ConnectionManager and no transaction.
            Database db = OBROTRA.Util.ConnectionManager.GetInstance().DBInstance();
            Delete(db, null, documentoLinhaID);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="db"></param>
        /// <param name="trans"></param>
        /// <param name="documentoLinhaID"></param>
        public static void Delete(Database db, DbTransaction trans, int documentoLinhaID)
        {
            // All Delete overloads end here; the actual command building and the handling of a
            // null trans are inside BaseDataAccess.SPExecuteNonQueryWithSingleID.
            SPExecuteNonQueryWithSingleID(db, trans, "spDocumentoLinhaDelete", "@DocumentoLinhaID", documentoLinhaID);
        }

        /// <summary>
        /// Apaga todas as linhas de credito da tabela DocumentoLinhaCredito
        /// </summary>
        /// <param name="db"></param>
        /// <param name="trans"></param>
        /// <param name="idDocumentLine"></param>
        public static void DeleteCreditLine(Database db, DbTransaction trans, int idDocumentLine)
        {
            // Keyed by document line id, so every credit row attached to that line is targeted by
            // the procedure, not a single credit row.
            DbCommand comm = db.GetStoredProcCommand("spDocumentoLinhaCreditoDelete");

            // The id goes through BaseDataAccess.SPAddInParameter rather than a typed
            // db.AddInParameter.
            SPAddInParameter(db, comm, "@DocumentoLinhaID", idDocumentLine);

            if (trans != null)
            {
                db.ExecuteNonQuery(comm, trans);
            }
            else
            {
                db.ExecuteNonQuery(comm);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static int DeleteDataSet(DataSet ds)
        {
            // Convenience overload that takes its Database from ConnectionManager for every call.
            return DeleteDataSet(OBROTRA.Util.ConnectionManager.GetInstance().DBInstance(), ds);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="db"></param>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static int DeleteDataSet(Database db, DataSet ds)
        {
            // ret holds the number of rows the adapter reports as affected.
            int ret = 0;
            DbCommand deleteCommand = db.GetStoredProcCommand("spDocumentoLinhaDelete");
            // This overload binds the key to DataRowVersion.Current, whereas the delete command in
            // UpdateDataSet binds it to Original.
            db.AddInParameter(deleteCommand, "@DocumentoLinhaID", DbType.Int32, "DocumentoLinhaID", DataRowVersion.Current);
            // Only a delete command is given, so of the "DocumentoLinha" table's pending changes,
            // only deleted rows have a command to run. UpdateBehavior.Continue keeps processing
            // the remaining rows after one fails instead of stopping at the first error.
            ret = db.UpdateDataSet(ds, "DocumentoLinha", null, null, deleteCommand, UpdateBehavior.Continue);
            return ret;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static int UpdateDataSet(DataSet ds)
        {
            // Saves with a Database from ConnectionManager and no explicit transaction.
            return UpdateDataSet(OBROTRA.Util.ConnectionManager.GetInstance().DBInstance(), ds);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="db"></param>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static int UpdateDataSet(Database db, DataSet ds)
        {
            int ret = 0;

            // Insert Command
            DbCommand insertCommand = db.GetStoredProcCommand("spDocumentoLinhaInsert");
            // Each insert parameter is bound to the DataTable column of the same name with
            // DataRowVersion.Current, so the adapter reads the new value of every added row.
            // Unlike the single-row Insert, every id column is always sent, including the
            // container and previous-document ones, and none of the dossier, exemption or
            // withholding fields are included.
            db.AddInParameter(insertCommand, "@DocumentoID", DbType.Int32, "DocumentoID", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@NumeroLinha", DbType.Int32, "NumeroLinha", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@ProdID", DbType.Int32, "ProdID", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@Referencia", DbType.String, "Referencia", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@Descricao", DbType.String, "Descricao", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@UnidadeID", DbType.Int32, "UnidadeID", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@Quantidade", DbType.Double, "Quantidade", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@Panterior", DbType.Double, "Panterior", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@MoedaId", DbType.Int32, "MoedaId", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@PrVendaMoeda", DbType.Currency, "PrVendaMoeda", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@CambioEur", DbType.Decimal, "CambioEur", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@PrVendaEur", DbType.Currency, "PrVendaEur", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@Desconto", DbType.Double, "Desconto", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@IvaID", DbType.Int32, "IvaID", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@IvaTaxa", DbType.Double, "IvaTaxa", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@IvaIncluido", DbType.Int32, "IvaIncluido", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@ProdVasilhameID", DbType.Int32, "ProdVasilhameID", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@ProdVasReferencia", DbType.String, "ProdVasReferencia", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@ProdVasilhameNome", DbType.String, "ProdVasilhameNome", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@Caixas", DbType.Double, "Caixas", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@DocumentoAnteriorID", DbType.Int32, "DocumentoAnteriorID", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@LinhaAnteriorID", DbType.Int32, "LinhaAnteriorID", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@Composto", DbType.Boolean, "Composto", DataRowVersion.Current);
            db.AddInParameter(insertCommand, "@loteID", DbType.Int32, "LoteID", DataRowVersion.Current);

            // Update Command
            DbCommand updateCommand = db.GetStoredProcCommand("spDocumentoLinhaUpdate");
            // The key is bound to the Original version so a row is matched by the id it was loaded
            // with, even if the DocumentoLinhaID column was edited in memory; all other values use
            // Current.
            db.AddInParameter(updateCommand, "@DocumentoLinhaID", DbType.Int32, "DocumentoLinhaID", DataRowVersion.Original);
            db.AddInParameter(updateCommand, "@DocumentoID", DbType.Int32, "DocumentoID", DataRowVersion.Current);
            db.AddInParameter(updateCommand, "@NumeroLinha", DbType.Int32, "NumeroLinha", DataRowVersion.Current);
            db.AddInParameter(updateCommand, "@ProdID", DbType.Int32, "ProdID", DataRowVersion.Current);
            db.AddInParameter(updateCommand, "@Referencia", DbType.String, "Referencia", DataRowVersion.Current);
            db.AddInParameter(updateCommand, "@Descricao", DbType.String, "Descricao", DataRowVersion.Current);
            db.AddInParameter(updateCommand, "@UnidadeID", DbType.Int32, "UnidadeID", DataRowVersion.Current);
            db.AddInParameter(updateCommand, "@Quantidade", DbType.Double, "Quantidade", DataRowVersion.Current);
            db.AddInParameter(updateCommand, "@Panterior", DbType.Double, "Panterior", DataRowVersion.Current);
            db.AddInParameter(updateCommand, "@MoedaId", DbType.Int32, "MoedaId", DataRowVersion.Current);
            // The update command types the two price columns as Decimal, while the insert command
            // above types them as Currency.
            db.AddInParameter(updateCommand, "@PrVendaMoeda", DbType.Decimal, "PrVendaMoeda", DataRowVersion.Current);
            db.AddInParameter(updateCommand, "@CambioEur", DbType.Decimal, "CambioEur", DataRowVersion.Current);
            db.AddInParameter(updateCommand, "@PrVendaEur", DbType.Decimal, "PrVendaEur", DataRowVersion.Current);
            db.AddInParameter(updateCommand, "@Desconto", DbType.Double, "Desconto", DataRowVersion.Current);
            db.AddInParameter(updateCommand, "@IvaID", DbType.Int32, "IvaID", DataRowVersion.Current);
            db.AddInParameter(updateCommand, "@IvaTaxa", DbType.Double, "IvaTaxa", DataRowVersion.Current);
            db.AddInParameter(updateCommand, "@IvaIncluido", DbType.Int32, "IvaIncluido", DataRowVersion.Current);
            db.AddInParameter(updateCommand, "@ProdVasilhameID", DbType.Int32, "ProdVasilhameID", DataRowVersion.Current);
            db.AddInParameter(updateCommand, "@ProdVasReferencia", DbType.String, "ProdVasReferencia", DataRowVersion.Current);
            db.AddInParameter(updateCommand, "@ProdVasilhameNome", DbType.String, "ProdVasilhameNome", DataRowVersion.Current);
            db.AddInParameter(updateCommand, "@Caixas", DbType.Double, "Caixas", DataRowVersion.Current);
            db.AddInParameter(updateCommand, "@DocumentoAnteriorID", DbType.Int32, "DocumentoAnteriorID", DataRowVersion.Current);
            db.AddInParameter(updateCommand, "@LinhaAnteriorID", DbType.Int32, "LinhaAnteriorID", DataRowVersion.Current);
            db.AddInParameter(updateCommand, "@Composto", DbType.Boolean, "Composto", DataRowVersion.Current);
            db.AddInParameter(updateCommand, "@LoteID", DbType.Int32, "LoteID", DataRowVersion.Current);

            // Delete Command
            DbCommand deleteCommand = db.GetStoredProcCommand("spDocumentoLinhaDelete");
            // Deleted rows only keep their Original version (reading Current on a deleted DataRow
            // throws), so the delete key must be bound to Original.
            db.AddInParameter(deleteCommand, "@DocumentoLinhaID", DbType.Int32, "DocumentoLinhaID", DataRowVersion.Original);

            // Sends every added, modified and deleted row of "DocumentoLinha" through the matching
            // command in one call and returns the affected-row total; with Continue, a failing row
            // does not stop the rest from being saved.
            ret = db.UpdateDataSet(ds, "DocumentoLinha", insertCommand, updateCommand, deleteCommand, UpdateBehavior.Continue);

            return ret;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="documentoID"></param>
        public static void LoadResumoIvaDataSet(System.Data.DataSet ds, int documentoID)
        {
            // Counterpart of the Database-based LoadResumoIvaDataSet but it fills
            // "DocumentoLinhaResumoIVA", so the two VAT summary loads do not clear each other.
            if (ds.Tables.Contains("DocumentoLinhaResumoIVA"))
            {
                ds.Tables["DocumentoLinhaResumoIVA"].Clear();
            }

            // Runs spDocumentoLinhaGetResumoIVA through BaseDataAccess.SPLoadDataSetWithDateID
            // with the document id as its single parameter.
            BaseDataAccess.SPLoadDataSetWithDateID("spDocumentoLinhaGetResumoIVA", "@DocumentoID", documentoID, ds, "DocumentoLinhaResumoIVA");
        }

        /// <summary>
        /// Get documentLines, documentLines antecessoras and documentLines related
        /// </summary>
        /// <param name="DocumentoID"></param>
        /// <param name="DocumentoLinhaID"></param>
        public static DataSet GetDocumentLinesByDocumentID(Database db, int DocumentoID, int? DocumentoLinhaID)
        {
            // Returns a fresh DataSet rather than filling one supplied by the caller.
            DbCommand comm = db.GetStoredProcCommand("spGetDocumentLinesByDocumentID");
            SPAddInParameter(db, comm, "@DocumentoID", DocumentoID);
            // The line id is nullable; it goes through BaseDataAccess.SPAddInParameter as
            // received, so what null means to the procedure depends on that helper and the
            // procedure.
            SPAddInParameter(db, comm, "@DocumentoLinhaID", DocumentoLinhaID);

            // ExecuteDataSet returns a new DataSet holding whatever result sets the procedure
            // produces, with default table names.
            return db.ExecuteDataSet(comm);
        }

        /// <summary>
        /// Get the lines of one document
        /// </summary>
        /// <param name="IDDocument"></param>
        public static IDataReader GetLineByIDDocument(Database db, int IDDocument)
        {
            // Reads through db.ExecuteReader directly, not through the
            // BaseDataAccess.SQLExecuteReader helper used by Get.
            DbCommand comm = db.GetStoredProcCommand("spDocumentLineByIDDocumentGet");
            SPAddInParameter(db, comm, "@IDDocument", IDDocument);

            // The caller must close the returned reader; until then it holds its connection open.
            return db.ExecuteReader(comm);
        }

        /// <summary>
        /// 
        /// </summary>
        public static DataSet DocumentGetAvaliableCreditLineToInvoicingWizard(string inClauseDocumentID)
        {
            // Uses the static _dbOBROTRA instead of ConnectionManager's DBInstance(), so this
            // overload may run against a different database than the other convenience overloads.
            return DocumentGetAvaliableCreditLineToInvoicingWizard(_dbOBROTRA, inClauseDocumentID);
        }

        /// <summary>
        /// 
        /// </summary>
        public static DataSet DocumentGetAvaliableCreditLineToInvoicingWizard(Database db, string inClauseDocumentID)
        {
            // Credit lines available for the invoicing wizard, for the documents listed in the
            // string.
            DbCommand comm = db.GetStoredProcCommand("spDocumentGetAvaliableCreditLineToInvoicingWizard");
            // The document list travels as one string parameter; it is never split or checked
            // here, and how it is read is up to the procedure.
            SPAddInParameter(db, comm, "@InClauseDocumentID", inClauseDocumentID);

            return db.ExecuteDataSet(comm);
        }

        /// <summary>
        /// Method to get a documentLine by the IDDocument, to be used in the Documents with iva and new entidade type = taopartida 
        /// (document for DocumentLineDebt)
        /// </summary>
        /// <param name="idDocument"></param>
        /// <returns></returns>
        public static DataSet GetAvailableCreditLineByIDDocument(Database db, int idDocument)
        {
            // Returns a new DataSet with the available credit lines of one document.
            DbCommand comm = db.GetStoredProcCommand("spDocumentGetAvailableCreditLine");
            SPAddInParameter(db, comm, "@IDDocument", idDocument);

            return db.ExecuteDataSet(comm);
        }

        /// <summary>
        /// Method that gets all the taxes that must be invoiced (for documents taopartida)
        /// </summary>
        /// <param name="idDocument"></param>
        /// <returns></returns>
        public static DataSet GetAllTaxOfDocument(Database db, int idDocument)
        {
            // Returns a new DataSet with every tax row the procedure produces for the document,
            // keyed by @IDDocument like the available-credit query above.
            DbCommand comm = db.GetStoredProcCommand("spDocumentGetAllTax");
            SPAddInParameter(db, comm, "@IDDocument", idDocument);

            return db.ExecuteDataSet(comm);
        }
    }
}
