/*
 * Returns the product group DataSet directly from GroupDataAccess.GetAll.
 */
using System.Data;
using OBROTRA.DataAccess.Produto;

namespace OBROTRA.BusinessEntities.Produto
{
    public class GroupBusinessRules
    {
        public static DataSet GetAll()
        {
            return GroupDataAccess.GetAll();
        }
    }
}
