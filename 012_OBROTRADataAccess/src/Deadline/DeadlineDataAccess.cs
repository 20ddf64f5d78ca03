/*
 * Stores and reads deadline records through stored procedures, copying an objDeadline's properties
 * one by one onto procedure parameters for insert and update. Each short overload resolves
 * _dbOBROTRA, a property read again from the connection manager on each access. It then passes
 * that database to an overload that takes a Database, so a caller can run the same command against
 * another database. Reads return either a DataSet or an IDataReader, and writes run as
 * non-queries. The insert and the count return an int from the base helper SQLExecuteScalar.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.BusinessObjects.Deadline;

namespace OBROTRA.DataAccess.Deadline
{
    /// <summary>
    /// Summary description for DeadlineDataAccess
    /// </summary>
    public class DeadlineDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Looked up again on every access, so the next call sees any change to the connection
        /// manager's current database.
        /// </summary>
        private static Database _dbOBROTRA
        {
            get { return OBROTRA.Util.ConnectionManager.GetInstance().DBKSIInstance(); }
        }

        #region InsertDeadline (objDeadline deadline, int IDUser)

        public static int InsertDeadline
            (OBROTRA.BusinessObjects.Deadline.objDeadline myDeadline, int IDUser)
        {
            return InsertDeadline
            (_dbOBROTRA, myDeadline, IDUser);
        }

        public static int InsertDeadline
            (Database db, OBROTRA.BusinessObjects.Deadline.objDeadline myDeadline, int IDUser)
        {
            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spDeadlineInsert");

            // Each parameter name must match a parameter of spDeadlineInsert.
            SPAddInParameter
                (db, cmd, "@IDKLFolder", myDeadline.IDKLFolder);
            SPAddInParameter
                (db, cmd, "@IDKLCase", myDeadline.IDKLCase);
            // Date, DateEnd and ReminderDate are sent as the object holds them; this method does
            // not check how they relate to each other.
            SPAddInParameter
                (db, cmd, "@Date", myDeadline.Date);
            SPAddInParameter
                (db, cmd, "@DateEnd", myDeadline.DateEnd);
            SPAddInParameter
                (db, cmd, "@ReminderDate", myDeadline.ReminderDate);
            SPAddInParameter
                (db, cmd, "@IDType", myDeadline.IDDeadlineType);
            SPAddInParameter
                (db, cmd, "@Title", myDeadline.Title);
            // The two assignee ids are sent separately, and neither is checked here for being set.
            SPAddInParameter
                (db, cmd, "@IDEntityAssignedTo1", myDeadline.IDEntityAssignedTo1);
            SPAddInParameter
                (db, cmd, "@IDEntityAssignedTo2", myDeadline.IDEntityAssignedTo2);
            SPAddInParameter
                (db, cmd, "@SendToCustomerManager", myDeadline.SendToCustomerManager);
            SPAddInParameter
                (db, cmd, "@SendToFolderManager", myDeadline.SendToFolderManager);
            SPAddInParameter
                (db, cmd, "@IDLocalization", myDeadline.IDLocalization);
            SPAddInParameter
                (db, cmd, "@IDStatus", myDeadline.IDDeadlineStatus);
            SPAddInParameter
                (db, cmd, "@GenerateAlert", myDeadline.GenerateAlert);
            SPAddInParameter
                (db, cmd, "@PublishOutlook", myDeadline.PublishOutlook);
            // Cast to int so that the parameter carries the numeric value of OutlookItemType
            // rather than the object itself.
            SPAddInParameter
                (db, cmd, "@OutlookItemType", (int)myDeadline.OutlookItemType);
            SPAddInParameter
                (db, cmd, "@IDOutlookRecord", myDeadline.IDOutlookRecord);
            SPAddInParameter
                (db, cmd, "@PublishLawfirm", myDeadline.PublishLawfirm);
            // Named @IDLawFirmRecord here, while the update sends @IDLawfirmRecord; each name has
            // to match its own procedure's parameter.
            SPAddInParameter
                (db, cmd, "@IDLawFirmRecord", myDeadline.IDLawfirmRecord);
            SPAddInParameter
                (db, cmd, "@PublishKLSchedule", myDeadline.PublishKLSchedule);
            SPAddInParameter
                (db, cmd, "@Notes", myDeadline.Notes);
            // The same IDUser argument is sent as @CreatedByUser here, and as @ModifiedByUser by
            // UpdateDeadline and UpdateDeadlineStatus.
            SPAddInParameter
                (db, cmd, "@CreatedByUser", IDUser);
            SPAddInParameter
                (db, cmd, "@IDKLScheduleItem", myDeadline.IDKLScheduleItem);
            SPAddInParameter
                (db, cmd, "@IDEntityCustomer", myDeadline.IDEntityCustomer);
            SPAddInParameter
                (db, cmd, "@Local", myDeadline.Local);
            SPAddInParameter
                (db, cmd, "@AllDayEvent", myDeadline.AllDayEvent);
            SPAddInParameter
                (db, cmd, "@Recipients", myDeadline.Recipients);

            return SQLExecuteScalar(db, cmd);
        }
        #endregion
        #region UpdateDeadline (objDeadline deadline, int IDUser)

        /// <summary>
        /// Passes _dbOBROTRA to the Database overload; nothing about the update's outcome is
        /// returned to the caller.
        /// </summary>
        public static void UpdateDeadline
            (OBROTRA.BusinessObjects.Deadline.objDeadline myDeadline, int IDUser)
        {
            UpdateDeadline
                (_dbOBROTRA, myDeadline, IDUser);
        }

        public static void UpdateDeadline
            (Database db, OBROTRA.BusinessObjects.Deadline.objDeadline myDeadline, int IDUser)
        {

            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spDeadlineUpdate");

            SPAddInParameter
                (db, cmd, "@IDDeadline", myDeadline.IDDeadline);
            SPAddInParameter
                (db, cmd, "@IDKLFolder", myDeadline.IDKLFolder);
            SPAddInParameter
                (db, cmd, "@IDKLCase", myDeadline.IDKLCase);
            SPAddInParameter
                (db, cmd, "@Date", myDeadline.Date);
            SPAddInParameter
                (db, cmd, "@DateEnd", myDeadline.DateEnd);
            SPAddInParameter
                (db, cmd, "@ReminderDate", myDeadline.ReminderDate);
            SPAddInParameter
                (db, cmd, "@IDType", myDeadline.IDDeadlineType);
            SPAddInParameter
                (db, cmd, "@Title", myDeadline.Title);
            SPAddInParameter
                (db, cmd, "@IDEntityAssignedTo1", myDeadline.IDEntityAssignedTo1);
            SPAddInParameter
                (db, cmd, "@IDEntityAssignedTo2", myDeadline.IDEntityAssignedTo2);
            SPAddInParameter
                (db, cmd, "@SendToCustomerManager", myDeadline.SendToCustomerManager);
            SPAddInParameter
                (db, cmd, "@SendToFolderManager", myDeadline.SendToFolderManager);
            SPAddInParameter
                (db, cmd, "@IDLocalization", myDeadline.IDLocalization);
            SPAddInParameter
                (db, cmd, "@IDStatus", myDeadline.IDDeadlineStatus);
            SPAddInParameter
                (db, cmd, "@GenerateAlert", myDeadline.GenerateAlert);
            SPAddInParameter
                (db, cmd, "@PublishOutlook", myDeadline.PublishOutlook);
            SPAddInParameter
                (db, cmd, "@OutlookItemType", (int)myDeadline.OutlookItemType);
            SPAddInParameter
                (db, cmd, "@IDOutlookRecord", myDeadline.IDOutlookRecord);
            SPAddInParameter
                (db, cmd, "@PublishLawfirm", myDeadline.PublishLawfirm);
            SPAddInParameter
                (db, cmd, "@IDLawfirmRecord", myDeadline.IDLawfirmRecord);
            SPAddInParameter
                (db, cmd, "@PublishKLSchedule", myDeadline.PublishKLSchedule);
            SPAddInParameter
                (db, cmd, "@Notes", myDeadline.Notes);
            SPAddInParameter
                (db, cmd, "@ModifiedByUser", IDUser);
            SPAddInParameter
                (db, cmd, "@IDKLScheduleItem", myDeadline.IDKLScheduleItem);
            SPAddInParameter
                (db, cmd, "@IDEntityCustomer", myDeadline.IDEntityCustomer);
            SPAddInParameter
                (db, cmd, "@Local", myDeadline.Local);
            SPAddInParameter
                (db, cmd, "@AllDayEvent", myDeadline.AllDayEvent);
            SPAddInParameter
                (db, cmd, "@Recipients", myDeadline.Recipients);

            SQLExecuteNonQuery(db, cmd);
        }
        #endregion
        #region UpdateDeadlineStatus

        public static void UpdateDeadlineStatus
            (OBROTRA.BusinessObjects.Deadline.objDeadline myDeadline, int IDUser)
        {
            UpdateDeadlineStatus
                (_dbOBROTRA, myDeadline, IDUser);
        }

        /// <summary>
        /// Reads only IDDeadline and IDDeadlineStatus from myDeadline and ignores its other
        /// properties, so a partly filled object is enough.
        /// </summary>
        public static void UpdateDeadlineStatus
            (Database db, OBROTRA.BusinessObjects.Deadline.objDeadline myDeadline, int IDUser)
        {

            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spDeadlineUpdateStatus");

            SPAddInParameter
                (db, cmd, "@IDDeadline", myDeadline.IDDeadline);
            SPAddInParameter
                (db, cmd, "@IDStatus", myDeadline.IDDeadlineStatus);
            SPAddInParameter
                (db, cmd, "@ModifiedByUser", IDUser);

            SQLExecuteNonQuery(db, cmd);
        }
        #endregion

        #region GetDeadlineByID (int IDDeadline)

        public static IDataReader GetDeadlineByID
            (int IDDeadline)
        {
            return GetDeadlineByID
                (_dbOBROTRA, IDDeadline);
        }

        public static IDataReader GetDeadlineByID
            (Database db, int IDDeadline)
        {
            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spDeadlineGetByID");

            SPAddInParameter
                (db, cmd, "@IDDeadline", IDDeadline);

            // The caller gets a reader rather than a DataSet, so it reads the row itself and then
            // disposes of the reader.
            return SQLExecuteReader(db, cmd);
        }
        #endregion
        #region GetAllDeadline (int IDKLFolder, int IDKLCase, bool IncludeCompleted, int idEntityLawyer, string cultureKey)

        public static DataSet GetAllDeadline
            (int IDKLFolder, int IDKLCase, bool IncludeCompleted, int idEntityLawyer, string cultureKey)
        {
            return GetAllDeadline
                (_dbOBROTRA, IDKLFolder, IDKLCase, IncludeCompleted, idEntityLawyer, cultureKey);
        }

        /// <summary>
        /// Sends folder, case and lawyer ids, the IncludeCompleted flag and cultureKey as
        /// parameters. How zero ids or a null key are treated is decided by spDeadlineGetAll.
        /// </summary>
        public static DataSet GetAllDeadline
            (Database db, int IDKLFolder, int IDKLCase, bool IncludeCompleted, int idEntityLawyer, string cultureKey)
        {
            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spDeadlineGetAll");

            SPAddInParameter
                (db, cmd, "@IDKLFolder", IDKLFolder);
            SPAddInParameter
                (db, cmd, "@IDKLCase", IDKLCase);
            SPAddInParameter
                (db, cmd, "@IncludeCompleted", IncludeCompleted);
            SPAddInParameter
                (db, cmd, "@IDEntityLawyer", idEntityLawyer);
            SPAddInParameter
                (db, cmd, "@CultureKey", cultureKey);

            return SQLExecuteDataSet(db, cmd);
        }
        #endregion
        #region GetAllDeadlineTypes()

        public static DataSet GetAllDeadlineTypes()
        {
            return GetAllDeadlineTypes(_dbOBROTRA);
        }
        #endregion
        #region GetAllDeadlineTypes(Database db)

        /// <summary>
        /// Takes no parameters; the procedure's whole result comes back as a DataSet.
        /// </summary>
        public static DataSet GetAllDeadlineTypes(Database db)
        {
            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spDeadlineTypeGetAll");

            return SQLExecuteDataSet(db, cmd);
        }
        #endregion
        #region GetAllDeadlineLocalization()

        public static DataSet GetAllDeadlineLocalization()
        {
            return GetAllDeadlineLocalization(_dbOBROTRA);
        }
        #endregion
        #region GetAllDeadlineLocalization(Database db)

        /// <summary>
        /// Like GetAllDeadlineTypes, it runs a procedure without parameters and returns its full
        /// result as a DataSet.
        /// </summary>
        public static DataSet GetAllDeadlineLocalization(Database db)
        {
            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spDeadlineLocalizationGetAll");

            return SQLExecuteDataSet(db, cmd);
        }
        #endregion

        #region DeleteDeadlineByID(int IDDeadline, int IDUser)

        public static void DeleteDeadlineByID(int IDDeadline, int IDUser)
        {
            DeleteDeadlineByID(_dbOBROTRA, IDDeadline, IDUser);
        }

        public static void DeleteDeadlineByID(Database db, int IDDeadline, int IDUser)
        {
            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spDeadlineDeleteByID");

            // @IDDeadline is added before @IDUser. Both are plain ints, and neither is checked
            // here for zero or negative values.
            SPAddInParameter(db, cmd, "@IDDeadline", IDDeadline);
            SPAddInParameter(db, cmd, "@IDUser", IDUser);

            SQLExecuteNonQuery(db, cmd);
        }
        #endregion
        #region GetAllDeadlineByIDUser (int iIDUser)

        public static DataSet GetAllDeadlineByIDUser(int iIDUser)
        {
            return GetAllDeadlineByIDUser(_dbOBROTRA, iIDUser);
        }
        #endregion
        #region  GetAllDeadlineByIDUser (Database db, int iIDUser)

        public static DataSet GetAllDeadlineByIDUser(Database db, int iIDUser)
        {
            DbCommand cmd;

            // Uses the spAddin prefix, unlike the other procedures in this class, and sends the
            // user id as its only parameter.
            cmd = db.GetStoredProcCommand("spAddinDeadlineGetAllByIDUser");

            SPAddInParameter(db, cmd, "@IDUser", iIDUser);

            return SQLExecuteDataSet(db, cmd);
        }
        #endregion

        #region CountDeadline()

        /// <summary>
        /// Counts through _dbOBROTRA, so the figure comes from whichever database the connection
        /// manager resolves at that moment.
        /// </summary>
        public static int CountDeadline()
        {
            return CountDeadline(_dbOBROTRA);
        }
        #endregion
        #region CountDeadline(Database db)

        /// <summary>
        /// Runs inline SQL text through the string overload of SQLExecuteScalar instead of a stored
        /// procedure. count(IDDeadline) counts rows whose IDDeadline is not null; for example, 3
        /// such rows give 3.
        /// </summary>
        public static int CountDeadline(Database db)

        {
            String cmd;

            cmd = "select count(IDDeadline) from Deadline";
            return SQLExecuteScalar(db, cmd);
        }
        #endregion
        #region GetDeadlineInLawfirm()
        /// <summary>
        /// Retrieves all deadlines that are in lawfirm
        /// </summary>
        public static IDataReader GetDeadlineInLawfirm()
        {
            return GetDeadlineInLawfirm(_dbOBROTRA);
        }
        #endregion
        #region GetDeadlineInLawfirm(Database db)
        /// <summary>
        /// Retrieves all deadlines that are in lawfirm
        /// </summary>
        /// <param name="db">db to use</param>
        public static IDataReader GetDeadlineInLawfirm(Database db)
        {
            DbCommand cmd;

            // Takes no filter parameters; spDeadlineGetInLawfirm alone decides which deadlines are
            // selected.
            cmd = db.GetStoredProcCommand("spDeadlineGetInLawfirm");

            return SQLExecuteReader(db, cmd);
        }
        #endregion
    }
}
