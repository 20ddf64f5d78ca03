/*
 * Returns all subfamily rows as an untyped DataSet, straight from SubFamilyDataAccess.
 */
using System.Data;
using OBROTRA.DataAccess.SubFamily;

namespace OBROTRA.BusinessEntities.SubFamily
{
    public class SubFamilyBusinessRules
    {
        public static DataSet GetAll()
        {
            return SubFamilyDataAccess.GetAll();
        }
    }
}
