/*
 * Holds one tax type with its ID, description and TaxCode.
 */
namespace OBROTRA.BusinessObjects.Iva
{
    public class objTaxType
    {
        public int IDIvaTipo { get; set; }
        public string Descricao { get; set; }
        public string TaxCode { get; set; }
    }
}
