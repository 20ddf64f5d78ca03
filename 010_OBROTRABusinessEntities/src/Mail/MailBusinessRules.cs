/*
 * Copies one mail row from MailDataAccess into a Mail object field by field, and forwards saving,
 * listing and deletion. GetAllMail and GetAllMailingByUser share one data access query and differ
 * only in whether a user ID or null is passed.
 */
using System.Data;
using OBROTRA.DataAccess.Mail;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.Mail
{
    public class MailBusinessRules : BaseBusinessRules
    {
        public static void Load(Mail mail)
        {

            // The using block disposes the reader even if a column read throws.
            using (IDataReader idr = MailDataAccess.LoadMailByID(mail.IDMail))
            {
                // If no row matches, the mail keeps its current values; if several rows match, the
                // last row's values win.
                while (idr.Read())
                {
                    // Date columns go through GetDRDateOrNull, while ID, text and flag columns use
                    // the Int32, String and Boolean readers inherited from BaseBusinessRules.
                    mail.Date = GetDRDateOrNull(idr, "Date");

                    mail.IDMailReceivedBy = GetDRInt32(idr, "IDMailReceivedBy");
                    mail.IDMailType = GetDRInt32(idr, "IDMailType");
                    mail.IDEntitySender = GetDRInt32(idr, "IDEntitySender");

                    // Sender and EntityReceiver take the names from the EntitySender and
                    // EntityReceiver columns.
                    mail.Sender = GetDRString(idr, "EntitySender");

                    mail.IDKLFolder = GetDRInt32(idr, "IDKLFolder");
                    mail.IDKLCase = GetDRInt32(idr, "IDKLCase");

                    mail.InternalReference = GetDRString(idr, "InternalReference");

                    mail.IDEntityReceiver = GetDRInt32(idr, "IDEntityReceiver");

                    mail.Notes = GetDRString(idr, "Notes");
                    mail.IDLawfirmRecord = GetDRString(idr, "IDLawfirmRecord");

                    mail.IDDeadline = GetDRInt32(idr, "IDDeadline");

                    mail.CreatedByUser = GetDRInt32(idr, "CreatedByUser");
                    mail.ModifiedByUser = GetDRInt32(idr, "ModifiedByUser");

                    mail.CreateDate = GetDRDateOrNull(idr, "CreateDate");
                    mail.ModifyDate = GetDRDateOrNull(idr, "ModifyDate");

                    mail.PostalRegisterDate = GetDRDateOrNull(idr, "PostalRegisterDate");
                    mail.PostalRegisterNumber = GetDRString(idr, "PostalRegisterNumber");

                    mail.Send = GetDRBoolean(idr, "Send");
                    mail.Treated = GetDRBoolean(idr, "Treated");

                    mail.EntityReceiver = GetDRString(idr, "EntityReceiver");
                }
            }

        }

        public static bool Save(Mail mail, int IDUser)
        {

            return MailDataAccess.Save(mail, IDUser);
        }

        public static DataSet GetAllMail(string cultureKey)
        {
            // Same query as GetAllMailingByUser, with null in place of a user ID.
            return MailDataAccess.GetAllMail(null, cultureKey);
        }

        public static DataSet GetAllMailingByUser(int idUser, string cultureKey)
        {
            return MailDataAccess.GetAllMail(idUser, cultureKey);
        }

        public static bool DeleteMailByID(int idMail, int idUser)
        {
            return MailDataAccess.DeleteMailByID(idMail, idUser);
        }

    }
}
