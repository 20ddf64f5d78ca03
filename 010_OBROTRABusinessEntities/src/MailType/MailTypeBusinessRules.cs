/*
 * Returns the MailType data set from MailTypeDataAccess unchanged.
 */
using System.Data;
using OBROTRA.DataAccess.MailType;

namespace OBROTRA.BusinessEntities.MailType
{
    public class MailTypeBusinessRules : BaseBusinessRules
    {
        public static DataSet GetAllMailType()
        {
            return MailTypeDataAccess.GetAllMailType();
        }
    }
}
