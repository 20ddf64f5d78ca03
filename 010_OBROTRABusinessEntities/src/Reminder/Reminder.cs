/*
 * Wraps an objReminder together with a dismissal flag kept only in memory. ID reads the wrapped
 * object's IDReminder.
 */
using OBROTRA.Util.Enums;
using OBROTRA.DataAccess.Processo;
using OBROTRA.BusinessObjects.Reminder;

namespace OBROTRA.BusinessEntities.Reminder
{
    public class Reminder
    {
        public objReminder Properties;

        public bool IsDismissed { get;set;}

        public int ID
        {
            get { return Properties.IDReminder; }
        }

        public Reminder()
        {
            Properties = new objReminder();
            IsDismissed = false;
        }

        /// <summary>
        /// IsDismissed keeps its default of false. A null myProperties makes ID throw.
        /// </summary>
        public Reminder(objReminder myProperties)
        {
            Properties = myProperties;
        }
    }
}
