using System;
using System.Collections.Generic;
using System.Linq;
using OBROTRA.BusinessObjects.Document;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data.SqlClient;
using OBROTRA.BusinessObjects.Entity;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Document
{
    /// <summary>
    /// Classe que ira conter todos os metodos que fazem parte do DataAccess do Document
    /// </summary>
    public class DocumentDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Set once, when the class is first used, and shared by every overload that takes no
        /// Database. A failure inside ConnectionManager here surfaces as a type initialization
        /// error on first use.
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        /// <summary>
        /// Update to objDocument
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static void UpdateDocument(objDocument doc)
        {
            // The parameterless overloads in this class all delegate this way, so the same query
            // can run against another Database by calling the second overload.
            UpdateDocument(_dbOBROTRA, doc);
        }

        /// <summary>
        /// Update to objDocument
        /// </summary>
        /// <param name="db"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static void UpdateDocument(Database db, objDocument doc)
        {
            // Every field is sent, so the procedure overwrites each column with whatever the
            // object holds, including empty values.
            DbCommand command = db.GetStoredProcCommand("spDocumentUpdate");

            SPAddInParameter(db, command, "@IDDocument", doc.DocumentoID);
            SPAddInParameter(db, command, "@IDLanguage", doc.IDIdioma);
            SPAddInParameter(db, command, "@Bank", doc.Banco);
            SPAddInParameter(db, command, "@AccountHolder", doc.ContaTitular);
            SPAddInParameter(db, command, "@Account", doc.Conta);
            SPAddInParameter(db, command, "@NIB", doc.NIB);
            SPAddInParameter(db, command, "@IBAN", doc.IBAN);
            SPAddInParameter(db, command, "@BIC", doc.BIC);
            SPAddInParameter(db, command, "@Obs", doc.Obs);
            SPAddInParameter(db, command, "@Signature", doc.TextoAssinatura);
            SPAddInParameter(db, command, "@SignatureOffice", doc.SignatureOffice);
            SPAddInParameter(db, command, "@Terms", doc.Terms);
            SPAddInParameter(db, command, "@IDAccount", doc.IDAccount);
            SPAddInParameter(db, command, "@ReportSettings", doc.ReportSettings);
            // Nothing is returned; the number of affected rows is ignored.
            db.ExecuteNonQuery(command);

        }

        /// <summary>
        /// Get DocumentLayout
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public static DataSet GetDocumentLayout(int idTemplate, int idDocumentType)
        {
            return GetDocumentLayout(_dbOBROTRA, idTemplate, idDocumentType);
        }

        /// <summary>
        /// Get DocumentLayout
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public static DataSet GetDocumentLayout(Database db, int idTemplate, int idDocumentType)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentLayoutGet");
            SPAddInParameter(db, command, "@IDTemplate", idTemplate);
            SPAddInParameter(db, command, "@IDDocumentType", idDocumentType);
            return db.ExecuteDataSet(command);
        }

        /// <summary>
        /// Get DocumentLayout
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public static DataSet GetDocumentLayout(string layout)
        {
            return GetDocumentLayout(_dbOBROTRA, layout);
        }

        /// <summary>
        /// Get DocumentLayout
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public static DataSet GetDocumentLayout(Database db, string layout)
        {
            DbCommand command = db.GetStoredProcCommand("spDocLayoutGet");
            SPAddInParameter(db, command, "@Layout", layout);
            return db.ExecuteDataSet(command);
        }

        /// <summary>
        /// Obtém o valor da chave da empresa associada ao documento
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public static int GetDocumentIDEntityCustomer(int idDocument)
        {
            return GetDocumentIDEntityCustomer(_dbOBROTRA, idDocument);
        }

        /// <summary>
        /// Obtém o valor da chave da empresa associada ao documento
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public static int GetDocumentIDEntityCustomer(Database db, int idDocument)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentIDEntityCustomerGet");
            SPAddInParameter(db, command, "@IDDocument", idDocument);
            // Returns the scalar as an int through the base helper.
            return SQLExecuteScalar(db, command);
        }

       #region [ Assistente de facturação ] 

        /// <summary>
        /// 
        /// Retorno columns:
        ///	    BaseID int, 
        ///	    Ordem int, 
        ///	    Nome nvarchar(200), 
        ///	    DataDoc datetime,
        ///	    NumDoc int,	
        ///	    ValorComIVAEUR numeric(15,3),
        ///	    SaldoEUR numeric(15,3),
        ///	    Aniversario tinyint,
        ///	    Serie int,
        ///	    TotalDocs int,
        ///	    DataOrdem datetime,
        ///	    Valor numeric,
        ///	    DocumentFolderCompanyName nvarchar(100)
        ///	    FechaDate datetime
        ///	    ClienteID int,
        ///	    TipoDocumentoID int,
        ///	    KLFolderNumber nvarchar(50),
        ///	    IDKLFolder int,
        ///	    Regularizado int,
        ///	    DocumentCompanyID int
        ///	    TipoDocumentoOrigemID int
        ///	    TipoDocumentoDescricao nvarchar(100)
        ///	    EntidadeID int
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllDocumentByDocumentTypeToInvoicingWizard(string inClauseDocumentType, int clienteID, int idKLFolder, string numDocument, int serieID, bool isPayment, string cultureKey, int companyID)
        {
            return GetAllDocumentByDocumentTypeToInvoicingWizard(_dbOBROTRA, inClauseDocumentType, clienteID, idKLFolder, numDocument, serieID, isPayment, cultureKey, companyID);
        }

        /// <summary>
        /// 
        /// Retorno columns:
        ///	    BaseID int, 
        ///	    Ordem int, 
        ///	    Nome nvarchar(200), 
        ///	    DataDoc datetime,
        ///	    NumDoc int,	
        ///	    ValorComIVAEUR numeric(15,3),
        ///	    SaldoEUR numeric(15,3),
        ///	    Aniversario tinyint,
        ///	    Serie int,
        ///	    TotalDocs int,
        ///	    DataOrdem datetime,
        ///	    Valor numeric,
        ///	    DocumentFolderCompanyName nvarchar(100)
        ///	    FechaDate datetime
        ///	    ClienteID int,
        ///	    TipoDocumentoID int,
        ///	    KLFolderNumber nvarchar(50),
        ///	    IDKLFolder int,
        ///	    Regularizado int,
        ///	    DocumentCompanyID int
        ///	    TipoDocumentoOrigemID int
        ///	    TipoDocumentoDescricao nvarchar(100)
        ///	    EntidadeID int
        /// </summary>        
        public static DataSet GetAllDocumentByDocumentTypeToInvoicingWizard(Database db, string inClauseDocumentType, int clienteID, int idKLFolder, string numDocument, int serieID, bool isPayment, string cultureKey, int companyID)
        {
            DbCommand command = db.GetStoredProcCommand("spGetAllDocumentByDocumentTypeToInvoicingWizard");
            // The list of document types travels as one string parameter, for example "1,2,3", and
            // it is the procedure that splits it.
            SPAddInParameter(db, command, "@InClauseDocumentType", inClauseDocumentType);
            SPAddInParameter(db, command, "@ClienteID", clienteID);
            SPAddInParameter(db, command, "@IDKLFolder", idKLFolder);
            SPAddInParameter(db, command, "@NumDocument", numDocument);
            SPAddInParameter(db, command, "@SerieID", serieID);
            // The boolean is sent as @Pagamento, so true selects the payment case in the
            // procedure.
            SPAddInParameter(db, command, "@Pagamento", isPayment);
            SPAddInParameter(db, command, "@CultureKey", cultureKey);
            SPAddInParameter(db, command, "@IDCompany", companyID);
            return db.ExecuteDataSet(command);
        }


        /// <summary>
        /// Retorno columns:
        ///     DocumentoID int,
        ///	    ClienteID int,
        ///	    TipoDocumentoID int,
        ///	    NumDocumento int, 
        ///	    TipoDocumentoDescricao nvarchar(100),
        ///	    Valor numeric(15,3),
        ///	    SaldoEUR numeric(15,3),
        ///	    DatiUtilizadori nvarchar(50), 
        ///	    DateDoc datetime,
        ///	    KLFolderNumber nvarchar(50),
        ///	    DatiDataI datetime, 
        ///	    IDKLFolder int, 
        ///	    DocumentCompanyID int, 
        ///	    DocumentFolderCompanyName nvarchar(100)
        /// </summary>        
        public static DataSet GetAllDocumentNotIssuedToInvoicingWizard(int tipoDocumentoID, int clienteID, int idKLFolder, int numDocument)
        {
            return GetAllDocumentNotIssuedToInvoicingWizard(_dbOBROTRA, tipoDocumentoID, clienteID, idKLFolder, numDocument);
        }


        /// <summary>
        /// Retorno columns:
        ///     DocumentoID int,
        ///	    ClienteID int,
        ///	    TipoDocumentoID int,
        ///	    NumDocumento int, 
        ///	    TipoDocumentoDescricao nvarchar(100),
        ///	    Valor numeric(15,3),
        ///	    SaldoEUR numeric(15,3),
        ///	    DatiUtilizadori nvarchar(50), 
        ///	    DateDoc datetime,
        ///	    KLFolderNumber nvarchar(50),
        ///	    DatiDataI datetime, 
        ///	    IDKLFolder int, 
        ///	    DocumentCompanyID int, 
        ///	    DocumentFolderCompanyName nvarchar(100)
        /// </summary>        
        public static DataSet GetAllDocumentNotIssuedToInvoicingWizard(Database db, int tipoDocumentoID, int clienteID, int idKLFolder, int numDocument)
        {
            DbCommand command = db.GetStoredProcCommand("spGetAllDocumentNotIssuedToInvoicingWizard");
            SPAddInParameter(db, command, "@TipoDocumentoID", tipoDocumentoID);
            SPAddInParameter(db, command, "@ClienteID", clienteID);
            SPAddInParameter(db, command, "@IDKLFolder", idKLFolder);
            SPAddInParameter(db, command, "@NumDocument", numDocument);
            return db.ExecuteDataSet(command);
        }
        
        /// <summary>
        /// Retorno columns:
        ///     DocumentoID,
        ///     ClienteID,
        ///     TipoDocumentoID,
        ///     NumDocumento,
        ///     TipoDocumentoDescricao, 
        ///     Valor,
        ///     SaldoEUR,
        ///     UsrName,
        ///     DataDoc,
        ///     NumberFolder,
        ///     FolderIDI,
        ///     IDKLFolder,
        ///     NomePTConjugue,
        ///     NomePTVersao,
        ///     NomePTPlural,
        ///     NomePTPlural2,
        ///     NomePTPlural3,
        ///     NomePTPlural4,
        ///     DescPTVersao,
        ///     DescPTConjugue,
        ///     DescPTPlural,
        ///     DescPTPlural2,
        ///     DescPTPlural3,
        ///     DescPTPlural4,
        ///     NomeENVersao,
        ///     NomeENConjugue,
        ///     NomeENPlural,
        ///     NomeENPlural2,
        ///     NomeENPlural3,
        ///     NomeENPlural4,
        ///     DescENVersao,
        ///     DescENConjugue,
        ///     DescENPlural,
        ///     DescENPlural2,
        ///     DescENPlural3,
        ///     DescENPlural4
        /// </summary>
        /// <returns></returns>
        public static DataSet GetDocumentsAgreementInvoice(bool disponivelPT, int KLVersion, string cultureKey)
        {
            return GetDocumentsAgreementInvoice(_dbOBROTRA, disponivelPT, KLVersion, cultureKey);
        }

        /// <summary>
        /// Retorno columns:
        ///     DocumentoID,
        ///     ClienteID,
        ///     TipoDocumentoID,
        ///     NumDocumento,
        ///     TipoDocumentoDescricao, 
        ///     Valor,
        ///     SaldoEUR,
        ///     UsrName,
        ///     DataDoc,
        ///     NumberFolder,
        ///     FolderIDI,
        ///     IDKLFolder,
        ///     NomePTConjugue,
        ///     NomePTVersao,
        ///     NomePTPlural,
        ///     NomePTPlural2,
        ///     NomePTPlural3,
        ///     NomePTPlural4,
        ///     DescPTVersao,
        ///     DescPTConjugue,
        ///     DescPTPlural,
        ///     DescPTPlural2,
        ///     DescPTPlural3,
        ///     DescPTPlural4,
        ///     NomeENVersao,
        ///     NomeENConjugue,
        ///     NomeENPlural,
        ///     NomeENPlural2,
        ///     NomeENPlural3,
        ///     NomeENPlural4,
        ///     DescENVersao,
        ///     DescENConjugue,
        ///     DescENPlural,
        ///     DescENPlural2,
        ///     DescENPlural3,
        ///     DescENPlural4
        /// </summary>
        /// <returns></returns>
        public static DataSet GetDocumentsAgreementInvoice(Database db, bool disponivelPT, int KLVersion, string cultureKey)
        {
            DbCommand command = db.GetStoredProcCommand("spKGDocumentsAgreementInvoice");
            SPAddInParameter(db, command, "@DisponivelPT", disponivelPT);
            SPAddInParameter(db, command, "@Version", KLVersion);
            SPAddInParameter(db, command, "@CultureKey", cultureKey);
            return db.ExecuteDataSet(command);
        }
       
        /// <summary>
        /// Retorno columns:
        ///     LinhaID int,
        ///     Nome nvarchar(500),
        ///     Descricao nvarchar(2000),
        ///     ValorIVA numeric(15,3),
        ///     Valor numeric(15,3),
        ///     Qdt numeric(10,2),
        ///     ValorD numeric(15,3),
        ///     Contabiliza tinyint,
        ///     IDIVA int,
        ///     TaxaIVA numeric(5,2),
        ///     Ordem int,
        ///     TipoLinha int,
        ///     TipoLinhaID int,
        ///     IDActo int
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllDocumentLinesByDocumentIDToInvoicingWizard(int DocumentoID) 
        {
            return GetAllDocumentLinesByDocumentIDToInvoicingWizard(_dbOBROTRA, DocumentoID);
        }

        /// <summary>
        /// Retorno columns:
        ///     LinhaID int,
        ///     Nome nvarchar(500),
        ///     Descricao nvarchar(2000),
        ///     ValorIVA numeric(15,3),
        ///     Valor numeric(15,3),
        ///     Qdt numeric(10,2),
        ///     ValorD numeric(15,3),
        ///     Contabiliza tinyint,
        ///     IDIVA int,
        ///     TaxaIVA numeric(5,2),
        ///     Ordem int,
        ///     TipoLinha int,
        ///     TipoLinhaID int,
        ///     IDActo int
        /// </summary>        
        public static DataSet GetAllDocumentLinesByDocumentIDToInvoicingWizard(Database db, int DocumentoID)
        {
            DbCommand command = db.GetStoredProcCommand("spGetAllDocumentLinesByDocumentIDToInvoicingWizard");
            SPAddInParameter(db, command, "@DocumentoID", DocumentoID);
            return db.ExecuteDataSet(command);
        }

        /// <summary>
        /// Retorno columns:
        ///     ID int,
        ///     Descricao nvarchar(50),        
        ///     Desativo bit
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllPaymentMethodsToInvoicingWizard(string cultureKey)
        {
            return GetAllPaymentMethodsToInvoicingWizard(_dbOBROTRA, cultureKey);
        }

        /// <summary>
        /// Retorno columns:
        ///     ID int,
        ///     Descricao nvarchar(50),
        ///     Desativo bit
        /// </summary>
        public static DataSet GetAllPaymentMethodsToInvoicingWizard(Database db, string cultureKey)
        {
            DbCommand command = db.GetStoredProcCommand("spGetAllPaymentMethodsToInvoicingWizard");
            SPAddInParameter(db, command, "@CultureKey", cultureKey);
            return db.ExecuteDataSet(command);
        }
        
        /// <summary>
        /// Retorno columns:
        ///     ID int,
        ///     Descricao nvarchar(50),
        ///     Desativo bit
        /// </summary>
        /// <returns></returns>
        public static IDataReader GetAllPaymentMethodsToInvoicingWizardDR()
        {
            return GetAllPaymentMethodsToInvoicingWizardDR(_dbOBROTRA);
        }

        /// <summary>
        /// Retorno columns:
        ///     ID int,
        ///     Descricao nvarchar(50),
        ///     Desativo bit
        /// </summary>        
        public static IDataReader GetAllPaymentMethodsToInvoicingWizardDR(Database db)
        {
            // Unlike the DataSet overload, this call sends no @CultureKey.
            DbCommand command = db.GetStoredProcCommand("spGetAllPaymentMethodsToInvoicingWizard");
            // The caller owns the returned reader and must close it, since the connection stays in
            // use until it is closed.
            return db.ExecuteReader(command);
        }

        /// <summary>
        /// Retorno columns:
        /// 	CodigoSwift,
        ///	    Nome,
        ///	    CodigoSwift + ' | ' + Nome AS CodigoNome
        /// </summary>
        public static DataSet GetAllBanksToInvoicingWizard()
        {
            return GetAllBanksToInvoicingWizard(_dbOBROTRA);
        }

        /// <summary>
        /// Retorno columns:
        /// 	CodigoSwift,
        ///	    Nome,
        ///	    Nome + ' | ' + CodigoSwift AS CodigoNome
        /// </summary>
        public static DataSet GetAllBanksToInvoicingWizard(Database db)
        {
            DbCommand command = db.GetStoredProcCommand("spGetAllBanksToInvoicingWizard");
            return db.ExecuteDataSet(command);
        }

        /// <summary>
        /// Retorno columns:
        /// 	CodigoSwift,
        ///	    Nome,
        ///	    CodigoSwift + ' | ' + Nome AS CodigoNome
        /// </summary>
        public static IDataReader GetAllBanksToInvoicingWizardDR()
        {
            return GetAllBanksToInvoicingWizardDR(_dbOBROTRA);
        }

        /// <summary>
        /// Retorno columns:
        /// 	CodigoSwift,
        ///	    Nome,
        ///	    Nome + ' | ' + CodigoSwift AS CodigoNome
        /// </summary>
        public static IDataReader GetAllBanksToInvoicingWizardDR(Database db)
        {
            DbCommand command = db.GetStoredProcCommand("spGetAllBanksToInvoicingWizard");
            // The caller must close the returned reader to release the connection.
            return db.ExecuteReader(command);
        }

        /// <summary>
        /// Retorno columns:
        /// 	BankAccountCode,
        ///	    BankAccountDescription
        /// </summary>
        public static DataSet GetAllBankAccount()
        {
            return GetAllBankAccount(_dbOBROTRA);
        }

        /// <summary>
        /// Retorno columns:
        /// 	BankAccountCode,
        ///	    BankAccountDescription
        /// </summary>
        public static DataSet GetAllBankAccount(Database db)
        {
            DbCommand command = db.GetStoredProcCommand("spBankAccountGetAll");
            return db.ExecuteDataSet(command);
        }

        /// <summary>
        /// Retorno columns:
        /// 	BankAccountCode,
        ///	    BankAccountDescription
        /// </summary>
        public static IDataReader GetAllBankAccountDR()
        {
            return GetAllBankAccountDR(_dbOBROTRA);
        }

        /// <summary>
        /// Retorno columns:
        /// 	BankAccountCode,
        ///	    BankAccountDescription
        /// </summary>
        public static IDataReader GetAllBankAccountDR(Database db)
        {
            DbCommand command = db.GetStoredProcCommand("spBankAccountGetAll");
            // The caller must close the returned reader to release the connection.
            return db.ExecuteReader(command);
        }


        /// <summary>
        /// DocumentoLanguage,
        ///	DocumentoDataAutoriza,
        ///	DocumentoCompanyID,
        ///	DocumentoAccountHolder,
        ///	DocumentoAccount,
        ///	DocumentoNIB,
        ///	DocumentoIBAN,
        ///	DocumentoBIC,
        ///	DocumentoObs,
        ///	DocumentoRetencaoValor,
        ///	DocumentoTextoAssinatura,
        ///	DocumentoDebitoCredito,
        ///	DocumentoOrigemListaValoresID,
        ///	DocumentoNumeroDocOrigem,
        ///	DocumentoCabVendaID,
        ///	DocumentoTerms,
        ///	DocumentoIDAccount,
        ///	DocumentoImgLogoCliente,
        ///	DocumentoEmpresaCertificada,
        ///	DocumentoSignatureOffice,
        ///	DocumentoIDAgent,
        ///	DocumentoIDAcceptant,
        ///	DocumentoIDNotary,
        ///	DocumentoIDPower,
        ///	DocumentoSignature,
        ///	DocumentoVersaoChave,
        ///	DocumentoReportSettings,
        ///	DocumentoPrivateNotes,
        ///	DocumentoFixo,
        ///	DocumentoOdio,
        ///	DocumentTypeIsPaymentRecipe	
        /// </summary>
        /// <param name="idDocument"></param>
        /// <returns></returns>
        public static DataSet GetDocumentLanguageByIDDocument(int idDocument, int idLanguage)
        {
            return GetDocumentLanguageByIDDocument(_dbOBROTRA, idDocument, idLanguage);
        }

        /// <summary>
        /// DocumentoLanguage,
        ///	DocumentoDataAutoriza,
        ///	DocumentoCompanyID,
        ///	DocumentoAccountHolder,
        ///	DocumentoAccount,
        ///	DocumentoNIB,
        ///	DocumentoIBAN,
        ///	DocumentoBIC,
        ///	DocumentoObs,
        ///	DocumentoRetencaoValor,
        ///	DocumentoTextoAssinatura,
        ///	DocumentoDebitoCredito,
        ///	DocumentoOrigemListaValoresID,
        ///	DocumentoNumeroDocOrigem,
        ///	DocumentoCabVendaID,
        ///	DocumentoTerms,
        ///	DocumentoIDAccount,
        ///	DocumentoImgLogoCliente,
        ///	DocumentoEmpresaCertificada,
        ///	DocumentoSignatureOffice,
        ///	DocumentoIDAgent,
        ///	DocumentoIDAcceptant,
        ///	DocumentoIDNotary,
        ///	DocumentoIDPower,
        ///	DocumentoSignature,
        ///	DocumentoVersaoChave,
        ///	DocumentoReportSettings,
        ///	DocumentoPrivateNotes,
        ///	DocumentoFixo,
        ///	DocumentoOdio,
        ///	DocumentTypeIsPaymentRecipe	
        /// </summary>
        public static DataSet GetDocumentLanguageByIDDocument(Database db, int idDocument, int idLanguage)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentLanguageGetByIDDocument");
            SPAddInParameter(db, command, "@IDDocument", idDocument);
            SPAddInParameter(db, command, "@IDLanguage", idLanguage);
            return db.ExecuteDataSet(command);
        }

        /// <summary>
        /// Retorno columns:
        /// 	IDIVA,
        ///     Descricao,
        ///     TaxaIVA
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllIVAToInvoicingWizard()
        {
            return GetAllIVAToInvoicingWizard(_dbOBROTRA);
        }
        
        /// <summary>
        /// Retorno columns:
        /// 	IDIVA,
        ///     Descricao,
        ///     TaxaIVA
        /// </summary>
        public static DataSet GetAllIVAToInvoicingWizard(Database db)
        {
            DbCommand command = db.GetStoredProcCommand("spGetAllIVAToInvoicingWizard");
            return db.ExecuteDataSet(command);
        }

        /// <summary>
        /// Retorno o valor do saldo do documento
        /// </summary>
        /// <param name="idDocument"></param>
        /// <returns></returns>
        public static decimal GetDocumentBalance(int idDocument)
        {
            return GetDocumentBalance(_dbOBROTRA, idDocument);
        }

        /// <summary>
        /// Retorno o valor do saldo do documento
        /// </summary>        
        public static decimal GetDocumentBalance(Database db, int idDocument)
        {
            // The id is an int, so the concatenated text is digits, with an optional minus sign.
            // For example, 42 gives "... where documentoid = 42". The table is reached by a
            // three-part name in FensatiaGest002, whatever catalog db points to.
            DbCommand command = db.GetSqlStringCommand("select SaldoEur from FensatiaGest002..ccSaldoDocumento where documentoid = " + idDocument);
            // The query returns one SaldoEur value per document row. The result is read as a
            // single decimal.
            return SQLExecuteDecimal(db, command);
        }

        /// <summary>
        /// Retorno columns:
        /// 	IDMotivoIsencaoIVASAFT,
        ///     CodIVA,
        ///     Descricao,
        ///     PortariaAcordoInterAdesao,
        ///     ArtigoCodigoIVM
        /// </summary>
        public static DataSet GetAllIVAMotivoIsencaoToInvoicingWizard()
        {
            return GetAllIVAMotivoIsencaoToInvoicingWizard(_dbOBROTRA);
        }

        /// <summary>
        /// Retorno columns:
        /// 	IDMotivoIsencaoIVASAFT,
        ///     CodIVA,
        ///     Descricao,
        ///     PortariaAcordoInterAdesao,
        ///     ArtigoCodigoIVM
        /// </summary>
        public static DataSet GetAllIVAMotivoIsencaoToInvoicingWizard(Database db)
        {
            DbCommand command = db.GetStoredProcCommand("spGetAllIVAMotivoIsencaoToInvoicingWizard");
            return db.ExecuteDataSet(command);
        }
        
        /// <summary>
        /// Retorna todos os documentos credito disponiveis para um cliente com saldo disponivel para um determinado tipo de documento
        /// Retorno columns:
        ///     DocumentoID
        ///     TipoDocumentoID, 
        ///	    TipoDocumentoDescricao, 
        ///	    Saldo numeric(15,3), 
        ///	    SaldoEUR numeric(15,3),
        ///	    ValorCreditoCESF numeric(15,3),  
        ///	    NumDocumento int, 
        ///	    DateDoc datetime,
        ///	    KLFolderNumber nvarchar(50),
        ///	    SerieID int, 
        ///	    SerieDescricao nvarchar(50), 
        ///	    Regularizado int, 
        ///	    DocumentCompanyID int, 
        ///	    DocumentFolderCompanyName nvarchar(100), 
        ///	    IDKLFolder int, 
        ///	    Fechado tinyint, 
        ///	    DatiUtilizadori nvarchar(50), 
        ///	    DatiDataI datetime	
        /// </summary>        
        public static DataSet DocumentGetAvaliableCreditToInvoicingWizard(int clienteID, int tipoDocumentoID, string currentCulture, int companyID)
        {
            return DocumentGetAvaliableCreditToInvoicingWizard(_dbOBROTRA, clienteID, tipoDocumentoID, currentCulture, companyID);
        }

        /// <summary>
        /// Retorna todos os documentos credito disponiveis para um cliente com saldo disponivel para um determinado tipo de documento
        /// Retorno columns:
        ///     DocumentoID
        ///     TipoDocumentoID, 
        ///	    TipoDocumentoDescricao, 
        ///	    Saldo numeric(15,3), 
        ///	    SaldoEUR numeric(15,3),
        ///	    ValorCreditoCESF numeric(15,3),  
        ///	    NumDocumento int, 
        ///	    DateDoc datetime,
        ///	    KLFolderNumber nvarchar(50),
        ///	    SerieID int, 
        ///	    SerieDescricao nvarchar(50), 
        ///	    Regularizado int, 
        ///	    DocumentCompanyID int, 
        ///	    DocumentFolderCompanyName nvarchar(100), 
        ///	    IDKLFolder int, 
        ///	    Fechado tinyint, 
        ///	    DatiUtilizadori nvarchar(50), 
        ///	    DatiDataI datetime	
        /// </summary>
        public static DataSet DocumentGetAvaliableCreditToInvoicingWizard(Database db, int clienteID, int tipoDocumentoID, string currentCulture, int companyID)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentGetAvaliableCreditToInvoicingWizard");
            SPAddInParameter(db, command, "@ClienteID", clienteID);
            SPAddInParameter(db, command, "@TipoDocumento", tipoDocumentoID);
            SPAddInParameter(db, command, "@CultureKey", currentCulture);
            SPAddInParameter(db, command, "@IDCompany", companyID);
            return db.ExecuteDataSet(command);
        }

        #endregion

        #region [ Interface eFaturaMóvel ]

        /// <summary>
        /// Obtém os documentos da KG para importar para o ficheiro
        /// </summary> 
        public static DataSet GetDocumentsImportToFile(string inClauseTipoDocumentoID, string inClauseSerieID, DateTime startDate, DateTime endDate)
        {
            // Uses the default DBInstance connection, not the shared _dbOBROTRA field that most
            // methods here use.
            return GetDocumentsImportToFile(ConnectionManager.GetInstance().DBInstance(), inClauseTipoDocumentoID, inClauseSerieID, startDate, endDate);
        }

        /// <summary>
        /// Obtém os documentos da KG a partir de um database
        /// </summary>
        /// <param name="db">Database</param>
        /// <returns>Dataset columns:
        /// DocumentoID	
        /// ClienteID
        /// DocumentoNumero
        /// DocumentoDescricao	
        /// Valor	
        /// IVA	
        /// DatiUtilizadori	
        /// DatiDataI	
        /// TipoDocumentoID	
        /// SerieID	
        /// SerieLetra
        ///	SerieNumberDigit
        ///	TipoDocumentoDescricao	
        ///	TipoDocumentoAutenticar	
        ///	TipoDocumentoFECF
        ///	NewStyleDocumentNumber
        ///	EntidadeID	
        ///	Nome
        ///	Morada
        ///	LocalidadeViaCTT
        ///	CodigoPostalCTT
        ///	PaisViaCTT
        ///	ClienteNIF
        ///	Observacoes
        ///	DataVenciAlerta
        ///	ListTypeID
        ///	DocumentoAlerta
        ///	AlertaDescricao
        ///	DataAlerta
        ///	DocumentFolderCompanyName
        ///	Retencao
        ///	RetencaoTaxa
        ///	Sel
        /// </returns>
        public static DataSet GetDocumentsImportToFile(Database db, string inClauseTipoDocumentoID, string inClauseSerieID, DateTime startDate, DateTime endDate)
        {            
            DbCommand command = db.GetStoredProcCommand("spKimportImportDocumentsToFile");            
            // Both in-clause lists are sent as single text values, in the same way as the
            // invoicing wizard search.
            SPAddInParameter(db, command, "@InClauseTipoDocumentoID", inClauseTipoDocumentoID);
            SPAddInParameter(db, command, "@InClauseSerieID", inClauseSerieID);
            // The date range is passed unchanged. Whether the end date is inclusive is decided by
            // the procedure.
            SPAddInParameter(db, command, "@StartDate", startDate);
            SPAddInParameter(db, command, "@EndDate", endDate);
            return SQLExecuteDataSet(db, command);
        }

        /// <summary>
        /// Obtém o documento através da sua chave
        /// </summary>
        public static DataSet GetDocumentByDocumentID(int DocumentoID, string currentCulture)
        {
            // Also uses the default DBInstance connection rather than _dbOBROTRA.
            return GetDocumentByDocumentID(ConnectionManager.GetInstance().DBInstance(), DocumentoID, currentCulture);
        }

        /// <summary>
        /// Obtém o documento através da sua chave a partir de uma database
        /// </summary>
        /// <param name="db">database</param>
        /// <param name="DocumentoID">chave</param>
        /// <returns>Dataset columns: 
        ///     DocumentoID,
        ///     TipoDocumentoID,
        ///     SerieID,
        ///     EntidadeID,
        ///     ClienteID,
        ///     DocumentCompanyID,
        ///     KLFolderNumber,
        ///     IDKLFolder,
        ///     IDKLCase
        /// </returns>
        public static DataSet GetDocumentByDocumentID(Database db, int DocumentoID, string currentCulture)
        {
            DbCommand command = db.GetStoredProcCommand("spGetDocumentByDocumentID");            
            SPAddInParameter(db, command, "@DocumentoID", DocumentoID);
            SPAddInParameter(db, command, "@currentCulture", currentCulture);
            return SQLExecuteDataSet(db, command);
        }

        #endregion

        /// <summary>
        /// Obtém os documentos crédito que o cliente tem, e que não estão anulados
        /// </summary>
        public static DataSet GetDocumentCreditToInvoicingWizard(int IDAttributeCustomer, int IDDocumentType, string CultureKey, bool SerieTaxPayment)
        {
            // Uses the connection named "FensatiaGest002", so it may reach a different database
            // than the parameterless overloads above.
            return GetDocumentCreditToInvoicingWizard(ConnectionManager.GetInstance().DBInstance("FensatiaGest002"), IDAttributeCustomer, IDDocumentType, CultureKey, SerieTaxPayment);
        }

        /// <summary>
        /// Obtém os documentos crédito que o cliente tem, e que não estão anulados
        /// </summary>
        /// <param name="db">database</param>
        /// <param name="IDAttributeCustomer">Cliente</param>
        /// <param name="IDDocumentType">Tipo de documento</param>        
        public static DataSet GetDocumentCreditToInvoicingWizard(Database db, int IDAttributeCustomer, int IDDocumentType, string CultureKey, bool SerieTaxPayment)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentosAntCredito");
            // The procedure receives a filter text, not a bare id. For example, a customer 42 is
            // sent as "ClienteID=42" in @Condicao.
            SPAddInParameter(db, command, "@Condicao", "ClienteID=" + IDAttributeCustomer.ToString());
            SPAddInParameter(db, command, "@TipoDocumento", IDDocumentType);
            SPAddInParameter(db, command, "@CultureKey", CultureKey);
            SPAddInParameter(db, command, "@SerieIVAPagamento", SerieTaxPayment);
            return db.ExecuteDataSet(command);
        }

        /// <summary>
        /// Retorna as Linhas do Documento Crédito, no Assistente de Faturação
        /// </summary>
        public static DataSet GetDocumentCreditLine(int idDocument)
        {
            // Uses the named "FensatiaGest002" connection, like the credit document lookup.
            return GetDocumentCreditLine(ConnectionManager.GetInstance().DBInstance("FensatiaGest002"), idDocument);
        }

        /// <summary>
        /// Retorna as Linhas do Documento Crédito, no Assistente de Faturação
        /// </summary>
        /// <param name="db">database</param>
        /// <param name="idDocument">Documento</param>
        /// <returns>Dataset columns: 
        ///     LinhaID,
        ///     Nome,
        ///     Descricao
        /// </returns>
        public static DataSet GetDocumentCreditLine(Database db, int idDocument)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentoLinhaGetCreditos");
            SPAddInParameter(db, command, "@Documentoid", idDocument);
            return db.ExecuteDataSet(command);
        }

        /// <summary>
        /// This function is used in print process to return data necessary 
        /// to build parameters used by DocumentPrint in print process.
        /// </summary>
        /// <param name="IDDocument"></param>
        /// <param name="CultureKey"></param>
        /// <returns></returns>
        public static DataSet DocumentPrintOptions(int IDDocument, string CultureKey)
        {
            return DocumentPrintOptions(_dbOBROTRA, IDDocument, CultureKey);
        }

        /// <summary>
        /// This function is used in print process to return data necessary 
        /// to build parameters used by DocumentPrint in print process.
        /// </summary>
        /// <param name="db"></param>
        /// <param name="IDDocument"></param>
        /// <param name="CultureKey"></param>
        /// <returns></returns>
        public static DataSet DocumentPrintOptions(Database db, int IDDocument, string CultureKey)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentPrintOptions");
            SPAddInParameter(db, command, "@IDDocument", IDDocument);
            SPAddInParameter(db, command, "@CultureKey", CultureKey);

            return db.ExecuteDataSet(command);
        }

        /// <summary>
        /// This function is used in print process to return data necessary 
        /// to build reports.
        /// </summary>
        /// <param name="db"></param>
        /// <param name="IDDocument"></param>
        /// <param name="CultureKey"></param>
        /// <param name="DisplayInSecondCurrency"></param>
        /// <returns></returns>
        public static DataSet DocumentPrint(int IDDocument, string CultureKey, bool DisplayInSecondCurrency)
        {
            return DocumentPrint(_dbOBROTRA, IDDocument, CultureKey, DisplayInSecondCurrency);
        }

        /// <summary>
        /// This function is used in print process to return data necessary 
        /// to build reports.
        /// </summary>
        /// <param name="db"></param>
        /// <param name="IDDocument"></param>
        /// <param name="CultureKey"></param>
        /// <param name="DisplayInSecondCurrency"></param>
        /// <returns></returns>
        public static DataSet DocumentPrint(Database db, int IDDocument, string CultureKey, bool DisplayInSecondCurrency)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentPrint");
            SPAddInParameter(db, command, "@IDDocument", IDDocument);
            SPAddInParameter(db, command, "@CultureKey", CultureKey);
            SPAddInParameter(db, command, "@DisplayInSecondCurrency", DisplayInSecondCurrency);

            return db.ExecuteDataSet(command);
        }

        /// <summary>
        /// This function is used in print process to return data necessary 
        /// to build reports.
        /// </summary>
        /// <param name="db"></param>
        /// <param name="IDDocument"></param>
        /// <param name="CultureKey"></param>
        /// <param name="DisplayInSecondCurrency"></param>
        /// <returns></returns>
        public static DataSet DocumentPrint(string storedProcedure, int idDocument, string cultureKey, bool displayInSecondCurrency)
        {
            return DocumentPrint(_dbOBROTRA, storedProcedure, idDocument, cultureKey, displayInSecondCurrency);
        }

        /// <summary>
        /// This function is used in print process to return data necessary 
        /// to build reports.
        /// </summary>
        /// <param name="db"></param>
        /// <param name="IDDocument"></param>
        /// <param name="CultureKey"></param>
        /// <param name="DisplayInSecondCurrency"></param>
        /// <returns></returns>
        public static DataSet DocumentPrint(Database db, string storedProcedure, int idDocument, string cultureKey, bool displayInSecondCurrency)
        {
            // The procedure name comes from the caller, so different report procedures can be run
            // through one entry point. The command is built first; parameters are attached below
            // only once the procedure's signature is known.
            DbCommand command = db.GetStoredProcCommand(storedProcedure);

            // Only parameters the procedure actually declares are added. This lets one report
            // procedure take @IDDocument alone and another take all three, without sending a
            // parameter the procedure does not accept.
            List<String> plist = ListParms(db, storedProcedure);
            // Each of the three names is compared on its own, so the order in which the server
            // lists them does not matter. A name the procedure declares but that is not one of
            // these three is left unbound.
            foreach (String S in plist)
            {
                // The comparison is exact and case-sensitive: a procedure declaring @IdDocument
                // would not receive the value.
                if (S == "@IDDocument")
                    SPAddInParameter(db, command, "@IDDocument", idDocument); 
                if (S == "@CultureKey")
                    SPAddInParameter(db, command, "@CultureKey", cultureKey);
                if (S == "@DisplayInSecondCurrency")
                    SPAddInParameter(db, command, "@DisplayInSecondCurrency", displayInSecondCurrency);
            }

            return db.ExecuteDataSet(command);
        }
        
        /// <summary>
        /// List parameters of a stored procedure
        /// </summary>
        /// <param name="db"></param>
        /// <param name="storedProcedure"></param>
        /// <returns></returns>
        private static List<String> ListParms(Database db, string storedProcedure)
        {
            // Opens a separate connection on every call, because
            // SqlCommandBuilder.DeriveParameters needs an open connection and a command of type
            // StoredProcedure. It costs one extra round trip to the server to read the procedure's
            // declared parameters.
            using (SqlConnection conn = new SqlConnection(db.ConnectionString))
            {
                SqlCommand cmd = new SqlCommand(storedProcedure, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                // DeriveParameters fills cmd.Parameters from the server's metadata. The list also
                // holds @RETURN_VALUE, which DocumentPrint matches against none of its three
                // names, so it is never bound.
                SqlCommandBuilder.DeriveParameters(cmd);
                List<String> ret = new List<string>();
                foreach (SqlParameter p in cmd.Parameters)
                {
                    ret.Add(p.ParameterName);
                }
                // Returns from inside the using block, so the connection is disposed after the
                // names are copied into the list. Only names are returned, not types or
                // directions.
                return ret;
            }
        }

        /// <summary>
        /// Update DocumentVisible, when save form config
        /// </summary>
        /// <param name="idDocumentType"></param>
        /// <param name="idSerie"></param>
        /// <param name="isVisible"></param>
        public static void UpdateDocumentVisible(int idDocumentType, int idSerie, bool isVisible)
        {
            // Boolean.GetHashCode returns 1 for true and 0 for false, which gives the bit value.
            // An idSerie of -1 means every series of the document type. For example, type 5 with
            // idSerie -1 yields "(-1 = -1) or (...)" and updates all rows of type 5. Type 5 with
            // idSerie 3 makes the first test false and updates only rows whose IDSerie is 3. Any
            // idSerie below -1 satisfies neither branch and updates nothing.
            string sql = "update DocumentVisible set IsVisible = " + isVisible.GetHashCode() +
                         " where IDDocumentType = " + idDocumentType +
                         " and (" +
                         "   (" + idSerie + " = -1) " +
                         "   or " +
                         "   (" + idSerie + " > -1 and IDSerie = " + idSerie + ") " +
                         ")";

            // Runs against the shared default database, and there is no overload taking a Database
            // here.
            SQLExecuteNonQuery(_dbOBROTRA, sql);
        }

        /// <summary>
        /// Obtém todas as datas juridicas, finkey,processos, consultas, for feita a verificação
        /// se exite acordo, caso exista so traz dados de quem tem acordo juridico ou de consulta
        /// enviados no campo ItemLegalPath
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllItemLegal(int IDEntity, string IDKLFolder, int IDKLCase, int IDItemType, DateTime? DateStart, DateTime? DateEnd, bool? JustAgreement)
        {
            return GetAllItemLegal(_dbOBROTRA, IDEntity, IDKLFolder, IDKLCase, IDItemType, DateStart, DateEnd, JustAgreement);
        }

        /// <summary>
        /// Same parameters as the overload above, plus the Database to run against.
        /// </summary>
        public static DataSet GetAllItemLegal(Database db, int IDEntity, string IDKLFolder, int IDKLCase, int IDItemType, DateTime? DateStart, DateTime? DateEnd, bool? JustAgreement)
        {
            DbCommand command = db.GetStoredProcCommand("spGetAllItemLegal");
            SPAddInParameter(db, command, "@IDEntity", IDEntity);
            SPAddInParameter(db, command, "@IDKLFolder", IDKLFolder);
            SPAddInParameter(db, command, "@IDKLCase", IDKLCase);
            SPAddInParameter(db, command, "@IDItemType", IDItemType);
            SPAddInParameter(db, command, "@DateStart", DateStart);
            SPAddInParameter(db, command, "@DateEnd", DateEnd);
            // The nullable arguments let the caller leave the dates and the agreement filter
            // unset.
            SPAddInParameter(db, command, "@JustAgreement", JustAgreement);
            return db.ExecuteDataSet(command);
        }

        /// <summary>
        /// Obtém as opções das datas juridicas que foram escolhidas, com os valores deste txt correspondentes
        /// A coluna ItemLegalDescription é o valor que deve ir para a BD
        /// </summary>
        /// <returns></returns>
        public static DataSet GetItemLegalByID(int id, string itemLegal)
        {
            return GetItemLegalByID(_dbOBROTRA, id, itemLegal);
        }

        /// <summary>
        /// Sends the id and the item legal text unchanged.
        /// </summary>
        public static DataSet GetItemLegalByID(Database db, int id, string itemLegal)
        {
            DbCommand command = db.GetStoredProcCommand("spGetItemLegalByID");
            SPAddInParameter(db, command, "@ID", id);
            SPAddInParameter(db, command, "@ItemLegal", itemLegal);
            return db.ExecuteDataSet(command);
        }

        /// <summary>
        /// Obtém o documento origem associado ao que está a ser apresentado, no que diz
        /// respeito às faturas associadas
        /// </summary>
        /// <param name="IDDocument"></param>
        /// <returns></returns>
        public static DataSet GetDocumentAssociated(int IDDocument, int IDClient, int IDDocumentType, int IDSerie, bool ProprietaryIsPT, string CultureKey)
        {
            return GetDocumentAssociated(_dbOBROTRA, IDDocument, IDClient, IDDocumentType, IDSerie, ProprietaryIsPT, CultureKey);
        }

        /// <summary>
        /// All six filters are always sent, with no defaults applied here.
        /// </summary>
        public static DataSet GetDocumentAssociated(Database db, int IDDocument, int IDClient, int IDDocumentType, int IDSerie, bool ProprietaryIsPT, string CultureKey)
        {
            DbCommand command = db.GetStoredProcCommand("spKGDocumentAssociatedGet");
            SPAddInParameter(db, command, "@IDDocument", IDDocument);
            SPAddInParameter(db, command, "@IDClient", IDClient);
            SPAddInParameter(db, command, "@IDDocumentType", IDDocumentType);
            SPAddInParameter(db, command, "@IDSerie", IDSerie);
            SPAddInParameter(db, command, "@ProprietaryIsPT", ProprietaryIsPT);
            SPAddInParameter(db, command, "@CultureKey", CultureKey);
            return db.ExecuteDataSet(command);
        }

        /// <summary>
        /// Check to Serie Letter
        /// </summary>
        public static int CheckSerieLetter(Database db)
        {
            // Counts documents across FensatiaGest002 that carry a positive series id, returned as
            // a single integer.
            string sql = "select count(DocumentoID) from FensatiaGest002..doc_documento " +
                         "where SerieID is not null and SerieID > 0 and (SerieLetra is not null and SerieLetra <> '')";

            return SQLExecuteScalar(db, sql);            
        }

        /// <summary>
        /// Check Certificated
        /// </summary>
        public static DataSet CheckCertification(Database db, string productKey)
        {
            // A certification counts only while it is active: Activa = 1, DataInicio not after
            // now, and DataFim either empty or not before now. GetDate is the database server's
            // clock, not this machine's.
            string sql = "select [IDCertificacao], [ChaveVersao] from dbo.opc_Certificacao where [ProdutoKey] = @ProductKey and [DataInicio] <= GetDate() and ([DataFim] is null or [DataFim] >= GetDate()) and [Activa] = 1";

            DbCommand command = db.GetSqlStringCommand(sql);
            // A null product key is sent as an empty string so the @ProductKey parameter is always
            // bound.
            SPAddInParameter(db, command, "@ProductKey", productKey ?? string.Empty);
            return SQLExecuteDataSet(db, command);
        }

        /// <summary>
        /// Check Signed
        /// </summary>
        public static DataSet CheckSignature(Database db)
        {
            DbCommand command = db.GetStoredProcCommand("spKGDocumentCheckSignature");
            return db.ExecuteDataSet(command);
        }

        /// <summary>
        /// Check Documents without signing
        /// </summary>
        public static DataSet GetDocumentWithoutSigning(Database db, int idDocumentType, int idSerie, string serieLetter)
        {
            DbCommand command = db.GetStoredProcCommand("spKGDocumentWithoutSigning");
            SPAddInParameter(db, command, "@IDTipoDocument", idDocumentType);
            SPAddInParameter(db, command, "@IDSerie", idSerie);
            SPAddInParameter(db, command, "@SerieLetter", serieLetter);

            return db.ExecuteDataSet(command);
        }

        /// <summary>
        /// Sign Document
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idDocument"></param>
        /// <param name="idCertification"></param>
        /// <param name="keyVersion"></param>
        /// <param name="signatureCertified"></param>
        public static void SignDocument(Database db, int idDocument, int idCertification, int keyVersion, string signatureCertified)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentoSetAssinatura");
            SPAddInParameter(db, command, "@DocumentoID", idDocument);
            SPAddInParameter(db, command, "@IDCertificacao", idCertification);
            SPAddInParameter(db, command, "@ChaveVersao", keyVersion);
            SPAddInParameter(db, command, "@AssinaturaCertificada", signatureCertified);
            // Stores the signature together with the certification id and the key version, so a
            // later check can tell which certification produced it.
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Modo de funcionamento da KG (Facturação Eletronica Automatica)
        /// </summary>
        public static int CommunicationMode(Database db)
        {
            // Reads a single option value. With several rows in Opc_Opcoes, only the first value
            // returned is used.
            string sql = "select EFaturaAuto from FensatiaGest002..Opc_Opcoes";

            return SQLExecuteScalar(db, sql);
        }

        /// <summary>
        /// Check minimum time without not send
        /// </summary>
        public static int GetHoursWithoutSubmit(Database db)
        {
            DbCommand command = db.GetStoredProcCommand("spDocToSubmitHowManyHours");
            return SQLExecuteScalar(db, command);
        }

        /// <summary>
        /// Check last backup
        /// </summary>
        public static DataSet CheckLastBackup(Database db)
        {
            DbCommand command = db.GetStoredProcCommand("spBackupHistoryGetLast");
            return SQLExecuteDataSet(db, command);
        }

        /// <param name="db"></param>
        /// <param name="idDocument"></param>
        /// <returns>Columns:
        /// DocumentoAssociadoVelho,
        /// DocumentoAssociado,
        /// DocumentoID,
        /// TipoDocumentoID,
        /// EstadoDocumento,
        /// TipoDocumentoDescricao,
        /// AssiDigActivo,
        /// Fechado,
        /// DocumentFolderCompanyName,
        /// DocumentNumber
        /// </returns>
        public static DataSet CheckCanAnnul(Database db, int idDocument)
        {            
            DbCommand command = db.GetStoredProcCommand("spKGDocumentCheckCanAnnul");
            SPAddInParameter(db, command, "@IDDocument", idDocument);

            // One row per related document is expected, with the associated document ids and their
            // state.
            return SQLExecuteDataSet(db, command);
        }

        /// <summary>
        /// Check SerieLetter of doc line
        /// </summary>
        public static int CheckSerieLetterDocLine(Database db, int idDocument)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentoLinhaValida");
            SPAddInParameter(db, command, "@DocumentoID", idDocument);
            return SQLExecuteScalar(db, command);
        }

        /// <summary>
        /// Check taxes negative
        /// </summary>
        public static DataSet CheckNegativeTaxes(Database db, int idDocument)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentoValidaIVACredito");
            SPAddInParameter(db, command, "@DocumentoID", idDocument);
            return SQLExecuteDataSet(db, command);
        }

        /// <summary>
        /// Get balance of client in ca
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idClient"></param>
        /// <returns></returns>
        public static decimal GetBalanceCAClient(Database db, int idClient)
        {
            // The view is queried in db's own catalog, unlike GetDocumentBalance. A client id of 7
            // produces "where clienteid = 7".
            string sql = "select ClientCCBalance from vwBalanceCAClient where clienteid = " + idClient;
            return SQLExecuteDecimal(db, sql);
        }

        /// <summary>
        /// Get Info Check
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idDocument"></param>
        /// <returns>Columns: 
        /// RefBanco,
        /// NIB,
        /// DocumentoTypeID,
        /// DocumentoCompanyID,
        /// DocumentDate,
        /// TipoDocumentoRegularizarFatura,
        /// ListaValorIsA4,
        /// DebitCredit,
        /// CondPagID,
        /// ForaPrazoPagCliente,
        /// TipoDocumentoForaPrazoPagCliente,
        /// DocumentoNumeroDocOrigem,
        /// Date,
        /// DocumentTypeDescription
        /// </returns>
        public static DataSet GetCheckInfo(Database db, int idDocument)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentoGetCheckInfo");
            SPAddInParameter(db, command, "@Documentoid", idDocument);
            return SQLExecuteDataSet(db, command);
        }

        /// <summary>
        /// Check the serie annual of client without the serie of document
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idDocument"></param>
        /// <returns></returns>
        public static DataSet CheckSerieAnnual(Database db, int idDocument)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentoVerificaSerieAnualDiferente");
            SPAddInParameter(db, command, "@Documentoid", idDocument);
            return SQLExecuteDataSet(db, command);
        }

        /// <summary>
        /// Dados para o formato Gravar e Assinar
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idDocument"></param>
        /// <returns>Columns: 
        /// FerFaszerfnome,
        /// FerFasmortexto,
        /// FarFasLocTexto,
        /// FarFascpotexto,
        /// FerFaspais,
        /// FerFasnumContrib
        /// </returns>
        public static DataSet GetInfoSign(Database db, int idDocument)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentoGetInfoAssinar");
            SPAddInParameter(db, command, "@Documentoid", idDocument);
            return SQLExecuteDataSet(db, command);
        }

        /// <summary>
        /// Cancel Issued Document 
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idDocument"></param>
        public static void CancelIssued(Database db, int idDocument)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentCancelIssued");
            SPAddInParameter(db, command, "@Documentoid", idDocument);
            // Executed through the base helper, not db.ExecuteNonQuery directly.
            SQLExecuteNonQuery(db, command);
        }

        /// <summary>
        /// Audit Document
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idDocument"></param>
        /// <param name="dateIssue"></param>
        /// <param name="idUser"></param>
        /// <param name="userName"></param>
        /// <param name="userWindows"></param>
        /// <param name="reason"></param>
        /// <param name="cancel"></param>
        public static void Audit(Database db, int idDocument, DateTime dateIssue, int idUser, string userName, string userWindows, string reason, bool cancel)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentAudit");
            SPAddInParameter(db, command, "@IDDocument", idDocument);
            SPAddInParameter(db, command, "@DateIssue", dateIssue);
            SPAddInParameter(db, command, "@IDUser", idUser);
            SPAddInParameter(db, command, "@UserName", userName);
            SPAddInParameter(db, command, "@UserWindows", userWindows);
            SPAddInParameter(db, command, "@Reason", reason);
            SPAddInParameter(db, command, "@Cancel", cancel);                
            // The cancel flag marks whether the audit entry records an annulment or an issue.
            SQLExecuteNonQuery(db, command);
        }
                
        /// <summary>
        /// Load dataset with documents debit available
        /// </summary>
        /// <param name="db"></param>
        /// <param name="condition"></param>
        /// <param name="idDocumentType"></param>
        /// <param name="idDocument"></param>
        /// <returns>Columns: 
        /// DocumentoID,
        /// TipoDocumentoID,
        /// TipoDocumentoDescricao,
        /// Saldo,
        /// SaldoEUR,
        /// ValorDebitoCESF,
        /// NumDocumento,
        /// DateDoc,
        /// KLFolderNumber,
        /// Regularizado,
        /// DocumentCompanyID,
        /// DocumentFolderCompanyName,
        /// IDKLFolder,
        /// Fechado,
        /// DatiUtilizadori,
        /// DatiDataI
        /// </returns>
        public static DataSet GetDocumentsDebitAvailable(Database db, string condition, int idDocumentType, int idDocument, string cultureKey)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentosAntRecibos");
            // The condition text is passed through unchanged, so its shape must match what
            // spDocumentosAntRecibos expects, in the same form as "ClienteID=42".
            SPAddInParameter(db, command, "@Condicao", condition);
            SPAddInParameter(db, command, "@TipoDocumento", idDocumentType);
            SPAddInParameter(db, command, "@DocumentoID", idDocument);
            SPAddInParameter(db, command, "@CultureKey", cultureKey);

            return SQLExecuteDataSet(db, command);
        }

        /// <summary>
        /// Load dataset with documents credit available
        /// </summary>
        /// <param name="db"></param>
        /// <param name="condition"></param>
        /// <param name="idDocumentType"></param>
        /// <param name="idDocument"></param>
        /// <param name="serieVATPayment"></param>
        /// <returns>Columns: 
        /// DocumentoID,
        /// FormPagamento,
        /// TipoDocumentoID,
        /// TipoDocumentoDescricao,
        /// Saldo,
        /// SaldoEUR,
        /// ValorCreditoCESF,
        /// NumDocumento,
        /// DateDoc,
        /// KLFolderNumber,
        /// SerieID,
        /// SerieDescricao,
        /// Regularizado,
        /// DocumentCompanyID,
        /// DocumentFolderCompanyName,
        /// IDKLFolder,
        /// Fechado,
        /// DatiUtilizadori,
        /// DatiDataI
        /// </returns>
        public static DataSet GetDocumentsCreditAvailable(Database db, string condition, int idDocumentType, int idDocument, bool serieVATPayment, string cultureKey)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentosAntCredito");
            // Same procedure as GetDocumentCreditToInvoicingWizard, but this overload also sends
            // @DocumentoID and takes the condition text from the caller.
            SPAddInParameter(db, command, "@Condicao", condition);
            SPAddInParameter(db, command, "@TipoDocumento", idDocumentType);
            SPAddInParameter(db, command, "@DocumentoID", idDocument);
            SPAddInParameter(db, command, "@SerieIVAPagamento", serieVATPayment);
            SPAddInParameter(db, command, "@CultureKey", cultureKey);

            return SQLExecuteDataSet(db, command);
        }

        /// <summary>
        /// Load dataset wirh documents debir associated
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idClient"></param>
        /// <param name="idDocumentType"></param>
        /// <param name="idDocument"></param>
        /// <returns>Columns: 
        /// DocumentoID,
        /// TipoDocumentoID,
        /// TipoDocumentoDescricao,
        /// Saldo,
        /// SaldoEUR,
        /// ValorDebitoCESF,
        /// NumDocumento,
        /// NomeDoCliente,
        /// PerguntasRepresentante,
        /// DateDoc,
        /// KLFolderNumber,
        /// Regularizado,
        /// DatiUtilizadori
        /// </returns>
        public static DataSet GetDocumentsDebitAssociated(Database db, int idClient, int idDocumentType, int idDocument, string cultureKey)
        {
            DbCommand command = db.GetStoredProcCommand("spGetDocumentsDebitAssociated");
            SPAddInParameter(db, command, "@IDClient", idClient);
            SPAddInParameter(db, command, "@IDDocumentType", idDocumentType);
            SPAddInParameter(db, command, "@IDDocument", idDocument);
            SPAddInParameter(db, command, "@CultureKey", cultureKey);

            return SQLExecuteDataSet(db, command);
        }

        /// <summary>
        /// Load dataset wirh documents debir associated
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idClient"></param>
        /// <param name="idDocumentType"></param>
        /// <param name="idDocument"></param>
        /// <param name="serieVATPayment"></param>
        /// <returns>Columns: 
        /// DocumentoID,
        /// FormPagamento,
        /// TipoDocumentoID,
        /// TipoDocumentoDescricao,
        /// Saldo,
        /// SaldoEUR,
        /// ValorCreditoCESF,
        /// NumDocumento,
        /// NomeDoCliente,
        /// PerguntasRepresentante,
        /// DateDoc,
        /// KLFolderNumber,
        /// SerieID,
        /// Regularizado,
        /// DatiUtilizadori,
        /// DatiDataI
        /// </returns>
        public static DataSet GetDocumentsCreditAssociated(Database db, int idClient, int idDocumentType, int idDocument, bool serieVATPayment, string cultureKey)
        {
            DbCommand command = db.GetStoredProcCommand("spGetDocumentsCreditAssociated");
            SPAddInParameter(db, command, "@IDClient", idClient);
            SPAddInParameter(db, command, "@IDDocumentType", idDocumentType);
            SPAddInParameter(db, command, "@IDDocument", idDocument);
            // Here the flag is sent as @SerieTaxPayment, whereas the credit procedure above names
            // it @SerieIVAPagamento.
            SPAddInParameter(db, command, "@SerieTaxPayment", serieVATPayment);                        
            SPAddInParameter(db, command, "@CultureKey", cultureKey);            

            return SQLExecuteDataSet(db, command);
        }

        /// <summary>
        /// Load tax regularation
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idDocument"></param>
        /// <returns>Columns: 
        /// TaxRegularization
        /// </returns>
        public static DataSet GetRegularizationTax(Database db, int idDocument, string cultureKey)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentGetRegularizationTax");
            SPAddInParameter(db, command, "@IDDocument", idDocument);
            SPAddInParameter(db, command, "@CultureKey", cultureKey);            

            return SQLExecuteDataSet(db, command);
        }

        /// <summary>
        /// Load historic to a document
        /// </summary>
        /// <param name="idDocument"></param>
        /// <returns>Columns: 
        /// DocumentHistID,
        /// DocumentoID,
        /// DocumentoHistDescripcion,
        /// DocumentHistCreatedByUserName,
        /// CreateDate
        /// </returns>
        public static DataSet GetDocumentHist(int idDocument)
        {
            return GetDocumentHist(_dbOBROTRA, idDocument);
        }

        /// <summary>
        /// Load historic to a document
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idDocument"></param>
        /// <returns>Columns: 
        /// DocumentHistID,
        /// DocumentoID,
        /// DocumentoHistDescripcion,
        /// DocumentHistCreatedByUserName,
        /// CreateDate
        /// </returns>
        public static DataSet GetDocumentHist(Database db, int idDocument)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentHistGet");
            SPAddInParameter(db, command, "@IDDocument", idDocument);

            return SQLExecuteDataSet(db, command);
        }

        /// <summary>
        /// Retorna uma lista de objeto do tipo retenção
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllRetention()
        {
            return GetAllRetention(_dbOBROTRA);
        }


        /// <summary>
        /// Retorna uma lista de objeto do tipo retenção
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public static DataSet GetAllRetention(Database db)
        {
            DbCommand command = db.GetStoredProcCommand("spGetRetention");
            return SQLExecuteDataSet(db, command);
        }
        
        /// <summary>
        /// Load document supplier
        /// </summary>        
        /// <returns>Columns: 
        /// DocumentoID,
        /// TipoDoc,
        /// TipoDocumentoDescricao,
        /// NumDoc,
        /// SerieID,
        /// DesignacaoSerie,
        /// EntidadeID
        /// FormaDepositoID,
        /// Nome,
        /// Valor,
        /// DateDoc,
        /// KLFolderNumber,
        /// Regularizado,
        /// DatiUtilizadori,
        /// DatiDataI
        /// IDKLFolder,
        /// Fechado,
        /// DocumentCompanyID,
        /// DocumentFolderCompanyName,
        /// CESFDisponivel
        /// </returns>
        public static DataSet DocumentSupplierGet()
        {
            return DocumentSupplierGet(_dbOBROTRA);
        }

        /// <summary>
        /// Load document supplier
        /// </summary>
        /// <param name="db"></param>
        /// <returns>Columns: 
        /// DocumentoID,
        /// TipoDoc,
        /// TipoDocumentoDescricao,
        /// NumDoc,
        /// SerieID,
        /// DesignacaoSerie,
        /// EntidadeID
        /// FormaDepositoID,
        /// Nome,
        /// Valor,
        /// DateDoc,
        /// KLFolderNumber,
        /// Regularizado,
        /// DatiUtilizadori,
        /// DatiDataI
        /// IDKLFolder,
        /// Fechado,
        /// DocumentCompanyID,
        /// DocumentFolderCompanyName,
        /// CESFDisponivel
        /// </returns>
        public static DataSet DocumentSupplierGet(Database db)
        {
            DbCommand command = db.GetStoredProcCommand("spKGDocumentSupplierGet");

            return SQLExecuteDataSet(db, command);
        }

        /// <summary>
        /// Validate associated balances
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idDocument"></param>
        /// <param name="idTypeDocument"></param>
        /// <returns>Columns: 
        /// TipoDocumentoID,
        /// TipoDocumentoDescricao,
        /// DocumentoID,
        /// DocumentoAssociado,
        /// ErrorMessage,
        /// NotasPrivadas,
        /// Observacoes
        /// </returns>
        public static DataSet ValidateAssociatedBalances(Database db, int idDocument, int idDocumentType)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentoAssociadoValidaSaldos");
            SPAddInParameter(db, command, "@DocumentoID", idDocument);
            SPAddInParameter(db, command, "@TipoDocumentoID", idDocumentType);

            return SQLExecuteDataSet(db, command);
        }

        /// <summary>
        /// Validate to verify if exists associate  
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idDocument"></param>
        /// <param name="idTypeDocument"></param>
        /// <returns>Columns: DataSet to validate associated or not</returns>
        public static DataSet ChecksRelations(Database db, int idDocument, int idDocumentType)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentoVerificaRelacoes");
            SPAddInParameter(db, command, "@DocumentoID", idDocument);
            SPAddInParameter(db, command, "@TipoDoc", idDocumentType);

            return SQLExecuteDataSet(db, command);
        }

        /// <summary>
        /// Validate if document contain document type
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idDocument"></param>
        /// <param name="idDocumentType"></param>
        /// <returns>Boolean: 0 or 1</returns>
        public static int ChecksContainsDocumentType(Database db, int idDocument, int idDocumentType)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentContainsDocumentType");
            SPAddInParameter(db, command, "@IDDocument", idDocument);
            SPAddInParameter(db, command, "@IDDocumentType", idDocumentType);

            // The procedure answers 0 or 1, converted here to an int.
            return Converter.ToInt(db.ExecuteScalar(command));
        }

        /// <summary>
        /// Get lines associate to document
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idDocument"></param>
        /// <param name="idDocumentNext"></param>
        /// <returns>Dataset columns:
        /// DocLinhaID,
        /// DocLinhaNome,
        /// DocLinhaDescricao,
        /// TaxaIVA,
        /// IVACodigo,
        /// Qtd,
        /// Valor,
        /// ValorIVA,
        /// ValorD,
        /// ActoValorGanho,
        /// ActoValorGanhoPag,
        /// Pag,
        /// Anulado,
        /// Contabiliza,
        /// UtilReferencia,
        /// IVAId,
        /// TipoLinha,
        /// TipoLinhaID,
        /// Ordem,
        /// ActoId,
        /// PicturePath
        /// </returns>
        public static DataSet LinesAssociateGet(Database db, int idDocument, int idDocumentNext, string cultureKey)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentLinesAssociateGet");
            SPAddInParameter(db, command, "@IDDocument", idDocument);
            // Both document ids are sent, so the lines returned relate the document to the next
            // one.
            SPAddInParameter(db, command, "@IDDocumentNext", idDocumentNext);
            SPAddInParameter(db, command, "@CultureKey", cultureKey);

            return db.ExecuteDataSet(command);
        }

        /// <summary>
        /// Get Description to a Document
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idDocument"></param>
        /// <returns>Description</returns>
        public static string DescriptionGet(Database db, int idDocument, string cultureKey)
        {
            DbCommand command = db.GetStoredProcCommand("DocumentDescriptionGet");
            SPAddInParameter(db, command, "@IDDocument", idDocument);
            SPAddInParameter(db, command, "@CultureKey", cultureKey);            

            // The scalar is converted to a string by Converter.ToStr.
            return Converter.ToStr(db.ExecuteScalar(command));
        }

        /// <summary>
        /// Get DateIssue to document
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idDocument"></param>
        /// <returns>DateIssue</returns>
        public static DateTime DateIssueGet(Database db, int idDocument)
        {
            DbCommand command = db.GetStoredProcCommand("DocumentDateIssueGet");
            SPAddInParameter(db, command, "@IDDocument", idDocument);

            // The scalar is converted to a DateTime by Converter.ToDateTime.
            return Converter.ToDateTime(db.ExecuteScalar(command));
        }

        /// <summary>
        /// Company name
        /// </summary>
        /// <param name="idCompany"></param>
        /// <returns></returns>
        public static string CompanyNameGet(int idCompany)
        {
            return CompanyNameGet(_dbOBROTRA, idCompany);
        }

        /// <summary>
        /// Company name
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idCompany"></param>
        /// <returns></returns>
        public static string CompanyNameGet(Database db, int idCompany)
        {
            DbCommand command = db.GetStoredProcCommand("spCompanyNameGet");
            SPAddInParameter(db, command, "@IDCompany", idCompany);

            return Converter.ToStr(db.ExecuteScalar(command));
        }

        /// <summary>
        /// Get client data to document
        /// </summary>
        /// <param name="idDocument"></param>
        /// <param name="idLanguage"></param>
        /// <param name="clientName"></param>
        /// <param name="clientData"></param>
        public static void DocumentClientInfoGet(int idDocument, int idLanguage, out string clientName, out string clientData)
        {
            DocumentClientInfoGet(_dbOBROTRA, idDocument, idLanguage, out clientName, out clientData);
        }
        
        /// <summary>
        /// Get client data to document
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idDocument"></param>
        /// <param name="idLanguage"></param>
        /// <param name="clientName"></param>
        /// <param name="clientData"></param>
        public static void DocumentClientInfoGet(Database db, int idDocument, int idLanguage, out string clientName, out string clientData)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentClientInfoGet");
            SPAddInParameter(db, command, "@IDDocument", idDocument);
            SPAddInParameter(db, command, "@IDLanguage", idLanguage);
            // The output sizes cap what the procedure can return: 500 characters for the name and
            // 4000 for the client text. Longer values come back cut to these sizes.
            db.AddOutParameter(command, "@ClientName", DbType.String, 500);
            db.AddOutParameter(command, "@RichClient", DbType.String, 4000);            
            // Output values are only available after execution, which is why they are read after
            // ExecuteNonQuery and not before.
            db.ExecuteNonQuery(command);
            // The out parameters are both assigned on every successful path. If the execution
            // throws, the caller never sees them.
            clientName = Converter.ToStr(db.GetParameterValue(command, "@ClientName"));
            clientData = Converter.ToStr(db.GetParameterValue(command, "@RichClient"));
        }

        /// <summary>
        /// Get information of document to fill matter field
        /// </summary>
        /// <param name="idDocument"></param>
        /// <param name="idLanguage"></param>
        /// <returns></returns>
        public static string DocumentMatterInfoGet(int idDocument, int idLanguage, bool resetText)
        {
            return DocumentMatterInfoGet(_dbOBROTRA, idDocument, idLanguage, resetText);
        }

        /// <summary>
        /// Get information of document to fill matter field
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idDocument"></param>
        /// <param name="idLanguage"></param>
        /// <returns></returns>
        public static string DocumentMatterInfoGet(Database db, int idDocument, int idLanguage, bool resetText)
        {
            DbCommand command = db.GetStoredProcCommand("spDocumentMatterInfoGet");
            SPAddInParameter(db, command, "@IDDocument", idDocument);
            SPAddInParameter(db, command, "@IDLanguage", idLanguage);
            // The reset flag is passed through, so the procedure decides whether the text is built
            // again from scratch.
            SPAddInParameter(db, command, "@ResetText", resetText);

            return Converter.ToStr(db.ExecuteScalar(command));
        }

        /// <summary>
        /// Insert a document hist
        /// </summary>
        /// <param name="documentHist"></param>
        public static void DocumentHistInsert(DocumentHist documentHist)
        {
            DocumentHistInsert(_dbOBROTRA, documentHist);
        }

        /// <summary>
        /// Insert a document hist
        /// </summary>
        /// <param name="db"></param>
        /// <param name="documentHist"></param>
        private static void DocumentHistInsert(Database db, DocumentHist documentHist)
        {
            // A LINQ to SQL context is built on the same connection string as the given Database.
            // DocumentHist must therefore be mapped as a table entity for GetTable to work.
            System.Data.Linq.DataContext dbKSIn = new System.Data.Linq.DataContext(db.ConnectionString);
            // The creation date is always overwritten with local server time, so any value the
            // caller put in CreateDate is discarded.
            documentHist.CreateDate = DateTime.Now;
            dbKSIn.GetTable<DocumentHist>().InsertOnSubmit(documentHist);
            // SubmitChanges sends the single pending insert. Database-generated columns, such as
            // the key, are written back into documentHist afterwards.
            dbKSIn.SubmitChanges();
        }

        #region [BTN´s Navegacao_Documentos ]

        public static bool HasNextDocument(int IDDocument)
        {
            return HasNextDocument(_dbOBROTRA, IDDocument);
        }

        /// <summary>
        /// Kept private; callers go through the overload that uses the shared database.
        /// </summary>
        private static bool HasNextDocument(Database db, int IDDocument)
        {
            DbCommand command = db.GetStoredProcCommand("spKGHasNextDocument");
            SPAddInParameter(db, command, "@IDDocument", IDDocument);

            // The first column of the first row is turned into a bool by Converter.ToBool.
            return Converter.ToBool(db.ExecuteScalar(command));
        }

        public static bool HasPrevDocument(int IDDocument)
        {
            return HasPrevDocument(_dbOBROTRA, IDDocument);
        }

        /// <summary>
        /// Kept private; callers go through the overload that uses the shared database.
        /// </summary>
        private static bool HasPrevDocument(Database db, int IDDocument)
        {
            DbCommand command = db.GetStoredProcCommand("spKGHasPrevDocument");
            SPAddInParameter(db, command, "@IDDocument", IDDocument);

            // Same conversion as HasNextDocument, using the previous-document procedure.
            return Converter.ToBool(db.ExecuteScalar(command));
        }

        #endregion
    }
}
