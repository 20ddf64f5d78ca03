using System;
using System.Xml.Serialization;

// Stock file 1.2 (urn:StockFile:PT_1_02): the inventory file that BuildXMLInventory writes.
namespace OBROTRA.SAFTPT.Classes.Stock_1_2
{
    [XmlType(AnonymousType = true, Namespace = SaftNamespace.Stock0102)]
    [XmlRoot(Namespace = SaftNamespace.Stock0102, IsNullable = false)]
    public class StockFile
    {
        public StockHeader StockHeader { get; set; }
        [XmlElement("Stock")] public Stock[] Stock { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.Stock0102)]
    public class StockHeader
    {
        public string FileVersion { get; set; }
        public string TaxRegistrationNumber { get; set; }
        [XmlElement(DataType = "integer")] public string FiscalYear { get; set; }
        [XmlElement(DataType = "date")] public DateTime EndDate { get; set; }
        public bool NoStock { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.Stock0102)]
    public class Stock
    {
        public ProductCategory ProductCategory { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        public string ProductNumberCode { get; set; }
        public decimal ClosingStockQuantity { get; set; }
        public string UnitOfMeasure { get; set; }
    }

    [XmlType(Namespace = SaftNamespace.Stock0102)]
    public enum ProductCategory { M, P, A, S, T, B }
}
