/*
 * Wraps mail data with load, save and delete calls that pass this instance to MailBusinessRules.
 */
using OBROTRA.Util;
using OBROTRA.BusinessObjects.Mail;
using OBROTRA.DataAccess.Mail;

namespace OBROTRA.BusinessEntities.Mail
{
    public class Mail : objMail
    {

        public Mail()
        {
        }

        /// <summary>
        /// Loads immediately; when a row is found, values read from the database, including Send,
        /// replace those just assigned.
        /// </summary>
        public Mail(int idMail, bool bSend)
            : this()
        {

            this.IDMail = idMail;
            this.Send = bSend;
            this.Load();
        }

        public void Load()
        {
            MailBusinessRules.Load(this);
        }

        public void Save(int IDUser)
        {
            MailBusinessRules.Save(this, IDUser);
        }

        public bool Delete(int idUser)
        {
            // A non-positive ID returns false without reaching the database.
            if (this.IDMail <= 0) return false;

            return MailBusinessRules.DeleteMailByID(this.IDMail, idUser);
        }


    }
}
