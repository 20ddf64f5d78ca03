/*
 * Maps deadline records from the data-access layer into business objects and passes other deadline
 * requests through to it. GetDeadlineByID and GetDeadlineInLawfirm open a data reader and copy
 * columns by name into objDeadline instances, using -1 for most null integer keys and leaving
 * other null columns at the object's defaults. The DataSet and write methods hand their arguments
 * straight to DeadlineDataAccess; only GetAllDeadlineByIDUser post-processes the result, and
 * InsertDeadline writes the generated id back onto the caller's object. FreeLimitExceeded compares
 * the database count from CountDeadline with a fixed limit.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using OBROTRA.BusinessObjects.Deadline;
using OBROTRA.DataAccess.Deadline;
using OBROTRA.DataAccess;
using System.Data.Common;
using OBROTRA.BusinessObjects;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.BusinessEntities.Deadline
{
    /// <summary>
    /// Class that handles all the Business rules of the Deadline object
    /// </summary>
    public class DeadlineBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Deadline BD provider
        /// </summary>
        private static Database _dbOBROTRA = Util.ConnectionManager.GetInstance().DBKSIInstance();
       

        /// <summary>
        /// This function select a Deadline by its internal id
        /// </summary>
        /// <param name="IDDeadline"></param>
        /// <returns>objDeadline</returns>
        public static OBROTRA.BusinessObjects.Deadline.objDeadline GetDeadlineByID(int IDDeadline)
        {
            // The object is created before reading, so a missing id returns an empty objDeadline
            // rather than null; the -1 markers below are set only when a row is actually read.
            objDeadline myDeadline = new objDeadline();
            using (IDataReader dr = DeadlineDataAccess.GetDeadlineByID(IDDeadline))
            {
                // Every row writes into the same object, so with several rows the last row wins,
                // and a column that is null in a later row keeps the value from an earlier row
                // wherever no else branch resets it.
                while (dr.Read())
                {
                    // Null integer keys become -1 so callers can test a plain int instead of a
                    // nullable value; each of these branches follows the same pattern.
                    if (!dr.IsDBNull(dr.GetOrdinal("IDDeadline")))
                    {
                        myDeadline.IDDeadline = dr.GetInt32(dr.GetOrdinal("IDDeadline"));
                    }
                    else
                    {
                        myDeadline.IDDeadline = -1;
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDKLFolder")))
                    {
                        myDeadline.IDKLFolder = dr.GetInt32(dr.GetOrdinal("IDKLFolder"));
                    }
                    else
                    {
                        myDeadline.IDKLFolder = -1;
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDKLCase")))
                    {
                        myDeadline.IDKLCase = dr.GetInt32(dr.GetOrdinal("IDKLCase"));
                    }
                    else
                    {
                        myDeadline.IDKLCase = -1;
                    }
                    // Dates, strings and booleans have no else branch, so a null column leaves the
                    // property at whatever default objDeadline gives it.
                    if (!dr.IsDBNull(dr.GetOrdinal("Date")))
                    {
                        myDeadline.Date = dr.GetDateTime(dr.GetOrdinal("Date"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("DateEnd")))
                    {
                        myDeadline.DateEnd = dr.GetDateTime(dr.GetOrdinal("DateEnd"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("ReminderDate")))
                    {
                        myDeadline.ReminderDate = dr.GetDateTime(dr.GetOrdinal("ReminderDate"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDType")))
                    {
                        // The column is named IDType but fills IDDeadlineType; column and property
                        // names differ here and for several fields below.
                        myDeadline.IDDeadlineType = dr.GetInt32(dr.GetOrdinal("IDType"));
                    }
                    else
                    {
                        myDeadline.IDDeadlineType = -1;
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("DeadLineType")))
                    {
                        myDeadline.DeadLineType = dr.GetString(dr.GetOrdinal("DeadLineType"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Title")))
                    {
                        myDeadline.Title = dr.GetString(dr.GetOrdinal("Title"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDEntityAssignedTo1")))
                    {
                        myDeadline.IDEntityAssignedTo1 = dr.GetInt32(dr.GetOrdinal("IDEntityAssignedTo1"));
                    }
                    else
                    {
                        myDeadline.IDEntityAssignedTo1 = -1;
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDEntityAssignedTo2")))
                    {
                        myDeadline.IDEntityAssignedTo2 = dr.GetInt32(dr.GetOrdinal("IDEntityAssignedTo2"));
                    }
                    else
                    {
                        myDeadline.IDEntityAssignedTo2 = -1;
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("SendToCustomerManager")))
                    {
                        myDeadline.SendToCustomerManager = dr.GetBoolean(dr.GetOrdinal("SendToCustomerManager"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("SendToFolderManager")))
                    {
                        myDeadline.SendToFolderManager = dr.GetBoolean(dr.GetOrdinal("SendToFolderManager"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDLocalization")))
                    {
                        myDeadline.IDLocalization = dr.GetInt32(dr.GetOrdinal("IDLocalization"));
                    }
                    else
                    {
                        myDeadline.IDLocalization = -1;
                    }
                    // The DeadlineLocalization column fills the Localization property.
                    if (!dr.IsDBNull(dr.GetOrdinal("DeadlineLocalization")))
                    {
                        myDeadline.Localization = dr.GetString(dr.GetOrdinal("DeadlineLocalization"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDStatus")))
                    {
                        myDeadline.IDDeadlineStatus = dr.GetInt32(dr.GetOrdinal("IDStatus"));
                    }
                    else
                    {
                        myDeadline.IDDeadlineStatus = -1;
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("StatusType")))
                    {
                        myDeadline.DeadlineStatus = dr.GetString(dr.GetOrdinal("StatusType"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("GenerateAlert")))
                    {
                        myDeadline.GenerateAlert = dr.GetBoolean(dr.GetOrdinal("GenerateAlert"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("PublishOutlook")))
                    {
                        myDeadline.PublishOutlook = dr.GetBoolean(dr.GetOrdinal("PublishOutlook"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDOutlookRecord")))
                    {
                        myDeadline.IDOutlookRecord = dr.GetString(dr.GetOrdinal("IDOutlookRecord"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("OutlookItemType")))
                    {
                        // The stored integer is cast straight to the enum; a C# enum cast does not
                        // check that a member with that value exists.
                        myDeadline.OutlookItemType = (OBROTRA.Util.Enums.EnumOutlookItemType)dr.GetInt32(dr.GetOrdinal("OutlookItemType"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("PublishLawfirm")))
                    {
                        myDeadline.PublishLawfirm = dr.GetBoolean(dr.GetOrdinal("PublishLawfirm"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDLawFirmRecord")))
                    {
                        myDeadline.IDLawfirmRecord = dr.GetString(dr.GetOrdinal("IDLawFirmRecord"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("PublishKLSchedule")))
                    {
                        myDeadline.PublishKLSchedule = dr.GetBoolean(dr.GetOrdinal("PublishKLSchedule"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Notes")))
                    {
                        myDeadline.Notes = dr.GetString(dr.GetOrdinal("Notes"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("KLFolder")))
                    {
                        myDeadline.Folder = dr.GetString(dr.GetOrdinal("KLFolder"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("KLCase")))
                    {
                        myDeadline.Case = dr.GetString(dr.GetOrdinal("KLCase"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Customer")))
                    {
                        myDeadline.Customer = dr.GetString(dr.GetOrdinal("Customer"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDKLScheduleItem")))
                    {
                        // Unlike the other integer keys, IDKLScheduleItem and IDEntityCustomer get
                        // no -1 when null; they keep the object's default.
                        myDeadline.IDKLScheduleItem = dr.GetInt32(dr.GetOrdinal("IDKLScheduleItem"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDEntityCustomer")))
                    {
                        myDeadline.IDEntityCustomer = dr.GetInt32(dr.GetOrdinal("IDEntityCustomer"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Local")))
                    {
                        myDeadline.Local = dr.GetString(dr.GetOrdinal("Local"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("AllDayEvent")))
                    {
                        myDeadline.AllDayEvent = dr.GetBoolean(dr.GetOrdinal("AllDayEvent"));
                    }
                    // These two columns go through the BaseBusinessRules helpers instead of the
                    // inline IsDBNull checks used above.
                    myDeadline.Recipients = GetDRString(dr, "Recipients");
                    myDeadline.CreatedByUser = GetDRInt32(dr, "CreatedByUser");
                }
            }

            return myDeadline;
        }

        /// <summary>
        /// This function select deadlines from database
        /// </summary>
        /// <returns>List of objDeadline</returns>
        public static List<OBROTRA.BusinessObjects.Deadline.objDeadline> GetDeadlineInLawfirm()
        {
            // One objDeadline per reader row; if the query returns no rows the caller gets an
            // empty list, not null.
            List<objDeadline> deadlines = new List<objDeadline>();
            objDeadline myDeadline;
            using (IDataReader dr = DeadlineDataAccess.GetDeadlineInLawfirm())
            {
                while (dr.Read())
                {
                    // A fresh object per row keeps list entries from sharing state, unlike the
                    // single reused object in GetDeadlineByID.
                    myDeadline = new objDeadline();
                    if (!dr.IsDBNull(dr.GetOrdinal("IDDeadline")))
                    {
                        myDeadline.IDDeadline = dr.GetInt32(dr.GetOrdinal("IDDeadline"));
                    }
                    else
                    {
                        myDeadline.IDDeadline = -1;
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Title")))
                    {
                        myDeadline.Title = dr.GetString(dr.GetOrdinal("Title"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDStatus")))
                    {
                        myDeadline.IDDeadlineStatus = dr.GetInt32(dr.GetOrdinal("IDStatus"));
                    }
                    else
                    {
                        myDeadline.IDDeadlineStatus = -1;
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("StatusType")))
                    {
                        // The raw status code is not stored; it is appended to a resource-key
                        // prefix and the localized text is stored, so a StatusType of "Open" would
                        // be looked up as "WObjectStatusType_StatusType_Open". GetDeadlineByID
                        // stores the raw value instead.
                        myDeadline.DeadlineStatus = OBROTRA.Util.DBUtils.GetResourceString("WObjectStatusType_StatusType_" + dr.GetString(dr.GetOrdinal("StatusType")));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("PublishLawfirm")))
                    {
                        myDeadline.PublishLawfirm = dr.GetBoolean(dr.GetOrdinal("PublishLawfirm"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDLawFirmRecord")))
                    {
                        myDeadline.IDLawfirmRecord = dr.GetString(dr.GetOrdinal("IDLawFirmRecord"));
                    }
                    deadlines.Add(myDeadline);
                }
            }

            return deadlines;
        }

        /// <summary>
        /// This function insert a Deadline in the OBROTRA database
        /// </summary>
        /// <param name="myDeadline"></param>
        /// <param name="IDUser"></param>
        public static void InsertDeadline(objDeadline myDeadline, int IDUser)
        {
            // The data layer returns the new record's id, and assigning it back means the caller's
            // object carries its database key as soon as the call returns.
            myDeadline.IDDeadline = DeadlineDataAccess.InsertDeadline(myDeadline, IDUser);
        }

        /// <summary>
        /// This function updates the Deadline
        /// </summary>
        /// <param name="myDeadline"></param>
        /// <param name="IDUser"></param>
        public static void UpdateDeadline(objDeadline myDeadline, int IDUser)
        {
            // Pass-through; every field of myDeadline is handed to the data layer along with the
            // acting user.
            DeadlineDataAccess.UpdateDeadline(myDeadline, IDUser);
        }

        /// <summary>
        /// This function updates the Status Deadline
        /// </summary>
        /// <param name="myDeadline"></param>
        /// <param name="IDUser"></param>
        public static void UpdateDeadlineStatus(objDeadline myDeadline, int IDUser)
        {
            // Separate path from UpdateDeadline, handing the same object and user to a
            // status-specific data-access call.
            DeadlineDataAccess.UpdateDeadlineStatus(myDeadline, IDUser);
        }

        /// <summary>
        /// Fills a DataSet with all the Deadline that belongs to some folder or case
        /// </summary>
        /// <param name="IDKLFolder"></param>
        /// <param name="IDKLCase"></param>
        /// <param name="IncludeCompleted"></param>
        /// <returns>DataSet</returns>
        public static DataSet GetAllDeadline(int IDKLFolder, int IDKLCase, bool IncludeCompleted, string cultureKey)
        {
            // Convenience overload that delegates with -1 as idEntityLawyer; what -1 selects is
            // decided by the data-access query.
            return GetAllDeadline(IDKLFolder, IDKLCase, IncludeCompleted, -1, cultureKey);
        }

        /// <summary>
        /// Fills a DataSet with all the Deadline that belongs to some folder or case
        /// </summary>
        /// <param name="IDKLFolder"></param>
        /// <param name="IDKLCase"></param>
        /// <param name="IncludeCompleted"></param>
        /// <param name="idEntityLawyer"></param>
        /// <returns>DataSet</returns>
        public static DataSet GetAllDeadline(int IDKLFolder, int IDKLCase, bool IncludeCompleted, int idEntityLawyer, string cultureKey)
        {
            // Returned as produced by the data layer, with no foreign-key translation, unlike
            // GetAllDeadlineByIDUser.
            DataSet ds = DeadlineDataAccess.GetAllDeadline(IDKLFolder, IDKLCase, IncludeCompleted, idEntityLawyer, cultureKey);

            return ds;
        }

        /// <summary>
        /// Fills a DataSet with all the available Deadline types
        /// </summary>
        /// <returns>DataSet</returns>
        public static DataSet GetAllDeadlineTypes()
        {
            return DeadlineDataAccess.GetAllDeadlineTypes();
        }

        /// <summary>
        /// Fills a DataSet with all the available Deadline Localization
        /// </summary>
        /// <returns>DataSet</returns>
        public static DataSet GetAllDeadlineLocalization()
        {
            return DeadlineDataAccess.GetAllDeadlineLocalization();
        }

        /// <summary>
        /// This function delete the Deadline
        /// </summary>
        /// <param name="IDDeadline"></param>
        /// <param name="IDUser"></param>
        public static void DeleteDeadlineByID(int IDDeadline, int IDUser)
        {
            // The acting user id is passed along with the deadline id to the delete call.
            DeadlineDataAccess.DeleteDeadlineByID(IDDeadline, IDUser); 
        }

        /// <summary>
        /// Fills a DataSet with all the Deadline of a user
        /// </summary>
        /// <param name="iIDUser"></param>
        /// <returns>DataSet</returns>
        public static DataSet GetAllDeadlineByIDUser(int iIDUser)
        {
            // The DataSet is passed by ref to DSTranslateFK, which may replace the reference
            // itself, so the returned ds is whatever that call leaves in the variable.
            DataSet ds = DeadlineDataAccess.GetAllDeadlineByIDUser(iIDUser);

            //Translate Foreign Keys
            Util.DBUtils.DSTranslateFK(ref ds, "WObjectStatusType", "StatusType", "Status", "Status");
            return ds;
        }

        /// <summary>
        /// This function count the Deadline
        /// </summary>
        /// <returns>int</returns>
        public static int CountDeadline()
        {
            // Queries the database on every call; nothing is cached.
            return DeadlineDataAccess.CountDeadline();
        }

        /// <summary>
        /// This function check the limit of Deadline
        /// </summary>
        /// <returns>bool</returns>
        public static bool FreeLimitExceeded()
        {
            // The limit is inclusive: a count of 99 returns false and a count of 100 returns true.
            // Each call costs a database round trip through CountDeadline.
            return (CountDeadline() >= 100);
        }
    }
}
