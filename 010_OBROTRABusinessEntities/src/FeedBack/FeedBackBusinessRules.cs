/*
 * Hands a feedback object unchanged to the data-access layer for insertion, applying no checks of
 * its own.
 */
using OBROTRA.BusinessObjects;
using OBROTRA.DataAccess.FeedBack;
using OBROTRA.BusinessObjects.FeedBack;

namespace OBROTRA.BusinessEntities.FeedBack
{
    public class FeedBackBusinessRules
    {
        public static void InsertFeedBack(objFeedBack oFeedBack)
        {
            FeedBackDataAccess.InsertFeedBack(oFeedBack);
        }
    }
}
