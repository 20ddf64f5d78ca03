using OBROTRA.BusinessObjects.WorkFlow;
using OBROTRA.DataAccess.WorkFlow;
using OBROTRA.BusinessObjects.ResultMessages;

using OBROTRA.BusinessObjects.WordReport;
using OBROTRA.DataAccess.WordReport;
using KSISPSUtil;

namespace OBROTRA.BusinessEntities.WordReport
{
    /// <summary>
    /// Holds no rules; only the default constructor is defined.
    /// </summary>
    public class WordReportBusinessRules
    {
        public WordReportBusinessRules() { }
    }
}
