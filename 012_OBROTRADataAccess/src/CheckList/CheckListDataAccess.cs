/*
 * Stores and reads check lists through stored procedures on the connection that ConnectionManager
 * returns from DBKSIInstance. Every operation comes as a pair of overloads. The one without a
 * Database passes the shared static connection. The one taking a Database builds the stored
 * procedure command, binds parameters through the BaseDataAccess helpers and runs it. Check list
 * rows are inserted, updated and deleted from an objCheckList. Tasks, expenses, deadlines and
 * Outlook items are linked to a check list by separate insert procedures keyed on IDKLCheckList,
 * and DeleteItem removes items through its own procedure.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.BusinessObjects.CheckList;
using OBROTRA.BusinessObjects.Document;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.CheckList
{
    public class CheckListDataAccess : BaseDataAccess
    {
        #region Vars
        /// <summary>
        /// Resolved once, when the type is first used, and shared by every parameterless overload;
        /// any overload that takes a Database ignores it.
        /// </summary>
        static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();
        #endregion

        #region Get
        public static IDataReader GetCheckListByID(int IDKLCheckList)
        {
            return GetCheckListByID(_dbOBROTRA, IDKLCheckList);
        }
        public static IDataReader GetCheckListByID(Database db, int IDKLCheckList)
        {
            // The check list id goes through SPAddInParameterIntFK, and the reader from
            // SQLExecuteReader is handed back without being read, so closing it is left to the
            // caller.
            DbCommand oDbCommand = db.GetStoredProcCommand("spCheckListGetByID");
            SPAddInParameterIntFK(db, oDbCommand, "@IDKLCheckList", IDKLCheckList);

            return SQLExecuteReader(db, oDbCommand);
        }
        public static DataSet GetAllCheckListType()
        {
            return GetAllCheckListType(_dbOBROTRA);
        }
        public static DataSet GetAllCheckListType(Database db)
        {
            // No parameters are bound, and the whole result of spCheckListTypeGetAll comes back as
            // a DataSet.
            DbCommand oDbCommand = db.GetStoredProcCommand("spCheckListTypeGetAll");

            return SQLExecuteDataSet(db, oDbCommand);
        }
        public static DataSet GetCheckListByIDKLFolder(int IDKLFolder, string CultureKey)
        {
            return GetCheckListByIDKLFolder(_dbOBROTRA, IDKLFolder, CultureKey);
        }
        public static DataSet GetCheckListByIDKLFolder(Database db, int IDKLFolder, string CultureKey)
        {
            // The folder id and CultureKey are both sent; CultureKey goes through plain
            // SPAddInParameter, because the IntFK helper is used here only for integer id fields.
            DbCommand oDbCommand = db.GetStoredProcCommand("spCheckListGetByIDKLFolder");
            SPAddInParameterIntFK(db, oDbCommand, "@IDKLFolder", IDKLFolder);
            SPAddInParameter(db, oDbCommand, "@CultureKey", CultureKey);

            return SQLExecuteDataSet(db, oDbCommand);
        }
        #endregion

        #region CheckList
        public static int Insert(objCheckList oCheckList)
        {
            return Insert(_dbOBROTRA, oCheckList);
        }
        public static int Insert(Database db, objCheckList oCheckList)
        {
            // Binds the object's fields, with CreatedByUser sent as @IDUser, and runs the command
            // with db.ExecuteScalar directly rather than a base helper. Converter.ToInt turns the
            // first column of the first row into the returned int. The object itself is not
            // changed, so any later Update, Delete or link insert gets the new id only if the
            // caller copies the return value into IDKLCheckList.
            DbCommand oDbCommand = db.GetStoredProcCommand("spCheckListInsert");
            SPAddInParameterIntFK(db, oDbCommand, "@IDKLCheckListType", oCheckList.IDKLCheckListType);
            SPAddInParameter(db, oDbCommand, "@KLCheckListType", oCheckList.KLCheckListType);
            SPAddInParameterIntFK(db, oDbCommand, "@IDKLFolder", oCheckList.IDKLFolder);
            SPAddInParameter(db, oDbCommand, "@Title", oCheckList.Title);
            SPAddInParameter(db, oDbCommand, "@Date", oCheckList.Date);
            SPAddInParameterIntFK(db, oDbCommand, "@IDEntityAssignedTo", oCheckList.IDEntityAssignedTo);
            SPAddInParameter(db, oDbCommand, "@NameEntityAssignedTo", oCheckList.NameEntityAssignedTo);
            SPAddInParameter(db, oDbCommand, "@Notes", oCheckList.Notes);
            SPAddInParameter(db, oDbCommand, "@IsCompleted", oCheckList.IsCompleted);
            SPAddInParameterIntFK(db, oDbCommand, "@IDUser", oCheckList.CreatedByUser);

            return (Converter.ToInt(db.ExecuteScalar(oDbCommand)));
        }
        public static void Update(objCheckList oCheckList)
        {
            Update(_dbOBROTRA, oCheckList);
        }
        public static void Update(Database db, objCheckList oCheckList)
        {
            // Binds the same fields as Insert, plus IDKLCheckList, which identifies the row and
            // goes through plain SPAddInParameter. ModifiedByUser is sent as @IDUser instead of
            // CreatedByUser.
            DbCommand oDbCommand = db.GetStoredProcCommand("spCheckListUpdate");
            SPAddInParameter(db, oDbCommand, "@IDKLCheckList", oCheckList.IDKLCheckList);
            SPAddInParameterIntFK(db, oDbCommand, "@IDKLCheckListType", oCheckList.IDKLCheckListType);
            SPAddInParameter(db, oDbCommand, "@KLCheckListType", oCheckList.KLCheckListType);
            SPAddInParameterIntFK(db, oDbCommand, "@IDKLFolder", oCheckList.IDKLFolder);
            SPAddInParameter(db, oDbCommand, "@Title", oCheckList.Title);
            SPAddInParameter(db, oDbCommand, "@Date", oCheckList.Date);
            SPAddInParameterIntFK(db, oDbCommand, "@IDEntityAssignedTo", oCheckList.IDEntityAssignedTo);
            SPAddInParameter(db, oDbCommand, "@NameEntityAssignedTo", oCheckList.NameEntityAssignedTo);
            SPAddInParameter(db, oDbCommand, "@Notes", oCheckList.Notes);
            SPAddInParameter(db, oDbCommand, "@IsCompleted", oCheckList.IsCompleted);
            SPAddInParameterIntFK(db, oDbCommand, "@IDUser", oCheckList.ModifiedByUser);

            SQLExecuteNonQuery(db, oDbCommand);
        }
        public static void Delete(objCheckList oCheckList)
        {
            Delete(_dbOBROTRA, oCheckList);
        }
        public static void Delete(Database db, objCheckList oCheckList)
        {
            // Only IDKLCheckList is read from the object; its other fields are ignored.
            DbCommand oDbCommand = db.GetStoredProcCommand("spCheckListDelete");
            SPAddInParameter(db, oDbCommand, "@IDKLCheckList", oCheckList.IDKLCheckList);

            SQLExecuteNonQuery(db, oDbCommand);
        }
        #endregion

        #region CheckListTask
        public static void InsertTask(objCheckListTask oCheckListTask)
        {
            InsertTask(_dbOBROTRA, oCheckListTask);
        }
        public static void InsertTask(Database db, objCheckListTask oCheckListTask)
        {
            // Links one task to a check list; both ids and CreatedByUser are bound through the
            // IntFK helper, and nothing is returned.
            DbCommand oDbCommand = db.GetStoredProcCommand("spCheckListTaskInsert");
            SPAddInParameterIntFK(db, oDbCommand, "@IDKLCheckList", oCheckListTask.IDKLCheckList);
            SPAddInParameterIntFK(db, oDbCommand, "@IDKLTask", oCheckListTask.IDKLTask);
            SPAddInParameterIntFK(db, oDbCommand, "@IDUser", oCheckListTask.CreatedByUser);

            SQLExecuteNonQuery(db, oDbCommand);
        }
        #endregion

        #region CheckListExpense
        public static void InsertExpense(objCheckListExpense oCheckListExpense)
        {
            InsertExpense(_dbOBROTRA, oCheckListExpense);
        }
        public static void InsertExpense(Database db, objCheckListExpense oCheckListExpense)
        {
            // Same shape as InsertTask, with the expense id in place of the task id.
            DbCommand oDbCommand = db.GetStoredProcCommand("spCheckListExpenseInsert");
            SPAddInParameterIntFK(db, oDbCommand, "@IDKLCheckList", oCheckListExpense.IDKLCheckList);
            SPAddInParameterIntFK(db, oDbCommand, "@IDKLExpense", oCheckListExpense.IDKLExpense);
            SPAddInParameterIntFK(db, oDbCommand, "@IDUser", oCheckListExpense.CreatedByUser);

            SQLExecuteNonQuery(db, oDbCommand);
        }
        #endregion

        #region CheckListDeadline
        public static void InsertDeadline(objCheckListDeadline oCheckListDeadline)
        {
            InsertDeadline(_dbOBROTRA, oCheckListDeadline);
        }
        public static void InsertDeadline(Database db, objCheckListDeadline oCheckListDeadline)
        {
            // Same shape as InsertTask, with IDDeadline as the linked id.
            DbCommand oDbCommand = db.GetStoredProcCommand("spCheckListDeadlineInsert");
            SPAddInParameterIntFK(db, oDbCommand, "@IDKLCheckList", oCheckListDeadline.IDKLCheckList);
            SPAddInParameterIntFK(db, oDbCommand, "@IDDeadline", oCheckListDeadline.IDDeadline);
            SPAddInParameterIntFK(db, oDbCommand, "@IDUser", oCheckListDeadline.CreatedByUser);

            SQLExecuteNonQuery(db, oDbCommand);
        }
        #endregion

        #region CheckListOutlook
        public static void InsertOutlook(objCheckListOutlook oCheckListOutlook)
        {
            InsertOutlook(_dbOBROTRA, oCheckListOutlook);
        }
        public static void InsertOutlook(Database db, objCheckListOutlook oCheckListOutlook)
        {
            DbCommand oDbCommand = db.GetStoredProcCommand("spCheckListOutlookInsert");
            SPAddInParameterIntFK(db, oDbCommand, "@IDKLCheckList", oCheckListOutlook.IDKLCheckList);
            // IDOutlook is bound with SPAddInParameter instead of the IntFK helper used for the
            // other ids, so it keeps whatever type the object gives it.
            SPAddInParameter(db, oDbCommand, "@IDOutlook", oCheckListOutlook.IDOutlook);
            SPAddInParameterIntFK(db, oDbCommand, "@IDUser", oCheckListOutlook.CreatedByUser);

            SQLExecuteNonQuery(db, oDbCommand);
        }
        #endregion


        public static void DeleteItem(string id, string item)
        {
            DeleteItem(_dbOBROTRA, id, item);
        }
        public static void DeleteItem(Database db, string id, string item)
        {
            // Both arguments are strings and are passed unchanged as @ID and @Item to
            // spCheckListDeleteItems.
            DbCommand oDbCommand = db.GetStoredProcCommand("spCheckListDeleteItems");
            SPAddInParameter(db, oDbCommand, "@ID", id);
            SPAddInParameter(db, oDbCommand, "@Item", item);
            
            SQLExecuteNonQuery(db, oDbCommand);
        }
    }
}
