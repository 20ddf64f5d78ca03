/*
 * Returns every product category as a list, unchanged from ProductCategoryDataAccess, with no
 * filtering.
 */
using System.Collections.Generic;
using OBROTRA.BusinessObjects.ProductCategory;
using OBROTRA.DataAccess.ProductCategory;

namespace OBROTRA.BusinessEntities.ProductCategory
{
    public class ProductCategoryBusinessRules
    {
        public static List<objProductCategory> GetAll()
        {
            return ProductCategoryDataAccess.GetAll();
        }
        
    }
}
