/*
 * Returns the schedule frequencies after running them through DBUtils.DSTranslate, and returns the
 * day list for a culture key.
 */
using System.Data;
using OBROTRA.DataAccess.ScheduleFrequency;

namespace OBROTRA.BusinessEntities.ScheduleFrequency
{
    public class ScheduleFrequencyBusinessRules : BaseBusinessRules
    {
        public static DataSet GetAllScheduleFrequency()
        {
            var results = ScheduleFrequencyDataAccess.GetAllScheduleFrequency();

            // Unlike the invoice type call, this passes the first table's own name plus an ID
            // column and a text column.
            Util.DBUtils.DSTranslate(results, results.Tables[0].TableName, "IDScheduleFrequency", "ScheduleFrequency");

            return results;
        }

        public static DataSet GetAllDays(string cultureKey)
        {
            return ScheduleFrequencyDataAccess.GetAllDays(cultureKey);
        }
    }
}
