/*
 * Holds one lot record as plain mutable state: each field has a property that reads or writes it
 * directly, with no validation and no derived values. The constructor gives every field a starting
 * value. LoteBusinessRules.Get overwrites a field only when its database column is non-null, so
 * these starting values are what callers see for missing data. The same class is unpacked field by
 * field into the insert and update calls.
 */
using System;




namespace OBROTRA.BusinessEntities.Lote
{
    //*** ISTO E UMA CLASSE ***
    public class Lote
    {
        /// <summary>
        /// Starts at -1. LoteBusinessRules.Get(int) replaces it with the requested ID, and Insert
        /// never sends it, so a lot that has only been inserted through a Lote object still holds
        /// -1 here.
        /// </summary>
        private int loteID;
        /// <summary>
        /// Numero, RefKGest and Stock are filled by LoteBusinessRules.Get but are not passed by its
        /// Insert or Update, so changing them on this object does not reach the database through
        /// those methods.
        /// </summary>
        private int numero;
        private string descricao;
        private bool disponivel;
        private string refKGest;
        private string refInterna;
        private string refContabilidade;
        private int produtoID;
        /// <summary>
        /// PrecoEur, CambioEur and PrecoMoeda are stored independently. Setting one never
        /// recalculates the others, so a caller that changes a price or rate must set the related
        /// values itself.
        /// </summary>
        private decimal precoEur;
        private int moedaID;
        private decimal cambioEur;
        private decimal precoMoeda;
        private int ivaID;
        private int loteConfiguracaoID;
        private int loteCategoriaID;
        private int loteCalibreID;
        private int loteOrigemID;
        private string refLoteFornecedor;
        private double quantidade;
        private int unidadeID;
        private double stock;
        /// <summary>
        /// Both dates start at DateTime.MinValue and keep it when the column is null, so comparing
        /// against MinValue is how a caller tells an unset date.
        /// </summary>
        private DateTime dataCriacao;
        private DateTime dataValidade;
        
        /// <summary>
        /// Strings start as "" rather than null, so callers can use them without null checks. Most
        /// IDs start at -1, except moedaID at 2 and loteConfiguracaoID at 1. Numeric amounts start
        /// at zero and Disponivel starts false.
        /// </summary>
        public Lote()
        {
            loteID = -1;
            descricao = "";
            disponivel = false;
            refKGest = "";
            refInterna = "";
            refContabilidade = "";
            produtoID = -1;
            precoEur = 0.0M;
            moedaID = 2;
            cambioEur = 1.0M;
            precoMoeda = 0.0M;
            ivaID = -1;
            loteConfiguracaoID = 1;
            loteCategoriaID = -1;
            loteCalibreID = -1;
            loteOrigemID = -1;
            refLoteFornecedor = "";
            numero = 0;
            quantidade = 0.0;
            unidadeID = -1;
            stock = 0.0;
            dataCriacao = DateTime.MinValue;
            dataValidade = DateTime.MinValue;
        }
       
        public int LoteID
        {
            get { return loteID; }
            set { loteID = value; }
        }

        public int Numero
        {
            get { return numero; }
            set { numero = value; }
        }

        public string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }

        public bool Disponivel
        {
            get { return disponivel; }
            set { disponivel = value; }
        }

        public string RefKGest
        {
            get { return refKGest; }
            set { refKGest = value; }
        }

        public string RefInterna
        {
            get { return refInterna; }
            set { refInterna = value; }
        }

        public string RefContabilidade
        {
            get { return refContabilidade; }
            set { refContabilidade = value; }
        }

        public int ProdutoID
        {
            get { return produtoID; }
            set { produtoID = value; }
        }

        public decimal PrecoEur
        {
            get { return precoEur; }
            set { precoEur = value;  }
        }

        public int MoedaID
        {
            get { return moedaID; }
            set { moedaID = value; }
        }

        public decimal CambioEur
        {
            get { return cambioEur; }
            set { cambioEur = value; }
        }

        public decimal PrecoMoeda
        {
            get {return precoMoeda;}
            set {precoMoeda = value;}
        }

        public int LoteConfiguracaoID
        {
            get { return loteConfiguracaoID; }
            set { loteConfiguracaoID = value; }
        }

        public int IvaID
        {
            get { return ivaID; }
            set { ivaID = value; }
        }

        public int LoteCategoriaID
        {
            get { return loteCategoriaID; }
            set { loteCategoriaID = value; }
        }

        public int LoteCalibreID
        {
            get { return loteCalibreID; }
            set { loteCalibreID = value; }
        }

        public int LoteOrigemID
        {
            get { return loteOrigemID; }
            set { loteOrigemID = value; }
        }

        public string RefLoteFornecedor
        {
            get { return refLoteFornecedor; }
            set { refLoteFornecedor = value; }
        }

        public double Quantidade
        {
            get { return quantidade;}
            set { quantidade = value; }
        }

        public int UnidadeID
        {
            get { return unidadeID; }
            set { unidadeID = value; }
        }

        public double Stock
        {
            get { return stock; }
            set { stock = value; }
        }

        public DateTime DataCriacao
        {
            get { return dataCriacao; }
            set { dataCriacao = value; }
        }

        public DateTime DataValidade
        {
            get { return dataValidade; }
            set { dataValidade = value; }
        }
    }
}
