/*
 * Holds one user's reminders in memory between loading and saving. Load fills the list from the
 * database for IDUser, and callers then mark reminders dismissed or change their properties. Save
 * deletes the dismissed reminders and updates the changed ones. RefreshData chains Save, a
 * server-side refresh and Load.
 */
using System;
using System.Collections.Generic;
using OBROTRA.BusinessObjects.Reminder;

namespace OBROTRA.BusinessEntities.Reminder
{
    public class ReminderCollection
    {
        #region Objects and variables

        List<Reminder> myReminders;

        #endregion

        #region Properties

        public int IDUser { get; set; }

        public int Count
        {
            get{ return myReminders.Count;}
        }

        public int CountVisible
        {
            // Counts the reminders not yet dismissed. Count includes dismissed ones until the next
            // Load.
            get { return myReminders.FindAll(myReminder => myReminder.IsDismissed == false).Count; }
        }

        #endregion

        #region Constructor/Destructor

        public ReminderCollection()
        {
            myReminders = new List<Reminder>();
        }

        #endregion

        #region Methods

        public void Load()
        {
            // IDUser must be set first. The old list is replaced, so lists returned earlier by
            // GetReminders still point to the previous list afterwards.
            myReminders = new List<Reminder>();
            ReminderBusinessRules.GetRemindersByIDUser(myReminders, IDUser);
        }

        public List<Reminder> GetReminders()
        {
            return myReminders;
        }

        public List<objReminder> GetRemindersListProperties()
        {
            List<objReminder> myObjList = new List<objReminder>();
            foreach (Reminder myReminder in myReminders)
	        {
		        if(myReminder.IsDismissed==false)
                    myObjList.Add(myReminder.Properties);
	        }
            return myObjList;
        }

        public Reminder GetReminderByID(int idReminder)
        {
            return myReminders.Find(myReminder => myReminder.ID == idReminder);
        }

        public Reminder GetReminderByObject(object myObjReminder)
        {
            // Matches by Equals on the wrapped objReminder, for example an object taken from
            // GetRemindersListProperties.
            return myReminders.Find(myReminder => myReminder.Properties.Equals(myObjReminder));
        }

        public void Save()
        {
            foreach (Reminder myReminder in myReminders)
            {
                // A dismissed reminder whose properties were also updated is deleted and then
                // updated in the same pass.
                if (myReminder.IsDismissed)
                    ReminderBusinessRules.DeleteReminderByID(myReminder.ID);
                if (myReminder.Properties.IsUpdated)
                    ReminderBusinessRules.UpdateReminder(myReminder.Properties);
            }
        }

        public void DeleteAll()
        {
            ReminderBusinessRules.DeleteAll(IDUser);
        }

        public void RefreshData()
        {
            // Saving first keeps local dismissals and edits from being lost when Load replaces the
            // list.
            this.Save();
            ReminderBusinessRules.RefreshData(IDUser);
            this.Load();
        }

        #endregion
    }
}
