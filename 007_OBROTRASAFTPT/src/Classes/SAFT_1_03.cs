using System;
using System.Xml.Serialization;

// SAF-T PT 1.03 (urn:OECD:StandardAuditFile-Tax:PT_1.03_01): the parts that the 1.03 builders and
// CreateFinalFile0103 use, in the element order of the format.
namespace OBROTRA.SAFTPT.Classes.SAFT_1_03
{
    [XmlType(AnonymousType = true, Namespace = SaftNamespace.PT0103)]
    [XmlRoot(Namespace = SaftNamespace.PT0103, IsNullable = false)]
    public class AuditFile
    {
        public Header Header { get; set; }
        public AuditFileMasterFiles MasterFiles { get; set; }
        public SourceDocuments SourceDocuments { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = SaftNamespace.PT0103)]
    public class AuditFileMasterFiles
    {
        [XmlElement("Customer")] public Customer[] Customer { get; set; }
        [XmlElement("Supplier")] public Supplier[] Supplier { get; set; }
        [XmlElement("Product")] public Product[] Product { get; set; }
        [XmlArrayItem("TaxTableEntry", IsNullable = false)] public TaxTableEntry[] TaxTable { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    [XmlRoot(Namespace = SaftNamespace.PT0103, IsNullable = false)]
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

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public enum TaxAccountingBasis { C, E, F, I, P, R, S, T }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class AddressStructurePT
    {
        public string AddressDetail { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class AddressStructure
    {
        public string AddressDetail { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class SupplierAddressStructure
    {
        public string AddressDetail { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class Customer
    {
        public string CustomerID { get; set; }
        public string AccountID { get; set; }
        public string CustomerTaxID { get; set; }
        public string CompanyName { get; set; }
        public string Contact { get; set; }
        public AddressStructure BillingAddress { get; set; }
        [XmlElement("ShipToAddress")] public AddressStructure[] ShipToAddress { get; set; }
        public string Telephone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
        [XmlElement(DataType = "integer")] public string SelfBillingIndicator { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class Supplier
    {
        public string SupplierID { get; set; }
        public string AccountID { get; set; }
        public string SupplierTaxID { get; set; }
        public string CompanyName { get; set; }
        public string Contact { get; set; }
        public SupplierAddressStructure BillingAddress { get; set; }
        [XmlElement("ShipFromAddress")] public SupplierAddressStructure[] ShipFromAddress { get; set; }
        public string Telephone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
        [XmlElement(DataType = "integer")] public string SelfBillingIndicator { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class Product
    {
        public ProductType ProductType { get; set; }
        public string ProductCode { get; set; }
        public string ProductGroup { get; set; }
        public string ProductDescription { get; set; }
        public string ProductNumberCode { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public enum ProductType { P, S, O, E, I }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class TaxTable
    {
        [XmlElement("TaxTableEntry")] public TaxTableEntry[] TaxTableEntry { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class TaxTableEntry
    {
        public TaxType TaxType { get; set; }
        public string TaxCountryRegion { get; set; }
        public string TaxCode { get; set; }
        public string Description { get; set; }
        [XmlElement("TaxPercentage", typeof(decimal)), XmlElement("TaxAmount", typeof(decimal)), XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore] public ItemChoiceType2 ItemElementName { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public enum TaxType { IVA, IS, NS }

    /// <summary>Tax of a payment line.</summary>
    [XmlType(Namespace = SaftNamespace.PT0103, IncludeInSchema = false)]
    public enum ItemChoiceType { TaxPercentage, TaxAmount }

    /// <summary>Tax of a sales invoice or work document line.</summary>
    [XmlType(Namespace = SaftNamespace.PT0103, IncludeInSchema = false)]
    public enum ItemChoiceType1 { TaxPercentage, TaxAmount }

    /// <summary>Tax table entry.</summary>
    [XmlType(Namespace = SaftNamespace.PT0103, IncludeInSchema = false)]
    public enum ItemChoiceType2 { TaxPercentage, TaxAmount }

    /// <summary>Sales invoice line amount.</summary>
    [XmlType(Namespace = SaftNamespace.PT0103, IncludeInSchema = false)]
    public enum ItemChoiceType5 { DebitAmount, CreditAmount }

    /// <summary>Customer or supplier of a stock movement.</summary>
    [XmlType(Namespace = SaftNamespace.PT0103, IncludeInSchema = false)]
    public enum ItemChoiceType6 { CustomerID, SupplierID }

    /// <summary>Stock movement line amount.</summary>
    [XmlType(Namespace = SaftNamespace.PT0103, IncludeInSchema = false)]
    public enum ItemChoiceType7 { DebitAmount, CreditAmount }

    /// <summary>Work document line amount.</summary>
    [XmlType(Namespace = SaftNamespace.PT0103, IncludeInSchema = false)]
    public enum ItemChoiceType8 { DebitAmount, CreditAmount }

    /// <summary>Payment line amount.</summary>
    [XmlType(Namespace = SaftNamespace.PT0103, IncludeInSchema = false)]
    public enum ItemChoiceType9 { DebitAmount, CreditAmount }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    [XmlRoot(Namespace = SaftNamespace.PT0103, IsNullable = false)]
    public class SourceDocuments
    {
        public SourceDocumentsSalesInvoices SalesInvoices { get; set; }
        public SourceDocumentsMovementOfGoods MovementOfGoods { get; set; }
        public SourceDocumentsWorkingDocuments WorkingDocuments { get; set; }
        public SourceDocumentsPayments Payments { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class SourceDocumentsSalesInvoices
    {
        [XmlElement(DataType = "nonNegativeInteger")] public string NumberOfEntries { get; set; }
        public decimal TotalDebit { get; set; }
        public decimal TotalCredit { get; set; }
        [XmlElement("Invoice")] public SourceDocumentsSalesInvoicesInvoice[] Invoice { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class SourceDocumentsSalesInvoicesInvoice
    {
        public string InvoiceNo { get; set; }
        public SourceDocumentsSalesInvoicesInvoiceDocumentStatus DocumentStatus { get; set; }
        public string Hash { get; set; }
        public string HashControl { get; set; }
        [XmlElement(DataType = "integer")] public string Period { get; set; }
        [XmlElement(DataType = "date")] public DateTime InvoiceDate { get; set; }
        public InvoiceType InvoiceType { get; set; }
        public SpecialRegimes SpecialRegimes { get; set; }
        public string SourceID { get; set; }
        public string EACCode { get; set; }
        public DateTime SystemEntryDate { get; set; }
        public string TransactionID { get; set; }
        public string CustomerID { get; set; }
        public ShippingPointStructure ShipTo { get; set; }
        public ShippingPointStructure ShipFrom { get; set; }
        public DateTime MovementEndTime { get; set; }
        [XmlIgnore] public bool MovementEndTimeSpecified { get; set; }
        public DateTime MovementStartTime { get; set; }
        [XmlIgnore] public bool MovementStartTimeSpecified { get; set; }
        [XmlElement("Line")] public SourceDocumentsSalesInvoicesInvoiceLine[] Line { get; set; }
        public SourceDocumentsSalesInvoicesInvoiceDocumentTotals DocumentTotals { get; set; }
        [XmlElement("WithholdingTax")] public WithholdingTax[] WithholdingTax { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class SourceDocumentsSalesInvoicesInvoiceDocumentStatus
    {
        public InvoiceStatus InvoiceStatus { get; set; }
        public DateTime InvoiceStatusDate { get; set; }
        public string Reason { get; set; }
        public string SourceID { get; set; }
        public SAFTPTSourceBilling SourceBilling { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public enum InvoiceStatus { N, S, A, R, F }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public enum InvoiceType { FT, FS, FR, ND, NC, VD, TV, TD, AA, DA }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public enum SAFTPTSourceBilling { P, I, M }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class SpecialRegimes
    {
        [XmlElement(DataType = "integer")] public string SelfBillingIndicator { get; set; }
        [XmlElement(DataType = "integer")] public string CashVATSchemeIndicator { get; set; }
        [XmlElement(DataType = "integer")] public string ThirdPartiesBillingIndicator { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class ShippingPointStructure
    {
        [XmlElement("DeliveryID")] public string[] DeliveryID { get; set; }
        [XmlElement(DataType = "date")] public DateTime DeliveryDate { get; set; }
        [XmlIgnore] public bool DeliveryDateSpecified { get; set; }
        public AddressStructure Address { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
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
        [XmlElement("References")] public References[] References { get; set; }
        public string Description { get; set; }
        [XmlElement("DebitAmount", typeof(decimal)), XmlElement("CreditAmount", typeof(decimal)), XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore] public ItemChoiceType5 ItemElementName { get; set; }
        public Tax Tax { get; set; }
        public string TaxExemptionReason { get; set; }
        public decimal SettlementAmount { get; set; }
        [XmlIgnore] public bool SettlementAmountSpecified { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class OrderReferences
    {
        public string OriginatingON { get; set; }
        [XmlElement(DataType = "date")] public DateTime OrderDate { get; set; }
        [XmlIgnore] public bool OrderDateSpecified { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class References
    {
        public string Reference { get; set; }
        public string Reason { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class Tax
    {
        public TaxType TaxType { get; set; }
        public string TaxCountryRegion { get; set; }
        public string TaxCode { get; set; }
        [XmlElement("TaxPercentage", typeof(decimal)), XmlElement("TaxAmount", typeof(decimal)), XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore] public ItemChoiceType1 ItemElementName { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class SourceDocumentsSalesInvoicesInvoiceDocumentTotals
    {
        public decimal TaxPayable { get; set; }
        public decimal NetTotal { get; set; }
        public decimal GrossTotal { get; set; }
        public Currency Currency { get; set; }
        [XmlElement("Settlement")] public Settlement[] Settlement { get; set; }
        [XmlElement("Payment")] public PaymentMethod[] Payment { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class Currency
    {
        public string CurrencyCode { get; set; }
        public decimal CurrencyAmount { get; set; }
        public decimal ExchangeRate { get; set; }
        [XmlIgnore] public bool ExchangeRateSpecified { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class Settlement
    {
        public string SettlementDiscount { get; set; }
        public decimal SettlementAmount { get; set; }
        [XmlIgnore] public bool SettlementAmountSpecified { get; set; }
        [XmlElement(DataType = "date")] public DateTime SettlementDate { get; set; }
        [XmlIgnore] public bool SettlementDateSpecified { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class PaymentMethod
    {
        public PaymentMechanism PaymentMechanism { get; set; }
        public decimal PaymentAmount { get; set; }
        [XmlElement(DataType = "date")] public DateTime PaymentDate { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public enum PaymentMechanism { CC, CD, CH, CO, CS, DE, LC, MB, NU, OU, PR, TB, TR }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class WithholdingTax
    {
        public WithholdingTaxType WithholdingTaxType { get; set; }
        [XmlIgnore] public bool WithholdingTaxTypeSpecified { get; set; }
        public string WithholdingTaxDescription { get; set; }
        public decimal WithholdingTaxAmount { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public enum WithholdingTaxType { IRS, IRC, IS }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class SourceDocumentsMovementOfGoods
    {
        [XmlElement(DataType = "nonNegativeInteger")] public string NumberOfMovementLines { get; set; }
        public decimal TotalQuantityIssued { get; set; }
        [XmlElement("StockMovement")] public SourceDocumentsMovementOfGoodsStockMovement[] StockMovement { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class SourceDocumentsMovementOfGoodsStockMovement
    {
        public string DocumentNumber { get; set; }
        public SourceDocumentsMovementOfGoodsStockMovementDocumentStatus DocumentStatus { get; set; }
        public string Hash { get; set; }
        public string HashControl { get; set; }
        [XmlElement(DataType = "integer")] public string Period { get; set; }
        [XmlElement(DataType = "date")] public DateTime MovementDate { get; set; }
        public MovementType MovementType { get; set; }
        public DateTime SystemEntryDate { get; set; }
        public string TransactionID { get; set; }
        [XmlElement("CustomerID", typeof(string)), XmlElement("SupplierID", typeof(string)), XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType6 ItemElementName { get; set; }
        public string SourceID { get; set; }
        public string EACCode { get; set; }
        public string MovementComments { get; set; }
        public ShippingPointStructure ShipTo { get; set; }
        public ShippingPointStructure ShipFrom { get; set; }
        public DateTime MovementEndTime { get; set; }
        [XmlIgnore] public bool MovementEndTimeSpecified { get; set; }
        public DateTime MovementStartTime { get; set; }
        public string ATDocCodeID { get; set; }
        [XmlElement("Line")] public SourceDocumentsMovementOfGoodsStockMovementLine[] Line { get; set; }
        public SourceDocumentsMovementOfGoodsStockMovementDocumentTotals DocumentTotals { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class SourceDocumentsMovementOfGoodsStockMovementDocumentStatus
    {
        public MovementStatus MovementStatus { get; set; }
        public DateTime MovementStatusDate { get; set; }
        public string Reason { get; set; }
        public string SourceID { get; set; }
        public SAFTPTSourceBilling SourceBilling { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public enum MovementStatus { N, T, A, F, R }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public enum MovementType { GR, GT, GA, GC, GD }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class SourceDocumentsMovementOfGoodsStockMovementLine
    {
        [XmlElement(DataType = "integer")] public string LineNumber { get; set; }
        [XmlElement("OrderReferences")] public OrderReferences[] OrderReferences { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        public decimal Quantity { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal UnitPrice { get; set; }
        public string Description { get; set; }
        [XmlElement("DebitAmount", typeof(decimal)), XmlElement("CreditAmount", typeof(decimal)), XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore] public ItemChoiceType7 ItemElementName { get; set; }
        public MovementTax Tax { get; set; }
        public string TaxExemptionReason { get; set; }
        public decimal SettlementAmount { get; set; }
        [XmlIgnore] public bool SettlementAmountSpecified { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class MovementTax
    {
        public SAFTPTMovementTaxType TaxType { get; set; }
        public string TaxCountryRegion { get; set; }
        public string TaxCode { get; set; }
        public decimal TaxPercentage { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public enum SAFTPTMovementTaxType { IVA, NS }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class SourceDocumentsMovementOfGoodsStockMovementDocumentTotals
    {
        public decimal TaxPayable { get; set; }
        public decimal NetTotal { get; set; }
        public decimal GrossTotal { get; set; }
        public Currency Currency { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class SourceDocumentsWorkingDocuments
    {
        [XmlElement(DataType = "nonNegativeInteger")] public string NumberOfEntries { get; set; }
        public decimal TotalDebit { get; set; }
        public decimal TotalCredit { get; set; }
        [XmlElement("WorkDocument")] public SourceDocumentsWorkingDocumentsWorkDocument[] WorkDocument { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class SourceDocumentsWorkingDocumentsWorkDocument
    {
        public string DocumentNumber { get; set; }
        public SourceDocumentsWorkingDocumentsWorkDocumentDocumentStatus DocumentStatus { get; set; }
        public string Hash { get; set; }
        public string HashControl { get; set; }
        [XmlElement(DataType = "integer")] public string Period { get; set; }
        [XmlElement(DataType = "date")] public DateTime WorkDate { get; set; }
        public WorkType WorkType { get; set; }
        public string SourceID { get; set; }
        public string EACCode { get; set; }
        public DateTime SystemEntryDate { get; set; }
        public string CustomerID { get; set; }
        [XmlElement("Line")] public SourceDocumentsWorkingDocumentsWorkDocumentLine[] Line { get; set; }
        public SourceDocumentsWorkingDocumentsWorkDocumentDocumentTotals DocumentTotals { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class SourceDocumentsWorkingDocumentsWorkDocumentDocumentStatus
    {
        public WorkStatus WorkStatus { get; set; }
        public DateTime WorkStatusDate { get; set; }
        public string Reason { get; set; }
        public string SourceID { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public enum WorkStatus { N, A, F }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public enum WorkType { CM, CC, FC, FO, NE, OU, OR, PF, DC, RP, RE, CS, LD, RA }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class SourceDocumentsWorkingDocumentsWorkDocumentLine
    {
        [XmlElement(DataType = "integer")] public string LineNumber { get; set; }
        [XmlElement("OrderReferences")] public OrderReferences[] OrderReferences { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        public decimal Quantity { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal UnitPrice { get; set; }
        [XmlElement(DataType = "date")] public DateTime TaxPointDate { get; set; }
        public string Description { get; set; }
        [XmlElement("DebitAmount", typeof(decimal)), XmlElement("CreditAmount", typeof(decimal)), XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore] public ItemChoiceType8 ItemElementName { get; set; }
        public Tax Tax { get; set; }
        public string TaxExemptionReason { get; set; }
        public decimal SettlementAmount { get; set; }
        [XmlIgnore] public bool SettlementAmountSpecified { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class SourceDocumentsWorkingDocumentsWorkDocumentDocumentTotals
    {
        public decimal TaxPayable { get; set; }
        public decimal NetTotal { get; set; }
        public decimal GrossTotal { get; set; }
        public Currency Currency { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class SourceDocumentsPayments
    {
        [XmlElement(DataType = "nonNegativeInteger")] public string NumberOfEntries { get; set; }
        public decimal TotalDebit { get; set; }
        public decimal TotalCredit { get; set; }
        [XmlElement("Payment")] public SourceDocumentsPaymentsPayment[] Payment { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class SourceDocumentsPaymentsPayment
    {
        public string PaymentRefNo { get; set; }
        [XmlElement(DataType = "integer")] public string Period { get; set; }
        [XmlElement(DataType = "date")] public DateTime TransactionDate { get; set; }
        public SAFTPTPaymentType PaymentType { get; set; }
        public string SystemID { get; set; }
        public SourceDocumentsPaymentsPaymentDocumentStatus DocumentStatus { get; set; }
        [XmlElement("PaymentMethod")] public PaymentMethod[] PaymentMethod { get; set; }
        public string SourceID { get; set; }
        public DateTime SystemEntryDate { get; set; }
        public string CustomerID { get; set; }
        [XmlElement("Line")] public SourceDocumentsPaymentsPaymentLine[] Line { get; set; }
        public SourceDocumentsPaymentsPaymentDocumentTotals DocumentTotals { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public enum SAFTPTPaymentType { RC, RG }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class SourceDocumentsPaymentsPaymentDocumentStatus
    {
        public PaymentStatus PaymentStatus { get; set; }
        public DateTime PaymentStatusDate { get; set; }
        public string Reason { get; set; }
        public string SourceID { get; set; }
        public SAFTPTSourcePayment SourcePayment { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public enum PaymentStatus { N, A }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public enum SAFTPTSourcePayment { P, I, M }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class SourceDocumentsPaymentsPaymentLine
    {
        [XmlElement(DataType = "integer")] public string LineNumber { get; set; }
        [XmlElement("SourceDocumentID")] public SourceDocumentsPaymentsPaymentLineSourceDocumentID[] SourceDocumentID { get; set; }
        public decimal SettlementAmount { get; set; }
        [XmlIgnore] public bool SettlementAmountSpecified { get; set; }
        [XmlElement("DebitAmount", typeof(decimal)), XmlElement("CreditAmount", typeof(decimal)), XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore] public ItemChoiceType9 ItemElementName { get; set; }
        public PaymentTax Tax { get; set; }
        public string TaxExemptionReason { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class SourceDocumentsPaymentsPaymentLineSourceDocumentID
    {
        public string OriginatingON { get; set; }
        [XmlElement(DataType = "date")] public DateTime InvoiceDate { get; set; }
        public string Description { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class PaymentTax
    {
        public TaxType TaxType { get; set; }
        public string TaxCountryRegion { get; set; }
        public string TaxCode { get; set; }
        [XmlElement("TaxPercentage", typeof(decimal)), XmlElement("TaxAmount", typeof(decimal)), XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore] public ItemChoiceType ItemElementName { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.PT0103)]
    public class SourceDocumentsPaymentsPaymentDocumentTotals
    {
        public decimal TaxPayable { get; set; }
        public decimal NetTotal { get; set; }
        public decimal GrossTotal { get; set; }
        public Currency Currency { get; set; }
    }
}
