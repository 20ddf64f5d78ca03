/*
 * Holds one amount line with its tax details, with every value kept as a string.
 */
namespace OBROTRA.BusinessObjects.Document
{
    public class DocumentLine
    {
        /// <summary>
        /// Amounts and tax values are strings, so any arithmetic needs parsing first.
        /// </summary>
        public string AmountItemValue { get; set; }
        public string AmountItemName { get; set; }
        public string TaxType { get; set; }
        public string TaxItemValue { get; set; }
        public string TaxCountryRegion { get; set; }
        public string TaxExemptionReason { get; set; }
    }
}
