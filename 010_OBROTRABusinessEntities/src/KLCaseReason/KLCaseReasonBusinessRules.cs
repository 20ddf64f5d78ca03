/*
 * Returns every KL case reason row exactly as KLCaseReasonDataAccess.GetAll provides it, with no
 * translation.
 */
using System.Data;
using OBROTRA.DataAccess.KLCaseReason;

namespace OBROTRA.BusinessEntities.KLCaseReason
{
    public class KLCaseReasonBusinessRules
    {
        public static DataSet GetAll()
        {
            DataSet ds = OBROTRA.DataAccess.KLCaseReason.KLCaseReasonDataAccess.GetAll();

            return ds;
        }
    }
}
