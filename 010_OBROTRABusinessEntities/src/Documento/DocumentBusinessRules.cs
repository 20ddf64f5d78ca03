using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessEntities.Documento
{
    /// <summary>
    /// Document rules that the obsolete DocumentoBusinessRules points to.
    /// </summary>
    public class DocumentBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// True for the document types that settle money when issued (receipts, invoice-receipts,
        /// cash sales, simplified invoices and payments), whose payments and amount in words are
        /// stored with the document.
        /// </summary>
        public static bool DocumentAllowPayments(EnumDocumentType documentType)
        {
            switch (documentType)
            {
                case EnumDocumentType.Receipt:
                case EnumDocumentType.InvoiceReceipt:
                case EnumDocumentType.SaleInvoice:
                case EnumDocumentType.InvoiceSimplified:
                case EnumDocumentType.Payment:
                case EnumDocumentType.SupplierInvoiceReceipt:
                case EnumDocumentType.SupplierSaleInvoice:
                case EnumDocumentType.ReceiptInAdvance:
                case EnumDocumentType.DischargeReceipt:
                case EnumDocumentType.PaymentToCustomer:
                    return true;
                default:
                    return false;
            }
        }
    }
}
