namespace OBROTRA.DataAccess.KConsole {
    using System;
    using System.Text;
    using OBROTRA.BusinessObjects.Deadline;
    using OBROTRA.Util;

    public class KConsoleDataAccess : BaseDataAccess {
        private static Microsoft.Practices.EnterpriseLibrary.Data.Database _dbOBROTRA = OBROTRA.Util.ConnectionManager.GetInstance().DBKSIInstance();
        private static Microsoft.Practices.EnterpriseLibrary.Data.Database _dbKConsole = OBROTRA.Util.ConnectionManager.GetInstance().DBKConsoleInstance();



        /// <summary>
        /// Runs the check against the main database connection, not the KConsole one. sysdatabases
        /// is server-wide, so either connection can see the database.
        /// </summary>
        public static bool ExistsKConsoleDB() {
            return ExistsKConsoleDB(_dbOBROTRA);
        }

        public static bool ExistsKConsoleDB(Microsoft.Practices.EnterpriseLibrary.Data.Database db) {

            // CAST of count(*) to bit yields 1 for any count above zero, so the result reads as a
            // boolean.
            System.Data.Common.DbCommand dbCommand = db.GetSqlStringCommand("select CAST(count(*) AS bit) " +
                                                                             "from master.dbo.sysdatabases where name='KConsola'");
            return SQLExecuteBoolean(db, dbCommand);
        }

        public static void InsertTask(objDeadline myDeadline) {
            InsertTask(_dbKConsole, myDeadline);
        }

        /// <summary>
        /// Inserts the deadline as a task in the KConsole database and records the resulting id on
        /// myDeadline.
        /// </summary>
        public static void InsertTask(Microsoft.Practices.EnterpriseLibrary.Data.Database db, objDeadline myDeadline) {

            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spTaskInsert");
            SPAddInParameter(db, dbCommand, "@Description", myDeadline.Notes);
            SPAddInParameter(db, dbCommand, "@Location", myDeadline.Localization);
            SPAddInParameter(db, dbCommand, "@Created", myDeadline.Date);
            SPAddInParameter(db, dbCommand, "@Status", myDeadline.IDDeadlineStatus);
            SPAddInParameter(db, dbCommand, "@Subject", myDeadline.Title);
            SPAddInParameter(db, dbCommand, "@UserID", myDeadline.IDUserAssigned1);
            SPAddInParameter(db, dbCommand, "@EntryID", myDeadline.IDOutlookRecord);

            // Builds the @Reminder XML by hand as month/day/year followed by TimeOfDay, with no
            // leading zeros on month or day. For example, month 3, day 7 at 9:30 gives
            // AlertTime="3/7/<year> 09:30:00". If ReminderDate carries fractional seconds,
            // TimeOfDay appends them.
            var xmlReminder = new StringBuilder();
            xmlReminder.AppendLine("<Reminders>");
            xmlReminder.Append("<Reminder AlertTime=\"");
            xmlReminder.Append(myDeadline.ReminderDate.Month);
            xmlReminder.Append("/");
            xmlReminder.Append(myDeadline.ReminderDate.Day);
            xmlReminder.Append("/");
            xmlReminder.Append(myDeadline.ReminderDate.Year);
            xmlReminder.Append(" ");
            xmlReminder.Append(myDeadline.ReminderDate.TimeOfDay);
            xmlReminder.AppendLine("\" />");
            xmlReminder.AppendLine("</Reminders>");

            SPAddInParameter(db, dbCommand, "@Reminder", xmlReminder.ToString());

            // The scalar returned by spTaskInsert is written back to the deadline, so the caller
            // sees the new schedule item id.
            myDeadline.IDKLScheduleItem = SQLExecuteScalar(db, dbCommand);
        }
    }
}
