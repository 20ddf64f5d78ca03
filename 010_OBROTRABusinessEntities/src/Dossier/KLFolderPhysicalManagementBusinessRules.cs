/*
 * Reads folder physical-management rows from KLFolderPhysicalManagementDataAccess into objects and
 * passes receive and deliver actions back to it. Get copies each row column by column and skips
 * DBNull values, so those properties keep their defaults. Receive and Deliver send the same
 * register, class, date and user fields but differ in the localization pair: Receive sends the
 * DeliveredBy pair, and Deliver sends the ReceivedBy pair.
 */
using System.Text;
using OBROTRA.DataAccess.Dossier;
using System.Data;
using OBROTRA.BusinessObjects.Folder;
using OBROTRA.Util;
using System.ComponentModel;

namespace OBROTRA.BusinessEntities.Dossier
{
    public class KLFolderPhysicalManagementBusinessRules
    {
        /// <summary>
        /// idWClass, runQuery and idUser are passed to the data access call unchanged. A
        /// BindingList is returned so that bound UI controls see list changes; when there are no
        /// rows the list is empty, not null.
        /// </summary>
        public static BindingList<objKLFolderPhysicalManagement> Get(int idWClass, int runQuery, int idUser)
        {
            BindingList<objKLFolderPhysicalManagement> resultList = new BindingList<objKLFolderPhysicalManagement>();

            // The using block closes the reader even when a cast fails mid-row. Every column named
            // below must be present, because GetOrdinal throws on a missing name.
            using (IDataReader recordset = KLFolderPhysicalManagementDataAccess.Get(idWClass, runQuery, idUser))
            {
                while (recordset.Read())
                {
                    objKLFolderPhysicalManagement obj = new objKLFolderPhysicalManagement();
                    if (!recordset.IsDBNull(recordset.GetOrdinal("IDWClass")))
                        obj.IDWClass = recordset.GetInt32(recordset.GetOrdinal("IDWClass"));
                    if (!recordset.IsDBNull(recordset.GetOrdinal("IDEntity")))
                        obj.IDEntity = recordset.GetInt32(recordset.GetOrdinal("IDEntity"));
                    if (!recordset.IsDBNull(recordset.GetOrdinal("Client")))
                        obj.Client = recordset.GetString(recordset.GetOrdinal("Client"));
                    if (!recordset.IsDBNull(recordset.GetOrdinal("IDRegister")))
                        obj.IDRegister = recordset.GetInt32(recordset.GetOrdinal("IDRegister"));
                    if (!recordset.IsDBNull(recordset.GetOrdinal("InternalReference")))
                        obj.InternalReference = recordset.GetString(recordset.GetOrdinal("InternalReference"));
                    if (!recordset.IsDBNull(recordset.GetOrdinal("Description")))
                        obj.Description = recordset.GetString(recordset.GetOrdinal("Description"));
                    if (!recordset.IsDBNull(recordset.GetOrdinal("IDManager")))
                        obj.IDManager = recordset.GetInt32(recordset.GetOrdinal("IDManager"));
                    if (!recordset.IsDBNull(recordset.GetOrdinal("Manager")))
                        obj.Manager = recordset.GetString(recordset.GetOrdinal("Manager"));
                    // GetDateTime would throw on DBNull, so a null OpenDate leaves the property at
                    // its default.
                    if (!recordset.IsDBNull(recordset.GetOrdinal("OpenDate")))
                        obj.OpenDate = recordset.GetDateTime(recordset.GetOrdinal("OpenDate"));
                    if (!recordset.IsDBNull(recordset.GetOrdinal("IDLocalizationType")))
                        obj.IDLocalizationType = recordset.GetInt32(recordset.GetOrdinal("IDLocalizationType"));
                    if (!recordset.IsDBNull(recordset.GetOrdinal("LocalizationType")))
                        obj.LocalizationType = recordset.GetString(recordset.GetOrdinal("LocalizationType"));
                    if (!recordset.IsDBNull(recordset.GetOrdinal("IDLocalization")))
                        obj.IDLocalization = recordset.GetInt32(recordset.GetOrdinal("IDLocalization"));
                    if (!recordset.IsDBNull(recordset.GetOrdinal("Localization")))
                        obj.Localization = recordset.GetString(recordset.GetOrdinal("Localization"));
                    resultList.Add(obj);
                }
            }
            return resultList;
        }

        /// <summary>
        /// Sends obj.IDRegister, IDWClass, Date and IDUser together with the DeliveredBy
        /// localization type and localization; nothing on obj is checked before the call.
        /// </summary>
        public static void Receive(objKLFolderPhysicalManagement obj)
        {
            KLFolderPhysicalManagementDataAccess.Receive(obj.IDRegister, obj.IDWClass, obj.Date, obj.DeliveredByIDLocalizationType, obj.DeliveredByLocalization, obj.IDUser);
        }

        /// <summary>
        /// Mirror of Receive that sends the ReceivedBy localization pair in place of the
        /// DeliveredBy pair.
        /// </summary>
        public static void Deliver(objKLFolderPhysicalManagement obj)
        {
            KLFolderPhysicalManagementDataAccess.Deliver(obj.IDRegister, obj.IDWClass, obj.Date, obj.ReceivedByIDLocalizationType, obj.ReceivedByLocalization, obj.IDUser);
        }

        /// <summary>
        /// Returns the email configuration DataSet from the data access layer unchanged.
        /// </summary>
        public static DataSet ConfigurationEmailGet()
        {
            return KLFolderPhysicalManagementDataAccess.ConfigurationEmailGet();
        }
    }
}
