/*
 * Plain data object for one product row, with no behavior. Every member, including the ProdutoID
 * key, is nullable or a string. A new object therefore has no ID at all, and callers must check
 * HasValue before using any number. Stock quantities and prices are decimals, while StockInicial
 * is an int.
 */
using System;

namespace OBROTRA.BusinessObjects.Product
{
    public class objProduct
    {
        /// <summary>
        /// Nullable even though it is the key, unlike the int IDs of the other classes here, so it
        /// stays null until a value is assigned.
        /// </summary>
        public int? ProdutoID { get; set; }
        public string RefKGest { get; set; }
        public int? GrupoID { get; set; }
        public int? FamiliaID { get; set; }
        public int? SubFamiliaID { get; set; }
        public int? NumeroProprio { get; set; }
        public int? ProTipoID { get; set; }
        public string Nome { get; set; }
        public string Descricao { get; set; }
        public string Modelo { get; set; }
        public int? ClassificacaoID { get; set; }
        public string Ref { get; set; }
        public string RefContabilidade { get; set; }
        public string Especificacoes { get; set; }
        public string Imagem { get; set; }
        public string Observacoes { get; set; }
        public string HomePage { get; set; }
        public string Email { get; set; }
        public int? MarcaID { get; set; }
        public string ReferenciaMarca { get; set; }
        public int? UnidadeID { get; set; }
        public int? IvaID { get; set; }
        public int? GarantiaQtd { get; set; }
        public int? GarantiaTipoID { get; set; }
        public bool? Distribuicao { get; set; }
        public int? PeriodoDucacao { get; set; }
        public int? PeriodoDuracaoTipoID { get; set; }
        public int? DiaFacturacao { get; set; }
        public bool? Periodicidade { get; set; }
        public decimal? SotckMinimo { get; set; }
        public decimal? StockMaximo { get; set; }
        public decimal? StockDisponivel { get; set; }
        public decimal? StockContabilistico { get; set; }
        /// <summary>
        /// Two average cost prices are kept side by side, one for each suffix; nothing here
        /// converts between them.
        /// </summary>
        public decimal? PrecoCustoMedioPTE { get; set; }
        public decimal? PrecoCustoMedioEUR { get; set; }
        public decimal? PrecoInicial { get; set; }
        /// <summary>
        /// Held as an int while the other stock fields are decimal, so it cannot carry fractional
        /// quantities.
        /// </summary>
        public int? StockInicial { get; set; }
        public DateTime? DataRegisto { get; set; }
        public int? ProCorId { get; set; }
        public int? ProTamanhoId { get; set; }
        public string RefCodigoBarras { get; set; }
        public int? Vasilhame { get; set; }
        public int? SetupID { get; set; }
        public bool? ItemPOS { get; set; }
        public int? IDProductCategory { get; set; }
        public int? CCTipoEntidadeID { get; set; }
    }
}
