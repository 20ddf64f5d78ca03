/*
 * Holds one document line as flat settable properties that cover product, quantity, prices,
 * exchange rate, discount, tax, retention, lot and second-currency values. No property is computed
 * from another.
 */
namespace OBROTRA.BusinessObjects.Document
{
    public class objDocumentLine
    {
        public int DocumentoLinhaID { get; set; }
        public int DocumentoID { get; set; }
        public int NumeroLinha { get; set; }
        public int TipoProduto { get; set; }
        /// <summary>
        /// The reference ids here are non-nullable ints, so an unset link reads as 0, not null.
        /// </summary>
        public int ProdID { get; set; }
        public string Referencia { get; set; }
        public string Descricao { get; set; }
        public int UnidadeID { get; set; }
        /// <summary>
        /// Quantidade, Panterior, Desconto and the rates are double, while PrVendaMoeda, CambioEur
        /// and PrVendaEur are decimal. Multiplying one by the other in C# needs an explicit cast,
        /// for example (decimal)Quantidade * PrVendaEur.
        /// </summary>
        public double Quantidade { get; set; }
        public int DossierID { get; set; }
        public int DocumentoAnteriorID { get; set; }
        public int LinhaAnteriorID { get; set; }
        public double Panterior { get; set; }
        public int MoedaId { get; set; }
        public decimal PrVendaMoeda { get; set; }
        /// <summary>
        /// CambioEur is stored, not applied. Setting PrVendaMoeda 10 with CambioEur 2 leaves
        /// PrVendaEur unchanged until a caller sets it.
        /// </summary>
        public decimal CambioEur { get; set; }
        public decimal PrVendaEur { get; set; }
        public double Desconto { get; set; }
        public int IvaID { get; set; }
        public double IvaTaxa { get; set; }
        public int ComissaoID { get; set; }
        /// <summary>
        /// IvaIncluido and RetencaoActiva are ints while InibeMovStock below is a bool, so these
        /// two carry whatever int encoding callers use.
        /// </summary>
        public int IvaIncluido { get; set; }
        public int RetencaoActiva { get; set; }
        public double RetencaoTaxa { get; set; }
        public int RetencaoId { get; set; }
        /// <summary>
        /// All bool properties default to false in a new instance.
        /// </summary>
        public bool InibeMovStock { get; set; }
        public int ProdVasilhameID { get; set; }
        public string ProdVasReferencia { get; set; }
        public string ProdVasilhameNome { get; set; }
        public double Caixas { get; set; }
        public bool Composto { get; set; }
        public int LoteID { get; set; }
        public string LoteReferencia { get; set; }
        public bool FacturaVasilhame { get; set; }
        public int KLRegistoID { get; set; }
        public string IVAMotivoIsencao { get; set; }
        public string CodigoIsencaoIVA { get; set; }
        public bool Credito { get; set; }
        public string ItemLegal { get; set; }
        public string MatterInternalReference { get; set; }
        /// <summary>
        /// AmountSecondCurrency is not derived from the other amounts here. The bool beside it
        /// defaults to false.
        /// </summary>
        public decimal AmountSecondCurrency { get; set; }
        public bool AmountRealesedSecCurr { get; set; }
    }

}
