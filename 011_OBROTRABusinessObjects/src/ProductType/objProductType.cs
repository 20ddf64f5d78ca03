/*
 * Plain data object pairing a ProTipoID with its Descricao text.
 */
namespace OBROTRA.BusinessObjects.ProductType
{
    public class objProductType
    {
        public int ProTipoID { get; set; }
        public string Descricao { get; set; }
    }
}
