/*
 * Holds one tax region with its ID, description and TaxCountryRegion code.
 */
namespace OBROTRA.BusinessObjects.Iva
{
    public class objTaxRegion
    {
        public int IDIVARegiao { get; set; }
        public string Descricao { get; set; }
        public string TaxCountryRegion { get; set; }
    }
}
