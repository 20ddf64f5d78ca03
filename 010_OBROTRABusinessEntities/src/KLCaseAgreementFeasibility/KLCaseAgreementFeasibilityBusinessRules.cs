/*
 * Returns all agreement feasibility rows after DBUtils.DSTranslate processes the
 * KLCaseAgreementFeasibility table and column, so callers get the translated DataSet rather than
 * the raw one.
 */
using System.Data;
using OBROTRA.DataAccess.KLCaseAgreementFeasibility;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.KLCaseAgreementFeasibility
{
    public class KLCaseAgreementFeasibilityBusinessRules : BaseBusinessRules
    {
        public static DataSet GetAll()
        {
            DataSet ds = KLCaseAgreementFeasibilityDataAccess.GetAll();

            return DBUtils.DSTranslate(ds, "KLCaseAgreementFeasibility", "KLCaseAgreementFeasibility");
        }
    }
}
