/*
 * Returns the product family DataSet directly from FamilyDataAccess.GetAll.
 */
using System.Data;
using OBROTRA.DataAccess.Produto;

namespace OBROTRA.BusinessEntities.Produto
{
    public class FamilyBusinessRules
    {
        public static DataSet GetAll()
        {
            return FamilyDataAccess.GetAll();
        }
    }
}
