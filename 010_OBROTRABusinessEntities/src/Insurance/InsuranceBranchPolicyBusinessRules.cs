using OBROTRA.DataAccess.Insurance;
using OBROTRA.Util;
using System.Data;

namespace OBROTRA.BusinessEntities.Insurance
{
    public class InsuranceBranchPolicyBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Gets all insurance branch policies.
        /// </summary>
        /// <returns>All records.</returns>
        public static DataSet GetAll()
        {
            // Returns the data-layer DataSet unchanged.
            return InsuranceBranchPolicyDataAccess.GetAll();
        }
    }
}
