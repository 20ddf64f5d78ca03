/*
 * Plain data holder for one lot of a product: private fields behind get/set properties, with no
 * validation. LoteBusinessRules.Get fills it from a database row, and LoteBusinessRules.Insert and
 * Update read it back. The constructor gives every field a default. Get only overwrites columns
 * that are not NULL, so these defaults are what a caller sees for NULL columns or when no row is
 * found.
 */
using System;
using OBROTRA.Util;
using OBROTRA.DataAccess.Produto;

/*****************************************************
* Código gerado automaticamente - Data: 28/04/2013
* Classe: Lote
* Classe que permite consultar, inserir, actualizar 
* ou apagar Lote
******************************************************/
namespace OBROTRA.BusinessEntities.Produto
{
    public class Lote
    {
        #region Variáveis da classe

        /// <summary>
        /// Row key: Get reads by it and Update sends it, while Insert(Lote) never reads it.
        /// </summary>
        private int loteID;
        /// <summary>
        /// Loaded by Get but never passed to Insert or Update, so a change made here is not written
        /// back by those methods.
        /// </summary>
        private int numero;
        private string descricao;
        private bool disponivel;
        /// <summary>
        /// Like numero, loaded by Get but not sent by Insert or Update.
        /// </summary>
        private string refKGest;
        private string refInterna;
        private string refContabilidade;
        private int produtoID;
        /// <summary>
        /// Prices are held as decimal, while quantidade and stock below are double.
        /// </summary>
        private decimal precoEur;
        private int moedaID;
        /// <summary>
        /// Kept beside the two prices; nothing in this class converts between PrecoEur and
        /// PrecoMoeda or checks them against this rate.
        /// </summary>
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
        /// <summary>
        /// Loaded by Get but not sent by Insert or Update.
        /// </summary>
        private double stock;
        private DateTime dataCriacao;
        private DateTime dataValidade;

        #endregion

        #region Construtor

        public Lote()
        {
            // Every ID field that starts at -1 keeps -1 after Get when its column is NULL or no
            // row exists.
            this.loteID = -1;
            this.descricao = "";
            this.disponivel = false;
            this.refKGest = "";
            this.refInterna = "";
            this.refContabilidade = "";
            this.produtoID = -1;
            this.precoEur = 0;
            this.moedaID = 2; //euro;
            // The rate starts at 1 together with the default currency set just above.
            this.cambioEur = 1;
            this.precoMoeda = 0;
            this.ivaID = -1;
            // Unlike the other foreign-key IDs, which start at -1, the configuration ID defaults
            // to 1, so a new lot is inserted with configuration 1 unless a caller sets it.
            this.loteConfiguracaoID = 1;
            this.loteCategoriaID = -1;
            this.loteCalibreID = -1;
            this.loteOrigemID = -1;
            this.refLoteFornecedor = "";
            this.numero = 0;
            this.quantidade = 0.0;
            this.unidadeID = -1;
            this.stock = 0.0;
            // Both dates default to DateTime.MinValue, and Insert and Update send that value as is
            // if it is never changed.
            this.dataCriacao = DateTime.MinValue;
            this.dataValidade = DateTime.MinValue;
        }

        #endregion

        #region LoteID

        /// <summary>
        /// Set this before calling LoteBusinessRules.Get(Lote) or Update, since both use it to
        /// choose the row.
        /// </summary>
        public int LoteID
        {
            get
            {
                return this.loteID;
            }
            set
            {
                this.loteID = value;
            }
        }

        #endregion

        #region Numero

        /// <summary>
        /// Filled only by Get; Insert and Update take no number argument.
        /// </summary>
        public int Numero
        {
            get
            {
                return this.numero;
            }
            set
            {
                this.numero = value;
            }
        }

        #endregion

        #region Descricao

        public string Descricao
        {
            get
            {
                return this.descricao;
            }
            set
            {
                this.descricao = value;
            }
        }

        #endregion

        #region Disponivel

        public bool Disponivel
        {
            get
            {
                return this.disponivel;
            }
            set
            {
                this.disponivel = value;
            }
        }

        #endregion

        #region RefKGest

        /// <summary>
        /// Read-only in practice for persistence: Get fills it, Insert and Update do not send it.
        /// </summary>
        public string RefKGest
        {
            get
            {
                return this.refKGest;
            }
            set
            {
                this.refKGest = value;
            }
        }

        #endregion

        #region RefInterna

        public string RefInterna
        {
            get
            {
                return this.refInterna;
            }
            set
            {
                this.refInterna = value;
            }
        }

        #endregion

        #region RefContabilidade

        public string RefContabilidade
        {
            get
            {
                return this.refContabilidade;
            }
            set
            {
                this.refContabilidade = value;
            }
        }

        #endregion

        #region ProdutoID

        public int ProdutoID
        {
            get
            {
                return this.produtoID;
            }
            set
            {
                this.produtoID = value;
            }
        }

        #endregion

        #region PrecoEur

        public decimal PrecoEur
        {
            get
            {
                return this.precoEur;
            }
            set
            {
                this.precoEur = value;
            }
        }

        #endregion

        #region MoedaID

        public int MoedaID
        {
            get
            {
                return this.moedaID;
            }
            set
            {
                this.moedaID = value;
            }
        }

        #endregion

        #region CambioEur

        public decimal CambioEur
        {
            get
            {
                return this.cambioEur;
            }
            set
            {
                this.cambioEur = value;
            }
        }

        #endregion

        #region PrecoMoeda

        public decimal PrecoMoeda
        {
            get
            {
                return this.precoMoeda;
            }
            set
            {
                this.precoMoeda = value;
            }
        }

        #endregion
        
        #region LoteConfiguracaoID

        /// <summary>
        /// Starts at 1 rather than -1, so it is always sent as a real value unless changed.
        /// </summary>
        public int LoteConfiguracaoID
        {
            get
            {
                return this.loteConfiguracaoID;
            }
            set
            {
                this.loteConfiguracaoID = value;
            }
        }

        #endregion    

        #region IvaID

        public int IvaID
        {
            get
            {
                return this.ivaID;
            }
            set
            {
                this.ivaID = value;
            }
        }

        #endregion        

        #region LoteCategoriaID

        public int LoteCategoriaID
        {
            get
            {
                return this.loteCategoriaID;
            }
            set
            {
                this.loteCategoriaID = value;
            }
        }

        #endregion

        #region LoteCalibreID

        public int LoteCalibreID
        {
            get
            {
                return this.loteCalibreID;
            }
            set
            {
                this.loteCalibreID = value;
            }
        }

        #endregion

        #region LoteOrigemID

        public int LoteOrigemID
        {
            get
            {
                return this.loteOrigemID;
            }
            set
            {
                this.loteOrigemID = value;
            }
        }

        #endregion

        #region RefLoteFornecedor

        public string RefLoteFornecedor
        {
            get
            {
                return this.refLoteFornecedor;
            }
            set
            {
                this.refLoteFornecedor = value;
            }
        }

        #endregion
      
        #region Quantidade

        /// <summary>
        /// A double, unlike the decimal price properties; Insert and Update send it unchanged.
        /// </summary>
        public double Quantidade
        {
            get
            {
                return this.quantidade;
            }
            set
            {
                this.quantidade = value;
            }
        }

        #endregion

        #region UnidadeID

        public int UnidadeID
        {
            get
            {
                return this.unidadeID;
            }
            set
            {
                this.unidadeID = value;
            }
        }

        #endregion   
     
        #region Stock

        /// <summary>
        /// Filled by Get but omitted from Insert and Update, so setting it has no effect on the
        /// stored row through those methods.
        /// </summary>
        public double Stock
        {
            get
            {
                return this.stock;
            }
            set
            {
                this.stock = value;
            }
        }

        #endregion       
      
        #region DataCriacao

        public DateTime DataCriacao
        {
            get
            {
                return this.dataCriacao;
            }
            set
            {
                this.dataCriacao = value;
            }
        }

        #endregion

        #region DataValidade

        /// <summary>
        /// Stays DateTime.MinValue when the column is NULL, and that value is then sent on Update.
        /// </summary>
        public DateTime DataValidade
        {
            get
            {
                return this.dataValidade;
            }
            set
            {
                this.dataValidade = value;
            }
        }

        #endregion

        
    }
}
