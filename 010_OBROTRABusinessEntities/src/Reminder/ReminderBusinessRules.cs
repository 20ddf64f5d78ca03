/*
 * Maps reminder rows from ReminderDataAccess into Reminder objects. It also forwards update,
 * delete and refresh calls for a user's reminders to the same data access class.
 */
using System.Collections.Generic;
using System.Data;
using OBROTRA.BusinessObjects.Reminder;
using OBROTRA.DataAccess.Reminder;
using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessEntities.Reminder
{
    public class ReminderBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Appends to the caller's list without clearing it, which is why ReminderCollection.Load
        /// passes a fresh list. One Reminder is added per row, in reader order.
        /// </summary>
        public static void GetRemindersByIDUser(List<Reminder> myReminders, int IDUser)
        {
            objReminder objReminder;

            using (IDataReader dr = ReminderDataAccess.GetRemindersByIDUser(IDUser))
            {
                while (dr.Read())
                {
                    objReminder = new objReminder();
                    objReminder.IDReminder = BaseBusinessRules.GetDRInt32(dr, "IDReminder");
                    objReminder.IDUser = BaseBusinessRules.GetDRInt32(dr, "IDUser");
                    objReminder.Date = BaseBusinessRules.GetDRDate(dr, "Date");
                    // The source column is named Local, not Location.
                    objReminder.Location = BaseBusinessRules.GetDRString(dr, "Local");
                    objReminder.Title = BaseBusinessRules.GetDRString(dr, "Title");
                    objReminder.ReminderDate = BaseBusinessRules.GetDRDate(dr, "ReminderDate");
                    // The integer is cast to EnumWObjectType without checking that it names a
                    // defined member.
                    objReminder.WObjectType = (EnumWObjectType)BaseBusinessRules.GetDRInt32(dr, "IDWObjectType");
                    objReminder.IDRecord = BaseBusinessRules.GetDRInt32(dr, "IDRecord");
                    myReminders.Add(new Reminder(objReminder));
                   
                }
            }
        }

        public static void UpdateReminder(objReminder objReminder)
        {
            ReminderDataAccess.UpdateReminder(objReminder);
        }

        public static void DeleteReminderByID(int IDReminder)
        {
            ReminderDataAccess.DeleteReminderByID(IDReminder);
        }

        /// <summary>
        /// Removes the given user's reminders through DeleteAllReminders and changes nothing held
        /// in memory.
        /// </summary>
        public static void DeleteAll(int idUser)
        {
            ReminderDataAccess.DeleteAllReminders(idUser);
        }

        /// <summary>
        /// ReminderCollection.RefreshData calls this between saving and reloading.
        /// </summary>
        public static void RefreshData(int IDUser)
        {
            ReminderDataAccess.RefreshData(IDUser);
        }
    }
}
