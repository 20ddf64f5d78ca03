/*
 * Holds one product record as plain mutable state: private fields, each exposed through a get/set
 * property that stores or returns the value unchanged. The constructor and Reset share one set of
 * defaults, so a new instance and a reset instance look the same. Most ids and numbers start at
 * -1, strings at "", and the registration date at the current local time. Nothing checks values on
 * assignment, so callers must keep any rules between fields themselves.
 */
using System;

namespace OBROTRA.BusinessEntities.Produto
{
    /// <summary>
    /// Has no behaviour besides Reset; any caller can change any field at any time through its
    /// setter, and nothing ties related fields together. For example, StockMinimo may be set above
    /// StockMaximo.
    /// </summary>
    public class Produto
    {
        /// <summary>
        /// Field order matches the order of the properties and of the assignments in Reset. A new
        /// field needs a property and a line in Reset, or it keeps the language default (0, null or
        /// false) instead of the sentinel used by its neighbours.
        /// </summary>
        private int produtoID;
        private string refKGest;
        private int grupoID;
        private int familiaID;
        private int subFamiliaID;
        private int numeroProprio;
        private int proTipoID;
        private string nome;
        private string descricao;
        private string modelo;
        private int classificacaoID;
        private string refInterna;
        private string refContabiliadade;
        private string especificacoes;
        private string imagem;
        private string observacoes;
        private string homePage;
        private string email;
        private int marcaID;
        private string referenciaMarca;
        private int unidadeID;
        private int ivaID;
        private int garantiaQtd;
        private int garantiaTipoID;
        private bool distribuicao;
        private int periodoDucacao;
        private int periodoDuracaoTipoID;
        private int diaFacturacao;
        private bool periodicidade;
        /// <summary>
        /// Stock quantities are double and can hold fractions. StockInicial below is an int, so a
        /// fractional starting quantity cannot be kept there.
        /// </summary>
        private double sotckMinimo;
        private double stockMaximo;
        private double stockDisponivel;
        private double stockContabilistico;
        /// <summary>
        /// Prices use decimal, which keeps exact base-10 amounts; turning them into the double
        /// stock fields needs an explicit cast.
        /// </summary>
        private decimal precoCustoMedioPTE;
        private decimal precoCustoMedioEUR;
        private decimal precoInicial;
        private int stockInicial;
        private DateTime dataRegisto;
        private int proCorId;
        private int proTamanhoId;
        private string refCodigoBarras;
        private int vasilhame;

        /// <summary>
        /// Calls Reset instead of using field initialisers, so both paths set the same values and
        /// get the same DataRegisto behaviour.
        /// </summary>
        public Produto()
        {
            Reset();
        }

        public int ProdutoID
        {
            get { return produtoID; }
            set { produtoID = value; }
        }

        public string RefKGest
        {
            get { return refKGest; }
            set { refKGest = value; }
        }

        public int GrupoID
        {
            get { return grupoID; }
            set { grupoID = value; }
        }

        public int FamiliaID
        {
            get { return familiaID; }
            set { familiaID = value; }
        }

        public int SubFamiliaID
        {
            get { return subFamiliaID; }
            set { subFamiliaID = value; }
        }

        public int NumeroProprio
        {
            get { return numeroProprio; }
            set { numeroProprio = value; }
        }

        public int ProTipoID
        {
            get { return proTipoID; }
            set { proTipoID = value; }
        }

        /// <summary>
        /// The setter takes null as well. Reset uses "" for strings, but after assignment a caller
        /// cannot rely on a non-null value, and this holds for every string property.
        /// </summary>
        public string Nome
        {
            get { return nome; }
            set { nome = value; }
        }

        public string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }

        public string Modelo
        {
            get { return modelo; }
            set { modelo = value; }
        }

        public int ClassificacaoID
        {
            get { return classificacaoID; }
            set { classificacaoID = value; }
        }

        public string RefInterna
        {
            get { return refInterna; }
            set { refInterna = value; }
        }

        public string RefContabiliadade
        {
            get { return refContabiliadade; }
            set { refContabiliadade = value; }
        }

        public string Especificacoes
        {
            get { return especificacoes; }
            set { especificacoes = value; }
        }

        public string Imagem
        {
            get { return imagem; }
            set { imagem = value; }
        }

        public string Observacoes
        {
            get { return observacoes; }
            set { observacoes = value; }
        }

        public string HomePage
        {
            get { return homePage; }
            set { homePage = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        public int MarcaID
        {
            get { return marcaID; }
            set { marcaID = value; }
        }

        public string ReferenciaMarca
        {
            get { return referenciaMarca; }
            set { referenciaMarca = value; }
        }

        public int UnidadeID
        {
            get { return unidadeID; }
            set { unidadeID = value; }
        }

        public int IvaID
        {
            get { return ivaID; }
            set { ivaID = value; }
        }

        public int GarantiaQtd
        {
            get { return garantiaQtd; }
            set { garantiaQtd = value; }
        }

        public int GarantiaTipoID
        {
            get { return garantiaTipoID; }
            set { garantiaTipoID = value; }
        }

        public bool Distribuicao
        {
            get { return distribuicao; }
            set { distribuicao = value; }
        }

        /// <summary>
        /// The property name matches its field exactly and is used as it stands; renaming it would
        /// break every caller that uses the name.
        /// </summary>
        public int PeriodoDucacao
        {
            get { return periodoDucacao; }
            set { periodoDucacao = value; }
        }

        public int PeriodoDuracaoTipoID
        {
            get { return periodoDuracaoTipoID; }
            set { periodoDuracaoTipoID = value; }
        }

        public int DiaFacturacao
        {
            get { return diaFacturacao; }
            set { diaFacturacao = value; }
        }

        public bool Periodicidade
        {
            get { return periodicidade; }
            set { periodicidade = value; }
        }

        public double SotckMinimo
        {
            get { return sotckMinimo; }
            set { sotckMinimo = value; }
        }

        public double StockMaximo
        {
            get { return stockMaximo; }
            set { stockMaximo = value; }
        }

        public double StockDisponivel
        {
            get { return stockDisponivel; }
            set { stockDisponivel = value; }
        }

        public double StockContabilistico
        {
            get { return stockContabilistico; }
            set { stockContabilistico = value; }
        }

        public decimal PrecoCustoMedioPTE
        {
            get { return precoCustoMedioPTE; }
            set { precoCustoMedioPTE = value; }
        }

        public decimal PrecoCustoMedioEUR
        {
            get { return precoCustoMedioEUR; }
            set { precoCustoMedioEUR = value; }
        }

        public decimal PrecoInicial
        {
            get { return precoInicial; }
            set { precoInicial = value; }
        }

        public int StockInicial
        {
            get { return stockInicial; }
            set { stockInicial = value; }
        }

        /// <summary>
        /// Defaults to the moment of construction or of the latest Reset. It is not kept from
        /// earlier values unless a caller sets it again.
        /// </summary>
        public DateTime DataRegisto
        {
            get { return dataRegisto; }
            set { dataRegisto = value; }
        }

        public int ProCorId
        {
            get { return proCorId; }
            set { proCorId = value; }
        }

        public int ProTamanhoId
        {
            get { return proTamanhoId; }
            set { proTamanhoId = value; }
        }

        public string RefCodigoBarras
        {
            get { return refCodigoBarras; }
            set { refCodigoBarras = value; }
        }

        public int Vasilhame
        {
            get { return vasilhame; }
            set { vasilhame = value; }
        }

        /// <summary>
        /// Puts every field back to its default. It can be called on an existing instance to reuse
        /// it; any value set earlier is lost.
        /// </summary>
        public void Reset()
        {
            // -1 serves as the default id here and for the other ids. A consumer that treats
            // values above zero as real references will see a reset instance as having none.
            produtoID = -1;
            refKGest = "";
            grupoID = -1;
            familiaID = -1;
            subFamiliaID = -1;
            numeroProprio = -1;
            proTipoID = -1;
            nome = "";
            descricao = "";
            modelo = "";
            classificacaoID = -1;
            refInterna = "";
            refContabiliadade = "";
            especificacoes = "";
            imagem = "";
            observacoes = "";
            homePage = "";
            email = "";
            marcaID = -1;
            referenciaMarca = "";
            unidadeID = -1;
            ivaID = -1;
            garantiaQtd = -1;
            garantiaTipoID = -1;
            // The only flag that starts true; Periodicidade below starts false. A caller comparing
            // against all-false defaults must allow for this one.
            distribuicao = true;
            periodoDucacao = -1;
            periodoDuracaoTipoID = -1;
            diaFacturacao = -1;
            periodicidade = false;
            // The stock fields are double and take -1 through implicit conversion, so a default
            // stock of -1 means the same as the id sentinel, not a real negative stock.
            sotckMinimo = -1;
            stockMaximo = -1;
            stockDisponivel = -1;
            stockContabilistico = -1;
            // Both cost prices and PrecoInicial get the decimal -1, so a freshly reset product
            // holds a negative price until a caller sets one.
            precoCustoMedioPTE = -1;
            precoCustoMedioEUR = -1;
            precoInicial = -1;
            stockInicial = -1;
            // DateTime.Now is local time. Two instances made moments apart get different stamps,
            // and calling Reset later replaces the original registration time.
            dataRegisto = DateTime.Now;
            proCorId = -1;
            proTamanhoId = -1;
            refCodigoBarras = "";
            // Vasilhame is the only int field reset to 0, not -1, so code that checks for -1 to
            // spot an unset field will not work for it.
            vasilhame = 0;
        }
    }
}
