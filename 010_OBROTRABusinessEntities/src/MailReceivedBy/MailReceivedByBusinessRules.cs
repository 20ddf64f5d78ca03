/*
 * Fetches the MailReceivedBy data set and passes it through DBUtils.dsDataTranslate under the name
 * MailReceivedBy before returning it.
 */
using System.Data;
using OBROTRA.DataAccess.MailReceivedBy;
using OBROTRA.Util;


namespace OBROTRA.BusinessEntities.MailReceivedBy
{
    public class MailReceivedByBusinessRules : BaseBusinessRules
    {
        public static DataSet GetAllMailReceivedBy()
        {
            return DBUtils.dsDataTranslate(MailReceivedByDataAccess.GetAllMailReceivedBy(), "MailReceivedBy");
        }
    }
}
