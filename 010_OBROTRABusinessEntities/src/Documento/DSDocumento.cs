using System.Data;

namespace OBROTRA.BusinessEntities.Documento
{
    /// <summary>
    /// Typed DataSet of a document's lines, returnable containers and payments, filled by table name (DocumentoLinha, DocumentoVasilhame, DocumentPayment) through the data access layer.
    /// </summary>
    public partial class DSDocumento : DataSet
    {
        public DSDocumento()
        {
            DataSetName = "DSDocumento";
            Tables.Add(new DocumentoLinhaDataTable());
            Tables.Add(new DocumentoVasilhameDataTable());
            Tables.Add(new DocumentPaymentDataTable());
        }

        public DocumentoLinhaDataTable DocumentoLinha { get { return (DocumentoLinhaDataTable)Tables["DocumentoLinha"]; } }
        public DocumentoVasilhameDataTable DocumentoVasilhame { get { return (DocumentoVasilhameDataTable)Tables["DocumentoVasilhame"]; } }
        public DocumentPaymentDataTable DocumentPayment { get { return (DocumentPaymentDataTable)Tables["DocumentPayment"]; } }

        public class DocumentoLinhaDataTable : TypedDataTable<DocumentoLinhaRow>
        {
            public DocumentoLinhaDataTable() : base("DocumentoLinha") { }
        }

        /// <summary>The columns a document line has in both DSDocumento.DocumentoLinha and DSDocument.DocumentLine.</summary>
        public abstract class DocumentoLinhaColumns : TypedDataRow
        {
            protected DocumentoLinhaColumns(DataRowBuilder builder) : base(builder) { }

            public int DocumentoLinhaID { get { return Get<int>(); } set { Set(value); } }
            public int DocumentoID { get { return Get<int>(); } set { Set(value); } }
            public int NumeroLinha { get { return Get<int>(); } set { Set(value); } }
            public int ProdID { get { return Get<int>(); } set { Set(value); } }
            public string Referencia { get { return Get<string>(); } set { Set(value); } }
            public string Descricao { get { return Get<string>(); } set { Set(value); } }
            public double Quantidade { get { return Get<double>(); } set { Set(value); } }
            public double Caixas { get { return Get<double>(); } set { Set(value); } }
            public int UnidadeID { get { return Get<int>(); } set { Set(value); } }
            public decimal PrVendaEur { get { return Get<decimal>(); } set { Set(value); } }
            public decimal PrVendaMoeda { get { return Get<decimal>(); } set { Set(value); } }
            public int MoedaId { get { return Get<int>(); } set { Set(value); } }
            public decimal CambioEur { get { return Get<decimal>(); } set { Set(value); } }
            public double Desconto { get { return Get<double>(); } set { Set(value); } }
            public int IvaID { get { return Get<int>(); } set { Set(value); } }
            public double IvaTaxa { get { return Get<double>(); } set { Set(value); } }
            public int IvaIncluido { get { return Get<int>(); } set { Set(value); } }
            public bool Composto { get { return Get<bool>(); } set { Set(value); } }
            public int LoteID { get { return Get<int>(); } set { Set(value); } }
            public double Panterior { get { return Get<double>(); } set { Set(value); } }
            public int DocumentoAnteriorID { get { return Get<int>(); } set { Set(value); } }
            public int LinhaAnteriorID { get { return Get<int>(); } set { Set(value); } }
            public int ProdVasilhameID { get { return Get<int>(); } set { Set(value); } }
            public string ProdVasilhameNome { get { return Get<string>(); } set { Set(value); } }
            public string ProdVasReferencia { get { return Get<string>(); } set { Set(value); } }
            public int RetencaoId { get { return Get<int>(); } set { Set(value); } }
            public double RetencaoTaxa { get { return Get<double>(); } set { Set(value); } }
            public int RetencaoActiva { get { return Get<int>(); } set { Set(value); } }
            public string MatterInternalReference { get { return Get<string>(); } set { Set(value); } }
            public decimal AmountSecondCurrency { get { return Get<decimal>(); } set { Set(value); } }
        }

        public class DocumentoLinhaRow : DocumentoLinhaColumns
        {
            internal DocumentoLinhaRow(DataRowBuilder builder) : base(builder) { }

            public int IDKLFolder { get { return Get<int>(); } set { Set(value); } }

            public bool IsDocumentoAnteriorIDNull() { return IsNull("DocumentoAnteriorID"); }
            public bool IsLinhaAnteriorIDNull() { return IsNull("LinhaAnteriorID"); }
            public bool IsProdVasilhameIDNull() { return IsNull("ProdVasilhameID"); }
            public bool IsLoteIDNull() { return IsNull("LoteID"); }
            public bool IsProdIDNull() { return IsNull("ProdID"); }
            public bool IsUnidadeIDNull() { return IsNull("UnidadeID"); }
            public bool IsProdVasReferenciaNull() { return IsNull("ProdVasReferencia"); }
            public bool IsProdVasilhameNomeNull() { return IsNull("ProdVasilhameNome"); }
            public bool IsReferenciaNull() { return IsNull("Referencia"); }
            public bool IsIDKLFolderNull() { return IsNull("IDKLFolder"); }
            public bool IsIvaIDNull() { return IsNull("IvaID"); }
            public bool IsMatterInternalReferenceNull() { return IsNull("MatterInternalReference"); }
            public bool IsRetencaoIdNull() { return IsNull("RetencaoId"); }
            public bool IsRetencaoActivaNull() { return IsNull("RetencaoActiva"); }
        }

        public class DocumentoVasilhameDataTable : TypedDataTable<DocumentoVasilhameRow>
        {
            public DocumentoVasilhameDataTable() : base("DocumentoVasilhame") { }
        }

        public class DocumentoVasilhameRow : TypedDataRow
        {
            internal DocumentoVasilhameRow(DataRowBuilder builder) : base(builder) { }

            public int DocumentoVasilhameID { get { return Get<int>(); } set { Set(value); } }
            public int DocumentoID { get { return Get<int>(); } set { Set(value); } }
            public int NumeroLinhaVasilhame { get { return Get<int>(); } set { Set(value); } }
            public int ProdID { get { return Get<int>(); } set { Set(value); } }
            public string Referencia { get { return Get<string>(); } set { Set(value); } }
            public string Descricao { get { return Get<string>(); } set { Set(value); } }
            public int UnidadeID { get { return Get<int>(); } set { Set(value); } }
            public double Quantidade { get { return Get<double>(); } set { Set(value); } }
            public int MoedaId { get { return Get<int>(); } set { Set(value); } }
            public decimal PrVendaMoeda { get { return Get<decimal>(); } set { Set(value); } }
            public decimal CambioEur { get { return Get<decimal>(); } set { Set(value); } }
            public decimal PrVendaEur { get { return Get<decimal>(); } set { Set(value); } }
            public int IvaID { get { return Get<int>(); } set { Set(value); } }
            public double IvaTaxa { get { return Get<double>(); } set { Set(value); } }
            public int IvaIncluido { get { return Get<int>(); } set { Set(value); } }
            public int VasilhameDevolvido { get { return Get<int>(); } set { Set(value); } }

            public bool IsIvaIncluidoNull() { return IsNull("IvaIncluido"); }
        }

        public class DocumentPaymentDataTable : TypedDataTable<DocumentPaymentRow>
        {
            public DocumentPaymentDataTable() : base("DocumentPayment") { }
        }

        /// <summary>DSDocument's payment row (its columns and members), as DSDocumento's own type.</summary>
        public class DocumentPaymentRow : DSDocument.DocumentPaymentRow
        {
            internal DocumentPaymentRow(DataRowBuilder builder) : base(builder) { }
        }
    }
}
