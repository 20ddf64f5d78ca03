/*
 * Exposes two static pass-through calls to KConsoleDataAccess: one checks whether the KConsole
 * database exists, and one inserts a deadline as a task.
 */
using OBROTRA.DataAccess.KConsole;
using OBROTRA.BusinessObjects.Deadline;

namespace OBROTRA.BusinessEntities.KConsole
{
    public class KConsoleBusinessRules : BaseBusinessRules
    {
        public static bool ExistsKConsoleDB()
        {
            return KConsoleDataAccess.ExistsKConsoleDB();
        }

        public static void InsertTask(objDeadline myDeadline)
        {
            KConsoleDataAccess.InsertTask(myDeadline);
        }
    }
}
