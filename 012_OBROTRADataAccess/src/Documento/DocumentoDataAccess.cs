/*
 * Wraps the document tables and their stored procedures behind static methods that each build a
 * DbCommand, bind parameters through the base-class helpers or Database.AddInParameter, and run it
 * as a non-query, scalar, reader or DataSet. Many operations come as a pair: a short overload
 * picks a connection (one of the two static fields, ConnectionManager.DBInstance(), or a fresh
 * GetDatabase call), and a full overload takes the Database and, where present, a DbTransaction
 * that is used only when it is non-null. Readers returned here keep their connection until the
 * caller disposes them. Three folder debt-listing methods share one work table per user name, and
 * each call drops and rebuilds it, so the last call wins. Numbering links several methods:
 * DesEmite can write negative document numbers, and the debt listings keep only positive ones.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using System.Data.Linq;
using System.Linq;

using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.DataAccess;
using OBROTRA.BusinessObjects.Document;
using OBROTRA.Util.Enums;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Documento
{
    /// <summary>
    /// Every member is static and there are no instance fields. The class derives from
    /// BaseDataAccess for the SPAddInParameter, SPAddInParameterIntFK and SQLExecute* helpers that
    /// most methods here use to bind parameters and run commands.
    /// </summary>
    public class DocumentoDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Resolved once, when the type is first used, from ConnectionManager.DBKSIInstance(). The
        /// HCC queries, the folder and entity balance reports, the fee and task document creators
        /// and the cancel and item lookups use it as their default connection.
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();
        /// <summary>
        /// Also resolved once at type initialisation, from
        /// GetDatabase(EnumConnection.RemoteKGConnection). The POS updates, Get, the document type
        /// and series methods, the balance helpers and the currency update use it as their default.
        /// The submission and authentication methods further down ask GetDatabase for the same enum
        /// value on every call instead of reading this field.
        /// </summary>
        private static Database _dbKG = ConnectionManager.GetInstance().GetDatabase(EnumConnection.RemoteKGConnection);


        #region UPDATE

        public  static void UpdatePOS(int documentoID, DateTime dataEmissao, int formaPagamentoID, DateTime dataVencimento, string expedicao)
        {
            // The 11 arguments resolve to the (db, trans, ..., idUser, applicationID, clienteID,
            // notes) overload, so the trailing -1, -1, -1 and string.Empty land in idUser,
            // applicationID, clienteID and notes. That overload then supplies SegundaMoedaID -1,
            // CambioSegundaMoeda 1, idCompany -1, string.Empty for SerieLetra and false for
            // clientToCheck. For example, UpdatePOS(5, d1, 2, d2, "x") runs spPOSDocumentoUpdate
            // on _dbKG with no transaction, @CambioSegundaMoeda = 1 and @ClientToCheck = false.
            DocumentoDataAccess.UpdatePOS(DocumentoDataAccess._dbKG, null, documentoID, dataEmissao, formaPagamentoID, dataVencimento, expedicao, -1, -1, -1, string.Empty);
        }
        public static void UpdatePOS(int documentoID, DateTime dataEmissao, int formaPagamentoID, DateTime dataVencimento, string expedicao, int SegundaMoedaID, decimal CambioSegundaMoeda, int idUser, int applicationID,int clienteid, string notes)
        {
            // Passes the caller's second currency, rate, user, application, client and notes
            // straight through. It fixes idCompany at -1, SerieLetra at string.Empty and
            // clientToCheck at false, and runs on _dbKG without a transaction.
            DocumentoDataAccess.UpdatePOS(DocumentoDataAccess._dbKG, null, documentoID, dataEmissao, formaPagamentoID, dataVencimento, expedicao, SegundaMoedaID, CambioSegundaMoeda, -1, string.Empty, idUser, applicationID,clienteid,notes,false);
        }
        public static void UpdatePOS(int documentoID, DateTime dataEmissao, int formaPagamentoID, DateTime dataVencimento, string expedicao, int SegundaMoedaID, decimal CambioSegundaMoeda, int idCompany, string SerieLetra, int idUser, int applicationID, int clienteid, string notes,bool clientToCheck)
        {
            // Same argument list as the full overload; it only binds the call to _dbKG with no
            // transaction, so every value reaches the procedure unchanged.
            DocumentoDataAccess.UpdatePOS(DocumentoDataAccess._dbKG, null, documentoID, dataEmissao, formaPagamentoID, dataVencimento, expedicao, SegundaMoedaID, CambioSegundaMoeda, idCompany, SerieLetra, idUser, applicationID, clienteid, notes, clientToCheck);
        }
        public static void UpdatePOS(Database db, DbTransaction trans, int documentoID, DateTime dataEmissao, int formaPagamentoID, DateTime dataVencimento, string expedicao, int idUser, int applicationID,int clienteID,string notes)
        {
            // For callers that already hold a Database and possibly a transaction. It passes -1
            // for SegundaMoedaID and idCompany, 1 for CambioSegundaMoeda, string.Empty for
            // SerieLetra and false for clientToCheck, so only the core dates, payment, shipping,
            // user, application, client and notes come from the caller.
            DocumentoDataAccess.UpdatePOS(db, trans, documentoID, dataEmissao, formaPagamentoID, dataVencimento, expedicao, -1, 1, -1, string.Empty, idUser, applicationID, clienteID, notes,false);
        }
        /// <summary>
        /// Binds fourteen values to spPOSDocumentoUpdate and runs it as a non-query.
        /// SegundaMoedaID, idCompany and ClienteID go through SPAddInParameterIntFK, which is where
        /// the shorter overloads' -1 defaults arrive. The dates, payment id, shipping text,
        /// exchange rate and notes are bound with explicit DbTypes. SerieLetra, user, application
        /// and clientToCheck go through SPAddInParameter.
        /// </summary>
        public static void UpdatePOS(Database db, DbTransaction trans, int documentoID, DateTime dataEmissao, int formaPagamentoID, DateTime dataVencimento, string expedicao, int SegundaMoedaID, decimal CambioSegundaMoeda, int idCompany, string SerieLetra, int idUser, int applicationID,int clienteid, string notes,bool clientToCheck)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spPOSDocumentoUpdate");

            db.AddInParameter(dbCommand, "@DocumentoID", DbType.Int32, documentoID);
            db.AddInParameter(dbCommand, "@DataEmissao", DbType.DateTime, dataEmissao);
            db.AddInParameter(dbCommand, "@FormaPagamentoID", DbType.Int32, formaPagamentoID);
            db.AddInParameter(dbCommand, "@DataVencimento", DbType.DateTime, dataVencimento);
            db.AddInParameter(dbCommand, "@Expedicao", DbType.String, expedicao);
            DocumentoDataAccess.SPAddInParameterIntFK(db, dbCommand, "@SegundaMoedaID", SegundaMoedaID);
            // The exchange rate is bound as DbType.Decimal whatever SegundaMoedaID holds, so it
            // still carries a value when the currency id is -1 (1 from the Database-taking short
            // overload).
            db.AddInParameter(dbCommand, "@CambioSegundaMoeda", DbType.Decimal, CambioSegundaMoeda);
            DocumentoDataAccess.SPAddInParameterIntFK(db, dbCommand, "@IDCompany", idCompany);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@SerieLetra", SerieLetra);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@UtilizadorID", idUser);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@ApplicationID", applicationID);
            DocumentoDataAccess.SPAddInParameterIntFK(db, dbCommand, "@ClienteID", clienteid);
            db.AddInParameter(dbCommand, "@Notes", DbType.String, notes);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@ClientToCheck", clientToCheck);

            // With a transaction the update joins the caller's unit of work and rolls back with
            // it. Without one it runs on its own connection and is committed as soon as the
            // procedure returns.
            if (trans != null)
                db.ExecuteNonQuery(dbCommand, trans);
            else
                db.ExecuteNonQuery(dbCommand);
        }



        /// <summary>
        /// Update a object in the Documento Table
        /// </summary>
        /// <param name="DocumentoID">DocumentoID (int)</param>
        /// <param name="DataEmissao">DataEmissao (DateTime)</param>
        /// <param name="EstadoID">EstadoID (int)</param>
        /// <param name="ClienteID">ClienteID (int)</param>
        /// <param name="FornecedorID">FornecedorID (int)</param>
        /// <param name="NomeC">NomeC (string)</param>
        /// <param name="ACD">ACD (string)</param>
        /// <param name="Morada">Morada (string)</param>
        /// <param name="Localidade">Localidade (string)</param>
        /// <param name="CodigoPostal">CodigoPostal (string)</param>
        /// <param name="CPLocalidade">CPLocalidade (string)</param>
        /// <param name="Pais">Pais (string)</param>
        /// <param name="NC">NC (string)</param>
        /// <param name="Telefone">Telefone (string)</param>
        /// <param name="Fax">Fax (string)</param>
        /// <param name="Email">Email (string)</param>
        /// <param name="DataCarga">DataCarga (DateTime)</param>
        /// <param name="Expedicao">Expedicao (string)</param>
        /// <param name="FormaPagamentoID">FormaPagamentoID (int)</param>
        /// <param name="DataVencimento">DataVencimento (DateTime)</param>
        /// <param name="DescCltModo">DescCltModo (int)</param>
        /// <param name="DescClt">DescClt (double)</param>
        /// <param name="DescCltValor">DescCltValor (decimal)</param>
        /// <param name="DescPagModo">DescPagModo (int)</param>
        /// <param name="DescPag">DescPag (double)</param>
        /// <param name="DescPagValor">DescPagValor (decimal)</param>
        /// <param name="PercentagemRetencao">PercentagemRetencao (float)</param>
        /// <param name="Obs">Obs (string)</param>
        /// <param name="FuncionarioID">FuncionarioID (int)</param>
        /// <param name="VendedorID">VendedorID (int)</param>
        /// <param name="MoedaId">MoedaId (int)</param>
        /// <param name="CambioEur">CambioEur (decimal)</param>
        /// <param name="Anulado">Anulado (int)</param>
        /// <param name="RefDocFornecedor">RefDocFornecedor (string)</param>
        /// <param name="RetencaoActiva">RetencaoActiva (int)</param>
        /// <param name="localCarga">localCarga (string)</param>
        /// <param name="localDescarga">localDescarga (string)</param>
        /// <param name="TratamentoId">TratamentoId (int)</param>
        /// <param name="FormaPagamentoManual">FormaPagamentoManual (int)</param>
        /// <param name="SegundaMoedaID">SegundaMoedaID (int)</param>
        /// <param name="CambioSegundaMoeda">CambioSegundaMoeda (decimal)</param>
        /// <param name="Banco">Banco (string)</param>
        /// <param name="Conta">Conta (string)</param>
        /// <param name="NIB">NIB (string)</param>
        /// <param name="IBAN">IBAN (string)</param>
        /// <param name="BIC">BIC (string)</param>
        /// <param name="FraseCobranca">FraseCobranca (string)</param>
        /// <param name="FraseIVA">FraseIVA (string)</param>
        /// <param name="TextoAssinatura">TextoAssinatura (string)</param>
        /// <param name="AgrupaDespesas">AgrupaDespesas (bool)</param>
        /// <param name="NumReciboVerde">NumReciboVerde (string)</param>
        /// <param name="SerieIVAPagamento">SerieIVAPagamento (bool)</param>
        /// <param name="AssinaturaCertificada">AssinaturaCertificada (string)</param>
        /// <param name="ChaveVersao">ChaveVersao (int)</param>
        /// <param name="IDCertificacao">IDCertificacao (int)</param>
        /// <param name="ContaTitular">ContaTitular (string)</param>
        /// <param name="idLanguage">idLanguage (int)</param>
        /// <param name="idAccount">idAccount (int)</param> 
        /// <param name="amountRealesedSecCurr">amountRealesedSecCurr (bool)</param> 
        /// <param name="showSecondCurrency">showSecondCurrency (bool)</param> 
        public static void Update(int DocumentoID,
            DateTime DataEmissao,
            int EstadoID,
            int ClienteID,
            int FornecedorID,
            string NomeC,
            string ACD,
            string Morada,
            string Localidade,
            string CodigoPostal,
            string CPLocalidade,
            string Pais,
            string NC,
            string Telefone,
            string Fax,
            string Email,
            DateTime DataCarga,
            string Expedicao,
            int FormaPagamentoID,
            DateTime DataVencimento,
            int DescCltModo,
            double DescClt,
            decimal DescCltValor,
            int DescPagModo,
            double DescPag,
            decimal DescPagValor,
            float PercentagemRetencao,
            string Obs,
            int FuncionarioID,
            int VendedorID,
            int MoedaId,
            decimal CambioEur,
            int Anulado,
            string RefDocFornecedor,
            int RetencaoActiva,
            string localCarga,
            string localDescarga,
            int TratamentoId,
            int FormaPagamentoManual,
            int SegundaMoedaID,
            decimal CambioSegundaMoeda,
            string Banco,
            string Conta,
            string NIB,
            string IBAN,
            string BIC,
            string FraseCobranca,
            string FraseIVA,
            string TextoAssinatura,
            bool AgrupaDespesas,
            string NumReciboVerde,
            bool SerieIVAPagamento,
            string AssinaturaCertificada,
            int ChaveVersao,
            int IDCertificacao,
            string ContaTitular,
            int idLanguage,
            int idAccount,
            int canvasser,
            decimal canvasserPercentage, 
            decimal businessPercentage,
            bool amountRealesedSecCurr ,
            bool showSecondCurrency,
            int preparedBy,
            int requestBy,
            int authorizedBy)
        {

            // Delegates to the transactional overload using ConnectionManager.DBInstance(), not
            // _dbKG, and with no transaction, so the update stands on its own as soon as
            // spDocumentoUpdate returns.
            DocumentoDataAccess.Update(ConnectionManager.GetInstance().DBInstance(), null, DocumentoID, DataEmissao, EstadoID, ClienteID, FornecedorID, NomeC, ACD, Morada, Localidade, CodigoPostal, CPLocalidade, Pais, NC, Telefone, Fax, Email, DataCarga, Expedicao, FormaPagamentoID, DataVencimento, DescCltModo, DescClt, DescCltValor, DescPagModo, DescPag, DescPagValor, PercentagemRetencao, Obs, FuncionarioID, VendedorID, MoedaId, CambioEur, Anulado, RefDocFornecedor, RetencaoActiva, localCarga, localDescarga, TratamentoId, FormaPagamentoManual, SegundaMoedaID, CambioSegundaMoeda, Banco, Conta, NIB, IBAN, BIC, FraseCobranca, FraseIVA, TextoAssinatura, AgrupaDespesas, NumReciboVerde, SerieIVAPagamento, AssinaturaCertificada, ChaveVersao, IDCertificacao, ContaTitular, idLanguage, idAccount,canvasser,canvasserPercentage, businessPercentage, amountRealesedSecCurr,showSecondCurrency, preparedBy, requestBy, authorizedBy);
        }


        /// <summary>
        /// Sends the full document header, 66 parameters, to spDocumentoUpdate in one call.
        /// Stored-procedure parameters bind by name, so the order of the Add calls (RequestBy
        /// before PreparedBy, for instance) does not matter, but every string literal must match a
        /// parameter of the procedure exactly. Adding a field to the table means adding it to the
        /// signature, to the forwarding overload above and to the list here.
        /// </summary>
        public  static void Update(Database db, DbTransaction trans, int DocumentoID,
            DateTime DataEmissao,
            int EstadoID,
            int ClienteID,
            int FornecedorID,
            string NomeC,
            string ACD,
            string Morada,
            string Localidade,
            string CodigoPostal,
            string CPLocalidade,
            string Pais,
            string NC,
            string Telefone,
            string Fax,
            string Email,
            DateTime DataCarga,
            string Expedicao,
            int FormaPagamentoID,
            DateTime DataVencimento,
            int DescCltModo,
            double DescClt,
            decimal DescCltValor,
            int DescPagModo,
            double DescPag,
            decimal DescPagValor,
            float PercentagemRetencao,
            string Obs,
            int FuncionarioID,
            int VendedorID,
            int MoedaId,
            decimal CambioEur,
            int Anulado,
            string RefDocFornecedor,
            int RetencaoActiva,
            string localCarga,
            string localDescarga,
            int TratamentoId,
            int FormaPagamentoManual,
            int SegundaMoedaID,
            decimal CambioSegundaMoeda,
            string Banco,
            string Conta,
            string NIB,
            string IBAN,
            string BIC,
            string FraseCobranca,
            string FraseIVA,
            string TextoAssinatura,
            bool AgrupaDespesas,
            string NumReciboVerde,
            bool SerieIVAPagamento,
            string AssinaturaCertificada,
            int ChaveVersao,
            int IDCertificacao,
            string ContaTitular,
            int idLanguage,
            int idAccount,
            int canvasser,
            decimal canvasserPercentage,
            decimal businessPercentage,
            bool amountRealesedSecCurr,
            bool showSecondCurrency,
            int preparedBy,
            int requestBy,
            int authorizedBy)
        {
            // The command is prepared from the Database passed in. Any transaction given must come
            // from a connection of that same Database, otherwise the execution step fails.
            DbCommand dbCommand = db.GetStoredProcCommand("spDocumentoUpdate");

            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@DocumentoID", DocumentoID);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@DataEmissao", DataEmissao);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@EstadoID", EstadoID);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@ClienteID", ClienteID);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@FornecedorID", FornecedorID);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@NomeC", NomeC);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@ACD", ACD);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@Morada", Morada);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@Localidade", Localidade);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@CodigoPostal", CodigoPostal);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@CPLocalidade", CPLocalidade);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@Pais", Pais);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@NC", NC);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@Telefone", Telefone);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@Fax", Fax);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@Email", Email);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@DataCarga", DataCarga);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@Expedicao", Expedicao);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@FormaPagamentoID", FormaPagamentoID);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@DataVencimento", DataVencimento);
            // The two discount-mode flags are bound explicitly as Int32 rather than through
            // SPAddInParameter, which fixes their SQL type in this method. The neighbouring
            // percentage values are doubles and the ...Valor amounts are decimals.
            db.AddInParameter(dbCommand, "@DescCltModo", DbType.Int32, DescCltModo);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@DescClt", DescClt);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@DescCltValor", DescCltValor);
            db.AddInParameter(dbCommand, "@DescPagModo", DbType.Int32, DescPagModo);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@DescPag", DescPag);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@DescPagValor", DescPagValor);
            // PercentagemRetencao arrives as float, narrower than the double used for the discount
            // percentages. Any float rounding has already happened before the value reaches the
            // procedure.
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@PercentagemRetencao", PercentagemRetencao);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@Obs", Obs);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@FuncionarioID", FuncionarioID);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@VendedorID", VendedorID);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@MoedaId", MoedaId);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@CambioEur", CambioEur);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@Anulado", Anulado);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@RefDocFornecedor", RefDocFornecedor);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@RetencaoActiva", RetencaoActiva);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@localCarga", localCarga);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@localDescarga", localDescarga);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@TratamentoId", TratamentoId);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@FormaPagamentoManual", FormaPagamentoManual);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@SegundaMoedaID", SegundaMoedaID);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@CambioSegundaMoeda", CambioSegundaMoeda);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@Banco", Banco);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@Conta", Conta);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@NIB", NIB);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@IBAN", IBAN);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@BIC", BIC);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@FraseCobranca", FraseCobranca);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@FraseIVA", FraseIVA);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@TextoAssinatura", TextoAssinatura);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@AgrupaDespesas", AgrupaDespesas);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@NumReciboVerde", NumReciboVerde);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@SerieIVAPagamento", SerieIVAPagamento);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@AssinaturaCertificada", AssinaturaCertificada);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@ChaveVersao", ChaveVersao);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@IDCertificacao", IDCertificacao);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@ContaTitular", ContaTitular);
            // The procedure parameter names use a capitalised ID prefix while the C# arguments are
            // idLanguage and idAccount. Only the string literal has to match the procedure.
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@IDLanguage", idLanguage);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@IDAccount", idAccount);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@Canvasser", canvasser);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@CanvasserPercentage", canvasserPercentage);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@BusinessPercentage", businessPercentage);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@AmountRealesedSecCurr", amountRealesedSecCurr);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@ShowSecondCurrency", showSecondCurrency);
            // RequestBy, AuthorizedBy and PreparedBy are added in a different order from the
            // method's arguments. This is harmless because binding is by name.
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@RequestBy", requestBy);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@AuthorizedBy", authorizedBy);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@PreparedBy", preparedBy);
            

            // Same optional-transaction rule as UpdatePOS: pass trans when this update has to
            // commit or roll back together with other statements.
            if (trans != null)
                db.ExecuteNonQuery(dbCommand, trans);
            else
                db.ExecuteNonQuery(dbCommand);
        }
        #endregion
        /// <summary>
        /// Reads every column of the authentication row whose AutenticacaoID is 2, while the
        /// single-value getters further down read row 1. The returned reader is open on its
        /// connection, so the caller must dispose it to release that connection.
        /// </summary>
        public static IDataReader getEGuiaTransporteAutenticacao()
        {
            Database _db = ConnectionManager.GetInstance().GetDatabase(EnumConnection.RemoteKGConnection);
            DbCommand dbCommand = _db.GetSqlStringCommand("select * from EfacturaAutenticacao where AutenticacaoID=2");
            return _db.ExecuteReader(dbCommand);
        }

        /// <summary>
        /// Counts distinct documents that have a submission row dated from the start of the
        /// database's current day ({fn curdate()} is the ODBC escape for today's date) with
        /// returnCode 0. A document submitted successfully several times today still counts once.
        /// </summary>
        public static int getNumeroDocumentosSubmetidos()
        {
            Database _dbKB = ConnectionManager.GetInstance().GetDatabase(EnumConnection.RemoteKGConnection);
            return SQLExecuteScalar(_dbKB, "select count(distinct documentoID) from doc_documentoSubmissao where dataSubmissao >= {fn curdate()} and returnCode =0");
        }

        public static void InsertEfacturaMessage(string Message, string returnCode, Nullable<int> documentoID)
        {
            Database _dbKB = ConnectionManager.GetInstance().GetDatabase(EnumConnection.RemoteKGConnection);
            DbCommand dbCommand = _dbKB.GetStoredProcCommand("spEfacturaMensagemInsert");
            _dbKB.AddInParameter(dbCommand, "@Mensagem", DbType.String, Message);
            _dbKB.AddInParameter(dbCommand, "@codigo", DbType.String, returnCode);
            _dbKB.AddInParameter(dbCommand, "@maquina", DbType.String, System.Environment.MachineName);
            _dbKB.AddInParameter(dbCommand, "@DocumentoID", DbType.String, documentoID);
            
            // Runs through the base helper on the Database fetched at the start of this method,
            // with no transaction, so the log row is written even if the caller's own work later
            // rolls back.
            SQLExecuteNonQuery(_dbKB, dbCommand);
        }

        /// <summary>
        /// Stores the code returned for a document through spDoc_UpdateATDocCode. It uses
        /// ExecuteDataSet and throws the result away. DocumentoUpdateATDocCode runs the same
        /// procedure but returns a reader instead.
        /// </summary>
        public static void UpdateATDocCode(int DocumentoId, string ATDocCodeID) 
        {
            Database _dbKB = ConnectionManager.GetInstance().GetDatabase(EnumConnection.RemoteKGConnection);
            DbCommand dbCommand = _dbKB.GetStoredProcCommand("spDoc_UpdateATDocCode");
            _dbKB.AddInParameter(dbCommand, "@DocumentoId", DbType.Int32, DocumentoId);
            _dbKB.AddInParameter(dbCommand, "@ATDocCodeID", DbType.String, ATDocCodeID);
            _dbKB.ExecuteDataSet(dbCommand);
        }

        public static bool SubmeterDocumento(int DocumentoID, int EstadoID, DateTime DataEmissao, string returnCode,string description) 
        {

            Database _dbKB = ConnectionManager.GetInstance().GetDatabase(EnumConnection.RemoteKGConnection);
            // Starts true, and only the catch block clears it, so true means the procedure call
            // completed without throwing.
            bool result = true;

            try
            {
                DbCommand dbCommand = _dbKB.GetStoredProcCommand("spDoc_DocumentoSubmissaoInsert");
                _dbKB.AddInParameter(dbCommand, "@DocumentoID", DbType.Int32, DocumentoID);
                _dbKB.AddInParameter(dbCommand, "@EstadoID", DbType.Int32, EstadoID);
                _dbKB.AddInParameter(dbCommand, "@DataEmissao", DbType.DateTime, DataEmissao);
                _dbKB.AddInParameter(dbCommand, "@ReturnCode", DbType.String, returnCode);
                _dbKB.AddInParameter(dbCommand, "@Description", DbType.String, description);
                // DateTime.Now is the application host's local time. It is not taken from the
                // database clock that the submission count's {fn curdate()} reads.
                _dbKB.AddInParameter(dbCommand, "@DataSubmissao", DbType.DateTime, DateTime.Now);
                _dbKB.AddInParameter(dbCommand, "@machineName", DbType.String, System.Environment.MachineName);
                _dbKB.AddInParameter(dbCommand, "@operacao", DbType.Int32, 1);  
                _dbKB.ExecuteDataSet(dbCommand);
            }
            catch (Exception)
            {
                result= false;
            }
            return result;
        }

        /// <summary>
        /// Writes one result row through spDoc_DocumentoATGTInsert. The nullable issue date and the
        /// status text are passed as they are. The whole body sits in a try with an empty catch, so
        /// connection errors, parameter errors and procedure errors all end silently, and the
        /// caller cannot tell whether the row was written.
        /// </summary>
        public static void DocumentoATGTInsert(int documentoID, Nullable<DateTime> dataEmissao, DateTime dataSubmissao, string returnCode, string description, string ATDocCodeID, string sDocumentStatus) 
        {
            try
            {
                Database _dbKB = ConnectionManager.GetInstance().GetDatabase(EnumConnection.RemoteKGConnection);
                DbCommand dbCommand = _dbKB.GetStoredProcCommand("spDoc_DocumentoATGTInsert");
                DocumentoDataAccess.SPAddInParameter(_dbKB, dbCommand, "@DocumentoID", documentoID);
                DocumentoDataAccess.SPAddInParameter(_dbKB, dbCommand, "@DataEmissao", dataEmissao);
                DocumentoDataAccess.SPAddInParameter(_dbKB, dbCommand, "@DataSubmissao", dataSubmissao);
                DocumentoDataAccess.SPAddInParameter(_dbKB, dbCommand, "@ReturnCode", returnCode);
                DocumentoDataAccess.SPAddInParameter(_dbKB, dbCommand, "@Description", description);
                DocumentoDataAccess.SPAddInParameter(_dbKB, dbCommand, "@ATDocCodeID", ATDocCodeID);
                DocumentoDataAccess.SPAddInParameter(_dbKB, dbCommand, "@DocumentStatus", sDocumentStatus);
                SQLExecuteNonQuery(_dbKB, dbCommand);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns an open reader over the header of a document from spDoc_GetMovementDocument. The
        /// caller owns the reader and its connection until it disposes it.
        /// </summary>
        public static IDataReader DocumentoGetMovementDocument(int documentoID) 
        {
            Database _dbKB = ConnectionManager.GetInstance().GetDatabase(EnumConnection.RemoteKGConnection);
            DbCommand dbCommand = _dbKB.GetStoredProcCommand("spDoc_GetMovementDocument");
            SPAddInParameter(_dbKB, dbCommand, "@DocumentoId", documentoID);
            return _dbKB.ExecuteReader(dbCommand);
        }

        /// <summary>
        /// Same pattern for the document's lines. This is a separate round trip from the header
        /// read, so a caller needing both issues two calls on two connections.
        /// </summary>
        public static IDataReader DocumentoGetMovementDocumentLines(int documentoID) 
        {
            Database _dbKB = ConnectionManager.GetInstance().GetDatabase(EnumConnection.RemoteKGConnection);
            DbCommand dbCommand = _dbKB.GetStoredProcCommand("spDoc_GetMovementDocumentLines");
            SPAddInParameter(_dbKB, dbCommand, "@DocumentoId", documentoID);
            return _dbKB.ExecuteReader(dbCommand);
        }

        /// <summary>
        /// Same procedure as UpdateATDocCode but executed with ExecuteReader, so any result set the
        /// procedure produces is handed to the caller, who must dispose the reader.
        /// </summary>
        public static IDataReader DocumentoUpdateATDocCode(int documentoID, string ATDocCodeID) 
        {
            Database _dbKB = ConnectionManager.GetInstance().GetDatabase(EnumConnection.RemoteKGConnection);
            DbCommand dbCommand = _dbKB.GetStoredProcCommand("spDoc_UpdateATDocCode");
            SPAddInParameter(_dbKB, dbCommand, "@DocumentoId", documentoID);
            SPAddInParameter(_dbKB, dbCommand, "@ATDocCodeID", ATDocCodeID);
            return _dbKB.ExecuteReader(dbCommand);
        }

        public static IDataReader getLinhasDocumento(int DocumentoID) 
        {
              Database _dbKB = ConnectionManager.GetInstance().GetDatabase(EnumConnection.RemoteKGConnection);
            DbCommand dbCommand = _dbKB.GetStoredProcCommand("spDoc_DocumentoGetLinhas");
            SPAddInParameter(_dbKB, dbCommand, "@DocumentoId", DocumentoID); 
            return _dbKB.ExecuteReader(dbCommand);
        }

        /// <summary>
        /// Reader over the document data returned by spDoc_DocumentoGetDocumento, keyed the same
        /// way as the lines call above.
        /// </summary>
        public static IDataReader getDadosDocumento(int DocumentoID)
        {
            Database _dbKB = ConnectionManager.GetInstance().GetDatabase(EnumConnection.RemoteKGConnection);
            DbCommand dbCommand = _dbKB.GetStoredProcCommand("spDoc_DocumentoGetDocumento");
            SPAddInParameter(_dbKB, dbCommand, "@DocumentoId", DocumentoID);
            return _dbKB.ExecuteReader(dbCommand);
        }

        /// <summary>
        /// Each of the single-value getters in this group reads one column of the authentication
        /// row with AutenticacaoID 1 through SQLExecuteString. The query text is fixed, so they
        /// take no arguments and always address that one row.
        /// </summary>
        public static string getUserEfactura() 
        {
             Database _dbKB = ConnectionManager.GetInstance().GetDatabase(EnumConnection.RemoteKGConnection);
             return SQLExecuteString(_dbKB,"select [user] from EfacturaAutenticacao where [AutenticacaoID] = 1" );
        }

        public static string getPassEfactura()
        {
            Database _dbKB = ConnectionManager.GetInstance().GetDatabase(EnumConnection.RemoteKGConnection);
            return SQLExecuteString(_dbKB, "select password from EfacturaAutenticacao where [AutenticacaoID] = 1");
        }

        /// <summary>
        /// Asks spDoc_DocumentoASubmeter for the next document to submit, passing this machine's
        /// name. The result is a Nullable&lt;int&gt;, so callers must handle the case where no id
        /// comes back.
        /// </summary>
        public static Nullable<int> getDocumentoASubmeter()
        {
            Database _dbKB = ConnectionManager.GetInstance().GetDatabase(EnumConnection.RemoteKGConnection);
            DbCommand dbCommand = _dbKB.GetStoredProcCommand("spDoc_DocumentoASubmeter");
            SPAddInParameter(_dbKB, dbCommand, "@machineName", System.Environment.MachineName);
            return SQLExecuteScalarOrNull(_dbKB, dbCommand);
        }

        public static string getPublicKeyName()
        {
            Database _dbKB = ConnectionManager.GetInstance().GetDatabase(EnumConnection.RemoteKGConnection);
             return SQLExecuteString(_dbKB,"select chavePublica from EFacturaAutenticacao where [AutenticacaoID] = 1" );
        }

        /// <summary>
        /// The certificate password and the certificate name are separate columns, read by separate
        /// calls, so a caller needing both makes two round trips.
        /// </summary>
        public static string getCertifiedPassword()
        {
            Database _dbKB = ConnectionManager.GetInstance().GetDatabase(EnumConnection.RemoteKGConnection);
            return SQLExecuteString(_dbKB, "select PassCertificado from EFacturaAutenticacao where [AutenticacaoID] = 1");
        }

        public static string GetCertifiedName() 
        {
            Database _dbKB = ConnectionManager.GetInstance().GetDatabase(EnumConnection.RemoteKGConnection);
            return SQLExecuteString(_dbKB, "select certificado from EFacturaAutenticacao where [AutenticacaoID] = 1");
        }
        /// <summary>
        /// The service address is read from the database on every call rather than cached, so a
        /// change to the row takes effect on the next call.
        /// </summary>
        public static string getWebServiceURL()
        {
            Database _dbKB = ConnectionManager.GetInstance().GetDatabase(EnumConnection.RemoteKGConnection);
            return SQLExecuteString(_dbKB, "select url from EFacturaAutenticacao where [AutenticacaoID] = 1");
        }

        /// <summary>
        /// Reads EFaturaAuto from opc_OPCOES, with isnull turning a NULL column into -1. The caller
        /// therefore gets -1 when the option is unset and the stored value otherwise. The query has
        /// no WHERE clause, so the value comes from whichever row the scalar helper returns first.
        /// </summary>
        public static int verificaPreenchimentoAuto()
        {
            Database _dbKB = ConnectionManager.GetInstance().GetDatabase(EnumConnection.RemoteKGConnection);
            return  SQLExecuteScalar(_dbKB,"select isnull(EFaturaAuto,-1) from opc_OPCOES" );
        }

        /// <summary>
        /// Sends user and password as DbType.String parameters to spEfaturaAutenticacaoUpdate.
        /// Which row and columns change is decided inside the procedure.
        /// </summary>
        public static void UpdateAutenticacao(string user, string pass)
        {
            Database _dbKB = ConnectionManager.GetInstance().GetDatabase(EnumConnection.RemoteKGConnection);
            DbCommand dbCommand = _dbKB.GetStoredProcCommand("spEfaturaAutenticacaoUpdate");
            _dbKB.AddInParameter(dbCommand, "@user", DbType.String, user);
            _dbKB.AddInParameter(dbCommand, "@pass", DbType.String, pass);
            SQLExecuteNonQuery(_dbKB, dbCommand);
        }
        /// <summary>
        /// Get an object in the Documento Table
        /// </summary>
        /// <param name="documentoID">DocumentoID (int)</param>
        /// <param name="idLanguage">id of the Language for the return of the invoice lines </param>
        /// <returns><c>IDataReader</c></returns>
        public  static IDataReader Get(int documentoID, int idLanguage, string cultureKey, DbTransaction trans)
        {
            // Uses _dbKG and forwards trans unchanged, so a transaction passed here must belong to
            // a _dbKG connection.
            return Get(_dbKG, documentoID, idLanguage, cultureKey, trans);
        }
        /// <summary>
        /// Calls spDocumentoGet with the document id, the language used for line texts and the
        /// culture key. With a transaction the reader runs on that transaction's connection, which
        /// stays under the caller's control. Without one the reader holds its own connection until
        /// disposed.
        /// </summary>
        public  static IDataReader Get(Database db, int documentoID, int idLanguage, string cultureKey, DbTransaction trans)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spDocumentoGet");

            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@IDDocumento", documentoID);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@IDLanguage", idLanguage);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@CultureKey", cultureKey);
            if (trans != null)
                return SQLExecuteReader(db, trans, dbCommand);
            else
                return SQLExecuteReader(db, dbCommand);
        }
        
        public  static IDataReader Search(int documentoTipoID, int documentoEmitido, int documentoAnulado,
            string clienteNome, string clienteNC, string clienteReferencia,
            DateTime dataInicial, DateTime dataFinal)
        {
            // Short overload on ConnectionManager.DBInstance(), with all eight filters passed
            // through unchanged.
            return Search(ConnectionManager.GetInstance().DBInstance(), documentoTipoID,
                documentoEmitido,
                documentoAnulado,
                clienteNome, clienteNC, clienteReferencia,
                dataInicial, dataFinal);
        }
        public  static IDataReader Search(Database db, int documentoTipoID, int documentoEmitido, int documentoAnulado,
            string clienteNome, string clienteNC, string clienteReferencia,
            DateTime dataInicial, DateTime dataFinal)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spPOSDocumentoSearch");

            db.AddInParameter(dbCommand, "@TipoDocumentoID", DbType.Int32, documentoTipoID);
            db.AddInParameter(dbCommand, "@Emitido", DbType.Int32, documentoEmitido);
            db.AddInParameter(dbCommand, "@Anulado", DbType.Int32, documentoAnulado);
            db.AddInParameter(dbCommand, "@Nome", DbType.String, clienteNome);
            db.AddInParameter(dbCommand, "@NC", DbType.String, clienteNC);
            db.AddInParameter(dbCommand, "@Referencia", DbType.String, clienteReferencia);
            db.AddInParameter(dbCommand, "@DataInicial", DbType.Date, dataInicial);
            db.AddInParameter(dbCommand, "@DataFinal", DbType.Date, dataFinal);

            // Returns an open reader, so results stream from the database and the connection stays
            // busy until the caller disposes the reader.
            return db.ExecuteReader(dbCommand);
        }


        public  static IDataReader CheckInfo(int documentoID)
        {
            // Short overload on ConnectionManager.DBInstance().
            return CheckInfo(ConnectionManager.GetInstance().DBInstance(), documentoID);
        }
        public  static IDataReader CheckInfo(Database db, int documentoID)
        {
            // Reads the check information that spDocumentoGetCheckInfo returns for one document.
            // The caller disposes the reader.
            DbCommand dbCommand = db.GetStoredProcCommand("spDocumentoGetCheckInfo");
            db.AddInParameter(dbCommand, "@DocumentoID", DbType.Int32, documentoID);

            return db.ExecuteReader(dbCommand);
        }
        /// <summary>
        ///  Obter a informação necessaria para realizar a assinatura do documento em CSV
        /// </summary>
        /// <param name="documentoID">id do documento a assinar</param>
        /// <returns>IDataReader</returns>
        public static IDataReader GetInfoParaAssinar(int documentoID)
        {
            return GetInfoParaAssinar(ConnectionManager.GetInstance().DBInstance(), documentoID);
        }
        /// <summary>
        /// Obter a informação necessaria para realizar a assinatura do documento em CSV
        /// </summary>
        /// <param name="db"></param>
        /// <param name="documentoID">id do documento a assinar</param>
        /// <returns>IDataReader</returns>
        public static IDataReader GetInfoParaAssinar(Database db, int documentoID)
        {
            // Takes one Int32 id and returns the procedure's rows as a reader. SetAssinatura is
            // the write path that stores the resulting signature.
            DbCommand dbCommand = db.GetStoredProcCommand("spDocumentoGetInfoAssinar");
            db.AddInParameter(dbCommand, "@DocumentoID", DbType.Int32, documentoID);

            return db.ExecuteReader(dbCommand);
        }
        
         public static DataSet SearchDataSet(int documentoTipoID, int documentoEmitido, int documentoAnulado,
            string clienteNome, string clienteNC, string clienteReferencia,
            DateTime dataInicial, DateTime dataFinal, string sCultureKey, bool SemDocumentoAnterior)
        {
            // Fixes bOnlyDebts at false and ClienteID at -1. Of the extra options, only the
            // culture key and SemDocumentoAnterior come from the caller.
            return SearchDataSet(ConnectionManager.GetInstance().DBInstance(), documentoTipoID,
                documentoEmitido,
                documentoAnulado,
                clienteNome, clienteNC, clienteReferencia,
                dataInicial, dataFinal, sCultureKey, false,-1,SemDocumentoAnterior);
        }

        /// <summary>
        /// Same procedure as Search, but the result is buffered into a DataSet, so the connection
        /// is released before the method returns. The type, issued and cancelled filters and
        /// ClienteID go through SPAddInParameterIntFK, the helper that receives the -1 arguments
        /// used by the callers in this class. Everything else, the dates included, goes through
        /// SPAddInParameter.
        /// </summary>
        public  static DataSet SearchDataSet(Database db, int documentoTipoID, int documentoEmitido, int documentoAnulado,
            string clienteNome, string clienteNC, string clienteReferencia,
            DateTime dataInicial, DateTime dataFinal, string sCultureKey, bool bOnlyDebts,int ClienteID,bool SemDocumentoAnterior)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spPOSDocumentoSearch");

            SPAddInParameterIntFK(db, dbCommand, "@TipoDocumentoID", documentoTipoID);
            SPAddInParameterIntFK(db, dbCommand, "@Emitido", documentoEmitido);
            SPAddInParameterIntFK(db, dbCommand, "@Anulado", documentoAnulado);
            SPAddInParameter(db, dbCommand, "@Nome", clienteNome);
            SPAddInParameter(db, dbCommand, "@NC", clienteNC);
            SPAddInParameter(db, dbCommand, "@Referencia", clienteReferencia);
            SPAddInParameter(db, dbCommand, "@DataInicial", dataInicial);
            SPAddInParameter(db, dbCommand, "@DataFinal", dataFinal);
            SPAddInParameter(db, dbCommand, "@CultureKey", sCultureKey);
            SPAddInParameter(db, dbCommand, "@OnlyDebts", bOnlyDebts);
            SPAddInParameterIntFK(db, dbCommand, "@ClienteID", ClienteID);
            SPAddInParameter(db, dbCommand, "@SemDocumentoAnterior", SemDocumentoAnterior);
         
            return db.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// Emite um documento
        /// </summary>
        /// <param name="documentoID">id do documento a emitir</param>
        public static void Emite(int documentoID)
        {
             // Emite(int) runs spPOSDocumentoEmite through EmitePOS, while Emite(Database,
             // DbTransaction, int) near the end of the class runs spDocumentoEmite. Choosing an
             // overload therefore chooses the procedure, not only the connection.
             EmitePOS(ConnectionManager.GetInstance().DBInstance(), null, documentoID);
        }

        public static void EmitePOS(Database db, DbTransaction trans, int documentoID)
        {
            // The single-id helper receives the procedure name, the parameter name and the id,
            // together with trans, so issuing can take part in a caller's transaction.
            SPExecuteNonQueryWithSingleID(db, trans, "spPOSDocumentoEmite", "@DocumentoID", documentoID);
        }

        public static void DesEmite(int documentoID, int iNumeroDocumento, string sNumeroEmissao)
        {
            // Uses DBInstance() and no transaction, so the reversal commits on its own.
            DesEmite(ConnectionManager.GetInstance().DBInstance(), null, documentoID,iNumeroDocumento,sNumeroEmissao);
        }

        /// <summary>
        /// Reverses issuing in two stages. The first statement restores exactly the caller's
        /// iNumeroDocumento and sNumeroEmissao. If it throws for any reason, the exception is
        /// discarded and a second batch assigns a fresh negative number and a matching emission
        /// text instead. Either way the document ends with EstadoID 0.
        /// </summary>
        public static void DesEmite(Database db, DbTransaction trans, int documentoID, int iNumeroDocumento, string sNumeroEmissao)
        {

            //o try/catch para o caso de apagar algum documento da série numa data posterior já não conseguir usar o mesmo número 
            //Temos que repor os números de documento sem o trigger poder bloquear pela existência do dia seguinte
            //No caso do try falhar vai ser executada a query sql abaixo
            bool bExecuted = false;
            // The two ints are formatted into the SQL text with ToString(), while the free-text
            // emission number is kept out of the text as the @NumeroEmissao parameter.
            string sSqlString = "update dbo.Doc_documento set EstadoID = 0, Numerodocumento = " + iNumeroDocumento.ToString();
            sSqlString = sSqlString + " ,NumeroEmissao = @NumeroEmissao";
            sSqlString = sSqlString + " Where DocumentoID = " + documentoID.ToString();
            DbCommand dbCommand = db.GetSqlStringCommand(sSqlString);
            db.AddInParameter(dbCommand, "@NumeroEmissao", DbType.String, sNumeroEmissao);
            try
            {
                if (trans != null)
                    db.ExecuteNonQuery(dbCommand, trans);
                else
                    db.ExecuteNonQuery(dbCommand);
                // Set only after ExecuteNonQuery returns, so it is true exactly when the first
                // update ran without an exception.
                bExecuted = true;
            }
            catch { }

            // The fallback is one T-SQL batch that fills three local variables in order (document
            // type, next negative number, number format) and then runs an update that uses all
            // three. Its exceptions are not caught.
            if (!bExecuted)
            {
                //Cria o numero usando as regras da serie
                sSqlString = "Declare @TipoDocumento int ";
                sSqlString = sSqlString + "Declare @NumeroDocumento int ";
                sSqlString = sSqlString + "Declare @Formato nvarchar(50) ";
                // Reads the document's own type, so the number search below stays among documents
                // of the same type.
                sSqlString = sSqlString + " set @TipoDocumento =  (SELECT TipoDocumentoID FROM doc_documento where Documentoid =" + documentoID.ToString() + ")";
                // Takes one below the lowest negative number this type already uses among the
                // qualifying rows. With existing -1 and -3, MIN is -3 and the new number is -4.
                // When no row qualifies, MIN is NULL, NULL - 1 stays NULL, and isnull turns it
                // into -1. Positive numbers never take part.
                sSqlString = sSqlString + " set @NumeroDocumento =  isnull( (SELECT MIN(NumeroDocumento) FROM doc_documento left join cc_tipodocumento ";
                sSqlString = sSqlString + " on cc_tipodocumento.ccTipoDocumentoId = doc_documento.TipoDocumentoId WHERE TipoDocumentoId = @TipoDocumento ";
                // A row qualifies when its series letter column equals '' and either its type
                // resets yearly (ResetNumeracao = 1) and its Ano is the current year, or its type
                // never resets (ResetNumeracao = 0). DocumentTypeUpdate is where this class writes
                // that flag.
                sSqlString = sSqlString + " and numerodocumento < 0 and SerieLetra = '' and ( (Ano = datepart(Year,getdate()) and ResetNumeracao = 1)  ";
                sSqlString = sSqlString + " or ResetNumeracao = 0) )-1 ,-1) ";

                // Looks up the type's numbering format through CC_TipoDocumento.FormatoNumeracao.
                // A type with no format row, or no type row at all, gives NULL, which isnull
                // replaces with 0, stored in the nvarchar variable as '0'.
                sSqlString = sSqlString + " set @Formato = isnull((select doc_FormatoNumeracao.Formato from dbo.CC_TipoDocumento ";
                sSqlString = sSqlString + " left join doc_FormatoNumeracao on CC_TipoDocumento.FormatoNumeracao = doc_FormatoNumeracao.IDFormatoNumeracao ";
                sSqlString = sSqlString + " where dbo.CC_TipoDocumento.CCTipoDocumentoID = @TipoDocumento), 0)";

                // Writes the negative number and rebuilds NumeroEmissao with
                // dbo.fn_FormataNumeroDocumento from that number, the row's own Ano cast to four
                // characters and the format found above. In this branch sNumeroEmissao is not
                // used.
                sSqlString = sSqlString + " update dbo.Doc_documento set EstadoID = 0, Numerodocumento = @NumeroDocumento ";
                sSqlString = sSqlString + " ,NumeroEmissao = dbo.fn_FormataNumeroDocumento(@NumeroDocumento,cast(Ano as char(4)), @Formato) ";
                sSqlString = sSqlString + " Where DocumentoID = " + documentoID.ToString();

                DbCommand dbCommand2 = db.GetSqlStringCommand(sSqlString);
                // Runs on the caller's transaction when one is given. Unlike the first attempt, a
                // failure here propagates to the caller.
                if (trans != null)
                    db.ExecuteNonQuery(dbCommand2, trans);
                else
                    db.ExecuteNonQuery(dbCommand2);
            }
        }

        public static void SetAssinatura(int iIDDocumento, int iIDCertificacao, int iCertificacaoChaveVersao, string sDocAssinatura)
        {
            // Uses DBInstance() without a transaction, so the signature is stored immediately.
            SetAssinatura(ConnectionManager.GetInstance().DBInstance(), null, iIDDocumento, iIDCertificacao, iCertificacaoChaveVersao, sDocAssinatura);
        }


        /// <summary>
        /// Stores the certified signature text with the certification id and the key version it
        /// belongs to, through spDocumentoSetAssinatura. All four values get explicit DbTypes. The
        /// optional transaction lets signing commit together with issuing.
        /// </summary>
        public  static void SetAssinatura(Database db, DbTransaction trans, int iIDDocumento, int iIDCertificacao, int iCertificacaoChaveVersao, string sDocAssinatura)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spDocumentoSetAssinatura");

            db.AddInParameter(dbCommand, "@DocumentoID", DbType.Int32, iIDDocumento);
            db.AddInParameter(dbCommand, "@IDCertificacao", DbType.Int32, iIDCertificacao);
            db.AddInParameter(dbCommand, "@ChaveVersao", DbType.Int32, iCertificacaoChaveVersao);
            db.AddInParameter(dbCommand, "@AssinaturaCertificada", DbType.String, sDocAssinatura);

            if (trans != null)
                db.ExecuteNonQuery(dbCommand, trans);
            else
                db.ExecuteNonQuery(dbCommand);
        }


        /// <summary>
        /// Conta o número documentos posteriores a um dado documento (documentoid não incluído), 
        /// que nao estejam anulados
        /// </summary>
        /// <param name="documentoID">id do documento a partir do qual se faz a contagem</param>
        /// <returns>número de documentos não anulados mais recentes ou igual ao dado documento</returns>
        public static int NumeroDocumentosSeguintes(int documentoID)
        {
            // Uses DBInstance(). DocumentosSeguintesNaoAnulados runs the same count against _dbKG,
            // so the two return different counts if those connections point at different
            // databases.
            return NumeroDocumentosSeguintes(ConnectionManager.GetInstance().DBInstance(), null, documentoID);
        }

        public  static int NumeroDocumentosSeguintes(Database db, DbTransaction trans, int documentoID)
        {
            // The scalar helper gets the procedure name, the parameter name and the id, together
            // with trans, so the count can be taken inside the same transaction that is about to
            // change numbering.
            return SPExecuteScalarWithSingleID(db, trans, "spDocumentoCountaSeguintes", "@DocumentoID", documentoID);
        }

        /// <summary>
        /// Anular um documento
        /// </summary>
        /// <param name="documentoID">id do documento a anular</param>
        public static void Anula(int documentoID)
        {
            // Uses DBInstance() and no transaction, so cancellation commits on its own.
            Anula(ConnectionManager.GetInstance().DBInstance(), null, documentoID);
        }

        public static void Anula(Database db, DbTransaction trans, int documentoID)
        {
            // Cancellation goes through spDocumentoAnula with only the document id. Anything else
            // that changes is decided inside the procedure.
            SPExecuteNonQueryWithSingleID(db, trans, "spDocumentoAnula", "@DocumentoID", documentoID);
        }
        /// <summary>
        /// Cria um novo documento em branco para o cliente dado
        /// </summary>
        /// <param name="documentoTipoID">id do tipo de documento que se deseja criar (Fatura, etc.)</param>
        /// <param name="clienteID">id do cliente para o qual se deseja criar o documento</param>
        /// <returns>id do documento criado</returns>
        public static int CriaDocumentoCliente(int documentoTipoID, int clienteID, int iCompanyID)
        {
            // Start of the client-document chain: this overload uses DBInstance() with no
            // transaction, the next one adds serieID -1, and the last one runs
            // dt_CriaDocumentoCliente. Example: CriaDocumentoCliente(1, 42, 3) sends @TDoc 1,
            // @SerieID -1, @CliID 42, @CompanyID 3 and returns the id the procedure selects.
            return CriaDocumentoCliente(ConnectionManager.GetInstance().DBInstance(), null, documentoTipoID, clienteID, iCompanyID);
        }

        /// <summary>
        /// Cria um novo documento em branco para o cliente dado
        /// </summary>
        /// <param name="db">database a usar</param>
        /// <param name="documentoTipoID">id do tipo de documento que se deseja criar (Fatura, etc.)</param>
        /// <param name="clienteID">id do cliente para o qual se deseja criar o documento</param>
        /// <returns>id do documento criado</returns>
        public static int CriaDocumentoCliente(Database db, DbTransaction trans, int documentoTipoID, int clienteID, int iCompanyID)
        {
            // Supplies serieID -1 so the procedure receives the series parameter even when the
            // caller has no series.
            return CriaDocumentoCliente(db, trans, documentoTipoID, -1, clienteID, iCompanyID);
        }

        /// <summary>
        /// Cria um novo documento em branco para o cliente dado
        /// </summary>
        /// <param name="db">database a usar</param>
        /// <param name="documentoTipoID">id do tipo de documento que se deseja criar (Fatura, etc.)</param>
        /// <param name="clienteID">id do cliente para o qual se deseja criar o documento</param>
        /// <returns>id do documento criado</returns>
        public static int CriaDocumentoCliente(Database db, DbTransaction trans, int documentoTipoID, int serieID, int clienteID, int iCompanyID)
        {
            // This path binds the company as @CompanyID. The certification-aware overload below
            // binds @IDCompany to the same procedure, so each name has to exist in the procedure's
            // parameter list.
            DbCommand dbCommand = db.GetStoredProcCommand("dt_CriaDocumentoCliente");

            SPAddInParameter(db, dbCommand, "@TDoc", documentoTipoID);
            SPAddInParameter(db, dbCommand, "@SerieID", serieID);
            SPAddInParameter(db, dbCommand, "@CliID", clienteID);
            SPAddInParameter(db, dbCommand, "@CompanyID", iCompanyID);
            return SQLExecuteScalar(db, trans, dbCommand);
        }
        
        public static int CriaDocumentoCliente(int documentoTipoID, int serieID, int clienteID, int certificacaoID,int idCompany ,string sAcronymBilling,int idUser, int applicationID)
        {
            // Uses DBInstance() with no transaction; all eight values are forwarded in order.
            return  CriaDocumentoCliente(ConnectionManager.GetInstance().DBInstance(), null,  documentoTipoID,  serieID,  clienteID, certificacaoID,idCompany , sAcronymBilling, idUser, applicationID);
        }

        /// <summary>
        /// Adds certification, company, billing acronym, user and application to the
        /// client-document call. The result is unboxed with (Int32), so the procedure's first
        /// column must be a SQL int. If no row comes back, ExecuteScalar returns null and the cast
        /// throws NullReferenceException. A NULL value (DBNull) or a different numeric type throws
        /// InvalidCastException.
        /// </summary>
        public static int CriaDocumentoCliente(Database db, DbTransaction trans, int documentoTipoID, int serieID, int clienteID, int certificacaoID, int idCompany ,string sAcronymBilling, int idUser, int applicationID)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("dt_CriaDocumentoCliente");

            db.AddInParameter(dbCommand, "@TDoc", DbType.Int32, documentoTipoID);
            db.AddInParameter(dbCommand, "@CliID", DbType.Int32, clienteID);
            db.AddInParameter(dbCommand, "@IDCertificacao", DbType.Int32, certificacaoID);
            db.AddInParameter(dbCommand, "@SerieID", DbType.Int32, serieID);
            db.AddInParameter(dbCommand, "@IDCompany", DbType.Int32, idCompany);
            db.AddInParameter(dbCommand, "@AcronymBilling", DbType.String, sAcronymBilling);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@UtilizadorID", idUser);
            DocumentoDataAccess.SPAddInParameter(db, dbCommand, "@ApplicationID", applicationID);
            if(trans!= null)
                return (Int32)db.ExecuteScalar(dbCommand, trans);
            else
                return (Int32)db.ExecuteScalar(dbCommand);
        }
        /// <summary>
        /// Cria um novo documento em branco para o fornecedor dado
        /// </summary>
        /// <param name="documentoTipoID">id do tipo de documento que se deseja criar (Fatura, etc.)</param>
        /// <param name="fornecedorID">id do fornecedor  para o qual se deseja criar o documento</param>
        /// <returns>id do documento criado</returns>
        public static int CriaDocumentoFornecedor(int documentoTipoID, int fornecedorID, int iCompanyID,string sAcronymBilling, int idUser, int applicationID)
        {
            // Uses DBInstance() with no transaction; the acronym, user and application values pass
            // through.
            return CriaDocumentoFornecedor(ConnectionManager.GetInstance().DBInstance(), null, documentoTipoID, fornecedorID, iCompanyID,sAcronymBilling, idUser, applicationID);
        }

        /// <summary>
        /// Cria um novo documento em branco para o fornecedor dado
        /// </summary>
        /// <param name="db">database a usar</param>
        /// <param name="documentoTipoID">id do tipo de documento que se deseja criar (Fatura, etc.)</param>
        /// <param name="fornecedorID">id do fornecedor  para o qual se deseja criar o documento</param>
        /// <returns>id do documento criado</returns>
        public  static int CriaDocumentoFornecedor(Database db, DbTransaction trans, int documentoTipoID, int fornecedorID, int iCompanyID,string sAcronymBilling, int idUser, int applicationID)
        {
            // The supplier id is bound as @CliID, the same parameter name the client procedure
            // uses. The company goes in as @IDCompany, and the acronym is bound explicitly as
            // DbType.String.
            DbCommand dbCommand = db.GetStoredProcCommand("dt_CriaDocumentoFornecedor");

            SPAddInParameter(db, dbCommand, "@TDoc", documentoTipoID);
            SPAddInParameter(db, dbCommand, "@CliID", fornecedorID);
            SPAddInParameter(db, dbCommand, "@IDCompany", iCompanyID);
             db.AddInParameter(dbCommand, "@AcronymBilling", DbType.String, sAcronymBilling);
            SPAddInParameter(db, dbCommand, "@UtilizadorID", idUser);
            SPAddInParameter(db, dbCommand, "@ApplicationID", applicationID);
            return SQLExecuteScalar(db, trans, dbCommand);
        }

        /// <summary>
        /// Cria um novo documento em branco para o fornecedor dado
        /// </summary>
        /// <param name="documentoTipoID">id do tipo de documento que se deseja criar (Fatura, etc.)</param>
        /// <param name="fornecedorID">id do fornecedor  para o qual se deseja criar o documento</param>
        /// <returns>id do documento criado</returns>
        public static int CriaDocumentoFornecedor(int documentoTipoID, int fornecedorID, int iCompanyID)
        {
            // Shorter supplier path without acronym, user or application, again on DBInstance()
            // with no transaction.
            return CriaDocumentoFornecedor(ConnectionManager.GetInstance().DBInstance(), null, documentoTipoID, fornecedorID, iCompanyID);
        }

        /// <summary>
        /// Cria um novo documento em branco para o fornecedor dado
        /// </summary>
        /// <param name="db">database a usar</param>
        /// <param name="documentoTipoID">id do tipo de documento que se deseja criar (Fatura, etc.)</param>
        /// <param name="fornecedorID">id do fornecedor  para o qual se deseja criar o documento</param>
        /// <returns>id do documento criado</returns>
        public  static int CriaDocumentoFornecedor(Database db, DbTransaction trans, int documentoTipoID, int fornecedorID, int iCompanyID)
        {
            // Binds only type, supplier and company, so dt_CriaDocumentoFornecedor gets no
            // @AcronymBilling, @UtilizadorID or @ApplicationID from this call.
            DbCommand dbCommand = db.GetStoredProcCommand("dt_CriaDocumentoFornecedor");

            SPAddInParameter(db, dbCommand, "@TDoc", documentoTipoID);
            SPAddInParameter(db, dbCommand, "@CliID", fornecedorID);
            SPAddInParameter(db, dbCommand, "@IDCompany", iCompanyID);
            return SQLExecuteScalar(db, trans, dbCommand);
        }

        public static void UpdateDataEmissao(int DocumentoId, DateTime dtEmissao)
         {
             // Short overload on DBInstance().
             UpdateDataEmissao(ConnectionManager.GetInstance().DBInstance(), DocumentoId, dtEmissao);
         }

        /// <summary>
        /// A direct SQL update of the issue date alone. This overload has no transaction parameter,
        /// so the change commits by itself even if the caller holds a transaction elsewhere.
        /// </summary>
        public static void UpdateDataEmissao(Database db, int DocumentoId, DateTime dtEmissao) 
        {
              // Both values are parameters. Their Add order differs from their order in the text,
              // which is harmless because SqlClient binds named parameters by name.
              DbCommand dbCommand = db.GetSqlStringCommand("Update Doc_documento set DataEmissao = @DataEmissao where DocumentoId = @DocumentoId");
              db.AddInParameter(dbCommand, "@DocumentoId", DbType.Int32, DocumentoId);
              db.AddInParameter(dbCommand, "@DataEmissao", DbType.DateTime, dtEmissao);
              db.ExecuteNonQuery(dbCommand);
        }

        public static IDataReader GetAllResponsibleByIDHCCDocument(int IDDocument)
        {
            // Uses _dbOBROTRA.
            return GetAllResponsibleByIDHCCDocument(_dbOBROTRA, IDDocument);
        }
        /// <summary>
        /// Lists the KLResponsibleHospital rows (id and name) of one HCC document whose linked
        /// ManagerEntityRole has the RESPONSIBLE enum value. The role is tested in WHERE, so rows
        /// whose left joins find no role are dropped and those joins act as inner joins. The enum
        /// value and the document id are formatted into the text as integers.
        /// </summary>
        public static IDataReader GetAllResponsibleByIDHCCDocument(Database db, int IDDocument)
        {

            StringBuilder sqlCommand = new StringBuilder();

            sqlCommand.Append("SELECT rh.IDKLResponsibleHospital, rh.Name ");
            sqlCommand.Append("FROM KLResponsibleHospital rh ");
            sqlCommand.Append("LEFT JOIN ManagerEntity me ON rh.IDKLResponsibleHospital = me.IDRegister ");
            sqlCommand.Append("LEFT JOIN ManagerEntityRole mer ON me.IDMAnagerEntityRole = mer.IDManagerEntityRole ");
            sqlCommand.Append("WHERE mer.IDManagerEntityRole = " + (int)EnumHCCManagerEntityRole.RESPONSIBLE + " ");
            sqlCommand.Append("AND rh.IDDocument = " + IDDocument);

            return SQLExecuteReader(db, sqlCommand.ToString());
        }


        public static DataSet GetAllHCCDocuments()
        {
            // Uses _dbOBROTRA.
            return GetAllHCCDocuments(_dbOBROTRA);
        }
        /// <summary>
        /// Returns every HCCDocument row and column, buffered into a DataSet, with no filter.
        /// </summary>
        public static DataSet GetAllHCCDocuments(Database db)
        {

            StringBuilder sqlCommand = new StringBuilder();

            sqlCommand.Append("SELECT * ");
            sqlCommand.Append("FROM HCCDocument ");

            return SQLExecuteDataSet(db, sqlCommand.ToString());
        }

        public static IDataReader GetPatientEntitiesByIDHCCDocument(int IDDocument)
        {
            // Uses _dbOBROTRA.
            return GetPatientEntitiesByIDHCCDocument(_dbOBROTRA, IDDocument);
        }
        /// <summary>
        /// The same query as GetAllResponsibleByIDHCCDocument except for the role value,
        /// EnumHCCManagerEntityRole.PATIENT. A change to one query's joins or columns normally
        /// needs repeating in the other.
        /// </summary>
        public static IDataReader GetPatientEntitiesByIDHCCDocument(Database db, int IDDocument)
        {

            StringBuilder sqlCommand = new StringBuilder();

            sqlCommand.Append("SELECT rh.IDKLResponsibleHospital, rh.Name ");
            sqlCommand.Append("FROM KLResponsibleHospital rh ");
            sqlCommand.Append("LEFT JOIN ManagerEntity me ON rh.IDKLResponsibleHospital = me.IDRegister ");
            sqlCommand.Append("LEFT JOIN ManagerEntityRole mer ON me.IDMAnagerEntityRole = mer.IDManagerEntityRole ");
            sqlCommand.Append("WHERE mer.IDManagerEntityRole = " + (int)EnumHCCManagerEntityRole.PATIENT + " ");
            sqlCommand.Append("AND rh.IDDocument = " + IDDocument);

            return SQLExecuteReader(db, sqlCommand.ToString());
        }

        public static IDataReader LoadHCCDocument(int documentoID)
        {
            // Uses _dbOBROTRA.
            return LoadHCCDocument(_dbOBROTRA, documentoID);
        }
        /// <summary>
        /// Reads all columns of the HCCDocument row whose IDHCCDocument equals documentoID. The
        /// reader is empty when no row matches.
        /// </summary>
        public static IDataReader LoadHCCDocument(Database db, int documentoID)
        {

            StringBuilder sqlCommand = new StringBuilder();

            sqlCommand.Append("SELECT * ");
            sqlCommand.Append("FROM HCCDocument ");
            sqlCommand.Append("WHERE IDHCCDocument = " + documentoID);

            return SQLExecuteReader(db, sqlCommand.ToString());
        }

        /// <summary>
        /// Builds and runs one T-SQL batch. It drops the caller's work table if it exists, fills it
        /// with SELECT DISTINCT ... INTO from an aggregated debt query for the folder (optionally
        /// filtered), then reads it back with select *. The table stays in the database afterwards.
        /// GetAllDebtNotesByIDKLFolder and GetAllInvoiceReceiptByIDKLFolder rebuild the same table
        /// for the same user name.
        /// </summary>
        public static DataSet GetAllInvoicesByIDKLFolder(Database db, int iIDKLFolder, string sFilter,string sUserName)
        {

            StringBuilder sqlCommand = new StringBuilder();
            
         
            // One table per user name, shared by the three folder listing methods. Two concurrent
            // calls for the same user operate on the same table.
            string sTableName = ListagemDocsEmDividaTable(sUserName);
            // The name also appears inside an N'...' literal for OBJECT_ID, so single quotes in it
            // are doubled there. Elsewhere it is used as the bracketed identifier that
            // ListagemDocsEmDividaTable returns. The type test restricts the drop to user tables.
            sqlCommand.AppendLine("IF EXISTS (  ");
      sqlCommand.AppendLine("SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo]." + sTableName.Replace("'", "''") + "') AND type in (N'U'))     ");
      sqlCommand.AppendLine("BEGIN   ");
      sqlCommand.AppendLine("DROP TABLE " + sTableName + "    ");
      sqlCommand.AppendLine("END    ");

         
            // The outer projection defines the work table's columns. This method keeps retencaoEur
            // and leaves out Utilizador. ValorIVA is a constant 0 from the middle level, and
            // TemPrevisaoPagamento and DataPrevisaoPagamento are computed as false and the current
            // time, not read from storage.
            sqlCommand.AppendLine(" SELECT DISTINCT x.[ClienteID]   ");
      sqlCommand.AppendLine("      ,x.[ClienteNome]   ");
      sqlCommand.AppendLine("      ,x.[ClienteGestor]   ");
      sqlCommand.AppendLine("      ,x.[TipoDoc]   ");
      sqlCommand.AppendLine("      ,x.[DocID]   ");
      sqlCommand.AppendLine("      ,x.[Assunto]   ");
      sqlCommand.AppendLine("      ,x.[Data]   ");
      sqlCommand.AppendLine("      ,x.[Vencimento]   ");
      sqlCommand.AppendLine("      ,x.[Antiguidade]  ");
      sqlCommand.AppendLine("      ,x.[Descricao]   ");
      sqlCommand.AppendLine("      ,x.[Valor]   ");
      sqlCommand.AppendLine("      ,x.[retencaoEur]   ");
      sqlCommand.AppendLine("      ,x.[Pago]   ");
      sqlCommand.AppendLine("      ,x.[PorReceber]   ");
      sqlCommand.AppendLine("      ,x.[Situacao]  ");
      sqlCommand.AppendLine("      ,x.[ValorDespesasDocumentadas]  ");
      sqlCommand.AppendLine("      ,x.[ValorDespesasNDocumentadas]  ");
      sqlCommand.AppendLine("      ,x.[ValorHonorarios]  ");
      sqlCommand.AppendLine("      ,x.[TemPrevisaoPagamento]  ");
      sqlCommand.AppendLine("      ,x.[DataPrevisaoPagamento]  ");
      sqlCommand.AppendLine("      ,x.[ValorIVA]  ");
      sqlCommand.AppendLine(" INTO " + sTableName + "   ");
      sqlCommand.AppendLine(" FROM (  ");
// The middle level turns the per-line rows back into one row per document key, summing the line
// amounts (Valor, Pago, PorReceber and the expense and fee splits). Document-level columns such as
// TotalEUR, retencaoEur and Saldo are group keys, so they appear once per document rather than
// being summed.
sqlCommand.AppendLine("select  ");
sqlCommand.AppendLine("\tdocID, ");
sqlCommand.AppendLine("\tNumero,  ");
sqlCommand.AppendLine("\tDataVencimento,  ");
sqlCommand.AppendLine("\tTotalEUR,  ");
sqlCommand.AppendLine("\tretencaoEur,  ");
sqlCommand.AppendLine("\tSaldo, ");
sqlCommand.AppendLine("\tClienteID,   ");
sqlCommand.AppendLine("\tClienteNome,   ");
sqlCommand.AppendLine("\tClienteGestor,   ");
sqlCommand.AppendLine("\tTipoDoc,   ");
sqlCommand.AppendLine("\tAssunto,   ");
sqlCommand.AppendLine("\tData,   ");
sqlCommand.AppendLine("\tVencimento, ");
sqlCommand.AppendLine("\tAntiguidade,   ");
sqlCommand.AppendLine("\tDescricao,   ");
sqlCommand.AppendLine("\tsum(Valor) as Valor,   ");
sqlCommand.AppendLine("\tsum(Pago) as Pago,   ");
sqlCommand.AppendLine("\tsum(PorReceber) as PorReceber,   ");
sqlCommand.AppendLine("\tSituacao ,   ");
sqlCommand.AppendLine("\tUtilizador, ");
sqlCommand.AppendLine("\tsum(ValorDespesasDocumentadas) as ValorDespesasDocumentadas, ");
sqlCommand.AppendLine("\tsum(ValorDespesasNDocumentadas) as ValorDespesasNDocumentadas,   ");
sqlCommand.AppendLine("\tsum(ValorHonorarios) as ValorHonorarios,  ");
sqlCommand.AppendLine(" \tsum(ValorOutros) as ValorOutros,  ");
sqlCommand.AppendLine("\tTemPrevisaoPagamento,   ");
sqlCommand.AppendLine("\tDataPrevisaoPagamento, ");
sqlCommand.AppendLine("\t0 as ValorIva ");
sqlCommand.AppendLine("from ");
sqlCommand.AppendLine("(  ");
// The innermost level yields one row per document line, joined to its product, category, family,
// per-line values, document values, balance, type and folder.
sqlCommand.AppendLine(" SELECT   ");
// Here DocID is the formatted NumeroEmissao. The two count methods use dc.DocumentoID for DocID,
// so the work table's DocID holds text or a numeric id depending on which method filled it last.
sqlCommand.AppendLine("\tdc.NumeroEmissao AS DocID,   ");
sqlCommand.AppendLine("    dc.numeroEmissao AS Numero,   ");
sqlCommand.AppendLine("    DC.NomeC AS Nome,   ");
sqlCommand.AppendLine("    cli.telefone AS Telefone,   ");
sqlCommand.AppendLine("    dc.DataVencimento AS DataVencimento,   ");
sqlCommand.AppendLine("    dv1.TotalEUR AS totalEur,   ");
sqlCommand.AppendLine("    dv1.RetencaoEUR AS retencaoEur,   ");
sqlCommand.AppendLine("    ds.saldoeur AS Saldo,   ");
sqlCommand.AppendLine("\tcli.ClienteID AS ClienteID,   ");
sqlCommand.AppendLine("\tcli.Nome AS ClienteNome,   ");
// ClienteGestor repeats cli.nome, the same value as ClienteNome.
sqlCommand.AppendLine("\tcli.nome AS ClienteGestor,   ");
sqlCommand.AppendLine("\ttd.Descricao AS TipoDoc,   ");
sqlCommand.AppendLine("\td.[ReferenciaInterna] AS Assunto,   ");
sqlCommand.AppendLine("\tdc.DataEmissao AS Data,   ");
sqlCommand.AppendLine("\tdc.DataVencimento AS Vencimento,   ");
// The age buckets are tested top-down and the first true WHEN wins, so each later bound only
// catches what the earlier ones missed. A document issued 4 months ago fails "> now - 3 months"
// but passes "> now - 6 months" and gets the second label. One issued 20 months ago first matches
// "> now - 2 years". A NULL DataEmissao fails every test and falls to the ELSE label.
sqlCommand.AppendLine("\tCASE   ");
sqlCommand.AppendLine("\tWHEN dc.DataEmissao > DateAdd(Month,-3,getDate()) THEN 'Até 3 Meses'  ");
sqlCommand.AppendLine("\tWHEN dc.DataEmissao > DateAdd(Month,-6,getDate()) THEN 'Entre 3 e 6 Meses'  ");
sqlCommand.AppendLine("\tWHEN dc.DataEmissao > DateAdd(Year,-1,getDate()) THEN 'Entre 6 e 12 Meses'  ");
sqlCommand.AppendLine("\tWHEN dc.DataEmissao > DateAdd(Month,-18,getDate()) THEN 'Entre 12 e 18 Meses'  ");
sqlCommand.AppendLine("\tWHEN dc.DataEmissao > DateAdd(Year,-2,getDate()) THEN 'Entre 18 Meses e 2 Anos'  ");
sqlCommand.AppendLine("\tWHEN dc.DataEmissao > DateAdd(Year,-3,getDate()) THEN 'Entre 2 e 3 Anos'  ");
sqlCommand.AppendLine("\tELSE 'Mais de 3 Anos'  ");
sqlCommand.AppendLine("\tEND  ");
sqlCommand.AppendLine("\tAS Antiguidade,   ");
sqlCommand.AppendLine("\td.[Descricao] AS Descricao,   ");
sqlCommand.AppendLine("\tdv.TotalEUR AS Valor,   ");
sqlCommand.AppendLine("\tdv.PagoEUR AS Pago,   ");
sqlCommand.AppendLine("\tdv.APagarEur AS PorReceber,   ");
sqlCommand.AppendLine("\ted.Sigla AS Situacao,   ");
sqlCommand.AppendLine("\t'Utilizador' AS Utilizador,  ");
// Expense split per line. A line without a TarefasCategoria match counts 0 in both columns.
// Documentada 1 puts the line total in the documented column and 0 in the other, and Documentada 0
// does the reverse. Any other Documentada value, NULL included, matches no WHEN and yields NULL,
// which SUM then ignores.
sqlCommand.AppendLine("\tcase  ");
sqlCommand.AppendLine("\twhen tc.ProdutoID is null then 0  ");
sqlCommand.AppendLine("\twhen tc.Documentada = 1 then dv.TotalEUR ");
sqlCommand.AppendLine("\twhen tc.Documentada = 0 then 0 end AS ValorDespesasDocumentadas,   ");
sqlCommand.AppendLine("\tcase  ");
sqlCommand.AppendLine("\twhen tc.ProdutoID is null then 0  ");
sqlCommand.AppendLine("\twhen tc.Documentada = 1 then 0 ");
sqlCommand.AppendLine("\twhen tc.Documentada = 0 then dv.TotalEUR end  AS ValorDespesasNDocumentadas,   ");
// Family split: the literal family descriptions decide which column a line feeds. A line with no
// family has f.Descricao NULL, so both equality tests fail, ValorHonorarios gets 0 and ValorOutros
// gets the full line total.
sqlCommand.AppendLine("\tcase  ");
sqlCommand.AppendLine("\twhen f.Descricao = 'Honorários' then dv.TotalEUR ");
sqlCommand.AppendLine("\telse  0 end  AS ValorHonorarios,  ");
sqlCommand.AppendLine(" \tcase  ");
sqlCommand.AppendLine("\twhen f.Descricao = 'Honorários' or f.Descricao = 'Despesas' then 0  ");
sqlCommand.AppendLine("\telse dv.TotalEUR end  AS ValorOutros,  ");
sqlCommand.AppendLine("\tcast (0 as bit) AS TemPrevisaoPagamento,   ");
sqlCommand.AppendLine("\tgetdate() AS DataPrevisaoPagamento ");
sqlCommand.AppendLine(" FROM  Doc_Documento AS dc   ");
sqlCommand.AppendLine(" left join Doc_DocumentoLinha AS dl ON dc.DocumentoID = dl.DocumentoID   ");
sqlCommand.AppendLine(" left join Pro_Produto AS p ON dl.ProdID = p.ProdutoID  ");
sqlCommand.AppendLine(" left join TarefasCategoria AS tc ON p.ProdutoID = tc.ProdutoID  ");
sqlCommand.AppendLine(" left join vwDocumentoEstado as ed ON dc.DocumentoID = ed.documentoid  ");
sqlCommand.AppendLine(" left join cliente AS cli ON cli.clienteid = dc.clienteid   ");
// doc_valores is joined twice. dv matches rows that carry a line id and supplies per-line amounts.
// dv1 matches the document-level row whose linhaid is NULL and supplies the document total and
// retention. Because dv1 repeats on every line row, its values are grouped on in the middle level
// rather than summed.
sqlCommand.AppendLine(" left join doc_valores AS dv on dv.documentoid = dl.Documentoid and dv.linhaid = dl.DocumentoLinhaID and dv.linhaid is not null   ");
sqlCommand.AppendLine(" left join doc_valores AS dv1 on dv1.documentoid = dc.Documentoid and dv1.linhaid is null   ");
sqlCommand.AppendLine(" left join ccSaldoDocumento AS ds ON dc.DocumentoId = ds.DocumentoId   ");
sqlCommand.AppendLine(" left join CC_TipoDocumento AS td ON dc.TipoDocumentoID = td.CCTipoDocumentoID   ");
sqlCommand.AppendLine(" left join Dossier AS d ON d.DossierID = dl.DossierID   ");
sqlCommand.AppendLine(" left join Pro_Familia as f on f.FamiliaID = p.FamiliaID ");
// Row filter: document types 1, 7 and 9; positive document numbers only, which excludes the zero
// and negative numbers DesEmite can write; a client set; due date passed or absent; a negative
// ccSaldoDocumento balance; not cancelled; and a line in the requested folder. The ds and d tests
// in WHERE also drop rows where those left joins found nothing.
sqlCommand.AppendLine(" WHERE    ");
sqlCommand.AppendLine(" dc.TipoDocumentoID IN (1,7,9)   ");
sqlCommand.AppendLine(" AND dc.NumeroDocumento>0   ");
sqlCommand.AppendLine(" AND dc.ClienteID IS not Null    ");
sqlCommand.AppendLine(" AND (dc.DataVencimento < getdate() or dc.DataVencimento is null)   ");
sqlCommand.AppendLine(" AND ds.saldoeur < 0    ");
sqlCommand.AppendLine(" AND Anulado <> 1    ");
// The folder id is an int formatted into the text. A document with lines in several folders
// contributes only its lines in this one to the sums.
sqlCommand.AppendLine(" AND d.DossierID = " + iIDKLFolder);
sqlCommand.AppendLine(") as xv1 ");
sqlCommand.AppendLine("group by  ");
sqlCommand.AppendLine("\tAssunto,  ");
sqlCommand.AppendLine("\tdocID, ");
sqlCommand.AppendLine("\tTotalEUR, ");
sqlCommand.AppendLine("\tretencaoEur, ");
sqlCommand.AppendLine("\tSaldo, ");
sqlCommand.AppendLine("\tNumero,  ");
sqlCommand.AppendLine("\tDataVencimento,  ");
sqlCommand.AppendLine("\tClienteID,   ");
sqlCommand.AppendLine("\tClienteNome,   ");
sqlCommand.AppendLine("\tClienteGestor,   ");
sqlCommand.AppendLine("\tTipoDoc,     ");
sqlCommand.AppendLine("\tData,   ");
sqlCommand.AppendLine("\tVencimento, ");
sqlCommand.AppendLine("\tAntiguidade,   ");
sqlCommand.AppendLine("\tDescricao,   ");
sqlCommand.AppendLine("\tSituacao ,   ");
sqlCommand.AppendLine("\tUtilizador, ");
sqlCommand.AppendLine("\tTemPrevisaoPagamento,   ");
sqlCommand.AppendLine("\tDataPrevisaoPagamento ");
sqlCommand.AppendLine("  ");
sqlCommand.AppendLine(") AS x ");

// sFilter is appended verbatim as the outer WHERE, so it is evaluated against the x columns
// (ClienteNome, Antiguidade, Valor and so on) and limits what is stored in the work table, not
// only what is returned. A null or empty string adds no filter.
if (sFilter != null && sFilter != "" )
{
     sqlCommand.AppendLine(" WHERE  " + sFilter);
}

// The DROP and the SELECT ... INTO produce no result sets, so this final select is the only table
// in the returned DataSet.
sqlCommand.Append("select * FROM " + sTableName);


            return SQLExecuteDataSet(db, sqlCommand.ToString());
        }

        private static string ListagemDocsEmDividaTable(string sUserName)
        {
            // Null becomes an empty suffix, and each ']' is doubled so the name stays a single
            // bracketed identifier. Example: the user name "ops]1" gives
            // [KL_ListagemDocsEmDivida_ops]]1].
            return "[KL_ListagemDocsEmDivida_" + (sUserName ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Same drop-and-rebuild of the per-user work table as GetAllInvoicesByIDKLFolder, but
        /// restricted to document type 9, with no caller filter, and returning how many rows were
        /// written instead of reading them back. The filled table stays for a later reader. A call
        /// to either sibling for the same user replaces it.
        /// </summary>
        public static int GetAllDebtNotesByIDKLFolder(Database db, int iIDKLFolder, string sUserName)
        {

            StringBuilder sqlCommand = new StringBuilder();
            string sTableName = ListagemDocsEmDividaTable(sUserName);


            sqlCommand.AppendLine("IF EXISTS (  ");
            sqlCommand.AppendLine("SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo]." + sTableName.Replace("'", "''") + "') AND type in (N'U'))     ");
            sqlCommand.AppendLine("BEGIN   ");
            sqlCommand.AppendLine("DROP TABLE " + sTableName + "    ");
            sqlCommand.AppendLine("END    ");


            // Unlike the invoice listing, this work table includes Utilizador and leaves out
            // retencaoEur, so the column set depends on which method created the table.
            sqlCommand.AppendLine(" SELECT DISTINCT x.[ClienteID]   ");
            sqlCommand.AppendLine("      ,x.[ClienteNome]   ");
            sqlCommand.AppendLine("      ,x.[ClienteGestor]   ");
            sqlCommand.AppendLine("      ,x.[TipoDoc]   ");
            sqlCommand.AppendLine("      ,x.[DocID]   ");
            sqlCommand.AppendLine("      ,x.[Assunto]   ");
            sqlCommand.AppendLine("      ,x.[Data]   ");
            sqlCommand.AppendLine("      ,x.[Vencimento]   ");
            sqlCommand.AppendLine("      ,x.[Antiguidade]  ");
            sqlCommand.AppendLine("      ,x.[Descricao]   ");
            sqlCommand.AppendLine("      ,x.[Valor]   ");
            sqlCommand.AppendLine("      ,x.[Pago]   ");
            sqlCommand.AppendLine("      ,x.[PorReceber]   ");
            sqlCommand.AppendLine("      ,x.[Situacao]  ");
            sqlCommand.AppendLine("      ,x.[Utilizador]  ");
            sqlCommand.AppendLine("      ,x.[ValorDespesasDocumentadas]  ");
            sqlCommand.AppendLine("      ,x.[ValorDespesasNDocumentadas]  ");
            sqlCommand.AppendLine("      ,x.[ValorHonorarios]  ");
            sqlCommand.AppendLine("      ,x.[TemPrevisaoPagamento]  ");
            sqlCommand.AppendLine("      ,x.[DataPrevisaoPagamento]  ");
            sqlCommand.AppendLine("      ,x.[ValorIVA]  ");
            sqlCommand.AppendLine(" INTO " + sTableName + "   ");
            sqlCommand.AppendLine(" FROM (  ");
            sqlCommand.AppendLine("select  ");
            sqlCommand.AppendLine("\tdocID, ");
            sqlCommand.AppendLine("\tNumero,  ");
            sqlCommand.AppendLine("\tDataVencimento,  ");
            sqlCommand.AppendLine("\tTotalEUR,  ");
            sqlCommand.AppendLine("\tSaldo, ");
            sqlCommand.AppendLine("\tClienteID,   ");
            sqlCommand.AppendLine("\tClienteNome,   ");
            sqlCommand.AppendLine("\tClienteGestor,   ");
            sqlCommand.AppendLine("\tTipoDoc,   ");
            sqlCommand.AppendLine("\tAssunto,   ");
            sqlCommand.AppendLine("\tData,   ");
            sqlCommand.AppendLine("\tVencimento, ");
            sqlCommand.AppendLine("\tAntiguidade,   ");
            sqlCommand.AppendLine("\tDescricao,   ");
            sqlCommand.AppendLine("\tsum(Valor) as Valor,   ");
            sqlCommand.AppendLine("\tsum(Pago) as Pago,   ");
            sqlCommand.AppendLine("\tsum(PorReceber) as PorReceber,   ");
            sqlCommand.AppendLine("\tSituacao ,   ");
            sqlCommand.AppendLine("\tUtilizador, ");
            sqlCommand.AppendLine("\tsum(ValorDespesasDocumentadas) as ValorDespesasDocumentadas, ");
            sqlCommand.AppendLine("\tsum(ValorDespesasNDocumentadas) as ValorDespesasNDocumentadas,   ");
            sqlCommand.AppendLine("\tsum(ValorHonorarios) as ValorHonorarios,  ");
            sqlCommand.AppendLine(" \tsum(ValorOutros) as ValorOutros,  ");
            sqlCommand.AppendLine("\tTemPrevisaoPagamento,   ");
            sqlCommand.AppendLine("\tDataPrevisaoPagamento, ");
            sqlCommand.AppendLine("\t0 as ValorIva ");
            sqlCommand.AppendLine("from ");
            sqlCommand.AppendLine("(  ");
            sqlCommand.AppendLine(" SELECT   ");
            // DocID here is the numeric DocumentoID, not the formatted emission number.
            sqlCommand.AppendLine("\tdc.DocumentoID AS DocID,   ");
            sqlCommand.AppendLine("    dc.numeroEmissao AS Numero,   ");
            sqlCommand.AppendLine("    DC.NomeC AS Nome,   ");
            sqlCommand.AppendLine("    cli.telefone AS Telefone,   ");
            sqlCommand.AppendLine("    dc.DataVencimento AS DataVencimento,   ");
            sqlCommand.AppendLine("    dv1.TotalEUR AS totalEur,   ");
            sqlCommand.AppendLine("    ds.saldoeur AS Saldo,   ");
            sqlCommand.AppendLine("\tcli.ClienteID AS ClienteID,   ");
            sqlCommand.AppendLine("\tcli.Nome AS ClienteNome,   ");
            sqlCommand.AppendLine("\tcli.nome AS ClienteGestor,   ");
            sqlCommand.AppendLine("\ttd.Descricao AS TipoDoc,   ");
            sqlCommand.AppendLine("\td.[ReferenciaInterna] AS Assunto,   ");
            sqlCommand.AppendLine("\tdc.DataEmissao AS Data,   ");
            sqlCommand.AppendLine("\tdc.DataVencimento AS Vencimento,   ");
            sqlCommand.AppendLine("\tCASE   ");
            sqlCommand.AppendLine("\tWHEN dc.DataEmissao > DateAdd(Month,-3,getDate()) THEN 'Até 3 Meses'  ");
            sqlCommand.AppendLine("\tWHEN dc.DataEmissao > DateAdd(Month,-6,getDate()) THEN 'Entre 3 e 6 Meses'  ");
            sqlCommand.AppendLine("\tWHEN dc.DataEmissao > DateAdd(Year,-1,getDate()) THEN 'Entre 6 e 12 Meses'  ");
            sqlCommand.AppendLine("\tWHEN dc.DataEmissao > DateAdd(Month,-18,getDate()) THEN 'Entre 12 e 18 Meses'  ");
            sqlCommand.AppendLine("\tWHEN dc.DataEmissao > DateAdd(Year,-2,getDate()) THEN 'Entre 18 Meses e 2 Anos'  ");
            sqlCommand.AppendLine("\tWHEN dc.DataEmissao > DateAdd(Year,-3,getDate()) THEN 'Entre 2 e 3 Anos'  ");
            sqlCommand.AppendLine("\tELSE 'Mais de 3 Anos'  ");
            sqlCommand.AppendLine("\tEND  ");
            sqlCommand.AppendLine("\tAS Antiguidade,   ");
            sqlCommand.AppendLine("\td.[Descricao] AS Descricao,   ");
            sqlCommand.AppendLine("\tdv.TotalEUR AS Valor,   ");
            sqlCommand.AppendLine("\tdv.PagoEUR AS Pago,   ");
            sqlCommand.AppendLine("\tdv.APagarEur AS PorReceber,   ");
            sqlCommand.AppendLine("\ted.Sigla AS Situacao,   ");
            sqlCommand.AppendLine("\t'Utilizador' AS Utilizador,  ");
            sqlCommand.AppendLine("\tcase  ");
            sqlCommand.AppendLine("\twhen tc.ProdutoID is null then 0  ");
            sqlCommand.AppendLine("\twhen tc.Documentada = 1 then dv.TotalEUR ");
            sqlCommand.AppendLine("\twhen tc.Documentada = 0 then 0 end AS ValorDespesasDocumentadas,   ");
            sqlCommand.AppendLine("\tcase  ");
            sqlCommand.AppendLine("\twhen tc.ProdutoID is null then 0  ");
            sqlCommand.AppendLine("\twhen tc.Documentada = 1 then 0 ");
            sqlCommand.AppendLine("\twhen tc.Documentada = 0 then dv.TotalEUR end  AS ValorDespesasNDocumentadas,   ");
            sqlCommand.AppendLine("\tcase  ");
            sqlCommand.AppendLine("\twhen f.Descricao = 'Honorários' then dv.TotalEUR ");
            sqlCommand.AppendLine("\telse  0 end  AS ValorHonorarios,  ");
            sqlCommand.AppendLine(" \tcase  ");
            sqlCommand.AppendLine("\twhen f.Descricao = 'Honorários' or f.Descricao = 'Despesas' then 0  ");
            sqlCommand.AppendLine("\telse dv.TotalEUR end  AS ValorOutros,  ");
            sqlCommand.AppendLine("\tcast (0 as bit) AS TemPrevisaoPagamento,   ");
            sqlCommand.AppendLine("\tgetdate() AS DataPrevisaoPagamento ");
            sqlCommand.AppendLine(" FROM  Doc_Documento AS dc   ");
            sqlCommand.AppendLine(" left join Doc_DocumentoLinha AS dl ON dc.DocumentoID = dl.DocumentoID   ");
            sqlCommand.AppendLine(" left join Pro_Produto AS p ON dl.ProdID = p.ProdutoID  ");
            sqlCommand.AppendLine(" left join TarefasCategoria AS tc ON p.ProdutoID = tc.ProdutoID  ");
            sqlCommand.AppendLine(" left join vwDocumentoEstado as ed ON dc.DocumentoID = ed.documentoid  ");
            sqlCommand.AppendLine(" left join cliente AS cli ON cli.clienteid = dc.clienteid   ");
            sqlCommand.AppendLine(" left join doc_valores AS dv on dv.documentoid = dl.Documentoid and dv.linhaid = dl.DocumentoLinhaID and dv.linhaid is not null   ");
            sqlCommand.AppendLine(" left join doc_valores AS dv1 on dv1.documentoid = dc.Documentoid and dv1.linhaid is null   ");
            sqlCommand.AppendLine(" left join ccSaldoDocumento AS ds ON dc.DocumentoId = ds.DocumentoId   ");
            sqlCommand.AppendLine(" left join CC_TipoDocumento AS td ON dc.TipoDocumentoID = td.CCTipoDocumentoID   ");
            sqlCommand.AppendLine(" left join Dossier AS d ON d.DossierID = dl.DossierID   ");
            sqlCommand.AppendLine(" left join Pro_Familia as f on f.FamiliaID = p.FamiliaID ");
            sqlCommand.AppendLine(" WHERE    ");
            // Only type 9. The remaining filters match the invoice listing, so a document shows
            // here only if it would also pass that listing's filters.
            sqlCommand.AppendLine(" dc.TipoDocumentoID IN (9)   ");
            sqlCommand.AppendLine(" AND dc.NumeroDocumento>0   ");
            sqlCommand.AppendLine(" AND dc.ClienteID IS not Null    ");
            sqlCommand.AppendLine(" AND (dc.DataVencimento < getdate() or dc.DataVencimento is null)   ");
            sqlCommand.AppendLine(" AND ds.saldoeur < 0    ");
            sqlCommand.AppendLine(" AND Anulado <> 1    ");
            sqlCommand.AppendLine(" AND d.DossierID = " + iIDKLFolder);
            sqlCommand.AppendLine(") as xv1 ");
            sqlCommand.AppendLine("group by  ");
            sqlCommand.AppendLine("\tAssunto,  ");
            sqlCommand.AppendLine("\tdocID, ");
            sqlCommand.AppendLine("\tTotalEUR, ");
            sqlCommand.AppendLine("\tSaldo, ");
            sqlCommand.AppendLine("\tNumero,  ");
            sqlCommand.AppendLine("\tDataVencimento,  ");
            sqlCommand.AppendLine("\tClienteID,   ");
            sqlCommand.AppendLine("\tClienteNome,   ");
            sqlCommand.AppendLine("\tClienteGestor,   ");
            sqlCommand.AppendLine("\tTipoDoc,     ");
            sqlCommand.AppendLine("\tData,   ");
            sqlCommand.AppendLine("\tVencimento, ");
            sqlCommand.AppendLine("\tAntiguidade,   ");
            sqlCommand.AppendLine("\tDescricao,   ");
            sqlCommand.AppendLine("\tSituacao ,   ");
            sqlCommand.AppendLine("\tUtilizador, ");
            sqlCommand.AppendLine("\tTemPrevisaoPagamento,   ");
            sqlCommand.AppendLine("\tDataPrevisaoPagamento ");
            sqlCommand.AppendLine("  ");
            sqlCommand.AppendLine(") AS x   ");


            // @@ROWCOUNT is read straight after SELECT ... INTO, so it is the number of rows
            // inserted into the work table. Any statement placed between the two would change the
            // value.
            sqlCommand.Append("select @@ROWCOUNT");

            return (int)SQLExecuteScalar(db, sqlCommand.ToString());
        }

        /// <summary>
        /// Twin of GetAllDebtNotesByIDKLFolder for document type 7; every other clause is the same.
        /// Changes to the query normally need making in all three builders that share the work
        /// table.
        /// </summary>
        public static int GetAllInvoiceReceiptByIDKLFolder(Database db, int iIDKLFolder, string sUserName)
        {

            StringBuilder sqlCommand = new StringBuilder();
            string sTableName = ListagemDocsEmDividaTable(sUserName);


            sqlCommand.AppendLine("IF EXISTS (  ");
            sqlCommand.AppendLine("SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo]." + sTableName.Replace("'", "''") + "') AND type in (N'U'))     ");
            sqlCommand.AppendLine("BEGIN   ");
            sqlCommand.AppendLine("DROP TABLE " + sTableName + "    ");
            sqlCommand.AppendLine("END    ");


            sqlCommand.AppendLine(" SELECT DISTINCT x.[ClienteID]   ");
            sqlCommand.AppendLine("      ,x.[ClienteNome]   ");
            sqlCommand.AppendLine("      ,x.[ClienteGestor]   ");
            sqlCommand.AppendLine("      ,x.[TipoDoc]   ");
            sqlCommand.AppendLine("      ,x.[DocID]   ");
            sqlCommand.AppendLine("      ,x.[Assunto]   ");
            sqlCommand.AppendLine("      ,x.[Data]   ");
            sqlCommand.AppendLine("      ,x.[Vencimento]   ");
            sqlCommand.AppendLine("      ,x.[Antiguidade]  ");
            sqlCommand.AppendLine("      ,x.[Descricao]   ");
            sqlCommand.AppendLine("      ,x.[Valor]   ");
            sqlCommand.AppendLine("      ,x.[Pago]   ");
            sqlCommand.AppendLine("      ,x.[PorReceber]   ");
            sqlCommand.AppendLine("      ,x.[Situacao]  ");
            sqlCommand.AppendLine("      ,x.[Utilizador]  ");
            sqlCommand.AppendLine("      ,x.[ValorDespesasDocumentadas]  ");
            sqlCommand.AppendLine("      ,x.[ValorDespesasNDocumentadas]  ");
            sqlCommand.AppendLine("      ,x.[ValorHonorarios]  ");
            sqlCommand.AppendLine("      ,x.[TemPrevisaoPagamento]  ");
            sqlCommand.AppendLine("      ,x.[DataPrevisaoPagamento]  ");
            sqlCommand.AppendLine("      ,x.[ValorIVA]  ");
            sqlCommand.AppendLine(" INTO " + sTableName + "   ");
            sqlCommand.AppendLine(" FROM (  ");
            sqlCommand.AppendLine("select  ");
            sqlCommand.AppendLine("\tdocID, ");
            sqlCommand.AppendLine("\tNumero,  ");
            sqlCommand.AppendLine("\tDataVencimento,  ");
            sqlCommand.AppendLine("\tTotalEUR,  ");
            sqlCommand.AppendLine("\tSaldo, ");
            sqlCommand.AppendLine("\tClienteID,   ");
            sqlCommand.AppendLine("\tClienteNome,   ");
            sqlCommand.AppendLine("\tClienteGestor,   ");
            sqlCommand.AppendLine("\tTipoDoc,   ");
            sqlCommand.AppendLine("\tAssunto,   ");
            sqlCommand.AppendLine("\tData,   ");
            sqlCommand.AppendLine("\tVencimento, ");
            sqlCommand.AppendLine("\tAntiguidade,   ");
            sqlCommand.AppendLine("\tDescricao,   ");
            sqlCommand.AppendLine("\tsum(Valor) as Valor,   ");
            sqlCommand.AppendLine("\tsum(Pago) as Pago,   ");
            sqlCommand.AppendLine("\tsum(PorReceber) as PorReceber,   ");
            sqlCommand.AppendLine("\tSituacao ,   ");
            sqlCommand.AppendLine("\tUtilizador, ");
            sqlCommand.AppendLine("\tsum(ValorDespesasDocumentadas) as ValorDespesasDocumentadas, ");
            sqlCommand.AppendLine("\tsum(ValorDespesasNDocumentadas) as ValorDespesasNDocumentadas,   ");
            sqlCommand.AppendLine("\tsum(ValorHonorarios) as ValorHonorarios,  ");
            sqlCommand.AppendLine(" \tsum(ValorOutros) as ValorOutros,  ");
            sqlCommand.AppendLine("\tTemPrevisaoPagamento,   ");
            sqlCommand.AppendLine("\tDataPrevisaoPagamento, ");
            sqlCommand.AppendLine("\t0 as ValorIva ");
            sqlCommand.AppendLine("from ");
            sqlCommand.AppendLine("(  ");
            sqlCommand.AppendLine(" SELECT   ");
            sqlCommand.AppendLine("\tdc.DocumentoID AS DocID,   ");
            sqlCommand.AppendLine("    dc.numeroEmissao AS Numero,   ");
            sqlCommand.AppendLine("    DC.NomeC AS Nome,   ");
            sqlCommand.AppendLine("    cli.telefone AS Telefone,   ");
            sqlCommand.AppendLine("    dc.DataVencimento AS DataVencimento,   ");
            sqlCommand.AppendLine("    dv1.TotalEUR AS totalEur,   ");
            sqlCommand.AppendLine("    ds.saldoeur AS Saldo,   ");
            sqlCommand.AppendLine("\tcli.ClienteID AS ClienteID,   ");
            sqlCommand.AppendLine("\tcli.Nome AS ClienteNome,   ");
            sqlCommand.AppendLine("\tcli.nome AS ClienteGestor,   ");
            sqlCommand.AppendLine("\ttd.Descricao AS TipoDoc,   ");
            sqlCommand.AppendLine("\td.[ReferenciaInterna] AS Assunto,   ");
            sqlCommand.AppendLine("\tdc.DataEmissao AS Data,   ");
            sqlCommand.AppendLine("\tdc.DataVencimento AS Vencimento,   ");
            sqlCommand.AppendLine("\tCASE   ");
            sqlCommand.AppendLine("\tWHEN dc.DataEmissao > DateAdd(Month,-3,getDate()) THEN 'Até 3 Meses'  ");
            sqlCommand.AppendLine("\tWHEN dc.DataEmissao > DateAdd(Month,-6,getDate()) THEN 'Entre 3 e 6 Meses'  ");
            sqlCommand.AppendLine("\tWHEN dc.DataEmissao > DateAdd(Year,-1,getDate()) THEN 'Entre 6 e 12 Meses'  ");
            sqlCommand.AppendLine("\tWHEN dc.DataEmissao > DateAdd(Month,-18,getDate()) THEN 'Entre 12 e 18 Meses'  ");
            sqlCommand.AppendLine("\tWHEN dc.DataEmissao > DateAdd(Year,-2,getDate()) THEN 'Entre 18 Meses e 2 Anos'  ");
            sqlCommand.AppendLine("\tWHEN dc.DataEmissao > DateAdd(Year,-3,getDate()) THEN 'Entre 2 e 3 Anos'  ");
            sqlCommand.AppendLine("\tELSE 'Mais de 3 Anos'  ");
            sqlCommand.AppendLine("\tEND  ");
            sqlCommand.AppendLine("\tAS Antiguidade,   ");
            sqlCommand.AppendLine("\td.[Descricao] AS Descricao,   ");
            sqlCommand.AppendLine("\tdv.TotalEUR AS Valor,   ");
            sqlCommand.AppendLine("\tdv.PagoEUR AS Pago,   ");
            sqlCommand.AppendLine("\tdv.APagarEur AS PorReceber,   ");
            sqlCommand.AppendLine("\ted.Sigla AS Situacao,   ");
            sqlCommand.AppendLine("\t'Utilizador' AS Utilizador,  ");
            sqlCommand.AppendLine("\tcase  ");
            sqlCommand.AppendLine("\twhen tc.ProdutoID is null then 0  ");
            sqlCommand.AppendLine("\twhen tc.Documentada = 1 then dv.TotalEUR ");
            sqlCommand.AppendLine("\twhen tc.Documentada = 0 then 0 end AS ValorDespesasDocumentadas,   ");
            sqlCommand.AppendLine("\tcase  ");
            sqlCommand.AppendLine("\twhen tc.ProdutoID is null then 0  ");
            sqlCommand.AppendLine("\twhen tc.Documentada = 1 then 0 ");
            sqlCommand.AppendLine("\twhen tc.Documentada = 0 then dv.TotalEUR end  AS ValorDespesasNDocumentadas,   ");
            sqlCommand.AppendLine("\tcase  ");
            sqlCommand.AppendLine("\twhen f.Descricao = 'Honorários' then dv.TotalEUR ");
            sqlCommand.AppendLine("\telse  0 end  AS ValorHonorarios,  ");
            sqlCommand.AppendLine(" \tcase  ");
            sqlCommand.AppendLine("\twhen f.Descricao = 'Honorários' or f.Descricao = 'Despesas' then 0  ");
            sqlCommand.AppendLine("\telse dv.TotalEUR end  AS ValorOutros,  ");
            sqlCommand.AppendLine("\tcast (0 as bit) AS TemPrevisaoPagamento,   ");
            sqlCommand.AppendLine("\tgetdate() AS DataPrevisaoPagamento ");
            sqlCommand.AppendLine(" FROM  Doc_Documento AS dc   ");
            sqlCommand.AppendLine(" left join Doc_DocumentoLinha AS dl ON dc.DocumentoID = dl.DocumentoID   ");
            sqlCommand.AppendLine(" left join Pro_Produto AS p ON dl.ProdID = p.ProdutoID  ");
            sqlCommand.AppendLine(" left join TarefasCategoria AS tc ON p.ProdutoID = tc.ProdutoID  ");
            sqlCommand.AppendLine(" left join vwDocumentoEstado as ed ON dc.DocumentoID = ed.documentoid  ");
            sqlCommand.AppendLine(" left join cliente AS cli ON cli.clienteid = dc.clienteid   ");
            sqlCommand.AppendLine(" left join doc_valores AS dv on dv.documentoid = dl.Documentoid and dv.linhaid = dl.DocumentoLinhaID and dv.linhaid is not null   ");
            sqlCommand.AppendLine(" left join doc_valores AS dv1 on dv1.documentoid = dc.Documentoid and dv1.linhaid is null   ");
            sqlCommand.AppendLine(" left join ccSaldoDocumento AS ds ON dc.DocumentoId = ds.DocumentoId   ");
            sqlCommand.AppendLine(" left join CC_TipoDocumento AS td ON dc.TipoDocumentoID = td.CCTipoDocumentoID   ");
            sqlCommand.AppendLine(" left join Dossier AS d ON d.DossierID = dl.DossierID   ");
            sqlCommand.AppendLine(" left join Pro_Familia as f on f.FamiliaID = p.FamiliaID ");
            sqlCommand.AppendLine(" WHERE    ");
            // Only type 7. Everything else matches the type-9 count.
            sqlCommand.AppendLine(" dc.TipoDocumentoID IN (7)   ");
            sqlCommand.AppendLine(" AND dc.NumeroDocumento>0   ");
            sqlCommand.AppendLine(" AND dc.ClienteID IS not Null    ");
            sqlCommand.AppendLine(" AND (dc.DataVencimento < getdate() or dc.DataVencimento is null)   ");
            sqlCommand.AppendLine(" AND ds.saldoeur < 0    ");
            sqlCommand.AppendLine(" AND Anulado <> 1    ");
            sqlCommand.AppendLine(" AND d.DossierID = " + iIDKLFolder);
            sqlCommand.AppendLine(") as xv1 ");
            sqlCommand.AppendLine("group by  ");
            sqlCommand.AppendLine("\tAssunto,  ");
            sqlCommand.AppendLine("\tdocID, ");
            sqlCommand.AppendLine("\tTotalEUR, ");
            sqlCommand.AppendLine("\tSaldo, ");
            sqlCommand.AppendLine("\tNumero,  ");
            sqlCommand.AppendLine("\tDataVencimento,  ");
            sqlCommand.AppendLine("\tClienteID,   ");
            sqlCommand.AppendLine("\tClienteNome,   ");
            sqlCommand.AppendLine("\tClienteGestor,   ");
            sqlCommand.AppendLine("\tTipoDoc,     ");
            sqlCommand.AppendLine("\tData,   ");
            sqlCommand.AppendLine("\tVencimento, ");
            sqlCommand.AppendLine("\tAntiguidade,   ");
            sqlCommand.AppendLine("\tDescricao,   ");
            sqlCommand.AppendLine("\tSituacao ,   ");
            sqlCommand.AppendLine("\tUtilizador, ");
            sqlCommand.AppendLine("\tTemPrevisaoPagamento,   ");
            sqlCommand.AppendLine("\tDataPrevisaoPagamento ");
            sqlCommand.AppendLine("  ");
            sqlCommand.AppendLine(") AS x   ");


            // As in the type-9 count, this scalar is the row count of the insert just above.
            sqlCommand.Append("select @@ROWCOUNT");

            return (int)SQLExecuteScalar(db, sqlCommand.ToString());
        }

        /// <summary>
        /// Returns all documents (and expenses) associated with a folder
        /// </summary>
        /// <param name="iIDKLFolder">ID of the Folder</param>
        /// <param name="bIssue">If these documents were already issued ('Emitidos')</param>
        /// <returns></returns>
        public static DataSet GetAllDocumentsByIDKLFolder(int iIDKLFolder, bool bIssue, bool withAccounting, bool disponivelPT)
        {
            // Short overloads from here on mostly use _dbOBROTRA.
            return GetAllDocumentsByIDKLFolder(_dbOBROTRA, iIDKLFolder, bIssue,withAccounting,disponivelPT);
        }
 
        /// <summary>
        /// Returns all documents (and expenses) associated with a folder
        /// </summary>
        /// <param name="db">database</param>
        /// <param name="iIDKLFolder">ID of the Folder</param>
        /// <param name="bIssue">If these documents were already issued ('Emitidos')</param>
        /// <returns></returns>
        public  static DataSet GetAllDocumentsByIDKLFolder(Database db, int iIDKLFolder, bool bIssue, bool withAccounting, bool disponivelPT)
        {
            // @Emitido carries bIssue. The overload without bIssue below calls the same procedure
            // but never adds @Emitido, so the procedure gets no issued filter from that call.
            DbCommand dbCommand = db.GetStoredProcCommand("spKGDossierDocumentoResumo");

            SPAddInParameter(db, dbCommand, "@IDKLFolder", iIDKLFolder);
            SPAddInParameter(db, dbCommand, "@Emitido", bIssue);
            SPAddInParameter(db, dbCommand, "@WithAccounting", withAccounting);
            SPAddInParameter(db, dbCommand, "@DisponivelPT", disponivelPT);

            return db.ExecuteDataSet(dbCommand);
        }

        public static DataSet GetAllDocumentsByIDKLFolder(int iIDKLFolder, bool withAccounting, bool disponivelPT)
        {
            return GetAllDocumentsByIDKLFolder(_dbOBROTRA, iIDKLFolder,  withAccounting, disponivelPT);
        }

        public static DataSet GetAllDocumentsByIDKLFolder(Database db, int iIDKLFolder, bool withAccounting, bool disponivelPT)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spKGDossierDocumentoResumo");

            SPAddInParameter(db, dbCommand, "@IDKLFolder", iIDKLFolder);
            SPAddInParameter(db, dbCommand, "@WithAccounting", withAccounting);
            SPAddInParameter(db, dbCommand, "@DisponivelPT", disponivelPT);

            return db.ExecuteDataSet(dbCommand);
        }

        public static DataSet GetDocumentsByFolderAndTipoDoc(int iIDKLFolder, bool bIssue, int iTipoDocumentoID, string sCultureKey)
        {
            return GetDocumentsByFolderAndTipoDoc(_dbOBROTRA, iIDKLFolder, bIssue, iTipoDocumentoID, sCultureKey);
        }

        public static DataSet GetDocumentsByFolderAndTipoDoc(Database db, int iIDKLFolder, bool bIssue, int iTipoDocumentoID, string sCultureKey)
        {
            // Binds folder, type, issued flag and culture, and returns the buffered result through
            // the base helper.
            DbCommand dbCommand = db.GetStoredProcCommand("spKGDossierDocumentos");

            SPAddInParameter(db, dbCommand, "@IDKLFolder", iIDKLFolder);
            SPAddInParameter(db, dbCommand, "@TipoDocumentoID", iTipoDocumentoID);
            SPAddInParameter(db, dbCommand, "@Emitido", bIssue);
            SPAddInParameter(db, dbCommand, "@CultureKey", sCultureKey);

            return SQLExecuteDataSet(db, dbCommand);
        }
        /// <summary>
        /// Returns all the current account documents (and expenses) associated with a folder
        /// </summary>
        /// <param name="iIDKLFolder">ID of the Folder</param>
        /// <returns></returns>
        public static DataSet GetCurrentAccount(int iIDKLFolder, int iTipoContaID, string sCultureKey)
        {
            return GetCurrentAccount(_dbOBROTRA, iIDKLFolder, iTipoContaID, sCultureKey);
        }
        /// <summary>
        /// Returns all the current account documents (and expenses) associated with a folder
        /// </summary>
        /// <param name="db">database</param>
        /// <param name="iIDKLFolder">ID of the Folder</param>
        /// <returns></returns>
        public  static DataSet GetCurrentAccount(Database db, int iIDKLFolder, int iTipoContaID, string sCultureKey)
        {
            // Only the folder and account-type ids are bound to spKGDossierContaCorrente. The
            // result is buffered into a DataSet.
            DbCommand dbCommand = db.GetStoredProcCommand("spKGDossierContaCorrente");

            SPAddInParameter(db, dbCommand, "@IDKLFolder", iIDKLFolder);
            SPAddInParameter(db, dbCommand, "@TipoContaID", iTipoContaID);

            return SQLExecuteDataSet(db, dbCommand);
        }

        /// <summary>
        /// Returns all the current account documents (and expenses) associated with a folder
        /// </summary>
        /// <param name="iIDKLFolder">ID of the Folder</param>
        /// <returns></returns>
        public static DataSet GetItemAccount(int iIDKLFolder, int iTipoContaID, string sCultureKey)
        {
            return GetItemAccount(_dbOBROTRA, iIDKLFolder, iTipoContaID, sCultureKey);
        }
        /// <summary>
        /// Returns all the current account documents (and expenses) associated with a folder
        /// </summary>
        /// <param name="db">
        /// database</param>
        /// <param name="iIDKLFolder">ID of the Folder</param>
        /// <returns></returns>
        public  static DataSet GetItemAccount(Database db, int iIDKLFolder, int iTipoContaID, string sCultureKey)
        {
            // Same two ids as GetCurrentAccount but sent to spKGFolderItemBalance.
            DbCommand dbCommand = db.GetStoredProcCommand("spKGFolderItemBalance");

            SPAddInParameter(db, dbCommand, "@IDKLFolder", iIDKLFolder);
            SPAddInParameter(db, dbCommand, "@TipoContaID", iTipoContaID);

            return SQLExecuteDataSet(db, dbCommand);
        }
        /// <summary>
        /// Returns the balance of an entity from documentos for a specific company
        /// </summary>
        /// <param name="iBalanceType">Type of the balance</param>
        /// <param name="iIDEntity"> of the parameter</param>
        /// <param name="iCompanyID"> of the parameter</param>
        /// <returns></returns>
        public static DataSet GetBalanceByIDEntityCustomer(int iBalanceType, int iIDEntity, int iCompanyID)
        {
            return GetBalanceByIDEntityCustomer(_dbOBROTRA, iBalanceType, iIDEntity, iCompanyID);
        }
        /// <summary>
        /// Returns the balance of an entity from documentos for a specific company
        /// </summary>
        /// <param name="iBalanceType">Type of the balance</param>
        /// <param name="iIDEntity"> of the parameter</param>
        /// <param name="iCompanyID"> of the parameter</param>
        /// <returns></returns>
        public  static DataSet GetBalanceByIDEntityCustomer(Database db, int iBalanceType, int iIDEntity, int iCompanyID)
        {
            // Balance type, entity and company go to spKGEntityCustomerBalance as @BalanceType,
            // @IDEntity and @CompanyID.
            DbCommand dbCommand = db.GetStoredProcCommand("spKGEntityCustomerBalance");

            SPAddInParameter(db, dbCommand, "@BalanceType", iBalanceType);
            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);
            SPAddInParameter(db, dbCommand, "@CompanyID", iCompanyID);

            return SQLExecuteDataSet(db, dbCommand);
        }

        public  static DataSet GetDocumentsIssuedByEntityCustomerID(int iIDEntity, bool withAccounting, bool disponivelPT, string cultureKey, int iCompanyID)
        {
            return GetDocumentsIssuedByEntityCustomerID(_dbOBROTRA, iIDEntity, withAccounting, disponivelPT, cultureKey, iCompanyID);
        }

        public  static DataSet GetDocumentsIssuedByEntityCustomerID(Database db, int iIDEntity, bool withAccounting, bool disponivelPT, string cultureKey, int iCompanyID)
        {
            // Issued documents for one customer entity, filtered by the accounting and
            // availability flags and by company, with texts in the given culture.
            DbCommand dbCommand = db.GetStoredProcCommand("spKGEntityCustomerIssuedDocuments");

            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);
            SPAddInParameter(db, dbCommand, "@WithAccounting", withAccounting);
            SPAddInParameter(db, dbCommand, "@DisponivelPT", disponivelPT);
            SPAddInParameter(db, dbCommand, "@CultureKey", cultureKey);
            SPAddInParameter(db, dbCommand, "@CompanyID", iCompanyID);
            return SQLExecuteDataSet(db, dbCommand);
        }

        public static DataSet GetDocumentsNotIssuedByEntityCustomerID(int iIDEntity, bool withAccounting, bool disponivelPT, string cultureKey, int iCompanyID)
        {
            return GetDocumentsNotIssuedByEntityCustomerID(_dbOBROTRA, iIDEntity, withAccounting, disponivelPT, cultureKey, iCompanyID);
        }

        public  static DataSet GetDocumentsNotIssuedByEntityCustomerID(Database db, int iIDEntity, bool withAccounting, bool disponivelPT, string cultureKey, int iCompanyID)
        {
            // Counterpart of the issued-documents call, with the same parameter set sent to the
            // not-issued procedure.
            DbCommand dbCommand = db.GetStoredProcCommand("spKGEntityCustomerNotIssuedDocuments");

            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);
            SPAddInParameter(db, dbCommand, "@WithAccounting", withAccounting);
            SPAddInParameter(db, dbCommand, "@DisponivelPT", disponivelPT);
            SPAddInParameter(db, dbCommand, "@CultureKey", cultureKey);
            SPAddInParameter(db, dbCommand, "@CompanyID", iCompanyID);
            return SQLExecuteDataSet(db, dbCommand);
        }
        /// <summary>
        /// Returns the balance of the folders to which belongs the Entity customer
        /// </summary>
        /// <param name="iBalanceType">Type of the balance</param>
        /// <param name="iIDEntity"> of the parameter</param>
        /// <param name="iCompanyID"> of the parameter</param>
        /// <returns></returns>
        public static DataSet GetBalanceFolderByIDEntityCustomer(int iBalanceType, int iIDEntity, int iCompanyID)
        {
            return GetBalanceFolderByIDEntityCustomer(_dbOBROTRA, iBalanceType, iIDEntity, iCompanyID);
        }
        /// <summary>
        /// Returns the balance of the folders to which belongs the Entity customer
        /// </summary>
        /// <param name="iBalanceType">Type of the balance</param>
        /// <param name="iIDEntity">id of the entity</param>
        /// <param name="iCompanyID">id of the company</param>
        /// <returns></returns>
        public  static DataSet GetBalanceFolderByIDEntityCustomer(Database db, int iBalanceType, int iIDEntity, int iCompanyID)
        {
            // The balance type is bound as @TipoContaID here, whereas GetBalanceByIDEntityCustomer
            // binds it as @BalanceType for its own procedure.
            DbCommand dbCommand = db.GetStoredProcCommand("spKGFolderBalanceByIDEntityCustomer");

            SPAddInParameter(db, dbCommand, "@TipoContaID", iBalanceType);
            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);
            SPAddInParameter(db, dbCommand, "@CompanyID", iCompanyID);

            return SQLExecuteDataSet(db, dbCommand);
        }
        
        public  static DataSet GetInAdvanceDocumentByEntityCustomerID(int iIDEntity, string sCultureKey, bool disponivelPT, int iCompanyID)
        {
            return GetInAdvanceDocumentByEntityCustomerID(_dbOBROTRA, iIDEntity, sCultureKey, disponivelPT, iCompanyID);
        }

        public static DataSet GetInAdvanceDocumentByEntityCustomerID(Database db, int iIDEntity, string sCultureKey, bool disponivelPT, int iCompanyID)
        {
            // Entity, culture, availability flag and company go to
            // spKGEntityCustomerInAdvanceDocuments.
            DbCommand dbCommand = db.GetStoredProcCommand("spKGEntityCustomerInAdvanceDocuments");

            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);
            SPAddInParameter(db, dbCommand, "@CultureKey", sCultureKey);
            SPAddInParameter(db, dbCommand, "@DisponivelPT", disponivelPT);
            SPAddInParameter(db, dbCommand, "@CompanyID", iCompanyID);

            return SQLExecuteDataSet(db, dbCommand);
        }

        public  static DataSet GetDocumentDebit(bool disponivelPT, string cultureKey)
        {
            return GetDocumentDebit(_dbOBROTRA, disponivelPT, cultureKey);
        }

        public  static DataSet GetDocumentDebit(Database db, bool disponivelPT, string cultureKey)
        {
            // Binds only the availability flag and culture, so the procedure's rows are not
            // limited to one entity by this call.
            DbCommand dbCommand = db.GetStoredProcCommand("spKGDocumentosDebito");

            SPAddInParameter(db, dbCommand, "@DisponivelPT", disponivelPT);
            SPAddInParameter(db, dbCommand, "@CultureKey", cultureKey);

            return SQLExecuteDataSet(db, dbCommand);
        }
        /// <summary>
        /// Creates new document (invoice) for the given fee
        /// </summary>
        /// <param name="iIDFee">id of the fee</param>
        /// <param name="iTipoDocumentoID">DocumentType</param>
        /// <returns>id of the new document</returns>
        public static int NewByFeeID(int clienteID, int iIDFee, int iTipoDocumentoID, string sExpensesInClause, bool bExpensesLineWithDate, int serieID, int companyID, int idCurrency,decimal exchange)
        {
            return NewByFeeID(_dbOBROTRA, clienteID, iIDFee, iTipoDocumentoID, sExpensesInClause, bExpensesLineWithDate, serieID, companyID, idCurrency,exchange);
        }
        /// <summary>
        /// Creates new document (invoice) for the given fee
        /// </summary>
        /// <param name="db">database to use</param>
        /// <param name="iIDFee">id of the fee</param>
        /// <param name="iTipoDocumentoID"></param>
        /// <returns>id of the new document</returns>
        public  static int NewByFeeID(Database db, int clienteID, int iIDFee, int iTipoDocumentoID, string sExpensesInClause, bool bExpensesLineWithDate, int serieID, int companyID, int idCurrency,decimal exchange)
        {
            // Creates the document in spKGDocumentoNewByIDFee and reads its id from the
            // @DocumentoID output parameter after execution. That parameter is a SqlParameter
            // added directly to the command, so db must produce SqlCommand objects.
            DbCommand dbCommand = db.GetStoredProcCommand("spKGDocumentoNewByIDFee");

            SPAddInParameter(db, dbCommand, "@IDEntity", clienteID);
            SPAddInParameter(db, dbCommand, "@IDFee", iIDFee);
            SPAddInParameter(db, dbCommand, "@TipoDocumentoID", iTipoDocumentoID);
            // The expenses list is passed as one string parameter, and the procedure interprets
            // its syntax. The flag that follows controls whether expense lines carry a date.
            SPAddInParameter(db, dbCommand, "@ExpensesInClause", sExpensesInClause);
            SPAddInParameter(db, dbCommand, "@ExpensesLineWithDate", bExpensesLineWithDate);
            SPAddInParameter(db, dbCommand, "@SerieID", serieID);
            SPAddInParameter(db, dbCommand, "@IDCompany", companyID);
            SPAddInParameter(db, dbCommand, "@IDCurrency", idCurrency);
            SPAddInParameter(db, dbCommand, "@Exchange",exchange);

            SqlParameter DocumentoID = new SqlParameter("@DocumentoID", SqlDbType.Int);
            DocumentoID.Direction = ParameterDirection.Output;

            dbCommand.Parameters.Add(DocumentoID);
            SQLExecuteNonQuery(db, dbCommand);

            // Convert.ToInt32 turns a null reference into 0 but throws on DBNull. A procedure that
            // leaves the output unset therefore makes this call throw instead of returning an id.
            return Convert.ToInt32(dbCommand.Parameters["@DocumentoID"].Value);
        }
        /// <summary>
        /// Creates new document (invoice) with all the tasks in the client folder with the given IDs
        /// </summary>
        /// <param name="sTasksInClause">clause with the id of the tasks to assoiate to the document</param>
        /// <param name="iTipoDocumentoID">the type of document</param>
        /// <param name="sExpensesInClause">clause with iddossier documentgeneration</param>
        /// <param name="bExpensesLineWithDate">true for line with date choose</param>
        /// <returns>id of the new document</returns>
        public static int NewByTasks(int clienteID, int iTipoDocumentoID, string sTasksInClause, bool bValueInTasks, string sLineDescritionWithValue, string sExpensesInClause, bool bExpensesLineWithDate, int serieID, int companyID, int idCurrency,decimal exchange)
        {
            return NewByTasks(_dbOBROTRA, clienteID, iTipoDocumentoID, sTasksInClause, bValueInTasks, sLineDescritionWithValue, sExpensesInClause, bExpensesLineWithDate, serieID, companyID, idCurrency,exchange);
        }
        /// <summary>
        /// Creates new document (invoice) with all the tasks in the client folder with the given IDs
        /// </summary>
        /// <param name="db">database to use</param>
        /// <param name="sTasksInClause">clause with the id of the tasks to assoiate to the document</param>
        /// <param name="iTipoDocumentoID">the type of document</param>
        /// <returns>id of the new document</returns>
        public  static int NewByTasks(Database db, int clienteID, int iTipoDocumentoID, string sTasksInClause, bool bValueInTasks, string sLineDescritionWithValue, string sExpensesInClause, bool bExpensesLineWithDate, int serieID, int companyID, int idCurrency,decimal exchange)
        {
            // Unlike NewByFeeID, the new id comes back as the procedure's scalar result rather
            // than through an output parameter.
            DbCommand dbCommand = db.GetStoredProcCommand("spKGDocumentoNewByTasks");

            SPAddInParameter(db, dbCommand, "@IDEntity", clienteID);
            // The task list and the expenses list are plain string parameters, and the procedure
            // reads their entries. bValueInTasks and the description template go alongside them.
            SPAddInParameter(db, dbCommand, "@TasksInClause", sTasksInClause);
            SPAddInParameter(db, dbCommand, "@ValueInTasks", bValueInTasks);
            SPAddInParameter(db, dbCommand, "@LineDescritionWithValue", sLineDescritionWithValue);
            SPAddInParameter(db, dbCommand, "@TipoDocumentoID", iTipoDocumentoID);
            SPAddInParameter(db, dbCommand, "@ExpensesInClause", sExpensesInClause);
            SPAddInParameter(db, dbCommand, "@ExpensesLineWithDate", bExpensesLineWithDate);
            SPAddInParameter(db, dbCommand, "@SerieID", serieID);
            SPAddInParameter(db, dbCommand, "@IDCompany", companyID);
            SPAddInParameter(db, dbCommand, "@IDCurrency", idCurrency);
            SPAddInParameter(db, dbCommand, "@Exchange", exchange);
            
            return SQLExecuteScalar(db, dbCommand);
        }
        /// <summary>
        /// Returns the balance of an entity from documentos
        /// </summary>
        /// <param name="balanceType">Type of the balance</param>
        /// <param name="idEntity">id of the entity</param>
        /// <returns></returns>
        public  static DataSet GetBalanceByIDEntitySupplier(int balanceType, int idEntity)
        {
            return GetBalanceByIDEntitySupplier(_dbOBROTRA, balanceType, idEntity);
        }
        /// <summary>
        /// Returns the balance of an entity from documentos
        /// </summary>
        /// <param name="balanceType">Type of the balance</param>
        /// <param name="idEntity">id of the entity</param>
        /// <returns></returns>
        public  static DataSet GetBalanceByIDEntitySupplier(Database db, int balanceType, int idEntity)
        {
            // Balance type and entity id go to spKGEntitySupplierBalance. This supplier variant
            // takes no company.
            DbCommand dbCommand = db.GetStoredProcCommand("spKGEntitySupplierBalance");

            SPAddInParameter(db, dbCommand, "@BalanceType", balanceType);
            SPAddInParameter(db, dbCommand, "@IDEntity", idEntity);

            return SQLExecuteDataSet(db, dbCommand);
        }

        public  static DataSet GetDocumentsIssuedByEntitySupplierID(int iIDEntity)
        {
            return GetDocumentsIssuedByEntitySupplierID(_dbOBROTRA, iIDEntity);
        }

        public  static DataSet GetDocumentsIssuedByEntitySupplierID(Database db, int iIDEntity)
        {
            // Only the entity id is bound. The procedure chooses the issued supplier documents.
            DbCommand dbCommand = db.GetStoredProcCommand("spKGEntitySupplierIssuedDocuments");

            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);

            return SQLExecuteDataSet(db, dbCommand);
        }

        public static DataSet GetDocumentsNotIssuedByEntitySupplierID(int iIDEntity)
        {
            return GetDocumentsNotIssuedByEntitySupplierID(_dbOBROTRA, iIDEntity);
        }

        public  static DataSet GetDocumentsNotIssuedByEntitySupplierID(Database db, int iIDEntity)
        {
            // Same single-id call sent to the not-issued supplier procedure.
            DbCommand dbCommand = db.GetStoredProcCommand("spKGEntitySupplierNotIssuedDocuments");

            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);

            return SQLExecuteDataSet(db, dbCommand);
        }
        /// <summary>
        /// Obtain the balance of a client/supplier by id
        /// </summary>
        /// <param name="balanceType">
        /// Type of Balance (all, emitido, nao emitido)
        /// </param>
        /// <param name="idEntity">
        /// identity of the entity
        /// </param>
        /// <returns></returns>
        public static DataSet GetBalanceJointByIDEntity(int balanceType, int idEntity)
        {
            return GetBalanceJointByIDEntity(_dbOBROTRA, balanceType, idEntity);
        }

        /// <summary>
        /// Obtain the balance of a client/supplier by id
        /// </summary>
        /// <param name="balanceType">
        /// Type of Balance (all, emitido, nao emitido)
        /// </param>
        /// <param name="idEntity">
        /// identity of the entity
        /// </param>
        /// <returns></returns>
        public static DataSet GetBalanceJointByIDEntity(Database db, int balanceType, int idEntity)
        {
            // Balance type and entity id are sent to spKGEntitySupplierJointBalance. The buffered
            // result is returned as a DataSet.
            DbCommand dbCommand = db.GetStoredProcCommand("spKGEntitySupplierJointBalance");

            SPAddInParameter(db, dbCommand, "@BalanceType", balanceType);
            SPAddInParameter(db, dbCommand, "@IDEntity", idEntity);

            return SQLExecuteDataSet(db, dbCommand);
        }

        public static int CountDocument()
        {
            return CountDocument(_dbOBROTRA);
        }

        public static int CountDocument(Database db)
        {
            // Counts rows in a doc_documento table addressed by a fixed three-part name in the
            // string, so the database read is set by the text and not by db's default catalog.
            string sqlString = "select count(documentoID) from FensatiaGest002.dbo.doc_documento";

            return SQLExecuteScalar(db, sqlString);
        }
        /// <summary>
        /// Obtain the balance of a client/supplier by id, 
        /// packing the string of the currency to the end
        /// </summary>
        /// <param name="idEntity">
        /// Id of the Entity for which we need the balance
        /// </param>
        /// <returns></returns>
        public static DataSet GetFinanceNotOverdue(int idEntity)
        {
            return GetFinanceNotOverdue(_dbOBROTRA, idEntity);
        }

        /// <summary>
        /// Obtain the balance of a client/supplier by id, 
        /// packing the string of the currency to the end
        /// </summary>
        /// <param name="idEntity">
        /// Id of the Entity for which we need the balance
        /// </param>
        /// <returns></returns>
        public static DataSet GetFinanceNotOverdue(Database db, int idEntity)
        {
            // Only the entity id goes to spReportFinanceNotOverdue. The ...ByIDEntity variant
            // below also takes a culture and a company.
            DbCommand dbCommand = db.GetStoredProcCommand("spReportFinanceNotOverdue");

            SPAddInParameter(db, dbCommand, "@IDEntity", idEntity);

            return SQLExecuteDataSet(db, dbCommand);
        }

        public static DataSet GetFinanceOverdueByIDEntity(int idEntity, string currentCulture, int iCompanyID)
        {
            return GetFinanceOverdueByIDEntity(_dbOBROTRA, idEntity, currentCulture, iCompanyID);
        }
        /// <summary>
        /// Obtain the balance of a client/supplier by id, 
        /// packing the string of the currency to the end
        /// </summary>
        /// <param name="idEntity">
        /// Id of the Entity for which we need the balance
        /// </param>
        /// <returns></returns>
        public static DataSet GetFinanceOverdueByIDEntity(Database db, int idEntity, string currentCulture, int iCompanyID)
        {
            // Entity, culture key and company go to spFinanceOverdueByIDEntity.
            DbCommand dbCommand = db.GetStoredProcCommand("spFinanceOverdueByIDEntity");

            SPAddInParameter(db, dbCommand, "@IDEntity", idEntity);
            SPAddInParameter(db, dbCommand, "@CultureKey", currentCulture);
            SPAddInParameter(db, dbCommand, "@CompanyID", iCompanyID);

            return SQLExecuteDataSet(db, dbCommand);
        }
        /// <summary>
        /// Obtain the balance of a client/supplier by id, 
        /// packing the string of the currency to the end
        /// </summary>
        /// <param name="idEntity">
        /// Id of the Entity for which we need the balance
        /// </param>
        /// <returns></returns>
        public static DataSet GetFinanceOverdue(int idEntity)
        {

            return GetFinanceOverdue(_dbOBROTRA, idEntity);
        }
        /// <summary>
        /// Obtain the balance of a client/supplier by id, 
        /// packing the string of the currency to the end
        /// </summary>
        /// <param name="idEntity">
        /// Id of the Entity for which we need the balance
        /// </param>
        /// <returns></returns>
        public static DataSet GetFinanceOverdue(Database db, int idEntity)
        {
            // The report procedure takes only the entity id.
            DbCommand dbCommand = db.GetStoredProcCommand("spReportFinanceOverdue");

            SPAddInParameter(db, dbCommand, "@IDEntity", idEntity);

            return SQLExecuteDataSet(db, dbCommand);
        }

        public static DataSet GetFinanceNotOverdueByIDEntity(int idEntity, string currentCulture, int iCompanyID)
        {
            return GetFinanceNotOverdueByIDEntity(_dbOBROTRA, idEntity, currentCulture, iCompanyID);
        }
        /// <summary>
        /// Obtain the balance of a client/supplier by id, 
        /// packing the string of the currency to the end
        /// </summary>
        /// <param name="idEntity">
        /// Id of the Entity for which we need the balance
        /// </param>
        /// <returns></returns>
        public static DataSet GetFinanceNotOverdueByIDEntity(Database db, int idEntity, string currentCulture, int iCompanyID)
        {
            // Same parameter set as the overdue call above, sent to the not-overdue procedure.
            DbCommand dbCommand = db.GetStoredProcCommand("spFinanceNotOverdueByIDEntity");

            SPAddInParameter(db, dbCommand, "@IDEntity", idEntity);
            SPAddInParameter(db, dbCommand, "@CultureKey", currentCulture);
            SPAddInParameter(db, dbCommand, "@CompanyID", iCompanyID);

            return SQLExecuteDataSet(db, dbCommand);
        }

        /// <summary>
        /// Obtain the lines of credit to which you can associate a a debit document
        /// </summary>
        /// <param name="idDocument"></param>
        /// <returns></returns>
        public static IDataReader GetDebitCreditLine(int idDocument)
        {

            return GetDebitCreditLine(_dbOBROTRA, idDocument);
        }
        /// <summary>
        /// Obtain the lines of credit to which you can associate a a debit document
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idDocument"></param>
        /// <returns></returns>
        public static IDataReader GetDebitCreditLine(Database db, int idDocument)
        {
            // Reader over the credit lines that spKGDocumentGetAvaliableCredit returns for the
            // debit document. The caller disposes it.
            DbCommand dbCommand = db.GetStoredProcCommand("spKGDocumentGetAvaliableCredit");

            SPAddInParameter(db, dbCommand, "@IDDocument", idDocument);

            return SQLExecuteReader(db, dbCommand);
        }

        /// <summary>
        /// Create the liquidation note, associating a debit document to credit documents
        /// </summary>
        /// <param name="idDocument"> id of the debit document to liquidate </param>
        /// <param name="sCreditDocumentInClause"> in clause of the credit documents to liquidate </param>
        /// <param name="sCreditValuesInClause"> in clause of the credit values to liquidate </param>
        /// <returns> IDataReader id of the created document </returns>

        public static IDataReader CreateNoteLiqByDebitDocument(int idDocument, string sCreditDocumentInClause, string sCreditValuesInClause)
        {
            return CreateNoteLiqByDebitDocument(_dbOBROTRA, idDocument, sCreditDocumentInClause, sCreditValuesInClause);
        }

        /// <summary>
        /// Create the liquidation note, associating a debit document to credit documents
        /// </summary>
        /// <param name="idDocument"> id of the debit document to liquidate </param>
        /// <param name="sCreditDocumentInClause"> in clause of the credit documents to liquidate </param>
        /// <param name="sCreditValuesInClause"> in clause of the credit values to liquidate </param>
        /// <returns> id of the created document </returns>

        public static IDataReader CreateNoteLiqByDebitDocument(Database db, int idDocument, string sCreditDocumentInClause, string sCreditValuesInClause)
        {
            // The two list strings go to the procedure as plain parameters, and how their entries
            // pair up is decided inside spKGDocumentCreateNotaLiqByDocument. The result is a
            // reader, so the caller reads the created id from it and then disposes it.
            DbCommand dbCommand = db.GetStoredProcCommand("spKGDocumentCreateNotaLiqByDocument");

            SPAddInParameter(db, dbCommand, "@IDDocument", idDocument);
            SPAddInParameter(db, dbCommand, "@CreditDocumentInClause", sCreditDocumentInClause);
            SPAddInParameter(db, dbCommand, "@CreditValuesInClause", sCreditValuesInClause);

            return SQLExecuteReader(db, dbCommand);
        }
        /// <summary>
        /// Returns the balance of an entity from documentos for all companys 
        /// if bBalanceByFolder = true , return the where amount is greater then than 0 
        /// </summary>
        /// <param name="idEntity">idEntity</param>
        /// <param name="byFolder">if the balance is by folder </param>
        /// <param name="iCompanyID">If is all document or by company</param>
        /// <returns></returns>
       public  static DataSet GetItemBalanceByIDEntityCustomer(int idEntity,bool byFolder,int iCompanyID)
    {
            return GetItemBalanceByIDEntityCustomer(_dbOBROTRA, idEntity, byFolder, iCompanyID);
        }
        /// <summary>
        /// Returns the balance of an entity from documentos for all companys 
        /// if bBalanceByFolder = true , return the where amount is greater then than 0 
        /// </summary>
        /// <param name="db">database to use</param>
        /// <param name="idEntity">idEntity</param>
        /// <param name="byFolder">if the balance is by folder </param>
        /// <param name="iCompanyID">If is all document or by company</param>
        /// <returns></returns>
       public  static DataSet GetItemBalanceByIDEntityCustomer(Database db, int idEntity, bool byFolder, int iCompanyID)
       {
           // Entity, by-folder flag and company go to spKGEntityItemBalance.
           DbCommand dbCommand = db.GetStoredProcCommand("spKGEntityItemBalance");

           SPAddInParameter(db, dbCommand, "@IDEntity", idEntity);
           SPAddInParameter(db, dbCommand, "@ByFolder", byFolder);
           SPAddInParameter(db, dbCommand, "@CompanyID", iCompanyID);

           return SQLExecuteDataSet(db, dbCommand);
       }
        /// <summary>
        /// Cancel the documento and its lines
        /// </summary>
        /// <param name="documentoID">
        /// id of the document to be canceled
        /// </param>
        /// <returns></returns>
       public static string Cancel(int documentoID)
       {
           return Cancel(_dbOBROTRA, documentoID);
       }
        /// <summary>
        /// Cancel the documento and its lines
        /// </summary>
        /// <param name="db">database</param>
        /// <param name="documentoID">
        /// id of the document to be canceled
        /// </param>
        /// <returns></returns>
       public  static string Cancel(Database db, int documentoID)
       {
           // The procedure's result is read back as a string through SQLExecuteString and handed
           // to the caller as it is.
           DbCommand dbCommand = db.GetStoredProcCommand("spCancelDocumentToInvoicingWizard");
           SPAddInParameter(db, dbCommand, "@DocumentoID", documentoID);
           return SQLExecuteString(db, dbCommand);
       }
        /// <summary>
        /// Returns the document
        /// </summary>
        /// <returns></returns>
       public static DataSet GetDocumentItem(int IDDocument, string CultureKey)
       {
           return GetDocumentItem(_dbOBROTRA, IDDocument, CultureKey);
       }
        /// <summary>
        /// Returns the document
        /// </summary>
        /// <returns></returns>
       public static DataSet GetDocumentItem(Database db, int IDDocument, string CultureKey)
       {
           // Document id and culture key go to spDocumentItemGet. The buffered result is returned.
           DbCommand dbCommand = db.GetStoredProcCommand("spDocumentItemGet");

           SPAddInParameter(db, dbCommand, "@IDDocument", IDDocument);
           SPAddInParameter(db, dbCommand, "@CultureKey", CultureKey);

           return SQLExecuteDataSet(db, dbCommand);
       }
        /// <summary>
        /// Returns client information
        /// </summary>
        /// <returns></returns>
       public static DataSet GetDocumentClientInformation(int IDClient, string CultureKey)
       {
           return GetDocumentClientInformation(_dbOBROTRA, IDClient, CultureKey);
       }

       /// <summary>
       /// Returns client information
       /// </summary>
       /// <returns></returns>
       public  static DataSet GetDocumentClientInformation(Database db, int IDClient, string CultureKey)
       {
           // Client id and culture key go to spKGDocumentClientInformationGet.
           DbCommand dbCommand = db.GetStoredProcCommand("spKGDocumentClientInformationGet");

           SPAddInParameter(db, dbCommand, "@IDClient", IDClient);
           SPAddInParameter(db, dbCommand, "@CultureKey", CultureKey);

           return SQLExecuteDataSet(db, dbCommand);
       }

        /// <summary>
        /// Returns all transation to that we need to document options
        /// </summary>
        /// <param name="IDDocument">documentID</param>
        /// <returns></returns>
       public static DataSet GetDocumentFinancialOptions(int IDDocument)
        {
            return GetDocumentFinancialOptions(_dbOBROTRA, IDDocument);
        }
        /// <summary>
        /// Returns all transation to that we need to document options
        /// </summary>
        /// <param name="db"></param>
        /// <param name="IDDocument">documentID</param>
        /// <returns></returns>
        public  static DataSet GetDocumentFinancialOptions(Database db, int IDDocument)
        {
            // Only the document id is sent to spKGDocumentFinancialOptions.
            DbCommand dbCommand = db.GetStoredProcCommand("spKGDocumentFinancialOptions");

            SPAddInParameter(db, dbCommand, "@IDDocument", IDDocument);

            return SQLExecuteDataSet(db, dbCommand);
        }

       #region DocumentType

       public static IDataReader DocumentTypeGetAll(int idDocumentType, int idSerie, bool availablePT, string cultureKey)
       {
           // Uses _dbKG.
           return DocumentTypeGetAll(_dbKG, idDocumentType, idSerie, availablePT, cultureKey);
       }
       public  static IDataReader DocumentTypeGetAll(Database db, int idDocumentType, int idSerie, bool availablePT, string cultureKey)
       {
           // availablePT is bound as @DisponivelPT, next to the type id, series id and culture
           // key.
           DbCommand dbCommand = db.GetStoredProcCommand("spDocumentoTipoSelect");

           SPAddInParameter(db, dbCommand, "@IDDocumentType", idDocumentType);
           SPAddInParameter(db, dbCommand, "@IDSerie", idSerie);
           SPAddInParameter(db, dbCommand, "@DisponivelPT", availablePT);
           SPAddInParameter(db, dbCommand, "@CultureKey", cultureKey);

           return SQLExecuteReader(db, dbCommand);
       }
        /// <summary>
        /// Returns documentType by idDocumentyType
        /// </summary>
        /// <param name="idDocumentType"></param>
        /// <returns></returns>
       public static IDataReader DocumentTypeGetByID(int idDocumentType)
       {
           return DocumentTypeGetByID(_dbKG, idDocumentType);
       }
        /// <summary>
        /// Returns documentType by idDocumentyType
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idDocumentType"></param>
        /// <returns></returns>
       public  static IDataReader DocumentTypeGetByID(Database db, int idDocumentType)
       {
           DbCommand dbCommand = db.GetStoredProcCommand("spDocumentTypeGetByID");

           SPAddInParameter(db, dbCommand, "@IDDocumentType", idDocumentType);

           return SQLExecuteReader(db, dbCommand);
       }
        #endregion

       #region Serie

       public static IDataReader SerieGetAll()
       {
           return SerieGetAll(_dbKG);
       }
       public  static IDataReader SerieGetAll(Database db)
       {
           // SerieGetAll and SerieGetByID call the same spDocumentSerieGet. In this code the only
           // difference is that SerieGetByID adds @IDSerie.
           DbCommand dbCommand = db.GetStoredProcCommand("spDocumentSerieGet");

           return SQLExecuteReader(db, dbCommand);
       }

       public static IDataReader SerieGetByID(int idSerie)
       {
           return SerieGetByID(_dbKG, idSerie);
       }
       public  static IDataReader SerieGetByID(Database db, int idSerie)
       {
           DbCommand dbCommand = db.GetStoredProcCommand("spDocumentSerieGet");

           // With @IDSerie bound, the rows come from the same procedure as the full list, narrowed
           // by the procedure.
           SPAddInParameter(db, dbCommand, "@IDSerie", idSerie);

           return SQLExecuteReader(db, dbCommand);
       }


       #endregion
        /// <summary>
        /// Emite um documento
        /// </summary>
        /// <param name="documentoID">
        /// id do documento a emitir
        /// </param>
       public static void Emite(Database db, DbTransaction trans, int documentoID)
       {
           // Runs spDocumentoEmite, not the spPOSDocumentoEmite that Emite(int) reaches. trans
           // lets issuing join the caller's transaction.
           SPExecuteNonQueryWithSingleID(db, trans, "spDocumentoEmite", "@DocumentoID", documentoID);
       }
        /// <summary>
        /// Returns number of documents not canceled after the target document
        /// </summary>
        /// <param name="documentoID"></param>
        /// <returns></returns>
       public static int DocumentosSeguintesNaoAnulados(int documentoID)
       {
           // Counts on _dbKG with no transaction, whereas NumeroDocumentosSeguintes(int) uses
           // DBInstance().
           return NumeroDocumentosSeguintes(_dbKG, null, documentoID);
       }
        /// <summary>
        /// Returns the balance of the document
        /// </summary>
        /// <param name="documentoID">
        ///  id of the document
        /// </param>
        /// <returns>
        /// the balance of the document
        /// </returns>
       public static decimal GetSaldo(int documentoID)
       {
           // Uses _dbKG with no transaction.
           return GetSaldo(_dbKG, null, documentoID);
       }
        /// <summary>
        /// Returns the balance of the document
        /// </summary>
        /// <param name="db">
        /// database
        /// </param>
        /// <param name="documentoID">
        /// id of the document
        /// </param>
        /// <returns>
        /// the balance of the document
        /// </returns>
       public static decimal GetSaldo(Database db, DbTransaction trans, int documentoID)
       {
           // With a transaction the scalar goes through Converter.ToDecimal. Without one,
           // SQLExecuteDecimal runs the command and converts the value. How a NULL or non-numeric
           // result ends up depends on which helper is on the path taken.
           DbCommand dbCommand = db.GetStoredProcCommand("spDocumentoGetSaldo");

           SPAddInParameter(db, dbCommand, "@DocumentoID", documentoID);

           if (trans != null)
               return Converter.ToDecimal(db.ExecuteScalar(dbCommand, trans));
           else
               return SQLExecuteDecimal(db, dbCommand);
       }
        /// <summary>
        /// Returns the debt account balance of the document
        /// </summary>
        /// <param name="documentoID">
        ///  id of the document
        /// </param>
        /// <returns>
        /// the debt account balance of the document
        /// </returns>
       public static decimal GetSaldoInDebt(int documentoID)
       {
           return GetSaldoInDebt(_dbKG, null, documentoID);
       }
        /// <summary>
        /// Returns the debt account balance of the document
        /// </summary>
        /// <param name="db">
        /// database
        /// </param>
        /// <param name="documentoID">
        /// id of the document
        /// </param>
        /// <returns>
        /// the debt account balance of the document
        /// </returns>
       public static decimal GetSaldoInDebt(Database db, DbTransaction trans, int documentoID)
       {
           // Same two-path pattern as GetSaldo, for spDocumentoGetSaldoEmdivida.
           DbCommand dbCommand = db.GetStoredProcCommand("spDocumentoGetSaldoEmdivida");

           SPAddInParameter(db, dbCommand, "@DocumentoID", documentoID);

           if (trans != null)
               return Converter.ToDecimal(db.ExecuteScalar(dbCommand, trans));
           else
               return SQLExecuteDecimal(db, dbCommand);
       }
        /// <summary>
        /// Returns the paid balance of the document
        /// </summary>
        /// <param name="idDocument">
        /// id of the document
        /// </param>
        /// <param name="idDocumentPrev">
        /// id of the previous document
        /// </param>
        /// <returns>
        /// the paid balance of the document
        /// </returns>
       public static decimal GetTotalPaid(int idDocument, int idDocumentPrev)
       {
           return GetTotalPaid(_dbKG, null, idDocument,idDocumentPrev);
       }

       public static decimal GetTotalPaid(Database db, DbTransaction trans, int idDocument, int idDocumentPrev)
       {
           // Both paths convert with Converter.ToDecimal, unlike GetSaldo, so the same conversion
           // applies with or without a transaction.
           DbCommand dbCommand = db.GetStoredProcCommand("spDocumentTotalPaidGet");

           SPAddInParameter(db,dbCommand, "@IDDocument", idDocument);
           SPAddInParameter(db,dbCommand, "@IDDocumentPrev", idDocumentPrev);

           if (trans != null)
               return Converter.ToDecimal(db.ExecuteScalar(dbCommand, trans));
           else
               return Converter.ToDecimal(db.ExecuteScalar(dbCommand));
       }
        /// <summary>
        /// Validate balance of document
        /// </summary>
        /// <param name="idDocument">
        /// identity of the document
        /// </param>
        /// <param name="idDocumentType">
        /// type of the document
        /// </param>
        /// <returns>
        /// the validation result
        /// </returns>
       public static DataSet ValidateBalance(int idDocument, int idDocumentType)
       {
           return ValidateBalance(_dbKG, idDocument, idDocumentType);
       }

       /// <summary>
       /// Validate balance of document
       /// </summary>
       /// <param name="db">
       /// database
       /// </param>
       /// <param name="idDocument">
       /// identity of the document
       /// </param>
       /// <param name="idDocumentType">
       /// type of the document
       /// </param>
       /// <returns>
       /// the validation result
       /// </returns>
       public  static DataSet ValidateBalance(Database db, int idDocument, int idDocumentType)
       {
           // Document id and type are bound as @DocumentoID and @TipoDocumentoID, and the
           // validation rows are returned buffered.
           DbCommand dbCommand = db.GetStoredProcCommand("spDocumentoAssociadoValidaSaldos");

           SPAddInParameter(db, dbCommand, "@DocumentoID", idDocument);
           SPAddInParameter(db,dbCommand, "@TipoDocumentoID", idDocumentType);

           return SQLExecuteDataSet(db, dbCommand);
       }
        /// <summary>
        ///  Returns all debit documents by entity
        /// </summary>
        /// <param name="iIDEntitySupplier">
        /// identity of the entity
        /// </param>
        /// <returns>DataSet with the documents</returns>
       public static DataSet GetDocumentsDebitByEntitySupplierID(int iIDEntitySupplier)
       {
           return GetDocumentsDebitByEntitySupplierID(_dbKG, iIDEntitySupplier);

       }
        /// <summary>
        ///  Returns all debit documents by entity
        /// </summary>
        /// <param name="db">
        /// database
        /// </param>
        /// <param name="iIDEntitySupplier">
        /// identity of the entity
        /// </param>
        /// <returns>DataSet with the documents</returns>
       public  static DataSet GetDocumentsDebitByEntitySupplierID(Database db, int iIDEntitySupplier)
       {
           // The supplier entity goes in as @IDEntitySupplier.
           DbCommand dbCommand = db.GetStoredProcCommand("spDocumentDebitSelectBySupplier");

           SPAddInParameter(db, dbCommand, "@IDEntitySupplier", iIDEntitySupplier);

           return SQLExecuteDataSet(db, dbCommand);
       }

        /// <summary>
        /// Update the document type
        /// </summary>
        /// <param name="obj">Document type to update</param>
       public static void DocumentTypeUpdate(DocumentType obj)
       {
           DocumentTypeUpdate(_dbKG, obj);
       }

        /// <summary>
        /// Update the document type
        /// </summary>
        /// <param name="obj">Document type to update</param>
        public  static void DocumentTypeUpdate(Database db, DocumentType obj)
        {
            // Writes the document type's numbering and text settings. ResetNumeracao is bound
            // explicitly as Int32. DesEmite's fallback numbering reads this flag, matching only
            // the current Ano when it is 1 and all years when it is 0.
            DbCommand dbCommand = db.GetStoredProcCommand("spDocumentTypeUpdate");

            SPAddInParameter(db, dbCommand, "@IDDocumentType", obj.CCTipoDocumentoID);
            SPAddInParameter(db, dbCommand, "@Descricao", obj.Descricao);
            SPAddInParameter(db, dbCommand, "@Letra", obj.Letra);
            SPAddInParameter(db, dbCommand, "@numPrimeira", obj.numPrimeira);
            SPAddInParameter(db, dbCommand, "@numOriginais", obj.numOriginais);
            SPAddInParameter(db, dbCommand, "@numDuplicados", obj.numDuplicados);
            SPAddInParameter(db, dbCommand, "@numTriplicados", obj.numTriplicados);
            SPAddInParameter(db, dbCommand, "@FormatoNumeracao", obj.FormatoNumeracao);
            db.AddInParameter(dbCommand, "@ResetNumeracao", DbType.Int32, obj.ResetNumeracao);
            SPAddInParameter(db, dbCommand, "@FraseCobranca", obj.FraseCobranca);
            SPAddInParameter(db, dbCommand, "@FraseIVA", obj.FraseIVA);
            SQLExecuteNonQuery(db, dbCommand);
        }
        /// <summary>
        /// Update the serie
        /// </summary>
        /// <param name="obj">Serie to update</param>
       public static void DocumentSerieUpdate(Serie obj)
       {
           DocumentSerieUpdate(_dbKG, obj);
       }
        /// <summary>
        /// Update the serie
        /// </summary>
        /// <param name="db">
        /// database
        /// </param>
        /// <param name="obj">Serie to update</param>
       public  static void DocumentSerieUpdate(Database db, Serie obj)
       {
           // Serie exposes PascalCase properties (NumPrimeira, NumOriginais...) where DocumentType
           // uses camelCase, but both bind the same parameter names, ResetNumeracao again
           // explicitly as Int32.
           DbCommand dbCommand = db.GetStoredProcCommand("spDocumentSerieUpdate");

           SPAddInParameter(db, dbCommand, "@IDSerie", obj.SerieID);
           SPAddInParameter(db, dbCommand, "@Nome", obj.Nome);
           SPAddInParameter(db, dbCommand, "@Letra", obj.Letra);
           SPAddInParameter(db, dbCommand, "@numPrimeira", obj.NumPrimeira);
           SPAddInParameter(db, dbCommand, "@numOriginais", obj.NumOriginais);
           SPAddInParameter(db, dbCommand, "@numDuplicados", obj.NumDuplicados);
           SPAddInParameter(db, dbCommand, "@numTriplicados", obj.NumTriplicados);
           SPAddInParameter(db, dbCommand, "@FormatoNumeracao", obj.FormatoNumeracao);
           db.AddInParameter(dbCommand, "@ResetNumeracao", DbType.Int32, obj.ResetNumeracao);
           SPAddInParameter(db, dbCommand, "@FraseCobranca", obj.FraseCobranca);
           SPAddInParameter(db, dbCommand, "@FraseIVA", obj.FraseIVA);

           SQLExecuteNonQuery(db, dbCommand);
       }
        /// <summary>
        /// Returns DocumentType with lang
        /// </summary>
        /// <param name="idDocumentType"></param>
        /// <param name="idSerie"></param>
        /// <returns></returns>
       public static IDataReader DocumentTypeLanguageGetByID(int idDocumentType, int? idSerie)
        {
            return DocumentTypeLanguageGetByID(_dbKG, idDocumentType, idSerie);
        }
        /// <summary>
        /// Returns DocumentType with lang
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idDocumentType"></param>
        /// <param name="idSerie"></param>
        /// <returns></returns>
        public  static IDataReader DocumentTypeLanguageGetByID(Database db, int idDocumentType, int? idSerie)
        {
            // idSerie is nullable and handed to SPAddInParameter as int?. The reader comes
            // straight from db.ExecuteReader, and the caller disposes it.
            DbCommand dbCommand = db.GetStoredProcCommand("spDocumentTypeLanguageGetByID");

            SPAddInParameter(db, dbCommand, "@IDDocumentType", idDocumentType);
            SPAddInParameter(db, dbCommand, "@IDSerie", idSerie);

            return db.ExecuteReader(dbCommand);
        }

        /// <summary>
        /// insert a new DocumentTypeLanguage
        /// </summary>
        /// <param name="obj">DocumentTypeLanguage to insert</param>
        public static void DocumentTypeLanguageInsert(DocumentTypeLanguage obj)
        {
            DocumentTypeLanguageInsert(_dbKG, obj);
        }
        /// <summary>
        /// insert a new DocumentTypeLanguage
        /// </summary>
        /// <param name="db"></param>
        /// <param name="obj">DocumentTypeLanguage to insert</param>
        public  static void DocumentTypeLanguageInsert(Database db, DocumentTypeLanguage obj)
        {
            // Insert binds all translatable fields but no @IDDocumentTypeLanguage. The update
            // below adds that id to pick the row it changes.
            DbCommand dbCommand = db.GetStoredProcCommand("spDocumentTypeLanguageInsert");

            SPAddInParameter(db, dbCommand, "@IDDocumentType", obj.IDDocumentType);
            SPAddInParameter(db, dbCommand, "@IDSerie", obj.IDSerie);
            SPAddInParameter(db, dbCommand, "@IDLanguage", obj.IDLanguage);
            SPAddInParameter(db, dbCommand, "@Obs", obj.Obs);
            SPAddInParameter(db, dbCommand, "@Terms", obj.Terms);
            SPAddInParameter(db, dbCommand, "@Signature", obj.Signature);
            SPAddInParameter(db, dbCommand, "@SignatureOffice", obj.SignatureOffice);

            SPAddInParameter(db, dbCommand, "@ReportSettings", obj.ReportSettings);

            SQLExecuteNonQuery(db, dbCommand);
        }

        /// <summary>
        /// update a DocumentTypeLanguage
        /// </summary>
        /// <param name="obj">DocumentTypeLanguage to update</param>
        public static void DocumentTypeLanguageUpdate(DocumentTypeLanguage obj)
        {
            DocumentTypeLanguageUpdate(_dbKG,  obj);
        }
        /// <summary>
        /// update a DocumentTypeLanguage
        /// </summary>
        /// <param name="db"></param>
        /// <param name="obj">DocumentTypeLanguage to update</param>
        public  static void DocumentTypeLanguageUpdate(Database db, DocumentTypeLanguage obj)
        {
            // Same fields as the insert, plus the row id, so an object read earlier must still
            // carry its IDDocumentTypeLanguage.
            DbCommand dbCommand = db.GetStoredProcCommand("spDocumentTypeLanguageUpdate");

            SPAddInParameter(db, dbCommand, "@IDDocumentTypeLanguage", obj.IDDocumentTypeLanguage);
            SPAddInParameter(db, dbCommand, "@IDDocumentType", obj.IDDocumentType);
            SPAddInParameter(db, dbCommand, "@IDSerie", obj.IDSerie);
            SPAddInParameter(db, dbCommand, "@IDLanguage", obj.IDLanguage);
            SPAddInParameter(db, dbCommand, "@Obs", obj.Obs);
            SPAddInParameter(db, dbCommand, "@Terms", obj.Terms);
            SPAddInParameter(db, dbCommand, "@Signature", obj.Signature);
            SPAddInParameter(db, dbCommand, "@SignatureOffice", obj.SignatureOffice);
            SPAddInParameter(db, dbCommand, "@ReportSettings", obj.ReportSettings);
            SQLExecuteNonQuery(db, dbCommand);
        }

        /// <summary>
        /// get all the Format Numberings available in the Database
        /// </summary>
        /// <returns></returns>   
        public static DataSet FormatNumberingGetAll()
        {
            // Builds a display label per format by concatenating Nome, ' Ex: ' and Exemplo. Under
            // SQL Server's default CONCAT_NULL_YIELDS_NULL setting, a NULL in either column makes
            // the whole label NULL.
            string sqlString = "select IDFormatoNumeracao, Nome + ' Ex: ' + Exemplo as Nome from Doc_FormatoNumeracao ";
            return SQLExecuteDataSet(_dbKG, sqlString);
        }
        /// <summary>
        /// Return the Document legal format.
        /// </summary> 
        /// <param name="Number"></param>
        /// <param name="Year"></param>
        /// <param name="iNumberFormat"></param>
        /// <param name="SeriesAcronym"></param>
        public static string GetDocumentIssuedNumber(int Number, string Year, int iNumberFormat, string SeriesAcronym)
        {
            return GetDocumentIssuedNumber(_dbKG, Number, Year, iNumberFormat, SeriesAcronym);
        }
        /// <summary>
        /// Return the Document legal format.
        /// </summary>
        /// <param name="db"></param>
        /// <param name="Number"></param>
        /// <param name="Year"></param>
        /// <param name="iNumberFormat"></param>
        /// <param name="SeriesAcronym"></param>
        public  static string GetDocumentIssuedNumber(Database db, int Number, string Year, int iNumberFormat, string SeriesAcronym)
        {
            // Number and acronym are bound with explicit DbTypes, while the year is a string and
            // the format id an int. The formatted text comes back from the procedure through
            // SQLExecuteString.
            DbCommand dbCommand = db.GetStoredProcCommand("spDocumentGenerateIssuedNumber");

            db.AddInParameter(dbCommand, "@Number", DbType.Int32, Number);
            SPAddInParameter(db, dbCommand, "@Year", Year);
            SPAddInParameter(db, dbCommand, "@IDNumberFormat", iNumberFormat);
            db.AddInParameter(dbCommand, "@SeriesAcronym", DbType.String, SeriesAcronym);

            return SQLExecuteString(db, dbCommand);
        }

        /// <summary>
        /// update extensive in auditoria
        /// </summary>
        /// <param name="documentoID">id do documento</param>
        /// <param name="extenso">extenso</param>
        /// <param name="extensoCulture">cultura do extenso</param>
        /// <param name="extenso2">extenso 2</param>
        /// <param name="extenso2Culture">cultura do extenso 2</param>
        public static void UpdateExtensive(int documentoID, string extenso, string extensoCulture, string extenso2, string extenso2Culture)
         {
             // Uses _dbKG with no transaction.
             UpdateExtensive(_dbKG,null, documentoID, extenso, extensoCulture, extenso2, extenso2Culture);
         }

        /// <summary>
        /// update extensive in auditoria
        /// </summary>
        /// <param name="documentoID">id do documento</param>
        /// <param name="extenso">extenso</param>
        /// <param name="extensoCulture">cultura do extenso</param>
        /// <param name="extenso2">extenso 2</param>
        /// <param name="extenso2Culture">cultura do extenso 2</param>
        public static void UpdateExtensive(Database db,DbTransaction trans, int documentoID, string extenso, string extensoCulture, string extenso2, string extenso2Culture)
        {
            // The document id is bound as @documentoid in lower case, and the two texts with their
            // cultures through SPAddInParameter. The optional transaction follows the same rule as
            // the other updates.
            DbCommand dbCommand = db.GetStoredProcCommand("spDocumentoAuditUpdateExtensive");

            db.AddInParameter(dbCommand, "@documentoid", DbType.Int32, documentoID);
            SPAddInParameter(db, dbCommand, "@Extenso", extenso);
            SPAddInParameter(db,dbCommand, "@ExtensoCulture", extensoCulture);
            SPAddInParameter(db, dbCommand, "@Extenso2", extenso2);
            SPAddInParameter(db, dbCommand, "@Extenso2Culture", extenso2Culture);

            if (trans != null)
                db.ExecuteNonQuery(dbCommand, trans);
            else
                db.ExecuteNonQuery(dbCommand);
        }
        /// <summary>
        /// Returns a client documents by type of document and client
        /// </summary>
        /// <param name="documentoTipoID">
        /// id do tipo de documento
        /// </param>
        /// <param name="clienteID">
        /// id do cliente
        /// </param>
        /// <returns>
        /// Documents of the client
        /// </returns>

        public static DataSet DebtsDocuments(int documentoTipoID, int clienteID, string sCultureKey)
        {
            // A preset SearchDataSet call: -1 for issued and cancelled, string.Empty for name,
            // number and reference, DateTime.MinValue for both dates, bOnlyDebts true, the given
            // ClienteID and SemDocumentoAnterior false, on DBInstance().
            return SearchDataSet(ConnectionManager.GetInstance().DBInstance(), documentoTipoID,
                -1,
                -1,
                string.Empty, string.Empty, string.Empty,
                DateTime.MinValue, DateTime.MinValue, sCultureKey, true, clienteID,false);
        }

        public static void DocumentUpdateCurrency(int idDocument, int idCurrency, decimal exchange)
        {
            // Uses _dbKG.
            DocumentUpdateCurrency(_dbKG,  idDocument,  idCurrency,  exchange);
        }

        private static void DocumentUpdateCurrency(Database db, int idDocument, int idCurrency, decimal exchange)
        {
            // Uses LINQ to SQL instead of a command: a DataContext opened on db's connection
            // string maps the table through objDocument.
            DataContext dbContext = new DataContext(db.ConnectionString);
            // Single throws InvalidOperationException when no row or more than one row has this
            // DocumentoID, so an unknown id fails before anything is written.
            objDocument doc = dbContext.GetTable<objDocument>().Single(oform => oform.DocumentoID == idDocument);
            doc.MoedaId = idCurrency;
            doc.CambioEur = exchange;
            // SubmitChanges sends only the changed MoedaId and CambioEur values for this row, in
            // the context's own transaction, separate from any DbTransaction used elsewhere in
            // this class.
            dbContext.SubmitChanges();
        }
    }
}
