/*
 * Returns every insurance product as a DataSet straight from InsuranceProductDataAccess, with no
 * filtering or shaping.
 */
using OBROTRA.DataAccess.Insurance;
using OBROTRA.Util;
using System.Data;

namespace OBROTRA.BusinessEntities.Insurance
{
    public class InsuranceProductBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Gets all insurance products.
        /// </summary>
        /// <returns>All records.</returns>
        public static DataSet GetAll()
        {
            return InsuranceProductDataAccess.GetAll();
        }
    }
}
