/*
 * Holds a user reminder and turns its Date into a short relative text. IsUpdated starts false in
 * the constructor and becomes true when ReminderDate is assigned a different value; nothing in
 * this class resets it. DueDate builds its text from resource strings keyed by the class name.
 */
using System;
using System.Linq;
using System.Text;

using OBROTRA.Util;

using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessObjects.Reminder {
    /// <summary>
    /// Reminder properties
    /// </summary>
    public class objReminder {

        #region "Member variables"
        private DateTime reminderDate;
        #endregion

        #region "Properties"

        public int IDReminder { get; set; }
        public int IDUser { get; set; }
        public string Title { get; set; }
        public DateTime Date { get; set; }
        public string Location { get; set; }
        public DateTime ReminderDate { 
            get { 
                return reminderDate; 
            } 
            set { 
                // Compares before storing, so assigning the same value leaves IsUpdated as it was.
                if(this.reminderDate!=value) {
                    this.IsUpdated = true;
                    
                }
                this.reminderDate = value;
            } 
        }
        
        public EnumWObjectType WObjectType { get; set; }
        public bool IsUpdated { get; set; }
        public int IDRecord { get; set; }
        #endregion

        #region "Builders"

        public objReminder() {
            this.IsUpdated = false;
        }

        #endregion

        public string DueDate {
            get {
                TimeSpan ts;
                StringBuilder sb = new StringBuilder();
                // Past dates count time since Date and append the overdue text; later dates count
                // time left, with no suffix.
                if (DateTime.Now > this.Date) {
                    ts = DateTime.Now.Subtract(this.Date);
                    sb.Append(DBUtils.GetResourceString(this.GetType().Name + "_Overdue", " Atrás"));
                } else {
                    ts = this.Date.Subtract(DateTime.Now);
                }

                // Only the largest non-zero unit is shown: 1 day 5 hours gives 1 plus the singular
                // Day text, and 90 minutes gives 1 plus the Hour text. Insert at 0 puts the number
                // before any overdue suffix.
                if (ts.Days > 0) {
                    sb.Insert(0, ts.Days + DBUtils.GetResourceString(this.GetType().Name + "_" + (ts.Days > 1 ? "Days" : "Day"), " Dias(s)"));
                } else if (ts.Hours > 0) {
                    sb.Insert(0, ts.Hours + DBUtils.GetResourceString(this.GetType().Name + "_" + (ts.Hours > 1 ? "Hours" : "Hour"), " Hora(s)"));
                } else if (ts.Minutes > 0) {
                    sb.Insert(0, ts.Minutes + DBUtils.GetResourceString(this.GetType().Name + "_" + (ts.Minutes > 1 ? "Minutes" : "Minute"), " Minuto(s)"));
                } else {
                    // Under a minute either way returns the Now text alone, dropping any overdue
                    // suffix.
                    return DBUtils.GetResourceString(this.GetType().Name + "_Now", "Agora");
                }

                return sb.ToString();
            }
        }

		
        public override string ToString() {
            return this.Title;
        }
    }
}
