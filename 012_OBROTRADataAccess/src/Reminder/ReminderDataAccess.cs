/*
 * Reads, updates and deletes reminders through stored procedures, with a default database cached
 * in a static field from DBKSIInstance. DeleteAllReminders combines the others: it reads a user's
 * reminder ids with GetRemindersByIDUser, then removes them one at a time with DeleteReminderByID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using OBROTRA.BusinessObjects.Reminder;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Reminder
{
    public class ReminderDataAccess : BaseDataAccess
    {
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        public static IDataReader GetRemindersByIDUser(int IDUser)
        {
            return GetRemindersByIDUser(_dbOBROTRA, IDUser);
        }
        /// <summary>
        /// Returns an open reader over the user's reminders. The caller must dispose it, as
        /// DeleteAllReminders does with its using block.
        /// </summary>
        public static IDataReader GetRemindersByIDUser(Database db, int IDUser)
        {
            DbCommand c = db.GetStoredProcCommand("spReminderGetAllByIDUser");
            SPAddInParameter(db, c, "@IDUser", IDUser);
            return db.ExecuteReader(c);
        }

        public static void UpdateReminder(objReminder objReminder)
        {
            UpdateReminder(_dbOBROTRA, objReminder);
        }
        /// <summary>
        /// Only the reminder date is sent. IDReminder selects the row, and the other properties of
        /// objReminder are not passed to the procedure.
        /// </summary>
        public static void UpdateReminder(Database db, objReminder objReminder)
        {
            DbCommand c = db.GetStoredProcCommand("spReminderUpdateByID");
            SPAddInParameter(db, c, "@IDReminder", objReminder.IDReminder);
            SPAddInParameter(db, c, "@Reminderdate", objReminder.ReminderDate);
            db.ExecuteNonQuery(c);
        }

        public static void DeleteReminderByID(int IDReminder)
        {
            DeleteReminderByID(_dbOBROTRA, IDReminder);
        }
        public static void DeleteReminderByID(Database db, int IDReminder)
        {
            DbCommand c = db.GetStoredProcCommand("spReminderDeleteByID");
            SPAddInParameter(db, c, "@IDReminder", IDReminder);
            db.ExecuteNonQuery(c);
        }

        public static void DeleteAllReminders(int idUser)
        {
            DeleteAllReminders(_dbOBROTRA, idUser);
        }
        /// <summary>
        /// Collects every id and closes the reader before deleting, so no delete runs while the
        /// reader still holds the connection. The deletes run one per call with no shared
        /// transaction, so a failure part way leaves the earlier reminders already deleted. A user
        /// with no reminders causes no deletes.
        /// </summary>
        private static void DeleteAllReminders(Database db, int idUser)
        {
            List<int> ids = new List<int>();
            using (IDataReader r = GetRemindersByIDUser(db, idUser))
            {
                while (r.Read())
                    ids.Add(Convert.ToInt32(r["IDReminder"]));
            }
            foreach (int id in ids)
                DeleteReminderByID(db, id);
        }

        public static void RefreshData(int IDUser)
        {
            RefreshData(_dbOBROTRA, IDUser);
        }
        public static void RefreshData(Database db, int IDUser)
        {
            DbCommand c = db.GetStoredProcCommand("spReminderRefreshData");
            db.ExecuteNonQuery(c);
        }
    }
}
