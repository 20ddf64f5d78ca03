/*
 * Returns every product type as a list, unchanged from ProductTypeDataAccess, with no filtering.
 */
using System.Collections.Generic;
using OBROTRA.BusinessObjects.ProductType;
using OBROTRA.DataAccess.ProductType;

namespace OBROTRA.BusinessEntities.ProductType
{
    public class ProductTypeBusinessRules
    {
        public static List<objProductType> GetAll()
        {
            return ProductTypeDataAccess.GetAll();
        }
       
    }
}
