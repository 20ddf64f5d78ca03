/*
 * Reads and writes template case-status rows through stored procedures. Each row links a task
 * template and an expense template to a case type and to a pair of current and next case statuses.
 * Every operation has two static overloads: the short one takes the default Database from the
 * connection manager and, for writes, passes a null transaction. It forwards to the overload that
 * takes an explicit Database, which builds the command, adds named input parameters and runs it
 * through helpers inherited from BaseDataAccess. No state is kept between calls.
 */
using System;
using OBROTRA.BusinessObjects.Template;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.Template
{
    public class TemplateCaseStatusDataAccess : BaseDataAccess
    {
        #region Properties

        /// <summary>
        /// Evaluated through ConnectionManager on every access rather than cached in a field, so
        /// each short overload fetches the Database at call time.
        /// </summary>
        private static Database _dbOBROTRA
        {
            get { return Util.ConnectionManager.GetInstance().DBKSIInstance(); }
        }

        #endregion

        #region Methods


        public static IDataReader GetAllCaseStateByTemplate(int idTaskTemplate, int idExpenseTemplate)
        {
            return GetAllCaseStateByTemplate(_dbOBROTRA, idTaskTemplate, idExpenseTemplate);
        }

        /// <summary>
        /// The open reader from the helper goes straight back to the caller, which must read it
        /// through and dispose it; nothing here closes it.
        /// </summary>
        public static IDataReader GetAllCaseStateByTemplate(Database db, int idTaskTemplate, int idExpenseTemplate)
        {
            System.Data.Common.DbCommand command = db.GetStoredProcCommand("spOBROTRATemplateKLCaseStatusGetByIDKSITemplate");
            SPAddInParameter(db, command, "@IDKSITemplateTask", idTaskTemplate);
            SPAddInParameter(db, command, "@IDKSITemplateExpense", idExpenseTemplate);
            return SQLExecuteReader(db, command);
        }

        public static IDataReader GetAvaliableCaseStateByTemplateAndCase(int idTaskTemplate, int idExpenseTemplate, int idKLCase)
        {
            return GetAvaliableCaseStateByTemplateAndCase(_dbOBROTRA, idTaskTemplate, idExpenseTemplate, idKLCase);
        }

        /// <summary>
        /// Same shape as GetAllCaseStateByTemplate, with the case id as the only extra input to the
        /// procedure.
        /// </summary>
        public static IDataReader GetAvaliableCaseStateByTemplateAndCase(Database db, int idTaskTemplate, int idExpenseTemplate, int idKLCase)
        {
            System.Data.Common.DbCommand command = db.GetStoredProcCommand("spOBROTRATemplateCaseStatusGetAvailableByCase");
            SPAddInParameter(db, command, "@IDKSITemplateTask", idTaskTemplate);
            SPAddInParameter(db, command, "@IDKSITemplateExpense", idExpenseTemplate);
            SPAddInParameter(db, command, "@IDKLCase", idKLCase);
            return SQLExecuteReader(db, command);
        }

        public static void DeleteInClause(String sIDITemplateKLCaseStatusClause)
        {
            DeleteInClause(_dbOBROTRA, sIDITemplateKLCaseStatusClause, null);
        }

        /// <summary>
        /// The ids travel as one string parameter, not a list, so the caller must build that string
        /// in the form the procedure expects. Passing trans lets the delete join a caller's
        /// transaction, for example alongside inserts of replacement rows; the short overload
        /// passes null.
        /// </summary>
        public static void DeleteInClause(Database db, string sIDITemplateKLCaseStatusClause, System.Data.Common.DbTransaction trans)
        {
            System.Data.Common.DbCommand command = 
                       db.GetStoredProcCommand("spOBROTRATemplateKLCaseStatusDeleteInClause");

            SPAddInParameter(db, command, "@IDTemplateKLCaseStatusClause", sIDITemplateKLCaseStatusClause );
  

            SQLExecuteNonQuery(db, command, trans);
        }


        public static void Insert(TemplateCaseStatus oTemplateCaseStatus)
        {
            Insert(_dbOBROTRA, oTemplateCaseStatus, null);
        }



        /// <summary>
        /// No row id is sent and nothing is read back, so the new row's IDTemplateKLCaseStatusWF is
        /// not available from this call.
        /// </summary>
        public static void Insert(Database db, TemplateCaseStatus oTemplateCaseStatus, System.Data.Common.DbTransaction trans)
        {
            System.Data.Common.DbCommand command =
                       db.GetStoredProcCommand("spOBROTRATemplateKLCaseStatusInsert");

            SPAddInParameter(db, command, "@IDKSITemplateTask", oTemplateCaseStatus.IDKSITemplateTask);
            SPAddInParameter(db, command, "@IDKSITemplateExpense", oTemplateCaseStatus.IDKSITemplateExpense);
            SPAddInParameter(db, command, "@IDKLCaseType", oTemplateCaseStatus.IDKLCaseType);
            SPAddInParameter(db, command, "@IDKLCaseStatusCurrent", oTemplateCaseStatus.IDKLCaseStatusCurrent);
            SPAddInParameter(db, command, "@IDKLCaseStatusNext", oTemplateCaseStatus.IDKLCaseStatusNext);
            SPAddInParameter(db, command, "@Notes", oTemplateCaseStatus.Notes);

            SQLExecuteNonQuery(db, command, trans);
        }


        public static void Update(TemplateCaseStatus oTemplateCaseStatus)
        {
            Update(_dbOBROTRA, oTemplateCaseStatus, null);
        }

        /// <summary>
        /// IDTemplateKLCaseStatusWF picks the row to change, and every other column is sent too.
        /// The object must therefore carry current values for fields it does not mean to change.
        /// </summary>
        public static void Update(Database db, TemplateCaseStatus oTemplateCaseStatus, System.Data.Common.DbTransaction trans)
        {
            System.Data.Common.DbCommand command =
                       db.GetStoredProcCommand("spOBROTRATemplateKLCaseStatusUpdate");

            SPAddInParameter(db, command, "@IDTemplateKLCaseStatusWF", oTemplateCaseStatus.IDTemplateKLCaseStatusWF);
            SPAddInParameter(db, command, "@IDKSITemplateTask", oTemplateCaseStatus.IDKSITemplateTask);
            SPAddInParameter(db, command, "@IDKSITemplateExpense", oTemplateCaseStatus.IDKSITemplateExpense);
            SPAddInParameter(db, command, "@IDKLCaseType", oTemplateCaseStatus.IDKLCaseType);
            SPAddInParameter(db, command, "@IDKLCaseStatusCurrent", oTemplateCaseStatus.IDKLCaseStatusCurrent);
            SPAddInParameter(db, command, "@IDKLCaseStatusNext", oTemplateCaseStatus.IDKLCaseStatusNext);
            SPAddInParameter(db, command, "@Notes", oTemplateCaseStatus.Notes);

            SQLExecuteNonQuery(db, command, trans);
        }

        #endregion
    }
}
