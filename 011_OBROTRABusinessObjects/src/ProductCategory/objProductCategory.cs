/*
 * Plain data object pairing a product category ID with its Description and Code.
 */
namespace OBROTRA.BusinessObjects.ProductCategory
{
    public class objProductCategory
    {
        public int IDProductCategory { get; set; }
        public string Description { get; set; }
        public string Code { get; set; }
    }
}
