using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using OBROTRA.Util.Enums;
using OBROTRA.BusinessEntities.Opcoes;

namespace OBROTRA.BusinessEntities.Documento
{
    /// <summary>
    /// This data object also owns a DocumentoLock. Dispose it when done so any lock connection and
    /// transaction it holds are closed.
    /// </summary>
    public class Documento : IDisposable
    {
        #region Private Fields
        private string documentoNome;
        private string documentoSigla;
        private int iDEntidadeTipo;
        private EnumRegistoEstado enumRegistoEstado;
        private string estado;
        private int iDDocumento;
        private int iDDocumentoTipo;
        private int documentoNumero;
        private DateTime dataEmissao;
        private int iDEstado;
        private int iDCliente;
        private int iDFornecedor;
        private int iDformaPagamento;
        private DateTime dataVencimento;
        private DateTime dataCarga;
        private int ano;
        private string numeroEmissao;
        private int anulado;
        /// <summary>
        /// The customer discount is a double while every amount is a decimal. Combining them needs
        /// an explicit conversion, and the double can carry binary rounding into the result.
        /// </summary>
        private double descontoCliente;
        private string localCarga;
        private string localDescarga;
        private string expedicao;
        private decimal valorIliquidoEur;
        private decimal valorDescontoClienteEur;
        private decimal valorDescontoLinhaEur;
        private decimal valorDescontoEur;
        private decimal valorLiquidoEur;
        private decimal valorIVAEur;
        private decimal valorTotalEur;
        private int iDDocumentoSeguinte;
        private bool alteraEmitido;
        private string fraseCertificacao;
        private bool requereFraseNaoFactura;
        private bool requereAssinatura;
        private string assinaturaImprimir;

        //------------------------------
        // Controlo de concorrência
        //------------------------------
        private DocumentoLock documentoLock;

        #endregion

        #region Public Methods
        //----------------------------
        // 1.1. Construtor / Destrutor
        //----------------------------
        public Documento()
        {
            documentoNome   = "";                           // Nome do documento
            documentoSigla  = "";                           // Sigla do documento
            // New documents start with -1 in these identifiers, while IDDocumentoTipo and IDEstado
            // start at 0. Code testing whether a value has been assigned must use the matching
            // default.
            iDEntidadeTipo  = -1;
            iDDocumento     = -1;
            iDDocumentoTipo = 0;
            // This goes through the auto-property because IDSerie has no backing field of its own.
            IDSerie         = -1;
            documentoNumero = 0;
            dataEmissao     = DateTime.Now;
            iDEstado        = 0;
            Estado          = "";
            iDCliente       = -1;
            iDFornecedor    = -1;
            iDformaPagamento = -1;
            // This is taken by a separate DateTime.Now call, so it can differ from DataEmissao by
            // a few ticks. Compare the two by date, not exact value.
            dataVencimento  = DateTime.Now;
            // Unlike the other dates, the loading date starts at DateTime.MinValue rather than
            // now. That value lies outside the SQL Server datetime range, so it cannot be sent
            // unchanged as a datetime parameter.
            dataCarga       = DateTime.MinValue;
            // Ano is copied once from the emission date at construction. Setting DataEmissao later
            // does not update it, so a document built in one year whose DataEmissao is moved into
            // another year keeps the first year until Ano is set too.
            ano             = this.dataEmissao.Year;
            numeroEmissao   = "";
            anulado         = 0;
            descontoCliente = 0;
            localCarga      = "";
            localDescarga   = "";
            expedicao       = "";
            valorIliquidoEur = 0;
            valorDescontoClienteEur = 0;
            valorDescontoLinhaEur = 0;
            valorDescontoEur = 0;
            valorLiquidoEur = 0;
            valorIVAEur     = 0;
            valorTotalEur   = 0;

            // Atenção - estes últimos atributos não pertencem a documento mas vêm no retorno do sp_Documento_Header
            enumRegistoEstado = EnumRegistoEstado.NaoDividaNaoPendente;
            // This starts at -1, like the other identifiers, until a value arrives from the header
            // data.
            iDDocumentoSeguinte = -1;
            alteraEmitido   = false;
            fraseCertificacao  = "";
            requereFraseNaoFactura = false;
            requereAssinatura = false;
            assinaturaImprimir = "";

            // Objectos auxiliares
            documentoLock   = new DocumentoLock();
            // Dispose releases only documentoLock; this options object is left as it is.
            opcoes = new Opcoes.Opcoes();
        }
        #endregion Fim Public Methods

        #region Public Properties
        //----------------------------
        // 1.2. Properties
        //----------------------------

        public string DocumentoNome 
        {
            get { return documentoNome; }
            set { documentoNome = value; }
        }
        public string DocumentoSigla
        {
            get { return documentoSigla; }
            set { documentoSigla = value; }
        }
        public int IDEntidadeTipo
        {
            get { return iDEntidadeTipo; }
            set { iDEntidadeTipo = value; }
        }
        public int IDDocumento
        {
            get { return iDDocumento; }
            set { iDDocumento = value; }
        }
        public int IDDocumentoTipo
        {
            get { return iDDocumentoTipo; }
            set { iDDocumentoTipo = value; }
        }
        public int DocumentoNumero
        {
            get { return documentoNumero; }
            set { documentoNumero = value; }
        }
        public DateTime DataEmissao
        {
            get { return dataEmissao; }
            set { dataEmissao = value; }
        }
        public int IDEstado
        {
            get { return iDEstado; }
            set { iDEstado = value; }
        }
        public string Estado
        {
            get { return estado; }
            set { estado = value; }
        }
        public int IDCliente
        {
            get { return iDCliente; }
            set { iDCliente = value; }
        }
        public int IDFornecedor
        {
            get { return iDFornecedor; }
            set { iDFornecedor = value; }
        }

        public int IDFormaPagamento
        {
            get { return iDformaPagamento; }
            set { iDformaPagamento = value; }
        }

        public DateTime DataVencimento
        {
            get { return dataVencimento; }
            set { dataVencimento = value; }
        }
        public DateTime DataCarga
        {
            get { return dataCarga; }
            set { dataCarga = value; }
        }
        public int Ano
        {
            get { return ano; }
            set { ano = value; }
        }
        public string NumeroEmissao
        {
            get { return numeroEmissao; }
            set { numeroEmissao = value; }
        }
        public int Anulado
        {
            get { return anulado; }
            set { anulado = value; }
        }
        public double DescontoCliente
        {
            get { return descontoCliente; }
            set { descontoCliente = value; }
        }
        public string LocalCarga
        {
            get { return localCarga; }
            set { localCarga = value; }
        }
        public string LocalDescarga
        {
            get { return localDescarga; }
            set { localDescarga = value; }
        }
        public string Expedicao
        {
            get { return expedicao; }
            set { expedicao = value; }
        }
        public decimal ValorIliquidoEur
        {
            get { return valorIliquidoEur; }
            set { valorIliquidoEur = value; }
        }
        public decimal ValorDescontoClienteEur
        {
            get { return valorDescontoClienteEur; }
            set { valorDescontoClienteEur = value; }
        }
        public decimal ValorDescontoLinhaEur
        {
            get { return valorDescontoLinhaEur; }
            set { valorDescontoLinhaEur = value; }
        }
        /// <summary>
        /// The currency-side amounts are auto-properties with no backing field. They start at 0
        /// like their Eur counterparts, but the constructor does not set them.
        /// </summary>
        public decimal ValorDescontoLinhaMoeda
        {
            get;
            set;
        }
        public decimal ValorDescontoEur
        {
            get { return valorDescontoEur; }
            set { valorDescontoEur = value; }
        }
        public decimal ValorLiquidoEur
        {
            get { return valorLiquidoEur; }
            set { valorLiquidoEur = value; }
        }

        public decimal ValorLiquidoMoeda
        {
            get;
            set;
        }

        public decimal ValorIVAEur
        {
            get { return valorIVAEur; }
            set { valorIVAEur = value; }
        }

        public decimal ValorIVAMoeda
        {
            get;
            set;
        }

        public decimal ValorTotalEur
        {
            get { return valorTotalEur; }
            set { valorTotalEur = value; }
        }

        public EnumRegistoEstado RegistoEstado
        {
            get { return enumRegistoEstado; }
            set { enumRegistoEstado = value; }
        }
        public int IDDocumentoSeguinte
        {
            get { return iDDocumentoSeguinte; }
            set { iDDocumentoSeguinte = value; }
        }

        public bool AlteraEmitido
        {
            get { return alteraEmitido; }
            set { alteraEmitido = value; }
        }
        public string FraseCertificacao
        {
            get { return fraseCertificacao; }
            set { fraseCertificacao = value; }
        }
        public bool RequereFraseNaoFactura
        {
            get {return requereFraseNaoFactura; }
            set {requereFraseNaoFactura = value; }
        }
        public bool RequereAssinatura
        {
            get {return requereAssinatura;}
            set { requereAssinatura = value; }
        }
        public string AssinaturaImprimir
        {
            get { return assinaturaImprimir; }
            set { assinaturaImprimir = value; }
        }


        //----------------------------
        // Usados no Controlo de concorrência
        //----------------------------
        public DbConnection ConnLock
        {
            // The connection belongs to the lock object from here on: disposing this Documento
            // closes and disposes whatever was assigned. Assigning a new connection does not
            // release the previous one, so the caller must dispose that first.
            get { return documentoLock.connLock; }
            set { documentoLock.connLock = value; }
        }
        public DbTransaction TransLock
        {
            // Same ownership rule as ConnLock: the assigned transaction is disposed with this
            // Documento, and replacing it does not dispose the old one.
            get { return documentoLock.transLock; }
            set { documentoLock.transLock = value; }
        }
        public bool Locked
        {
            // This is only a flag. Nothing in this class sets it or checks it against the
            // connection or transaction, so callers must keep it consistent with them.
            get { return documentoLock.locked; }
            set { documentoLock.locked = value; }

        }

        #endregion Fim Public Properties

        #region Propriedades extraídas de outros Objectos

        // ExcelEntity
        public string EntityName { get; set; }
        public string EntityNIF { get; set; }

        // ExcelEmployee
        public int IDEmployee { get; set; }

        #endregion

        #region Propriedades herdadas de EnumDocument e EnumValues que são implementadas aqui

        public EnumDocumentState DocumentState { get; set; }
        public EnumDocumentType DocumentType { get; set; }
        public bool AllowPayments { get; set; }
        public bool Enable { get; set; }
        public EnumConnection ConnectionName { get; set; }

        #endregion

        #region Propriedades extraídas da travôla de documentos
        public int CompanyID { get; set; }
        public int IDSerie { get; set; }
        public string CareOf { get; set; }
        public int IDTreatment { get; set; }
        public string Address { get; set; }
        public string Local { get; set; }
        public string PostalCode { get; set; }
        public string PostalCodeLocal { get; set; }
        public string Country { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Obs { get; set; }
        public string PhraseCharging { get; set; }
        public string PhraseAboutVAT { get; set; }
        public string SignatureText { get; set; }
        public int IDCurrency1 { get; set; }
        public int IDCurrency2 { get; set; }
        public string CurrencySymbol1 { get; set; }
        public string CurrencySymbol2 { get; set; }
        public decimal ExchangeCurrency1 { get; set; }
        public decimal ExchangeCurrency2 { get; set; }
        public string CurrencyFormat1 { get; set; }
        public string CurrencyFormat2 { get; set; }
        public string CurrencyCultureInfo1 { get; set; }
        public string CurrencyCultureInfo2 { get; set; }
        public string CurrencyDecimalSeparator1 { get; set; }
        public string CurrencyDecimalSeparator2 { get; set; }
        public int CurrencyDecimalPlace1 { get; set; }
        public int CurrencyDecimalPlace2 { get; set; }
        public string Bank { get; set; }
        public int IDAccount { get; set; }
        public string Account { get; set; }
        public string NIB { get; set; }
        public string IBAN { get; set; }
        public string BIC { get; set; }
        public int IDLanguage { get; set; }
        public int RetentionActive { get; set; }
        public int IDLanguageClient { get; set; }
        public decimal Balance { get; set; }
        public int IDEntity { get; set; }
        public int IDCertification { get; set; }
        public int KeyVersion { get; set; }
        public int IDUser { get; set; }
        public string UserName { get; set; }
        public string UserWindows { get; set; }
        public int CommunicationMode { get; set; }
        public string Description { get; set; }
        public decimal TotalPaidEur { get; set; }
        public int IDCompany { get; set; }
        public string SerieLetra { get; set; }
        public string Extensive { get; set; }
        public string ExtensiveCulture { get; set; }
        public string Extensive2 { get; set; }
        public string Extensive2Culture { get; set; }
        /// <summary>
        /// This total is kept separately from ValorTotalEur. Nothing here derives one from the
        /// other with the exchange fields, so both must be set.
        /// </summary>
        public decimal ValorTotalMoeda { get; set; }
        public decimal TotalPaidMoeda { get; set; }
        public decimal RetencaoEur { get; set; }
        public decimal RetencaoMoeda { get; set; }
        public int DescCltModo { get; set; }
        public double DescClt { get; set; }
        public decimal DescCltValor { get; set; }
        public int DescPagModo { get; set; }
        public double DescPag { get; set; }
        public decimal DescPagValor { get; set; }
        public double PercentagemRetencao { get; set; }
        public int VendedorID { get; set; }
        public string RefDocFornecedor { get; set; }
        public int FormaPagamentoManual { get; set; }
        public bool AgrupaDespesas { get; set; }
        public string NumReciboVerde { get; set; }
        public bool SerieIVAPagamento { get; set; }
        public string AssinaturaCertificada { get; set; }
        public int ChaveVersao { get; set; }
        public int IDCertificacao { get; set; }
        public string ContaTitular { get; set; }
        public DateTime PeriodDocumentFrom { get; set; }
        public DateTime PeriodDocumentTo { get; set; }
        public int Canvasser { get; set; }
        public decimal CanvasserPercentage { get; set; }
        public decimal BusinessPercentage { get; set; }
        public bool ClientToCheck { get; set; }
        public string Company { get; set; }

        //Propriedades Opcoes
        //---------------------
        public Opcoes.Opcoes opcoes { get; set; }
        public bool AmountRealesedSecCurr { get; set; }
        public bool ShowSecondCurrency { get; set; }
        public int PreparedBy { get; set; }
        public int RequestBy { get; set; }
        public int AuthorizedBy { get; set; }

        #endregion

        #region IDisposable Members

        /**
         * Implementação de dispose patterns, em C# 
         * segundo MSDN:  http://msdn2.microsoft.com/en-us/library/fs2, de acordo com:
         * "Only implement finalizers on objects that require finalization.
         *  There are performance costs associated with finalization and garbage 
         *  collection."
         * O método dispose é público, permitindo ao cliente libertar os recursos 
         * invocando dispose, sempre que tiver acabado de trabalhar o objecto.
         * 
         * O dispose optimiza os recursos!
         * 
         * Em princípio, o libertar de recursos com o dispose deverá ser chamado sempre pelos 
         * clientes, no entanto como isto pode não acontecer nunca (por diferentes razões) e é indispensável
         * que os recursos sejam libertados, injecta-se um destructor, que segue o padrão já implementado, 
         * e que caso não seja invocado explicitamente pelo cliente, será invocado pelo garbage collector.
         * 
         * Sobre a necessidade de implementar dispose, no seguimento do que está escrito acima, tem
         * que ser sempre implementado um dispose para todas as classes que usam recursos externos, desde 
         * a ligação sql, por exemplo, a outras classes em que o dispose tenha sido implementado e o mesmo 
         * pode ser dito em relação a todos os recursos geridos por nós, como por exemplo uma thread, 
         * a borda de um documento XML, etc.
         * 
         * Para ler melhor a assunto consultar: http://msdn2.microsoft.com/en-us/library/fs2xkftw(VS.71).aspx
         * */

        //implement IDisposable
        public void Dispose()
        {
            Dispose(true); // dispose managed and unmanaged resources
           
            // This runs after Dispose(true), so if release throws, the object stays registered for
            // finalization.
            GC.SuppressFinalize(this);
        }

        // so que pode ser invocado a partir dos dois locais possiveis
        // 1 pelo dispose invocado pelo cliente second
        // 2 pelo destructor também second
        protected virtual void Dispose(bool disposing)
        {
            // Dispose must be called at most once. The first call sets documentoLock to null, so a
            // second call, and any later use of ConnLock, TransLock or Locked, fails with a
            // NullReferenceException.
            if (disposing)
            {
                //especificamente nos libertamos os recursos que devem ser 
                //libertados caso o dispose seja chamado pelo cliente.
                //Aqui seriam por exemplo closers de tudo o que foi aberto



                //Assumimos que este cliente está a ser bem comportado e está a
                //libertar os recursos utilizados de forma explícita chamando dispose
                //sendo assim eliminamos o objecto temporário de bloqueio..
                //Caso isto nao aconteça, ou seja, o objecto seja gerido pelo GC, então
                //quando a variável temporária é eliminada pelo GC esse objecto será 
                //igualmente eliminado. 
                //As duas formas são possíveis desde que não seja para fazer disposed
                //duas vezes de forma explícita. Em suma quem chamar explicita deve ser
                //o único a fazê-lo!
                documentoLock.Dispose();

                //Também são destruídas as classes que tiverem sido criadas na aplicação
                //isso significa que neste caso é necessário eliminar as variáveis auxiliares
                //porque foram criadas aqui,                
                documentoLock = null;

            }

        }

        //destructor - não é para usar ou é para usar apenas em classes que usam 
        //unmanaged resources
        ~Documento()
        {
            // As with DocumentoLock, Dispose(false) releases nothing. A Documento that is never
            // disposed leaves its lock connection for that object's own cleanup.
            Dispose(false);
        }

        #endregion
    }

    /// <summary>
    /// This class holds the connection, transaction and flag used for concurrency control and owns
    /// them. It has no public constructor arguments, so Documento fills it through its ConnLock,
    /// TransLock and Locked properties.
    /// </summary>
    class DocumentoLock : IDisposable
    {
        public DbConnection connLock;
        public DbTransaction transLock;
        public bool locked;

        /// <summary>
        /// A new lock holds no connection and no transaction, so disposing it before anything is
        /// assigned does nothing.
        /// </summary>
        public DocumentoLock()
        {
            connLock = null;
            transLock = null;
            locked = false;
        }

        #region IDisposable Members
        //implement IDisposable
        public void Dispose()
        {
            Dispose(true); // dispose managed and unmanaged resources 
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                //eliminacao de tudo o que vem desta layer...em especifico o que foi criado
                //nesta classe
                if (transLock != null)
                {
                    // The transaction is disposed before its connection, while that connection may
                    // still be open, because a transaction outlives nothing it depends on. Nothing
                    // in this class commits, so an uncommitted transaction is ended here without
                    // being committed.
                    transLock.Dispose();
                    transLock = null;
                }

                if (connLock != null)
                {
                    //isto assegura que caso haja uma aberta, esta é fechada antes de destruir
                    if (connLock.State != ConnectionState.Closed) connLock.Close();

                    connLock.Dispose();
                    // Both fields are set to null after release, so a second Dispose on this
                    // object skips them instead of disposing the same connection or transaction
                    // twice.
                    connLock = null;
                }
            }

            //nesta lib não temos nada a fazer para além da destruicaão das variáveis aqui primárias

        }

        //destructor - não é para usar ou é para usar apenas em classes que usam 
        //unmanaged resources
        ~DocumentoLock()
        {
            // Dispose(false) does nothing here, because all release work sits inside the disposing
            // branch. The finalizer never touches the connection or transaction, since those may
            // already have been finalized. Only an explicit Dispose closes them.
            Dispose(false);
        }

        #endregion IDisposable
    }
}
