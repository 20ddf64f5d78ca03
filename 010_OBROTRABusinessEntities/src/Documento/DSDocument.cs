using System;
using System.Data;

namespace OBROTRA.BusinessEntities.Documento
{
    /// <summary>
    /// Typed DataSet of a certified-billing document's lines and payments, filled by table name (DocumentLine, DocumentPayment) through the data access layer.
    /// </summary>
    public partial class DSDocument : DataSet
    {
        public DSDocument()
        {
            DataSetName = "DSDocument";
            Tables.Add(new DocumentLineDataTable());
            Tables.Add(new DocumentPaymentDataTable());
        }

        public DocumentLineDataTable DocumentLine { get { return (DocumentLineDataTable)Tables["DocumentLine"]; } }
        public DocumentPaymentDataTable DocumentPayment { get { return (DocumentPaymentDataTable)Tables["DocumentPayment"]; } }

        public class DocumentLineDataTable : TypedDataTable<DocumentLineRow>
        {
            public DocumentLineDataTable() : base("DocumentLine") { }

            public DocumentLineRow NewDocumentLineRow() { return (DocumentLineRow)NewRow(); }
        }

        public class DocumentLineRow : DSDocumento.DocumentoLinhaColumns
        {
            internal DocumentLineRow(DataRowBuilder builder) : base(builder) { }

            public int DossierID { get { return Get<int>(); } set { Set(value); } }
            public int KLRegistoID { get { return Get<int>(); } set { Set(value); } }
            public string IVAMotivoIsencao { get { return Get<string>(); } set { Set(value); } }
            public string CodigoIsencaoIVA { get { return Get<string>(); } set { Set(value); } }
            public bool Credito { get { return Get<bool>(); } set { Set(value); } }
            public string ItemLegal { get { return Get<string>(); } set { Set(value); } }
            public int IDDocumentoCredito { get { return Get<int>(); } set { Set(value); } }
            public int IDDocumentoDebito { get { return Get<int>(); } set { Set(value); } }
            public int IDDocumentLineCredit { get { return Get<int>(); } set { Set(value); } }
            public int IDDocumentLineDebit { get { return Get<int>(); } set { Set(value); } }
            public decimal MontanteCredito { get { return Get<decimal>(); } set { Set(value); } }
            public decimal MontanteDebito { get { return Get<decimal>(); } set { Set(value); } }

            public bool IsAmountSecondCurrencyNull() { return IsNull("AmountSecondCurrency"); }
            public bool IsCodigoIsencaoIVANull() { return IsNull("CodigoIsencaoIVA"); }
            public bool IsCompostoNull() { return IsNull("Composto"); }
            public bool IsCreditoNull() { return IsNull("Credito"); }
            public bool IsDescricaoNull() { return IsNull("Descricao"); }
            public bool IsDocumentoAnteriorIDNull() { return IsNull("DocumentoAnteriorID"); }
            public bool IsDossierIDNull() { return IsNull("DossierID"); }
            public bool IsIDDocumentLineCreditNull() { return IsNull("IDDocumentLineCredit"); }
            public bool IsIDDocumentLineDebitNull() { return IsNull("IDDocumentLineDebit"); }
            public bool IsIDDocumentoCreditoNull() { return IsNull("IDDocumentoCredito"); }
            public bool IsIDDocumentoDebitoNull() { return IsNull("IDDocumentoDebito"); }
            public bool IsItemLegalNull() { return IsNull("ItemLegal"); }
            public bool IsIvaIDNull() { return IsNull("IvaID"); }
            public bool IsIvaTaxaNull() { return IsNull("IvaTaxa"); }
            public bool IsKLRegistoIDNull() { return IsNull("KLRegistoID"); }
            public bool IsLinhaAnteriorIDNull() { return IsNull("LinhaAnteriorID"); }
            public bool IsLoteIDNull() { return IsNull("LoteID"); }
            public bool IsMatterInternalReferenceNull() { return IsNull("MatterInternalReference"); }
            public bool IsProdIDNull() { return IsNull("ProdID"); }
            public bool IsProdVasReferenciaNull() { return IsNull("ProdVasReferencia"); }
            public bool IsProdVasilhameIDNull() { return IsNull("ProdVasilhameID"); }
            public bool IsProdVasilhameNomeNull() { return IsNull("ProdVasilhameNome"); }
            public bool IsReferenciaNull() { return IsNull("Referencia"); }
            public bool IsRetencaoActivaNull() { return IsNull("RetencaoActiva"); }
            public bool IsRetencaoIdNull() { return IsNull("RetencaoId"); }
            public bool IsRetencaoTaxaNull() { return IsNull("RetencaoTaxa"); }
            public bool IsUnidadeIDNull() { return IsNull("UnidadeID"); }
        }

        public class DocumentPaymentDataTable : TypedDataTable<DocumentPaymentRow>
        {
            public DocumentPaymentDataTable() : base("DocumentPayment") { }
        }

        public class DocumentPaymentRow : TypedDataRow
        {
            internal DocumentPaymentRow(DataRowBuilder builder) : base(builder) { }

            public int PagamentoID { get { return Get<int>(); } set { Set(value); } }
            public int DocumentoID { get { return Get<int>(); } set { Set(value); } }
            public int TipoPagamentoID { get { return Get<int>(); } set { Set(value); } }
            public int MoedaID { get { return Get<int>(); } set { Set(value); } }
            public decimal CambioEur { get { return Get<decimal>(); } set { Set(value); } }
            public decimal ValorMoeda { get { return Get<decimal>(); } set { Set(value); } }
            public decimal ValorEur { get { return Get<decimal>(); } set { Set(value); } }
            public DateTime DataEmissao { get { return Get<DateTime>(); } set { Set(value); } }
            public DateTime DataVencimento { get { return Get<DateTime>(); } set { Set(value); } }
            public string NIB { get { return Get<string>(); } set { Set(value); } }
            public string Numero { get { return Get<string>(); } set { Set(value); } }
            public string Obs { get { return Get<string>(); } set { Set(value); } }
            public int BancoID { get { return Get<int>(); } set { Set(value); } }
            public int DocumentoCreditoID { get { return Get<int>(); } set { Set(value); } }

            public bool IsDataVencimentoNull() { return IsNull("DataVencimento"); }
            public bool IsBancoIDNull() { return IsNull("BancoID"); }
            public bool IsDocumentoCreditoIDNull() { return IsNull("DocumentoCreditoID"); }
        }
    }
}
