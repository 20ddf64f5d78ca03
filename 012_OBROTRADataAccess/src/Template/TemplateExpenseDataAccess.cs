/*
 * Wraps the stored procedures that read and write expense templates, their per-language titles and
 * the language of expenses in a folder, exposing each operation as a pair of static methods. The
 * overload without a Database argument forwards to the one that takes it, passing the shared
 * _dbOBROTRA instance, so all SQL work lives in the second overload. Each worker builds a
 * stored-procedure command, adds named inputs through SPAddInParameter and runs it through a
 * BaseDataAccess execute helper, returning a DataSet, an open IDataReader, a scalar or a bool.
 * InsertTemplateExpense writes the new key back into the TemplateExpense, and
 * UpdateTemplateExpense later sends that key as @IDKSITemplateExpense.
 */
using System;
using System.Data;
using System.Data.Common;
using OBROTRA.BusinessObjects.Template;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Template
{
    /// <summary>
    /// All operations are static, and the public constructor only runs the BaseDataAccess
    /// constructor, so no instance state takes part in any call.
    /// </summary>
    public class TemplateExpenseDataAccess : BaseDataAccess
    {
        #region Variable declaration

        // Database Layer Interface
        private static Microsoft.Practices.EnterpriseLibrary.Data.Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        #endregion

        public TemplateExpenseDataAccess()
            : base()
        {
        }

        #region GetAll
        public static DataSet GetAllExpenseTemplates()
        {
            // Wrapper overloads like this one always use the static _dbOBROTRA; call the
            // Database-taking overload to run against another instance.
            return GetAllExpenseTemplates(_dbOBROTRA);
        }
        /// <summary>
        /// Returns the whole result of spTemplateExpenseGetAll as a DataSet; no culture or active
        /// filter is sent, unlike GetTemplateExpenseByID.
        /// </summary>
        public static DataSet GetAllExpenseTemplates(Microsoft.Practices.EnterpriseLibrary.Data.Database db)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateExpenseGetAll");
            return SQLExecuteDataSet(db, mySqlCommand);
        }
        #endregion

        #region GetByID
        public static IDataReader GetTemplateExpenseByID(int IDKSITemplateExpense, string cultureKey)
        {
            return GetTemplateExpenseByID(_dbOBROTRA, IDKSITemplateExpense, cultureKey);
        }
        /// <summary>
        /// Sends the template ID together with a culture key; the reader is returned still open, so
        /// the caller owns it and should close it once the row is read.
        /// </summary>
        public static IDataReader GetTemplateExpenseByID(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int IDKSITemplateExpense, string cultureKey)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateExpenseGetByID");
            SPAddInParameter(db, mySqlCommand, "@IDKSITemplateExpense", IDKSITemplateExpense);
            SPAddInParameter(db, mySqlCommand, "@CultureKey", cultureKey);
            return SQLExecuteReader(db, mySqlCommand);
        }
        #endregion

        #region Insert
        public static void InsertTemplateExpense(TemplateExpense myTemplateExpense, int IDUser)
        {
            InsertTemplateExpense(_dbOBROTRA, myTemplateExpense, IDUser);
        }
        public static void InsertTemplateExpense(Microsoft.Practices.EnterpriseLibrary.Data.Database db, TemplateExpense myTemplateExpense, int IDUser)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateExpenseInsert");
            SPAddInParameter(db, mySqlCommand, "@InternalReference", myTemplateExpense.InternalReference);
            SPAddInParameter(db, mySqlCommand, "@Title", myTemplateExpense.Title);
            SPAddInParameter(db, mySqlCommand, "@IDCategory", myTemplateExpense.IDCategory);
            // Property and parameter names differ on this line and the next two (KLCaseQualityID
            // feeds @IDKLCaseQuality, IDWorkflow feeds @IDWRuleSet), so match them by position
            // when editing.
            SPAddInParameter(db, mySqlCommand, "@IDKLCaseQuality", myTemplateExpense.KLCaseQualityID);
            SPAddInParameter(db, mySqlCommand, "@IDKLCaseStatusNext", myTemplateExpense.KLCaseStatusNextID);
            SPAddInParameter(db, mySqlCommand, "@IDWRuleSet", myTemplateExpense.IDWorkflow);
            SPAddInParameter(db, mySqlCommand, "@Notes", myTemplateExpense.Notes);
            SPAddInParameter(db, mySqlCommand, "@Value", myTemplateExpense.Value);
            SPAddInParameter(db, mySqlCommand, "@IDUnit", myTemplateExpense.IDUnit);
            SPAddInParameter(db, mySqlCommand, "@IDTax", myTemplateExpense.IDTax);
            SPAddInParameter(db, mySqlCommand, "@Exchange", myTemplateExpense.Exchange);
            SPAddInParameter(db, mySqlCommand, "@IDCurrency", myTemplateExpense.IDCurrency);
            SPAddInParameter(db, mySqlCommand, "@Documented", myTemplateExpense.Documented);
            SPAddInParameter(db, mySqlCommand, "@GenerateAlert", myTemplateExpense.GenerateAlert);
            SPAddInParameter(db, mySqlCommand, "@GenerateTask", myTemplateExpense.GenerateTask);
            SPAddInParameter(db, mySqlCommand, "@GenerateExpense", myTemplateExpense.GenerateExpense);
            SPAddInParameter(db, mySqlCommand, "@IsActive", myTemplateExpense.IsActive);
            // The acting user comes from the IDUser argument, not from the TemplateExpense object.
            SPAddInParameter(db, mySqlCommand, "@CreatedByUser", IDUser);
            SPAddInParameter(db, mySqlCommand, "@Refund", myTemplateExpense.Refund);

            // The scalar returned by the procedure becomes the template's key, so after this call
            // the same object can go straight to UpdateTemplateExpense, which sends IDKSITemplate
            // as @IDKSITemplateExpense.
            myTemplateExpense.IDKSITemplate = SQLExecuteScalar(db, mySqlCommand);


        }
        #endregion

        #region Update
        public static void UpdateTemplateExpense(TemplateExpense myTemplateExpense, int IDUser)
        {
            UpdateTemplateExpense(_dbOBROTRA, myTemplateExpense, IDUser);
        }
        /// <summary>
        /// Every column below is overwritten from the object, so a field the caller left unset is
        /// sent with whatever value the object holds rather than being skipped.
        /// </summary>
        public static void UpdateTemplateExpense(Microsoft.Practices.EnterpriseLibrary.Data.Database db, TemplateExpense myTemplateExpense, int IDUser)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateExpenseUpdate");
            // The row to change is chosen by IDKSITemplate, the value InsertTemplateExpense stores
            // on the object.
            SPAddInParameter(db, mySqlCommand, "@IDKSITemplateExpense", myTemplateExpense.IDKSITemplate);
            SPAddInParameter(db, mySqlCommand, "@InternalReference", myTemplateExpense.InternalReference);
            SPAddInParameter(db, mySqlCommand, "@Title", myTemplateExpense.Title);
            SPAddInParameter(db, mySqlCommand, "@IDCategory", myTemplateExpense.IDCategory);
            SPAddInParameter(db, mySqlCommand, "@IDKLCaseQuality", myTemplateExpense.KLCaseQualityID);
            SPAddInParameter(db, mySqlCommand, "@IDKLCaseStatusNext", myTemplateExpense.KLCaseStatusNextID);
            SPAddInParameter(db, mySqlCommand, "@IDWRuleSet", myTemplateExpense.IDWorkflow);
            SPAddInParameter(db, mySqlCommand, "@Notes", myTemplateExpense.Notes);
            SPAddInParameter(db, mySqlCommand, "@Value", myTemplateExpense.Value);
            SPAddInParameter(db, mySqlCommand, "@IDUnit", myTemplateExpense.IDUnit);
            SPAddInParameter(db, mySqlCommand, "@IDTax", myTemplateExpense.IDTax);
            SPAddInParameter(db, mySqlCommand, "@Exchange", myTemplateExpense.Exchange);
            SPAddInParameter(db, mySqlCommand, "@IDCurrency", myTemplateExpense.IDCurrency);
            SPAddInParameter(db, mySqlCommand, "@Documented", myTemplateExpense.Documented);
            SPAddInParameter(db, mySqlCommand, "@GenerateAlert", myTemplateExpense.GenerateAlert);
            SPAddInParameter(db, mySqlCommand, "@GenerateTask", myTemplateExpense.GenerateTask);
            SPAddInParameter(db, mySqlCommand, "@GenerateExpense", myTemplateExpense.GenerateExpense);
            SPAddInParameter(db, mySqlCommand, "@IsActive", myTemplateExpense.IsActive);
            SPAddInParameter(db, mySqlCommand, "@ModifiedByUser", IDUser);
            SPAddInParameter(db, mySqlCommand, "@Refund", myTemplateExpense.Refund);
            SQLExecuteNonQuery(db, mySqlCommand);
        }
        #endregion

        #region CanDelete
        public static IDataReader CanDeleteTemplateExpense(int IDKSITemplateExpense)
        {
            return CanDeleteTemplateExpense(_dbOBROTRA, IDKSITemplateExpense);
        }
        /// <summary>
        /// Returns an open reader over whatever spTemplateExpenseCanDelete yields for the ID;
        /// nothing is deleted here and the decision is left to the caller.
        /// </summary>
        public static IDataReader CanDeleteTemplateExpense(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int IDKSITemplateExpense)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateExpenseCanDelete");
            SPAddInParameter(db, mySqlCommand, "@IDKSITemplateExpense", IDKSITemplateExpense);
            return SQLExecuteReader(db, mySqlCommand);
        }
        #endregion

        #region Delete
        public static bool DeleteTemplateExpenseByID(int IDKSITemplateExpense)
        {
            return DeleteTemplateExpenseByID(_dbOBROTRA, IDKSITemplateExpense);
        }
        /// <summary>
        /// The result comes from SQLExecuteBoolean on spTemplateExpenseDelete;
        /// CanDeleteTemplateExpense is not called first, so any such check is the caller's to run
        /// beforehand.
        /// </summary>
        public static bool DeleteTemplateExpenseByID(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int IDKSITemplateExpense)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateExpenseDelete");
            SPAddInParameter(db, mySqlCommand, "@IDKSITemplateExpense", IDKSITemplateExpense);
            return SQLExecuteBoolean(db, mySqlCommand);
        }
        #endregion

        #region CheckIfInternalReferenceIsUnique
        public static bool CheckIfInternalReferenceIsUnique(int IDKSITemplateExpense, string InternalReference)
        {
            return CheckIfInternalReferenceIsUnique(_dbOBROTRA, IDKSITemplateExpense, InternalReference);
        }
        /// <summary>
        /// Sends the template's own ID together with the candidate reference and returns the
        /// procedure's answer as a bool through SQLExecuteBoolean.
        /// </summary>
        public static bool CheckIfInternalReferenceIsUnique(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int IDKSITemplateExpense, string InternalReference)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateExpenseIsInternalReferenceUnique");
            SPAddInParameter(db, mySqlCommand, "@IDKSITemplateExpense", IDKSITemplateExpense);
            SPAddInParameter(db, mySqlCommand, "@InternalReference", InternalReference);
            return SQLExecuteBoolean(db, mySqlCommand);
        }
        #endregion

        #region TemplateExpenseCombo
        public static DataSet GetAllExpenseTemplatesForCombo()
        {
            return GetAllExpenseTemplatesForCombo(_dbOBROTRA);
        }

        /// <summary>
        /// Same pattern as GetAllExpenseTemplates but against spTemplateExpenseGetAllForCombo, with
        /// no parameters.
        /// </summary>
        public static DataSet GetAllExpenseTemplatesForCombo(Microsoft.Practices.EnterpriseLibrary.Data.Database db)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateExpenseGetAllForCombo");
            return SQLExecuteDataSet(db, mySqlCommand);
        }
        #endregion

        #region Laguages
        public static IDataReader GetTemplateExpenseLanguageByIDTemplateExpense(int idTemplateExpense)
        {
            return GetTemplateExpenseLanguageByIDTemplateExpense(_dbOBROTRA, idTemplateExpense);
        }

        public static IDataReader GetTemplateExpenseLanguageByIDTemplateExpense(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int idTemplateExpense)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateExpenseLanguageGetByIDTemplateExpense");
            SPAddInParameter(db, mySqlCommand, "@IDTemplateExpense", idTemplateExpense);
            return SQLExecuteReader(db, mySqlCommand);
        }

        public static void TemplateExpenseLanguageInsert(TemplateExpenseLanguage obj)
        {
            TemplateExpenseLanguageInsert(_dbOBROTRA, obj);
        }

        /// <summary>
        /// Adds one language title for a template; unlike InsertTemplateExpense, the creating user
        /// comes from obj.CreatedByUser, and no new ID is read back into obj.
        /// </summary>
        public static void TemplateExpenseLanguageInsert(Microsoft.Practices.EnterpriseLibrary.Data.Database db, TemplateExpenseLanguage obj)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateExpenseLanguageInsert");
            SPAddInParameter(db, mySqlCommand, "@IDTemplateExpense", obj.IDTemplateExpense);
            SPAddInParameter(db, mySqlCommand, "@IDLanguage", obj.IDLanguage);
            SPAddInParameter(db, mySqlCommand, "@Title", obj.Title);
            SPAddInParameter(db, mySqlCommand, "@CreatedByUser", obj.CreatedByUser);
            SQLExecuteNonQuery(db, mySqlCommand);
        }

        public static void TemplateExpenseLanguageUpdate(TemplateExpenseLanguage obj)
        {
            TemplateExpenseLanguageUpdate(_dbOBROTRA, obj);
        }

        /// <summary>
        /// Update and delete address the language row by its own IDTemplateExpenseLanguage, not by
        /// the parent template; update also resends IDLanguage and takes the user from
        /// obj.ModifiedByUser.
        /// </summary>
        public static void TemplateExpenseLanguageUpdate(Microsoft.Practices.EnterpriseLibrary.Data.Database db, TemplateExpenseLanguage obj)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateExpenseLanguageUpdate");
            SPAddInParameter(db, mySqlCommand, "@IDTemplateExpenseLanguage", obj.IDTemplateExpenseLanguage);
            SPAddInParameter(db, mySqlCommand, "@IDLanguage", obj.IDLanguage);
            SPAddInParameter(db, mySqlCommand, "@Title", obj.Title);
            SPAddInParameter(db, mySqlCommand, "@ModifiedByUser", obj.ModifiedByUser);
            SQLExecuteNonQuery(db, mySqlCommand);
        }

        public static void TemplateExpenseLanguageDelete(TemplateExpenseLanguage obj)
        {
            TemplateExpenseLanguageDelete(_dbOBROTRA, obj);
        }

        /// <summary>
        /// Only IDTemplateExpenseLanguage is read from obj; its other properties play no part.
        /// </summary>
        public static void TemplateExpenseLanguageDelete(Microsoft.Practices.EnterpriseLibrary.Data.Database db, TemplateExpenseLanguage obj)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateExpenseLanguageDelete");
            SPAddInParameter(db, mySqlCommand, "@IDTemplateExpenseLanguage", obj.IDTemplateExpenseLanguage);
            SQLExecuteNonQuery(db, mySqlCommand);
        }

        public static int TemplateExpenseLanguageCheckExists(int idTemplateTask, int idLanguage)
        {
            return TemplateExpenseLanguageCheckExists(_dbOBROTRA, idTemplateTask, idLanguage);
        }

        /// <summary>
        /// Calls db.ExecuteScalar directly rather than a BaseDataAccess helper, so the raw result
        /// can be checked before conversion.
        /// </summary>
        public static int TemplateExpenseLanguageCheckExists(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int idTemplateExpense, int idLanguage)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spTemplateExpenseLanguageCheckExists");
            SPAddInParameter(db, mySqlCommand, "@IDTemplateExpense", idTemplateExpense);
            SPAddInParameter(db, mySqlCommand, "@IDLanguage", idLanguage);
            object obj = db.ExecuteScalar(mySqlCommand);
            // ExecuteScalar gives null when no row comes back and DBNull.Value for a SQL NULL,
            // whose ToString() is empty, so both fall through to -1; for example, no matching row
            // returns -1, while a scalar of 12 returns 12.
            if (obj != null && !String.IsNullOrEmpty(obj.ToString()))
            {
                return Converter.ToInt(obj);
            }
            return -1;
        }
        #endregion

        #region Expenses

        public static int ExpenseCheckLanguageByFolder(int idKLFolder, int idLanguage)
        {
            return ExpenseCheckLanguageByFolder(_dbOBROTRA, idKLFolder, idLanguage);
        }

        /// <summary>
        /// Unlike the CheckExists methods, the scalar goes to Converter.ToInt with no null test, so
        /// there is no -1 fallback here and a missing row yields whatever Converter.ToInt returns
        /// for null.
        /// </summary>
        public static int ExpenseCheckLanguageByFolder(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int idKLFolder, int idLanguage)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spExpenseLanguageByFolderCheck");
            SPAddInParameter(db, mySqlCommand, "@IDKLFolder", idKLFolder);
            SPAddInParameter(db, mySqlCommand, "@IDLanguage", idLanguage);
            object obj = db.ExecuteScalar(mySqlCommand);
            return Converter.ToInt(obj);
        }

        public static void ExpenseUpdateLanguage(int idKLFolder, int idLanguage, int idUser)
        {
            ExpenseUpdateLanguage(_dbOBROTRA, idKLFolder, idLanguage, idUser);
        }

        /// <summary>
        /// Passes folder, language and user to spExpenseUpdateLanguage and returns nothing, so no
        /// count of changed rows reaches the caller.
        /// </summary>
        public static void ExpenseUpdateLanguage(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int idKLFolder, int idLanguage, int idUser)
        {
            DbCommand mySqlCommand = db.GetStoredProcCommand("spExpenseUpdateLanguage");
            SPAddInParameter(db, mySqlCommand, "@IDKLFolder", idKLFolder);
            SPAddInParameter(db, mySqlCommand, "@IDLanguage", idLanguage);
            SPAddInParameter(db, mySqlCommand, "@IDUser", idUser);
            SQLExecuteNonQuery(db, mySqlCommand);
        }

        #endregion


    }
}
