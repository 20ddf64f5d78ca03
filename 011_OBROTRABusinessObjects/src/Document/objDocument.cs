/*
 * Document data: change requests raised against a document, per-language defaults for a document
 * type, and the document header with its lines and payments. objDocument is mapped to the
 * Doc_Documento table for LINQ to SQL, but only DocumentoID, MoedaId and CambioEur carry Column
 * attributes, so those three are the only members that mapping reads or writes.
 */
using System;
using System.Collections.Generic;
using OBROTRA.BusinessObjects.Folder;
using System.Data.Linq.Mapping;

namespace OBROTRA.BusinessObjects.Document
{
    /// <summary>
    /// A requested change to one document, with a Resolved flag, plus company, customer, document,
    /// issue and user fields carried alongside the request.
    /// </summary>
    public class objDocumentChangesRequest
    {
        public int IDDocumentChangesRequest { get; set; }
        
        public int IDDocument { get; set; }
        
        public string ChangesRequest{ get; set; }
        
        public bool Resolved { get; set; }

        public int CreatedByUser { get; set; }
        public DateTime CreateDate { get; set; }
        public int ModifiedByUser { get; set; }
        public string Company { get; set; }
        public string CustomerName { get; set; }
        public string Document { get; set; }
        public string IssueNumber { get; set; }
        public DateTime IssueDate { get; set; }
        public string UserName { get; set; }
    }

    public class DocumentTypeLanguage
    {
        public int IDDocumentTypeLanguage { get; set; }
        public int IDDocumentType { get; set; }
        public int? IDSerie { get; set; }
        public int IDLanguage { get; set; }
        public string Obs { get; set; }
        public string Signature { get; set; }
        public string SignatureOffice { get; set; }
        public string Terms { get; set; }
        public string ReportSettings { get; set; }

        /// <summary>
        /// Starts the three required ids at -1 instead of the default 0; IDSerie stays null.
        /// </summary>
        public DocumentTypeLanguage()
        {
            this.IDDocumentTypeLanguage = -1;
            this.IDDocumentType = -1;
            this.IDLanguage = -1;
        }
    }
    
    [Table(Name = "Doc_Documento")]
    public class objDocument
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int DocumentoID { get; set; }

        public int TipoDocumentoID { get; set; }

        public int ClienteID { get; set; }

        public int IDEntity { get; set; }

        public int FornecedorID { get; set; }
        public int SerieID { get; set; }
        public int EstadoID { get; set; }
        public int IDIdioma { get; set; }
        public string Banco { get; set; }
        public string ContaTitular { get; set; }
        public string Conta { get; set; }
        public string NIB { get; set; }
        public string IBAN { get; set; }
        public string BIC { get; set; }
        public string Obs { get; set; }
        public string TextoAssinatura { get; set; }
        public string SignatureOffice { get; set; }
        public string Terms { get; set; }
        public string TermsTitle { get; set; }
        public int IDAccount { get; set; }
        public string ReportSettings { get; set; }

        //Para as moedas.
        [Column]
        public int MoedaId { get; set; }

        //Para as moedas.
        [Column]
        public decimal CambioEur { get; set; }

        /// <summary>
        /// The line and payment lists are not mapped columns; the constructor creates them so a new
        /// document has empty lists, not nulls.
        /// </summary>
        public List<objDocumentLine> lstDocumentLine { get; set; }
        public List<objDocumentPayment> lstDocumentPayment { get; set; }

        //Constructor.
        public objDocument()
        {
            lstDocumentLine = new List<objDocumentLine>();
            lstDocumentPayment = new List<objDocumentPayment>();
        }
    }
}
