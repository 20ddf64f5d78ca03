/*
 * Returns all family rows as an untyped DataSet, straight from FamilyDataAccess.
 */
using System.Data;
using OBROTRA.DataAccess.Family;

namespace OBROTRA.BusinessEntities.Family
{
    public class FamilyBusinessRules
    {
        public static DataSet GetAll()
        {
            return FamilyDataAccess.GetAll();
        }
    }
}
