/*
 * Holds one document under litigation with its amounts, reason and status ids, and a note. The
 * Props enum names each property for use without string literals.
 */
using System;

namespace OBROTRA.BusinessObjects.Document
{
    public class objDocumentLitigation
    {
        public int IDLitigationDocument { get; set; }
        public int DocumentoID { get; set; }
        public int TipoDocumentoID { get; set; }
        public string DocumentoNome { get; set; }
        public string DocumentoNumero { get; set; }
        public DateTime DataEmissao { get; set; }
        /// <summary>
        /// Total, Pago and APagar are each set on their own. Total 100 with Pago 40 does not set
        /// APagar to 60 here.
        /// </summary>
        public decimal Total { get; set; }
        public decimal Pago { get; set; }
        public decimal APagar { get; set; }
        public int IDLitigationReason { get; set; }
        public int IDLitigationStatus { get; set; }
        public string Note { get; set; }
        /// <summary>
        /// LitigationDate and DataEmissao are non-nullable, so an unset date reads as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime LitigationDate { get; set; }
        public int UtilizadorID { get; set; }

        /// <summary>
        /// The 14 members match the 14 properties by name and order, so renaming a property also
        /// means renaming its member here.
        /// </summary>
        public enum Props
        {
            IDLitigationDocument, DocumentoID, TipoDocumentoID, DocumentoNome, DocumentoNumero, DataEmissao,
            Total, Pago, APagar, IDLitigationReason, IDLitigationStatus, Note, LitigationDate, UtilizadorID
        }
    }

}
