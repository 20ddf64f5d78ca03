/*
 * Returns every product classification as a list, unchanged from ProductClassificationDataAccess,
 * with no filtering.
 */
using System.Collections.Generic;
using OBROTRA.BusinessObjects.ProductClassification;
using OBROTRA.DataAccess.ProductClassification;


namespace OBROTRA.BusinessEntities.ProductClassification
{
    public class ProductClassificationBusinessRules
    {
        public static List<objProductClassification> GetAll()
        {
            return ProductClassificationDataAccess.GetAll();
        }
        
    }
}
