/*
 * Gives stored-procedure access to deadline templates. It can list them as a full set or a combo
 * set, load one by id, insert and update one with the acting user's id, check whether one can be
 * deleted, delete one, and check that an internal reference is unique. Each short overload takes
 * the Database from the connection manager and forwards to an overload that accepts an explicit
 * Database, builds the command and runs it through a BaseDataAccess helper. No write method here
 * accepts a transaction, so each runs on its own through the two-argument execution helpers.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.Template;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Template
{
    public class TemplateDeadlineDataAccess : BaseDataAccess
    {
        #region Database Connection

        /// <summary>
        /// Evaluated on every access, not cached; each short overload gets the Database at the
        /// moment it is called.
        /// </summary>
        private static Database _dbOBROTRA
        {
            get { return ConnectionManager.GetInstance().DBKSIInstance(); }
        }

        #endregion

        #region Menu Code

        #region Get All

        public static DataSet GetAllDeadlineTemplates()
        {
            return GetAllDeadlineTemplates(_dbOBROTRA);
        }
        /// <summary>
        /// Returns a DataSet rather than a reader, so the rows are held in memory and the caller
        /// has no open reader to dispose.
        /// </summary>
        public static DataSet GetAllDeadlineTemplates(Database db)
        {
            DbCommand command = db.GetStoredProcCommand("spTemplateDeadlineGetAll");

            return SQLExecuteDataSet(db, command);
        }

        #endregion

        #region Get By ID

        public static IDataReader GetTemplateDeadlineByID(int IDKSITemplateDeadline)
        {
            return GetTemplateDeadlineByID(_dbOBROTRA, IDKSITemplateDeadline);
        }
        /// <summary>
        /// Returns the open reader for the given id; the caller reads the row and disposes the
        /// reader.
        /// </summary>
        public static IDataReader GetTemplateDeadlineByID(Database db, int IDKSITemplateDeadline)
        {
            DbCommand command = db.GetStoredProcCommand("spTemplateDeadlineGetByID");
            SPAddInParameter(db, command, "@IDKSITemplateDeadline", IDKSITemplateDeadline);

            return SQLExecuteReader(db, command);
        }

        #endregion

        #region Insert

        public static void InsertTemplateDeadline(TemplateDeadline myTemplateDeadline, int IDUser)
        {
            InsertTemplateDeadline(_dbOBROTRA, myTemplateDeadline, IDUser);
        }
        public static void InsertTemplateDeadline(Database db, TemplateDeadline myTemplateDeadline, int IDUser)
        {
            DbCommand command = db.GetStoredProcCommand("spTemplateDeadlineInsert");
            SPAddInParameter(db, command, "@Title", myTemplateDeadline.Title);
            SPAddInParameter(db, command, "@IDType", myTemplateDeadline.IDType);
            SPAddInParameter(db, command, "@DurationDays", myTemplateDeadline.DurationDays);
            SPAddInParameter(db, command, "@PublishOutlook", myTemplateDeadline.PublishOutlook);
            SPAddInParameter(db, command, "@PublishLawfirm", myTemplateDeadline.PublishLawfirm);
            SPAddInParameter(db, command, "@Notes", myTemplateDeadline.Notes);
            SPAddInParameter(db, command, "@IsActive", myTemplateDeadline.IsActive);
            SPAddInParameter(db, command, "@CreatedByUser", IDUser);
            SQLExecuteNonQuery(db, command);
        }

        #endregion

        #region Update

        public static void UpdateTemplateDeadline(TemplateDeadline myTemplateDeadline, int IDUser)
        {
            UpdateTemplateDeadline(_dbOBROTRA, myTemplateDeadline, IDUser);
        }
        public static void UpdateTemplateDeadline(Database db, TemplateDeadline myTemplateDeadline, int IDUser)
        {
            DbCommand command = db.GetStoredProcCommand("spTemplateDeadlineUpdate");
            SPAddInParameter(db, command, "@IDKSITemplateDeadline", myTemplateDeadline.IDKSITemplate);
            SPAddInParameter(db, command, "@Title", myTemplateDeadline.Title);
            SPAddInParameter(db, command, "@IDType", myTemplateDeadline.IDType);
            SPAddInParameter(db, command, "@DurationDays", myTemplateDeadline.DurationDays);
            SPAddInParameter(db, command, "@PublishOutlook", myTemplateDeadline.PublishOutlook);
            SPAddInParameter(db, command, "@PublishLawfirm", myTemplateDeadline.PublishLawfirm);
            SPAddInParameter(db, command, "@Notes", myTemplateDeadline.Notes);
            SPAddInParameter(db, command, "@IsActive", myTemplateDeadline.IsActive);
            SPAddInParameter(db, command, "@ModifiedByUser", IDUser);
            SQLExecuteNonQuery(db, command);
        }

        #endregion





        #region Delete

        public static IDataReader CanDeleteTemplateDeadline(int IDKSITemplateDeadline)
        {
            return CanDeleteTemplateDeadline(_dbOBROTRA, IDKSITemplateDeadline);
        }
        /// <summary>
        /// Calls spTemplateDeadlineCanDelete with a deadline id parameter. The verdict comes back as
        /// a reader the caller must read and dispose, not as a bool.
        /// </summary>
        public static IDataReader CanDeleteTemplateDeadline(Database db, int IDKSITemplateDeadline)
        {
            DbCommand command = db.GetStoredProcCommand("spTemplateDeadlineCanDelete");
            SPAddInParameter(db, command, "@IDKSITemplateDeadline", IDKSITemplateDeadline);
            
            return SQLExecuteReader(db, command);
        }

        public static bool DeleteTemplateDeadlineByID(int IDKSITemplateDeadline)
        {
            return DeleteTemplateDeadlineByID(_dbOBROTRA, IDKSITemplateDeadline);
        }
        /// <summary>
        /// Returns whatever SQLExecuteBoolean makes of the procedure's result. It does not call
        /// CanDeleteTemplateDeadline, so a caller that wants that check must run it first and read
        /// the reader itself.
        /// </summary>
        public static bool DeleteTemplateDeadlineByID(Database db, int IDKSITemplateDeadline)
        {
            DbCommand command = db.GetStoredProcCommand("spTemplateDeadlineDelete");
            SPAddInParameter(db, command, "@IDKSITemplateDeadline", IDKSITemplateDeadline);
            
            return SQLExecuteBoolean(db, command);
        }

        #endregion

        #region Other

        public static bool CheckIfInternalReferenceIsUnique(int IDKSITemplateDeadline, string InternalReference)
        {
            return CheckIfInternalReferenceIsUnique(_dbOBROTRA, IDKSITemplateDeadline, InternalReference);
        }
        /// <summary>
        /// Calls spTemplateDeadlineIsInternalReferenceUnique. The template id is passed along with
        /// the reference, so the procedure can tell the template's own row apart from others that
        /// share the reference.
        /// </summary>
        public static bool CheckIfInternalReferenceIsUnique(Database db, int IDKSITemplateDeadline, string InternalReference)
        {
            DbCommand command = db.GetStoredProcCommand("spTemplateDeadlineIsInternalReferenceUnique");
            SPAddInParameter(db, command, "@IDKSITemplateDeadline", IDKSITemplateDeadline);
            SPAddInParameter(db, command, "@InternalReference", InternalReference);

            return SQLExecuteBoolean(db, command);
        }

        #endregion

        #endregion



        #region Auxiliar Methods

        public static DataSet GetAllDeadlineTemplatesForCombo()
        {
            return GetAllDeadlineTemplatesForCombo(_dbOBROTRA);
        }
        /// <summary>
        /// Uses a procedure separate from spTemplateDeadlineGetAll, so the combo list and the full
        /// list can change independently without affecting each other's callers.
        /// </summary>
        public static DataSet GetAllDeadlineTemplatesForCombo(Database db)
        {
            DbCommand command = db.GetStoredProcCommand("spTemplateDeadlineGetAllForCombo");

            return SQLExecuteDataSet(db, command);
        }
        #endregion

    }
}
