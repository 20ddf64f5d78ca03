/*
 * Maps template-task maintenance onto stored procedures: listing all tasks or a combo list,
 * fetching one by ID and culture key, inserting, updating, checking deletability, deleting, and
 * checking that an internal reference is unique. It also manages per-language titles for a task.
 * Each operation is a pair: a Database-free overload that resolves the connection through the
 * _dbOBROTRA property and forwards, and an overload taking an explicit Database that builds the
 * command, binds parameters with SPAddInParameter and runs it through a BaseDataAccess helper. The
 * Database overloads of CanDeleteTemplateTask and DeleteTemplateTaskByID are private, so those two
 * always use the configured connection.
 */
using System.Data;
using System.Data.Common;
using OBROTRA.BusinessObjects.Template;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using System;

namespace OBROTRA.DataAccess.Template
{
    public class TemplateTaskDataAccess : BaseDataAccess
    {
        /// <summary>
        /// A property rather than a cached field, so
        /// ConnectionManager.GetInstance().DBKSIInstance() is called again on every use and the
        /// next call picks up whatever it currently returns.
        /// </summary>
        private static Database _dbOBROTRA
        {
            get { return ConnectionManager.GetInstance().DBKSIInstance(); }
        }

        public static DataSet GetAllTaskTemplates()
        {
            return GetAllTaskTemplates(_dbOBROTRA);
        }

        public static DataSet GetAllTaskTemplates(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spTemplateTaskGetAll");
            return SQLExecuteDataSet(db, dbCommand);
        }

        /// <summary>
        /// The creating user comes from IDUser, not from the TemplateTask object, and the returned
        /// ID is whatever the base SQLExecuteScalar helper makes of spTemplateTaskInsert's scalar
        /// result.
        /// </summary>
        public static int InsertTemplateTask(TemplateTask myTemplateTask, int IDUser)
        {
            return InsertTemplateTask(_dbOBROTRA, myTemplateTask, IDUser);       
        }

        public static int InsertTemplateTask(Database db, TemplateTask myTemplateTask, int IDUser)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spTemplateTaskInsert");
            SPAddInParameter(db, dbCommand, "@InternalReference", myTemplateTask.InternalReference);
            SPAddInParameter(db, dbCommand, "@Title", myTemplateTask.Title);
            SPAddInParameter(db, dbCommand, "@IDCategory", myTemplateTask.CategoryID);
            SPAddInParameter(db, dbCommand, "@IDKLCaseQuality", myTemplateTask.KLCaseQualityID);
            SPAddInParameter(db, dbCommand, "@IDKLCaseStatusNext", myTemplateTask.KLCaseStatusNextID);
            SPAddInParameter(db, dbCommand, "@IDWRuleSet", myTemplateTask.IDWorkflow);
            SPAddInParameter(db, dbCommand, "@Notes", myTemplateTask.Notes);
            SPAddInParameter(db, dbCommand, "@HourValue", myTemplateTask.HourValue);
            SPAddInParameter(db, dbCommand, "@GenerateAlert", myTemplateTask.GenerateAlert);
            SPAddInParameter(db, dbCommand, "@GenerateTask", myTemplateTask.GenerateTask);
            SPAddInParameter(db, dbCommand, "@GenerateExpense", myTemplateTask.GenerateExpense);
            SPAddInParameter(db, dbCommand, "@GenerateFee", myTemplateTask.GenerateFee);
            SPAddInParameter(db, dbCommand, "@IsActive", myTemplateTask.IsActive);
            SPAddInParameter(db, dbCommand, "@CreatedByUser", IDUser);
            SPAddInParameter(db, dbCommand, "@FeeValue", myTemplateTask.FeeValue);
            SPAddInParameter(db, dbCommand, "@TimeProducedDefault", myTemplateTask.TimeProducedDefault);
            SPAddInParameter(db, dbCommand, "@TimeProducedType", myTemplateTask.TimeProducedType);
            SPAddInParameter(db, dbCommand, "@TimeBilledMinimum", myTemplateTask.TimeBilledMinimum);
            SPAddInParameter(db, dbCommand, "@TimeBilledType", myTemplateTask.TimeBilledType);
            SPAddInParameter(db, dbCommand, "@IDCategoryFolder", myTemplateTask.IDCategoryFolder);
            SPAddInParameter(db, dbCommand, "@MultipleFactor", myTemplateTask.MultipleFactor);

            return SQLExecuteScalar(db, dbCommand);            
        }

        public static IDataReader GetTemplateTaskByID(int IDKSITemplateTask, string cultureKey)
        {
            return GetTemplateTaskByID(_dbOBROTRA, IDKSITemplateTask, cultureKey);
        }

        public static IDataReader GetTemplateTaskByID(Database db, int IDKSITemplateTask, string cultureKey)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spTemplateTaskGetByID");
            SPAddInParameter(db, dbCommand, "@IDKSITemplateTask", IDKSITemplateTask);
            SPAddInParameter(db, dbCommand, "@CultureKey", cultureKey);

            return SQLExecuteReader(db, dbCommand);
        }

        public static void UpdateTemplateTask(TemplateTask myTemplateTask, int IDUser)
        {
            UpdateTemplateTask(_dbOBROTRA, myTemplateTask, IDUser);
        }

        public static void UpdateTemplateTask(Database db, TemplateTask myTemplateTask, int IDUser)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spTemplateTaskUpdate");
            SPAddInParameter(db, dbCommand, "@IDKSITemplateTask", myTemplateTask.IDKSITemplate);
            SPAddInParameter(db, dbCommand, "@InternalReference", myTemplateTask.InternalReference);
            SPAddInParameter(db, dbCommand, "@Title", myTemplateTask.Title);
            SPAddInParameter(db, dbCommand, "@IDCategory", myTemplateTask.CategoryID);
            SPAddInParameter(db, dbCommand, "@IDKLCaseQuality", myTemplateTask.KLCaseQualityID);
            SPAddInParameter(db, dbCommand, "@IDKLCaseStatusNext", myTemplateTask.KLCaseStatusNextID);
            SPAddInParameter(db, dbCommand, "@IDWRuleSet", myTemplateTask.IDWorkflow);
            SPAddInParameter(db, dbCommand, "@Notes", myTemplateTask.Notes);
            SPAddInParameter(db, dbCommand, "@HourValue", myTemplateTask.HourValue);
            SPAddInParameter(db, dbCommand, "@GenerateAlert", myTemplateTask.GenerateAlert);
            SPAddInParameter(db, dbCommand, "@GenerateTask", myTemplateTask.GenerateTask);
            SPAddInParameter(db, dbCommand, "@GenerateExpense", myTemplateTask.GenerateExpense);
            SPAddInParameter(db, dbCommand, "@GenerateFee", myTemplateTask.GenerateFee);
            SPAddInParameter(db, dbCommand, "@IsActive", myTemplateTask.IsActive);
            SPAddInParameter(db, dbCommand, "@ModifiedByUser", IDUser);
            SPAddInParameter(db, dbCommand, "@TimeProducedDefault", myTemplateTask.TimeProducedDefault);
            SPAddInParameter(db, dbCommand, "@TimeProducedType", myTemplateTask.TimeProducedType);
            SPAddInParameter(db, dbCommand, "@TimeBilledMinimum", myTemplateTask.TimeBilledMinimum);
            SPAddInParameter(db, dbCommand, "@TimeBilledType", myTemplateTask.TimeBilledType);
            SPAddInParameter(db, dbCommand, "@IDCategoryFolder", myTemplateTask.IDCategoryFolder);
            SPAddInParameter(db, dbCommand, "@MultipleFactor", myTemplateTask.MultipleFactor);
                        
            //Only update the default fee value if the user has entered one.
            //A value of -1 means the user has NOT entered one.
            if (myTemplateTask.FeeValue >= 0)
            {
                // The test is inclusive, so a FeeValue of 0 is bound as an entered value, while -1
                // or any other negative number leaves @FeeValue off the command entirely.
                SPAddInParameter(db, dbCommand, "@FeeValue", myTemplateTask.FeeValue);
            }

            // Runs after the optional binding, so the command carries 22 parameters when a fee is
            // given and 21 when it is not.
            SQLExecuteNonQuery(db, dbCommand);
        }

        public static IDataReader CanDeleteTemplateTask(int IDKSITemplateTask)
        {
            return CanDeleteTemplateTask(_dbOBROTRA, IDKSITemplateTask);
        }

        /// <summary>
        /// Private, so the check can only run against the configured connection; the answer comes
        /// back as a reader rather than a bool, and the caller reads its rows and disposes it.
        /// </summary>
        private static IDataReader CanDeleteTemplateTask(Database db, int IDKSITemplateTask)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spTemplateTaskCanDelete");
            SPAddInParameter(db, dbCommand, "@IDKSITemplateTask", IDKSITemplateTask);

            return SQLExecuteReader(db, dbCommand);
        }

        public static bool DeleteTemplateTaskByID(int IDKSITemplateTask)
        {
            return DeleteTemplateTaskByID(_dbOBROTRA, IDKSITemplateTask);
        }

        /// <summary>
        /// The bool is produced by the base SQLExecuteBoolean helper from spTemplateTaskDelete, and
        /// the public overload is the only way to reach this method.
        /// </summary>
        private static bool DeleteTemplateTaskByID(Database db, int IDKSITemplateTask)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spTemplateTaskDelete");
            SPAddInParameter(db, dbCommand, "@IDKSITemplateTask", IDKSITemplateTask);

            return SQLExecuteBoolean(db, dbCommand);
        }

        public static bool CheckIfInternalReferenceIsUnique(int IDKSITemplateTask, string InternalReference)
        {
            return CheckIfInternalReferenceIsUnique(_dbOBROTRA, IDKSITemplateTask, InternalReference);
        }

        /// <summary>
        /// Both the task ID and the reference are sent to spTemplateTaskIsInternalReferenceUnique,
        /// and SQLExecuteBoolean turns the procedure's result into the returned bool.
        /// </summary>
        public static bool CheckIfInternalReferenceIsUnique(Database db, int IDKSITemplateTask, string InternalReference)
        {           
            DbCommand dbCommand = db.GetStoredProcCommand("spTemplateTaskIsInternalReferenceUnique");
            SPAddInParameter(db, dbCommand, "@IDKSITemplateTask", IDKSITemplateTask);
            SPAddInParameter(db, dbCommand, "@InternalReference", InternalReference);

            return SQLExecuteBoolean(db, dbCommand);
        }

        public static DataSet GetAllTaskTemplatesForCombo()
        {
            return GetAllTaskTemplatesForCombo(_dbOBROTRA);
        }

        /// <summary>
        /// Same pattern as GetAllTaskTemplates, but it runs spTemplateTaskGetAllForCombo.
        /// </summary>
        public static DataSet GetAllTaskTemplatesForCombo(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spTemplateTaskGetAllForCombo");
            return SQLExecuteDataSet(db, dbCommand);
        }

        public static IDataReader GetTemplateTaskLanguageByIDTemplateTask(int idTemplateTask)
        {
            return GetTemplateTaskLanguageByIDTemplateTask(_dbOBROTRA, idTemplateTask);
        }

        public static IDataReader GetTemplateTaskLanguageByIDTemplateTask(Database db, int idTemplateTask)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spTemplateTaskLanguageGetByIDTemplateTask");
            SPAddInParameter(db, dbCommand, "@IDTemplateTask", idTemplateTask);
            return SQLExecuteReader(db, dbCommand);
        }

        public static void TemplateTaskLanguageInsert(TemplateTaskLanguage obj)
        {
            TemplateTaskLanguageInsert(_dbOBROTRA, obj);
        }

        /// <summary>
        /// Unlike InsertTemplateTask, the creating user is read from obj.CreatedByUser and nothing
        /// is returned, so no new ID reaches the caller.
        /// </summary>
        public static void TemplateTaskLanguageInsert(Database db, TemplateTaskLanguage obj)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spTemplateTaskLanguageInsert");
            SPAddInParameter(db, dbCommand, "@IDTemplateTask", obj.IDTemplateTask);
            SPAddInParameter(db, dbCommand, "@IDLanguage", obj.IDLanguage);
            SPAddInParameter(db, dbCommand, "@Title", obj.Title);
            SPAddInParameter(db, dbCommand, "@CreatedByUser", obj.CreatedByUser);
            SQLExecuteNonQuery(db, dbCommand);
        }

        public static void TemplateTaskLanguageUpdate(TemplateTaskLanguage obj)
        {
            TemplateTaskLanguageUpdate(_dbOBROTRA, obj);
        }

        public static void TemplateTaskLanguageUpdate(Database db, TemplateTaskLanguage obj)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spTemplateTaskLanguageUpdate");
            SPAddInParameter(db, dbCommand, "@IDTemplateTaskLanguage", obj.IDTemplateTaskLanguage);
            SPAddInParameter(db, dbCommand, "@IDLanguage", obj.IDLanguage);
            SPAddInParameter(db, dbCommand, "@Title", obj.Title);
            SPAddInParameter(db, dbCommand, "@ModifiedByUser", obj.ModifiedByUser);
            SQLExecuteNonQuery(db, dbCommand);
        }

        public static void TemplateTaskLanguageDelete(TemplateTaskLanguage obj)
        {
            TemplateTaskLanguageDelete(_dbOBROTRA, obj);
        }

        /// <summary>
        /// Only obj.IDTemplateTaskLanguage is read; the other properties of obj play no part in the
        /// delete.
        /// </summary>
        public static void TemplateTaskLanguageDelete(Database db, TemplateTaskLanguage obj)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spTemplateTaskLanguageDelete");
            SPAddInParameter(db, dbCommand, "@IDTemplateTaskLanguage", obj.IDTemplateTaskLanguage);
            SQLExecuteNonQuery(db, dbCommand);
        }

        //Returns -1 if there is no value, otherwise the ID of the Template Task Language
        public static int TemplateTaskLanguageCheckExists(int idTemplateTask, int idLanguage)
        {
            return TemplateTaskLanguageCheckExists(_dbOBROTRA, idTemplateTask, idLanguage);
        }

        //Returns -1 if there is no value, otherwise the ID of the Template Task Language
        public static int TemplateTaskLanguageCheckExists(Database db, int idTemplateTask, int idLanguage)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spTemplateTaskLanguageCheckExists");
            SPAddInParameter(db, dbCommand, "@IDTemplateTask", idTemplateTask);
            SPAddInParameter(db, dbCommand, "@IDLanguage", idLanguage);

            // A missing row gives null and a database NULL gives DBNull, whose ToString is empty,
            // so both map to -1; a value such as 7 goes through Convert.ToInt32, which throws for
            // a non-numeric string instead of returning -1.
            object exists = db.ExecuteScalar(dbCommand);

            if (exists != null && !string.IsNullOrEmpty(exists.ToString()))
                return Convert.ToInt32(exists);
            else
                return -1;
        }
    }
}
