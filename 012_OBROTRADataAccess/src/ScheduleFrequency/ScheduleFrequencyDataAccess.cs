/*
 * Lists schedule frequencies and schedule days through stored procedures, with the default
 * database cached statically from DBKSIInstance. The day list passes cultureKey to the procedure
 * as @CultureKey. Both results come back buffered as DataSets through SQLExecuteDataSet, and each
 * parameterless overload forwards to the overload that takes a Database.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.ScheduleFrequency
{
    public class ScheduleFrequencyDataAccess : BaseDataAccess
    {
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        public static DataSet GetAllScheduleFrequency()
        {
            return GetAllScheduleFrequency(_dbOBROTRA);
        }
        public static DataSet GetAllScheduleFrequency(Database db)
        {
            DbCommand c = db.GetStoredProcCommand("spScheduleFrequencyGetAll");
            return SQLExecuteDataSet(db, c);
        }

        public static DataSet GetAllDays(string cultureKey)
        {
            return GetAllDays(_dbOBROTRA, cultureKey);
        }
        public static DataSet GetAllDays(Database db, string cultureKey)
        {
            DbCommand c = db.GetStoredProcCommand("spScheduleDayGetAll");
            SPAddInParameter(db, c, "@CultureKey", cultureKey);
            return SQLExecuteDataSet(db, c);
        }
    }
}
