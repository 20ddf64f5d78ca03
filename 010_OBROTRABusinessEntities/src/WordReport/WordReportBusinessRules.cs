/*
 * Declares an empty WordReportBusinessRules class with only a parameterless constructor.
 */
using OBROTRA.BusinessObjects.WorkFlow;
using OBROTRA.DataAccess.WorkFlow;

using OBROTRA.BusinessObjects.WordReport;

namespace OBROTRA.BusinessEntities.WordReport
{
    public class WordReportBusinessRules
    {
        public WordReportBusinessRules() { }
    }
}
