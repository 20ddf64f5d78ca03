using System;
using OBROTRA.BusinessObjects.Email;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;

namespace OBROTRA.DataAccess.Email
{
    /// <summary>
    /// All members are static and share one Database per class, resolved once when the type is
    /// first used, so every overload without a db argument runs against that connection.
    /// </summary>
    public class EmailModelDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Resolved in the static initializer; if the connection manager throws here, the type
        /// fails to initialise and every later call on this class fails too.
        /// </summary>
        static Database _dbOBROTRA = OBROTRA.Util.ConnectionManager.GetInstance().DBKSIInstance();


        /// <summary>
        /// Inserts an email model into database
        /// </summary>
        /// <param name="oEmailModel"> email model</param>
        public static void InsertEmailModel(objEmailModel oEmailModel)
        {
            // A null transaction makes the full overload run the command on its own, outside any
            // transaction.
            InsertEmailModel(_dbOBROTRA, null, oEmailModel);
        }

        /// <summary>
        /// Inserts an Email Model into database
        /// </summary>
        /// <param name="db">OBROTRA database</param>
        /// <param name="oEmailModel">Object model email</param>
        public static void InsertEmailModel(
            Microsoft.Practices.EnterpriseLibrary.Data.Database db,
            System.Data.Common.DbTransaction trans,
            objEmailModel oEmailModel)
        {
            // Parameters are added by name, so their order here does not have to follow the
            // procedure's parameter list, but each name must match one the procedure declares.
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spAddinFileEmailModelInsert");

            SPAddInParameterStringAllowNull(db, dbCommand, "@Subject", oEmailModel.Subject);
            SPAddInParameterStringAllowNull(db, dbCommand, "@Body", oEmailModel.Body);
            // Foreign-key ids go through the IntFK helper, while plain values such as @File and
            // @CreateDate go through SPAddInParameter; keep that split when adding columns.
            SPAddInParameterIntFK(db, dbCommand, "@IDPriority", oEmailModel.IDPriority);
            SPAddInParameterStringAllowNull(db, dbCommand, "@BCC", oEmailModel.BCC);
            SPAddInParameterStringAllowNull(db, dbCommand, "@CC", oEmailModel.CC);
            SPAddInParameterStringAllowNull(db, dbCommand, "@To", oEmailModel.To);
            SPAddInParameterIntFK(db, dbCommand, "@IDStatus", oEmailModel.IDStatus);
            SPAddInParameter(db, dbCommand, "@File", oEmailModel.File);
            SPAddInParameterIntFK(db, dbCommand, "@IDCategory", oEmailModel.IDCategory);
            SPAddInParameterIntFK(db, dbCommand, "@CreatedByUser", oEmailModel.CreatedByUser);
            SPAddInParameter(db, dbCommand, "@CreateDate", oEmailModel.CreateDate);

            // Only this method checks for a null transaction and then uses the overload without
            // one; the update, delete and status methods always pass trans through, even when it
            // is null.
            if (trans != null)
            { 
                SQLExecuteNonQuery(db, dbCommand, trans);
            }
            else
            {
                SQLExecuteNonQuery(db, dbCommand);
            }
        }

        /// <summary>
        /// Get email models approved
        /// </summary>
        /// <param name="category">category of model email</param>        
        public static DataSet GetModelEmailsApproved(string subject, string body, int priority, string cc, string bcc, int category)
        {
            // Passes the filters through unchanged; any matching on subject, body, cc or bcc is
            // left to the stored procedure.
            return GetModelEmailsApproved(_dbOBROTRA, subject, body, priority, cc, bcc, category);
        }

        /// <summary>
        /// Get email models approved
        /// </summary>
        /// <param name="db">OBROTRA database</param>
        /// <param name="category">category of model email</param>
        public static DataSet GetModelEmailsApproved(
            Microsoft.Practices.EnterpriseLibrary.Data.Database db,
            string subject, string body,
            int priority, string cc, string bcc, int category)
        {
            // The procedure takes no @To, so the recipient list plays no part in this filter.
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spAddinEmailModelGetAllAproved");
            SPAddInParameterStringAllowNull(db, dbCommand, "@Subject", subject);
            SPAddInParameterStringAllowNull(db, dbCommand, "@Body", body);
            SPAddInParameterIntFK(db, dbCommand, "@IDPriority", priority);
            SPAddInParameterStringAllowNull(db, dbCommand, "@CC", cc);
            SPAddInParameterStringAllowNull(db, dbCommand, "@BCC", bcc);
            SPAddInParameterIntFK(db, dbCommand, "@IDCategory", category);
            // Calls db.ExecuteDataSet directly instead of the SQLExecuteDataSet helper that the
            // other list methods use.
            return db.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// Get file email model
        /// </summary>
        /// <param name="IDModel">ID model</param>
        /// <returns></returns>
        public static IDataReader GetFileModelEmail(int IDModel)
        {
            return GetFileModelEmail(_dbOBROTRA, IDModel);
        }

        /// <summary>
        /// Get file email model selected
        /// </summary>
        /// <param name="db">OBROTRA database</param>
        /// <param name="IDModel">ID model</param>        
        public static IDataReader GetFileModelEmail(
            Microsoft.Practices.EnterpriseLibrary.Data.Database db,
            int IDModel)
        {
            // Returns an open IDataReader that keeps its connection until the caller closes or
            // disposes it.
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spAddinEmailModelGetBinaryByID");
            SPAddInParameter(db, dbCommand, "@IDModel", IDModel);
            // The caller owns the reader and must dispose it, or the connection stays in use.
            return db.ExecuteReader(dbCommand);
        }

        /// <summary>
        /// Get all file email model type
        /// </summary>
        public static DataSet GetAllFileEmailModeType()
        {
            return GetAllFileEmailModeType(_dbOBROTRA);
        }

        /// <summary>
        /// Get all file email model type
        /// </summary>
        /// <param name="db">OBROTRA database</param>        
        public static DataSet GetAllFileEmailModeType(
            Microsoft.Practices.EnterpriseLibrary.Data.Database db)
        {            
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spFileEmailModelTypeGetAll");
            return SQLExecuteDataSet(db, dbCommand);
        }

        /// <summary>
        /// Get ID for selected status
        /// </summary>
        /// <param name="status">Type Status</param>
        public static int GetIDStatus(string status)
        {
            return GetIDStatus(_dbOBROTRA, status);
        }

        /// <summary>
        /// Get ID for selected status
        /// </summary>
        /// <param name="db">OBROTRA database</param>
        /// <param name="status">Type Status</param>
        public static int GetIDStatus(
            Microsoft.Practices.EnterpriseLibrary.Data.Database db,
            string status)
        {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spAddinFileEmailModelStatusGetID");
            SPAddInParameter(db, dbCommand, "@Status", status);
            // SQLExecuteScalar returns an int here, so the procedure's first column is read as the
            // status id.
            return SQLExecuteScalar(db, dbCommand);
        }

        /// <summary>
        /// Get ID for Selected File Email Model Type
        /// </summary>
        /// <param name="category">File Email Model Type</param>
        public static int GetIDFileEmailModelType(string category)
        {
            return GetIDFileEmailModelType(_dbOBROTRA, category);
        }

        /// <summary>
        /// Get ID for Selected File Email Model Type
        /// </summary>
        /// <param name="db">OBROTRA Database</param>
        /// <param name="category">File Email Model Type</param>
        public static int GetIDFileEmailModelType(
            Microsoft.Practices.EnterpriseLibrary.Data.Database db,
            string category)
        {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spAddinFileEmailModelTypeGetID");
            SPAddInParameter(db, dbCommand, "@Category", category);
            // Same lookup pattern as GetIDStatus, but keyed by category name.
            return SQLExecuteScalar(db, dbCommand);
        }

        /// <summary>
        /// Get all status file email model
        /// </summary>        
        public static DataSet GetFileEmailModelStatus()
        {
            return GetFileEmailModelStatus(_dbOBROTRA);
        }

        /// <summary>
        /// Get all status file email model
        /// </summary>
        /// <param name="db">OBROTRA database</param>        
        public static DataSet GetFileEmailModelStatus(
            Microsoft.Practices.EnterpriseLibrary.Data.Database db)
        {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spAddinFileEmailModelStatus");
            return SQLExecuteDataSet(db, dbCommand);
        }

        /// <summary>
        /// Get all email models 
        /// </summary>
        public static DataSet GetAllModelEmails()
        {
            return GetAllModelEmails(_dbOBROTRA);
        }

        /// <summary>
        /// Get all email models
        /// </summary>
        /// <param name="db">OBROTRA database</param>        
        public static DataSet GetAllModelEmails(
            Microsoft.Practices.EnterpriseLibrary.Data.Database db)
        {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spAddinEmailModelGetAll");
            return SQLExecuteDataSet(db, dbCommand);
        }

        /// <summary>
        /// Update email model
        /// </summary>
        /// <param name="oEmailModel">email model object</param>        
        public static void UpdateEmailModel(objEmailModel oEmailModel)      
        {
            // Passes a null transaction, so the command runs outside a transaction.
            UpdateEmailModel(_dbOBROTRA, null, oEmailModel);
        }

        /// <summary>
        /// Update email model
        /// </summary>
        /// <param name="db">OBROTRA database</param>
        /// <param name="oEmailModel">email model object</param>
        public static void UpdateEmailModel(
            Microsoft.Practices.EnterpriseLibrary.Data.Database db,
            System.Data.Common.DbTransaction trans, 
            objEmailModel oEmailModel)
        {
            // Unlike the insert, this sends @IDModel to pick the row and @Owner, and takes the
            // modifier fields in place of the creator ones. It sends no @To or @IDStatus, so this
            // procedure does not change them.
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spAddinEmailModelUpdate");

            SPAddInParameterStringAllowNull(db, dbCommand, "@Subject", oEmailModel.Subject);
            SPAddInParameterStringAllowNull(db, dbCommand, "@Body", oEmailModel.Body);
            SPAddInParameterIntFK(db, dbCommand, "@IDPriority", oEmailModel.IDPriority);
            SPAddInParameterStringAllowNull(db, dbCommand, "@CC", oEmailModel.CC);
            SPAddInParameterStringAllowNull(db, dbCommand, "@BCC", oEmailModel.BCC);
            SPAddInParameterIntFK(db, dbCommand, "@IDCategory", oEmailModel.IDCategory);
            SPAddInParameterIntFK(db, dbCommand, "@ModifiedByUser", oEmailModel.ModifiedByUser);
            SPAddInParameter(db, dbCommand, "@ModifyDate", oEmailModel.ModifyDate);
            SPAddInParameter(db, dbCommand, "@IDModel", oEmailModel.IDModel);
            SPAddInParameter(db, dbCommand, "@Owner", oEmailModel.Owner);
            SPAddInParameter(db, dbCommand, "@File", oEmailModel.File);

            SQLExecuteNonQuery(db, dbCommand, trans);
        }

        /// <summary>
        /// Delete email model
        /// </summary>
        /// <param name="IDModel">ID model</param>
        public static void DeleteEmailModel(int IDModel)
        {
            DeleteEmailModel(_dbOBROTRA, null, IDModel);
        }

        /// <summary>
        /// Delete email model
        /// </summary>
        /// <param name="db">OBROTRA database</param>
        /// <param name="IDModel">ID model</param>
        public static void DeleteEmailModel(
            Microsoft.Practices.EnterpriseLibrary.Data.Database db,
            System.Data.Common.DbTransaction trans,
            int IDModel)
        {
            // Removes a model by its id alone; no owner or status is sent with it.
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spAddinFileModelDelete");
            SPAddInParameter(db, dbCommand, "@IDModel", IDModel);
            SQLExecuteNonQuery(db, dbCommand, trans);
        }

        /// <summary>
        /// Get status email model by ID
        /// </summary>
        /// <param name="IDFileEmailModelStatus">ID file email model status</param>
        /// <returns></returns>
        public static string GetStatusEmailModelByID(int IDFileEmailModelStatus)
        {
            return GetStatusEmailModelByID(_dbOBROTRA, IDFileEmailModelStatus);
        }

        /// <summary>
        /// Get status email model by ID
        /// </summary>
        /// <param name="db">OBROTRA Database</param>
        /// <param name="IDFileEmailModelStatus">ID file email model status</param>
        /// <returns></returns>
        public static string GetStatusEmailModelByID(
            Microsoft.Practices.EnterpriseLibrary.Data.Database db,
            int IDFileEmailModelStatus)
        {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spAddinFileEmailModelStatusGetByID");
            SPAddInParameter(db, dbCommand, "@IDFileEmailModelStatus", IDFileEmailModelStatus);
            // Returns the status text for the id through the string helper.
            return SQLExecuteString(db, dbCommand);
        }

        /// <summary>
        /// Update status of file email model
        /// </summary>
        /// <param name="iIDEmailModel">Model ID</param>
        /// <param name="iIDFileModelSatatus">Status ID</param>
        /// <param name="sNotes">Notes</param>
        public static void UpdateFileEmailModelStatus(
            int iIDEmailModel, 
            int iIDFileModelSatatus,
            string sNotes,
            int iIDUSer, 
            int IDOwner)
        {
            // The transaction comes last in this overload, unlike the insert, update and delete
            // overloads, where it comes second.
            UpdateFileEmailModelStatus(_dbOBROTRA, iIDEmailModel, iIDFileModelSatatus, sNotes, iIDUSer, IDOwner, null);
        }

        /// <summary>
        /// Update status of file email model
        /// </summary>
        /// <param name="db">OBROTRA Database</param>
        /// <param name="iIDEmailModel">Model ID</param>
        /// <param name="iIDFileModelSatatus">Status ID</param>
        /// <param name="sNotes">Notes</param>
        public static void UpdateFileEmailModelStatus(
            Microsoft.Practices.EnterpriseLibrary.Data.Database db,
            int iIDEmailModel,
            int iIDFileModelSatatus,
            string sNotes,
            int iIDUSer,
            int IDOwner,
            System.Data.Common.DbTransaction trans)
        {
            // Sets the status and records the notes, the acting user and the owner in the same
            // call.
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spAddinEmailModelUpdateStatus");
            SPAddInParameter(db, dbCommand, "@IDModel", iIDEmailModel);
            SPAddInParameter(db, dbCommand, "@IDFileEmailModelStatus", iIDFileModelSatatus);
            SPAddInParameter(db, dbCommand, "@Notes", sNotes);
            SPAddInParameter(db, dbCommand, "@IDUser", iIDUSer);
            SPAddInParameter(db, dbCommand, "@Owner", IDOwner);
            SQLExecuteNonQuery(db, dbCommand, trans);
        }

    }
}
