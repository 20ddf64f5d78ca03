/*
 * Holds the settings of one series as flat settable properties, nearly the same set as
 * DocumentType, plus a TipoDocumentoID int. Serie has Nome and Slogan where DocumentType has
 * Descricao and assinatura, and capitalises the Num* counters. Serie has no CCTipoDocumentoID or
 * Key.
 */
namespace OBROTRA.BusinessObjects.Document
{
    using System.Collections.Generic;

    public class Serie
    {
        public int SerieID { get; set; }
        /// <summary>
        /// TipoDocumentoID is a plain int, and nothing in this class ties it to any DocumentType
        /// instance.
        /// </summary>
        public int TipoDocumentoID { get; set; }
        public string TreeKey { get; set; }
        public string Sigla { get; set; }
        public string Nome { get; set; }
        public int TipoEntidadeID { get; set; }
        public int OrdemDocumento { get; set; }
        public string lblTerceiro { get; set; }
        public string lblSituacao { get; set; }
        public string lblData { get; set; }
        public string lblDataValidade { get; set; }
        public string lblFormaPagamento { get; set; }
        /// <summary>
        /// These values are ints like their DocumentType counterparts, so the same encoding has to
        /// be used on both sides when values are copied.
        /// </summary>
        public int ReflecteFormaPag { get; set; }
        public int InibeDescontos { get; set; }
        public int InibeIva { get; set; }
        public int AplicaProdutos { get; set; }
        public int AplicaDocumentos { get; set; }
        public int TipoContaCorrente { get; set; }
        public string lblNovaLinha { get; set; }
        /// <summary>
        /// These counters start with a capital N here but a lowercase n in DocumentType.
        /// </summary>
        public int NumPrimeira { get; set; }
        public int NumOriginais { get; set; }
        public int NumDuplicados { get; set; }
        public int NumTriplicados { get; set; }
        public string Slogan { get; set; }
        public int Expedicao { get; set; }
        public int ModeloEstadoPagamento { get; set; }
        public int Venda { get; set; }
        public int Compra { get; set; }
        public int Importavel { get; set; }
        public string lblDocFornecedor { get; set; }
        public string ObsDef { get; set; }
        public int ResetNumeracao { get; set; }
        public int FormatoNumeracao { get; set; }
        public string FraseCobranca { get; set; }
        public string FraseIVA { get; set; }
        public string TextoAssinatura { get; set; }
        public string Abreviatura { get; set; }
        public string FraseObrigatoria { get; set; }
        public string Letra { get; set; }
        public bool DocumentoKL { get; set; }
        /// <summary>
        /// The setter is public, so the list can be swapped out or set to null after construction.
        /// </summary>
        public List<DocumentTypeLanguage> DocumentTypeLanguage
        {
            get;
            set;
        }

        /// <summary>
        /// The constructor starts the list empty, so a new instance can take Add calls at once.
        /// </summary>
        public Serie()
        {
            DocumentTypeLanguage = new List<DocumentTypeLanguage>();
        }
    }
}
