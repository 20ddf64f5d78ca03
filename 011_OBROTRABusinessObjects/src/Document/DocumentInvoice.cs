/*
 * Holds the header values of one invoice in plain settable properties. The totals and tax amount
 * are kept as strings.
 */
namespace OBROTRA.BusinessObjects.Document
{
    using System;

    public class DocumentInvoice
    {
        public string NIFEmitente { get; set; }
        public string NIFAdquirente { get; set; }

        public int DocumentoID { get; set; }
        public string invoiceNo { get; set; }
        public string InvoiceStatus { get; set; }
        /// <summary>
        /// Period is a plain int and nothing here checks its range.
        /// </summary>
        public int Period { get; set; }
        /// <summary>
        /// InvoiceDate is a non-nullable DateTime, so an unset date reads as DateTime.MinValue, not
        /// null.
        /// </summary>
        public DateTime InvoiceDate { get; set; }
        public string InvoiceType { get; set; }
        public string TaxIDCountry { get; set; }
        /// <summary>
        /// TaxPayable and the totals below are strings, so code that adds or compares them has to
        /// parse them first, and no format is enforced here.
        /// </summary>
        public string TaxPayable { get; set; }
        public string NetTotal { get; set; }
        public string GrossTotal { get; set; }
        public string TotalCredit { get; set; }
        public string TotalDebit { get; set; }
    }
}
