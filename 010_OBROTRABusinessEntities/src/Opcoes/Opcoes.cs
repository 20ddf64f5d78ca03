/*
 * Groups a large set of option values as settable properties, plus a POSFormato paper format. Most
 * values live in private fields behind plain get/set properties, and later settings are
 * auto-properties. The POSFormato* properties store nothing themselves. They read and write the
 * fields of one POSFormato object that the constructor creates and that the getter-only POSPaper
 * hands out, so a change made through either path is seen through both. The constructor sets every
 * private field, mostly to empty strings or -1, while the auto-properties it leaves alone keep
 * their C# defaults.
 */
using System;
using System.Drawing.Printing;

namespace OBROTRA.BusinessEntities.Opcoes
{
    public class Opcoes
    {
        #region Private Fields

        /// <summary>
        /// Every field except posPaper has a get/set property that writes straight through to it
        /// with no validation.
        /// </summary>
        private int opcoesID;
        private string nomeEmp;
        private string morada;
        private string localidade;
        private string codigoPostal;
        private string localPostal;
        private string indicativoPais;
        private string telefone;
        private string movel;
        private string fax;
        private string email;
        private string homePage;
        private string matricula;
        /// <summary>
        /// The constructor sets this to DateTime.Now, so a new Opcoes carries the local time of its
        /// creation until it is overwritten.
        /// </summary>
        private DateTime data;
        private string localRegisto;
        private string nc;
        private string nomeComercial;
        /// <summary>
        /// CapitalSocial is decimal while RetencaoTaxa is double, so any arithmetic combining them
        /// needs an explicit conversion.
        /// </summary>
        private decimal capitalSocial;
        private int capSocialMoedaID;
        /// <summary>
        /// The Ref* fields and moedaID all start at -1 in the constructor.
        /// </summary>
        private int refClientes;
        private int refFornecdores;
        private int refFuncionarios;
        private int refComerciais;
        private int refProdutos;
        private int moedaID;
        private string pathTemplates;
        private string pathFichComuns;
        /// <summary>
        /// Many settings stored as int start at -1 rather than 0 or 1. A test such as value != 0
        /// therefore treats an untouched setting as on, while value == 1 treats it as off.
        /// </summary>
        private int adminAlteraDocs;
        private string logoFicheiro;
        private int scriptOk;
        private int clientePOS;
        private int numPosCli;
        private int meioPagamentoDef;
        private int reportSemSocial;
        private int retencaoActiva;
        private double retencaoTaxa;
        private int tipoLogo;
        /// <summary>
        /// The one bool among these settings; it starts false.
        /// </summary>
        private bool tipoLogoIncluiVasilhame;
        private int numDecimas;
        private int expedicao;
        private int docMostraTratamento;
        private int docEscondeEscudos;
        private int precoVendaDefeito;
        private int docSemDetalheIVA;
        private int catalogoCodigoAutomatico;
        private int vasilhameActivo;
        private int vasilhameImprimeAuto;
        private int vasilhameSoMovimentado;
        private int imprimeSemPrevisualizar;
        /// <summary>
        /// Starts null and stays null until a caller assigns one, so code reading PaperSize has to
        /// handle null.
        /// </summary>
        private PaperSize paperSize;
        /// <summary>
        /// Assigned only in the constructor and exposed without a setter, so it is never null after
        /// construction and the POSFormato* properties always have an object to read and write.
        /// </summary>
        private POSFormato posPaper;
        /// <summary>
        /// Unlike the other POS file names, this default is kept on Opcoes itself rather than in
        /// posPaper.
        /// </summary>
        private string posFicheiroVasilhameDefault;

        #endregion

        #region Public Properties

        /// <summary>
        /// Auto-properties the constructor does not set start at C# defaults: false for bool, 0 for
        /// int, null for string, the enum value 0 for AppConfigura and DateTime.MinValue for
        /// DataInicio. This departs from the -1 start of the private fields.
        /// </summary>
        public bool EmiteImprimeViceVersa { get; set; }
        public bool PapelTimbradoComNC { get; set; }
        public Util.Enums.EnumAppConfiguration AppConfigura { get; set; }
        public string SerieIVAPagamento { get; set; }
        public string FraseIVAPagamento { get; set; }
        public string FraseIVAFactura { get; set; }
        public int DocumentLineDefaultItem { get; set; }
        public int DocumentLineDespesaIVA { get; set; }
        /// <summary>
        /// One of the four auto-properties the constructor sets to -1, with ReportComMatricula,
        /// EFaturaAuto and EURMoedaPrincImp; AutenticacaoID, IDCertificacao and
        /// CertificacaoChaveVersao stay at 0.
        /// </summary>
        public int SegundaMoedaID { get; set; }
        public int ReportComMatricula { get; set; }
        public int EFaturaAuto { get; set; }
        public int EURMoedaPrincImp { get; set; }
        public int AutenticacaoID { get; set; }
        public string Utilizador { get; set; }
        public string Senha { get; set; }
        public DateTime DataInicio { get; set; }
        public bool VendedorAmbulante { get; set; }
        public bool CountryIsPT { get; set; }
        public int IDCertificacao { get; set; }
        public int CertificacaoChaveVersao { get; set; }

        public string Pais { get; set; }
        public bool VATActive { get; set; }

        public int OpcoesID
        {
            // OpcoesID starts at 1, not -1 like most other ID fields.
            get { return opcoesID; }
            set { opcoesID = value; }
        }

        public string NomeEmp
        {
            get { return nomeEmp; }
            set { nomeEmp = value; }
        }

        public string Morada
        {
            get { return morada; }
            set { morada = value; }
        }

        public string Localidade
        {
            get { return localidade; }
            set { localidade = value; }
        }

        public string CodigoPostal
        {
            get { return codigoPostal; }
            set { codigoPostal = value; }
        }

        public string LocalPostal
        {
            get { return localPostal; }
            set { localPostal = value; }
        }

        public string IndicativoPais
        {
            get { return indicativoPais; }
            set { indicativoPais = value; }
        }

        public string Telefone
        {
            get { return telefone; }
            set { telefone = value; }
        }

        public string Movel
        {
            get { return movel; }
            set { movel = value; }
        }

        public string Fax
        {
            get { return fax; }
            set { fax = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        public string HomePage
        {
            get { return homePage; }
            set { homePage = value; }
        }

        public string Matricula
        {
            get { return matricula; }
            set { matricula = value; }
        }

        public DateTime Data
        {
            get { return data; }
            set { data = value; }
        }

        public string LocalRegisto
        {
            get { return localRegisto; }
            set { localRegisto = value; }
        }

        public string NC
        {
            get { return nc; }
            set { nc = value; }
        }

        public string NomeComercial
        {
            get { return nomeComercial; }
            set { nomeComercial = value; }
        }

        public decimal CapitalSocial
        {
            get { return capitalSocial; }
            set { capitalSocial = value; }
        }

        public int CapSocialMoedaID
        {
            get { return capSocialMoedaID; }
            set { capSocialMoedaID = value; }
        }

        public int RefClientes
        {
            get { return refClientes; }
            set { refClientes = value; }
        }

        public int RefFornecdores
        {
            get { return refFornecdores; }
            set { refFornecdores = value; }
        }

        public int RefFuncionarios
        {
            get { return refFuncionarios; }
            set { refFuncionarios = value; }
        }

        public int RefComerciais
        {
            get { return refComerciais; }
            set { refComerciais = value; }
        }

        public int RefProdutos
        {
            get { return refProdutos; }
            set { refProdutos = value; }
        }

        public int MoedaID
        {
            get { return moedaID; }
            set { moedaID = value; }
        }


        public string PathTemplates
        {
            get { return pathTemplates; }
            set { pathTemplates = value; }
        }

        public string PathFichComuns
        {
            get { return pathFichComuns; }
            set { pathFichComuns = value; }
        }

        public int AdminAlteraDocs
        {
            get { return adminAlteraDocs; }
            set { adminAlteraDocs = value; }
        }

        public string LogoFicheiro
        {
            get { return logoFicheiro; }
            set { logoFicheiro = value; }
        }

        public int ScriptOk
        {
            get { return scriptOk; }
            set { scriptOk = value; }
        }

        public int ClientePOS
        {
            get { return clientePOS; }
            set { clientePOS = value; }
        }

        public int NumPosCli
        {
            get { return numPosCli; }
            set { numPosCli = value; }
        }

        public int MeioPagamentoDef
        {
            get { return meioPagamentoDef; }
            set { meioPagamentoDef = value; }
        }

        public int ReportSemSocial
        {
            get { return reportSemSocial; }
            set { reportSemSocial = value; }
        }

        public int RetencaoActiva
        {
            get { return retencaoActiva; }
            set { retencaoActiva = value; }
        }

        public double RetencaoTaxa
        {
            get { return retencaoTaxa; }
            set { retencaoTaxa = value; }
        }

        public int TipoLogo
        {
            get { return tipoLogo; }
            set { tipoLogo = value; }
        }

        public bool TipoLogoIncluiVasilhame
        {
            get { return tipoLogoIncluiVasilhame; }
            set { tipoLogoIncluiVasilhame = value; }
        }

        public int NumDecimas
        {
            get { return numDecimas; }
            set { numDecimas = value; }
        }

        public int Expedicao
        {
            get { return expedicao; }
            set { expedicao = value; }
        }

        public int DocMostraTratamento
        {
            get { return docMostraTratamento; }
            set { docMostraTratamento = value; }
        }

        public int DocEscondeEscudos
        {
            get { return docEscondeEscudos; }
            set { docEscondeEscudos = value; }
        }

        public int PrecoVendaDefeito
        {
            get { return precoVendaDefeito; }
            set { precoVendaDefeito = value; }
        }

        public int DocSemDetalheIVA
        {
            get { return docSemDetalheIVA; }
            set { docSemDetalheIVA = value; }
        }

        public int CatalogoCodigoAutomatico
        {
            get { return catalogoCodigoAutomatico; }
            set { catalogoCodigoAutomatico = value; }
        }

        public int VasilhameActivo
        {
            get { return vasilhameActivo; }
            set { vasilhameActivo = value; }
        }

        public int VasilhameImprimeAuto
        {
            get { return vasilhameImprimeAuto; }
            set { vasilhameImprimeAuto = value; }
        }

        public int VasilhameSoMovimentado
        {
            get { return vasilhameSoMovimentado; }
            set { vasilhameSoMovimentado = value; }
        }

        public int ImprimeSemPrevisualizar
        {
            get { return imprimeSemPrevisualizar; }
            set { imprimeSemPrevisualizar = value; }
        }

        public int POSFormatoID
        {
            // Reads and writes posPaper's public field, so setting POSFormatoID to 3 here makes
            // POSPaper.POSFormatoID read 3 as well.
            get { return posPaper.POSFormatoID; }
            set { posPaper.POSFormatoID = value; }
        }

        public string POSFormatoNome
        {
            get { return posPaper.FormatoNome; }
            set { posPaper.FormatoNome = value; }
        }

        public int POSFormatoAltura
        {
            // Height and width are plain ints passed through to posPaper with no range check; a
            // new object reports 0 for both.
            get { return posPaper.FormatoAltura; }
            set { posPaper.FormatoAltura = value; }
        }

        public int POSFormatoLargura
        {
            get { return posPaper.FormatoLargura; }
            set { posPaper.FormatoLargura = value; }
        }

        public bool POSSuportaVasilhame
        {
            get { return posPaper.SuportaVasilhame; }
            set { posPaper.SuportaVasilhame = value; }
        }

        public bool POSSuportaLogo
        {
            get { return posPaper.SuportaLogo; }
            set { posPaper.SuportaLogo = value; }
        }

        public string POSFicheiro
        {
            // POSFicheiro, POSFicheiroComVasilhame and POSFicheiroVasilhame map to posPaper's
            // Ficheiro, FicheiroComVasilhame and FicheiroVasilhame fields, which start as empty
            // strings.
            get { return posPaper.Ficheiro; }
            set { posPaper.Ficheiro = value; }
        }

        public string POSFicheiroComVasilhame
        {
            get { return posPaper.FicheiroComVasilhame; }
            set { posPaper.FicheiroComVasilhame = value; }
        }

        public string POSFicheiroVasilhame
        {
            get { return posPaper.FicheiroVasilhame; }
            set { posPaper.FicheiroVasilhame = value; }
        }

        public string POSFicheiroVasilhameDefault
        {
            get { return posFicheiroVasilhameDefault; }
            set { posFicheiroVasilhameDefault = value; }
        }

        public POSFormato POSPaper
        {
            // Returns the same POSFormato instance every time, so a caller that changes its fields
            // changes this Opcoes as well.
            get { return posPaper; }
        }

        public PaperSize PaperSize
        {
            // Holds a reference to the given PaperSize object, so later changes to that object are
            // visible through this property.
            get { return paperSize; }
            set { paperSize = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initilizes an instance of Opcoes
        /// </summary>
        public Opcoes()
        {
            // String fields start empty rather than null, so getters such as NomeEmp return '' on
            // a new object.
            opcoesID = 1;
            nomeEmp = "";
            morada = "";
            localidade = "";
            codigoPostal = "";
            localPostal = "";
            indicativoPais = "";
            telefone = "";
            movel = "";
            fax = "";
            email = "";
            homePage = "";
            matricula = "";
            // DateTime.Now is local time, read once when the object is built.
            data = DateTime.Now;
            localRegisto = "";
            nc = "";
            nomeComercial = "";
            capitalSocial = 0;
            capSocialMoedaID = -1;
            refClientes = -1;
            refFornecdores = -1;
            refFuncionarios = -1;
            refComerciais = -1;
            refProdutos = -1;
            moedaID = -1;
            // Set through its auto-property; the other three auto-properties that start at -1 are
            // set at the end of the constructor.
            this.SegundaMoedaID = -1;
            pathTemplates = "";
            pathFichComuns = "";
            adminAlteraDocs = -1;
            logoFicheiro = "";
            scriptOk = -1;
            clientePOS = -1;
            numPosCli = -1;
            meioPagamentoDef = -1;
            reportSemSocial = -1;
            retencaoActiva = -1;
            retencaoTaxa = 0;
            tipoLogo = -1;
            tipoLogoIncluiVasilhame = false;
            numDecimas = -1;
            expedicao = -1;
            docMostraTratamento = -1;
            docEscondeEscudos = -1;
            precoVendaDefeito = -1;
            docSemDetalheIVA = -1;
            catalogoCodigoAutomatico = -1;
            vasilhameActivo = -1;
            vasilhameImprimeAuto = -1;
            vasilhameSoMovimentado = -1;
            imprimeSemPrevisualizar = -1;
            paperSize = null;
            // A fresh POSFormato has ID 0, empty names and file names, zero sizes and false
            // support flags, and the POSFormato* properties report these until they are set.
            posPaper = new POSFormato();
            // A relative path with a Windows backslash separator, not an absolute one.
            posFicheiroVasilhameDefault = "Reports\\reportVasilhameDefault.xml";
            this.ReportComMatricula = -1;
            this.EFaturaAuto = -1;
            this.EURMoedaPrincImp = -1;
        }
        #endregion
    }

    /// <summary>
    /// Paper format that Opcoes keeps in posPaper and exposes field by field through its
    /// POSFormato* properties; public fields with no checks.
    /// </summary>
    public sealed class POSFormato
    {
        #region Public Fields

        public int POSFormatoID;
        public string FormatoNome;
        public int FormatoLargura;
        public int FormatoAltura;
        public bool SuportaVasilhame;
        public bool SuportaLogo;
        public string Ficheiro;
        public string FicheiroComVasilhame;
        public string FicheiroVasilhame;

        #endregion

        #region Constructor
        public POSFormato()
        {
            // Strings are set to empty rather than left null, so the matching Opcoes getters
            // return '' for a new object.
            POSFormatoID = 0;
            FormatoNome = "";
            FormatoLargura = 0;
            FormatoAltura = 0;
            SuportaVasilhame = false;
            SuportaLogo = false;
            Ficheiro = "";
            FicheiroComVasilhame = "";
            FicheiroVasilhame = "";
        }
        #endregion
    }
}
