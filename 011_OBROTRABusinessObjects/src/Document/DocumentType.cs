/*
 * Holds a document type's settings as flat settable properties, plus a list of
 * DocumentTypeLanguage entries that the constructor creates. Serie below repeats most of these
 * properties under partly different spellings. Copying between the two classes therefore has to be
 * written property by property.
 */
namespace OBROTRA.BusinessObjects.Document
{
    using System.Collections.Generic;

    public class DocumentType
    {
        /// <summary>
        /// Both CCTipoDocumentoID and Key are ints with no link between them in this class, so
        /// filling one does not fill the other.
        /// </summary>
        public int CCTipoDocumentoID { get; set; }
        public string TreeKey { get; set; }
        public string Sigla { get; set; }
        public string Descricao { get; set; }
        public int TipoEntidadeID { get; set; }
        public int OrdemDocumento { get; set; }
        public string lblTerceiro { get; set; }
        public string lblSituacao { get; set; }
        public string lblData { get; set; }
        public string lblDataValidade { get; set; }
        public string lblFormaPagamento { get; set; }
        /// <summary>
        /// These settings are typed int, not bool, so any mapping code has to agree on what 0 and
        /// other values mean. DocumentoKL further down is the only bool in this group.
        /// </summary>
        public int ReflecteFormaPag { get; set; }
        public int InibeDescontos { get; set; }
        public int InibeIva { get; set; }
        public int AplicaProdutos { get; set; }
        public int AplicaDocumentos { get; set; }
        public int TipoContaCorrente { get; set; }
        public string lblNovaLinha { get; set; }
        /// <summary>
        /// These lowercase names (numPrimeira, numOriginais and so on) are spelled NumPrimeira and
        /// so on in Serie, so code that copies by name will not match them.
        /// </summary>
        public int numPrimeira { get; set; }
        public int numOriginais { get; set; }
        public int numDuplicados { get; set; }
        public int numTriplicados { get; set; }
        /// <summary>
        /// Serie has no assinatura property. Serie's Slogan sits where assinatura sits here.
        /// </summary>
        public string assinatura { get; set; }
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
        /// SerieID is a plain int, so an unset value reads as 0.
        /// </summary>
        public int SerieID { get; set; }
        public int Key { get; set; }
        /// <summary>
        /// The setter is public, so callers can replace the whole list or set it to null after
        /// construction.
        /// </summary>
        public List<DocumentTypeLanguage> DocumentTypeLanguage
        {
            get; 
            set;
        }

        /// <summary>
        /// The constructor creates an empty list, so code that adds entries to a new instance needs
        /// no null check.
        /// </summary>
        public DocumentType()
        {
            DocumentTypeLanguage = new List<DocumentTypeLanguage>();
        }
    }

}
