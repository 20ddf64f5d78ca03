using System;
using System.Xml.Serialization;

// SAF-T PT 1.01 (urn:OECD:StandardAuditFile-Tax:PT_1.01_01): the parts of the audit file that the
// 1.01 builders (BuildXMLHeader/Customers/Suppliers/Tax/Product/SalesInvoices) and CreateFinalFile0101
// fill, in the element order of the format.
namespace OBROTRA.SAFTPT.Classes
{
    internal static class SaftNamespace
    {
        internal const string PT0101 = "urn:OECD:StandardAuditFile-Tax:PT_1.01_01";
        internal const string PT0102 = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01";
        internal const string PT0103 = "urn:OECD:StandardAuditFile-Tax:PT_1.03_01";
        internal const string Stock0102 = "urn:StockFile:PT_1_02";
    }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    [XmlRoot(Namespace = SaftNamespace.PT0101, IsNullable = false)]
    public class Header
    {
        public string AuditFileVersion { get; set; }
        public string CompanyID { get; set; }
        public string TaxRegistrationNumber { get; set; }
        public TaxAccountingBasis TaxAccountingBasis { get; set; }
        public string CompanyName { get; set; }
        public AddressStructurePT CompanyAddress { get; set; }
        [XmlElement(DataType = "integer")] public string FiscalYear { get; set; }
        [XmlElement(DataType = "date")] public DateTime StartDate { get; set; }
        [XmlElement(DataType = "date")] public DateTime EndDate { get; set; }
        public string CurrencyCode { get; set; }
        [XmlElement(DataType = "date")] public DateTime DateCreated { get; set; }
        public string TaxEntity { get; set; }
        public string ProductCompanyTaxID { get; set; }
        public string SoftwareCertificateNumber { get; set; }
        public string ProductID { get; set; }
        public string ProductVersion { get; set; }
        public string Telephone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    public enum TaxAccountingBasis { C, E, F, I, P, R, S, T }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    public class AddressStructurePT
    {
        public string AddressDetail { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    public class AddressStructure
    {
        public string AddressDetail { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    public class SupplierAddressStructure
    {
        public string AddressDetail { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    public class Customer
    {
        public string CustomerID { get; set; }
        public string AccountID { get; set; }
        public string CustomerTaxID { get; set; }
        public string CompanyName { get; set; }
        public string Contact { get; set; }
        public AddressStructure BillingAddress { get; set; }
        public AddressStructure ShipToAddress { get; set; }
        public string Telephone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
        [XmlElement(DataType = "integer")] public string SelfBillingIndicator { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    public class Supplier
    {
        public string SupplierID { get; set; }
        public string AccountID { get; set; }
        public string SupplierTaxID { get; set; }
        public string CompanyName { get; set; }
        public string Contact { get; set; }
        public SupplierAddressStructure BillingAddress { get; set; }
        public SupplierAddressStructure ShipFromAddress { get; set; }
        public string Telephone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
        [XmlElement(DataType = "integer")] public string SelfBillingIndicator { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    public class Product
    {
        public ProductType ProductType { get; set; }
        public string ProductCode { get; set; }
        public string ProductGroup { get; set; }
        public string ProductDescription { get; set; }
        public string ProductNumberCode { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    public enum ProductType { P, S, O, E, I }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    public class TaxTable
    {
        [XmlElement("TaxTableEntry")] public TaxTableEntry[] TaxTableEntry { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    public class TaxTableEntry
    {
        public TaxType TaxType { get; set; }
        public string TaxCountryRegion { get; set; }
        public string TaxCode { get; set; }
        public string Description { get; set; }
        [XmlElement("TaxPercentage", typeof(decimal)), XmlElement("TaxAmount", typeof(decimal)), XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore] public ItemChoiceType ItemElementName { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    public enum TaxType { IVA, IS, NS }

    [XmlType(Namespace = SaftNamespace.PT0101, IncludeInSchema = false)]
    public enum ItemChoiceType { TaxPercentage, TaxAmount }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    public class GeneralLedger
    {
        public string AccountID { get; set; }
        public string AccountDescription { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    public class GeneralLedgerEntries
    {
        public string NumberOfEntries { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    [XmlRoot(Namespace = SaftNamespace.PT0101, IsNullable = false)]
    public class SourceDocuments
    {
        public SourceDocumentsSalesInvoices SalesInvoices { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    public class SourceDocumentsSalesInvoices
    {
        [XmlElement(DataType = "nonNegativeInteger")] public string NumberOfEntries { get; set; }
        public decimal TotalDebit { get; set; }
        public decimal TotalCredit { get; set; }
        [XmlElement("Invoice")] public SourceDocumentsSalesInvoicesInvoice[] Invoice { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    public class SourceDocumentsSalesInvoicesInvoice
    {
        public string InvoiceNo { get; set; }
        public InvoiceStatus InvoiceStatus { get; set; }
        public string Hash { get; set; }
        public string HashControl { get; set; }
        [XmlElement(DataType = "integer")] public string Period { get; set; }
        [XmlElement(DataType = "date")] public DateTime InvoiceDate { get; set; }
        public InvoiceType InvoiceType { get; set; }
        [XmlElement(DataType = "integer")] public string SelfBillingIndicator { get; set; }
        public DateTime SystemEntryDate { get; set; }
        public string TransactionID { get; set; }
        public string CustomerID { get; set; }
        [XmlElement("Line")] public SourceDocumentsSalesInvoicesInvoiceLine[] Line { get; set; }
        public SourceDocumentsSalesInvoicesInvoiceDocumentTotals DocumentTotals { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    public enum InvoiceStatus { N, S, A, R, F }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    public enum InvoiceType { FT, FS, FR, ND, NC, VD, TV, TD, AA, DA }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    public class SourceDocumentsSalesInvoicesInvoiceLine
    {
        [XmlElement(DataType = "integer")] public string LineNumber { get; set; }
        [XmlElement("OrderReferences")] public OrderReferences[] OrderReferences { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        public decimal Quantity { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal UnitPrice { get; set; }
        [XmlElement(DataType = "date")] public DateTime TaxPointDate { get; set; }
        public References References { get; set; }
        public string Description { get; set; }
        [XmlElement("DebitAmount", typeof(decimal)), XmlElement("CreditAmount", typeof(decimal)), XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore] public ItemChoiceType2 ItemElementName { get; set; }
        public Tax Tax { get; set; }
        public string TaxExemptionReason { get; set; }
        public decimal SettlementAmount { get; set; }
        [XmlIgnore] public bool SettlementAmountSpecified { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0101, IncludeInSchema = false)]
    public enum ItemChoiceType2 { DebitAmount, CreditAmount }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    public class OrderReferences
    {
        public string OriginatingON { get; set; }
        [XmlElement(DataType = "date")] public DateTime OrderDate { get; set; }
        [XmlIgnore] public bool OrderDateSpecified { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = SaftNamespace.PT0101)]
    public class CreditNote
    {
        public string Reference { get; set; }
        public string Reason { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    public class Tax
    {
        public TaxType TaxType { get; set; }
        public string TaxCountryRegion { get; set; }
        public string TaxCode { get; set; }
        [XmlElement("TaxPercentage", typeof(decimal)), XmlElement("TaxAmount", typeof(decimal)), XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore] public ItemChoiceType3 ItemElementName { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0101, IncludeInSchema = false)]
    public enum ItemChoiceType3 { TaxPercentage, TaxAmount }

    [XmlType(Namespace = SaftNamespace.PT0101, IncludeInSchema = false)]
    public enum ItemChoiceType4 { CurrencyDebitAmount, CurrencyCreditAmount }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    public class SourceDocumentsSalesInvoicesInvoiceDocumentTotals
    {
        public decimal TaxPayable { get; set; }
        public decimal NetTotal { get; set; }
        public decimal GrossTotal { get; set; }
        public Currency Currency { get; set; }
        public Settlement Settlement { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0101)]
    public enum PaymentMechanism { CC, CD, CH, CO, CS, DE, LC, MB, NU, OU, PR, TB }
}
