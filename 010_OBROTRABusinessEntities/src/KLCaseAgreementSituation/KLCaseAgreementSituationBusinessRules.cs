/*
 * Returns all agreement situation rows after passing them through DBUtils.DSTranslate on the
 * KLCaseAgreementSituation table and column.
 */
using System.Data;
using OBROTRA.Util;
using OBROTRA.DataAccess.KLCaseAgreementSituation;

namespace OBROTRA.BusinessEntities.KLCaseAgreementSituation
{
    public class KLCaseAgreementSituationBusinessRules : BaseBusinessRules
    {
        public static DataSet GetAll()
        {
            DataSet ds = KLCaseAgreementSituationDataAccess.GetAll();

            return DBUtils.DSTranslate(ds, "KLCaseAgreementSituation", "KLCaseAgreementSituation");
        }
    }
}
