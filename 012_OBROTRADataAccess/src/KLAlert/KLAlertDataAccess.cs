/*
 * Creates, updates, deletes and reads alert records through stored procedures. Each operation has
 * two overloads: one supplies the Database resolved once at class load, and the other takes a
 * Database, and for insert and update also a DbTransaction, so callers can work inside their own
 * transaction. Single-record and e-mail lookups return an IDataReader that the caller reads and
 * disposes. The full list comes back as a DataSet, and the alert-id lookup as a nullable int.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;
using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.KLAlert;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.KLAlert
{
    public class KLAlertDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Banco do OBROTRA
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        /// <summary>
        /// InsertKLAlert
        /// </summary>
        /// <param name="oKLAlert"></param>
        /// <returns></returns>
        public static void InsertKLAlert(objKLAlert oKLAlert)
        {
            // Null means the insert runs outside any transaction.
            InsertKLAlert(_dbOBROTRA, null, oKLAlert);
        }

        /// <summary>
        /// InsertKLAlert
        /// </summary>
        /// <param name="db"></param>
        /// <param name="oKLAlert"></param>
        public static void InsertKLAlert(Database db, DbTransaction trans, objKLAlert oKLAlert)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKLAlertInsert");

            // The insert sends CreatedByUser and IDWClass. UpdateKLAlert instead sends the
            // IDKLAlert key and ModifiedByUser, and leaves out IDWClass.
            SPAddInParameter(db, cmd, "@IDAlert", oKLAlert.IDAlert);
            SPAddInParameter(db, cmd, "@IDRegister", oKLAlert.IDRegister);
            SPAddInParameter(db, cmd, "@Subject", oKLAlert.Subject);
            SPAddInParameter(db, cmd, "@Body", oKLAlert.Body);
            SPAddInParameter(db, cmd, "@BeginDate", oKLAlert.BeginDate);
            SPAddInParameter(db, cmd, "@EndDate", oKLAlert.EndDate);
            SPAddInParameter(db, cmd, "@Hour", oKLAlert.Hour);
            SPAddInParameter(db, cmd, "@CreatedByUser", oKLAlert.CreatedByUser);
            SPAddInParameter(db, cmd, "@IDWClass", oKLAlert.IDWClass);

            // With trans null the command runs alone; otherwise it belongs to the caller's
            // transaction.
            SQLExecuteNonQuery(db, cmd, trans);
        }

        /// <summary>
        /// GetMailManagersFromKLFolder
        /// </summary>
        /// <param name="IDKLCase">IDKLCase</param>
        /// <returns>IDataReader</returns>
        public static IDataReader GetMailManagersFromKLFolder(int IDKLCase)
        {
            return GetMailManagersFromKLFolder(_dbOBROTRA, IDKLCase);
        }

        /// <summary>
        /// GetMailManagersFromKLFolder
        /// </summary>
        /// <param name="IDKLCase">IDKLCase</param>
        /// <returns>IDataReader</returns>
        public static IDataReader GetMailManagersFromKLFolder(Database db, int IDKLCase)
        {
            DbCommand cmd = db.GetStoredProcCommand("spGetEmailsFromManagersKLFolder");
            SPAddInParameter(db, cmd, "@IDKLCase", IDKLCase);

            // The reader is handed to the caller, who reads and disposes it.
            return SQLExecuteReader(db, cmd);
        }

        /// <summary>
        /// GetIDAlertByIDKLPayment
        /// </summary>
        /// <param name="IDKLPayment"></param>
        /// <returns></returns>
        public static int? GetIDAlertByIDKLPayment(int IDKLPayment)
        {
            return GetIDAlertByIDKLPayment(_dbOBROTRA, IDKLPayment);
        }

        /// <summary>
        /// GetIDAlertByIDKLPayment
        /// </summary>
        /// <param name="IDKLPayment"></param>
        /// <returns></returns>
        public static int? GetIDAlertByIDKLPayment(Database db, int IDKLPayment)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKLAlertGetIDAlertByIDKLPayment");
            // The payment id is sent as @IDRegister, the parameter the insert fills from
            // oKLAlert.IDRegister. The scalar comes back as int? through SQLExecuteScalarOrNull.
            SPAddInParameter(db, cmd, "@IDRegister", IDKLPayment);

            return SQLExecuteScalarOrNull(db, cmd);
        }

        /// <summary>
        /// GetKLAlert
        /// </summary>
        /// <param name="IDKLPayment"></param>
        /// <returns></returns>
        public static IDataReader GetKLAlert(int IDKLPayment)
        {
            return GetKLAlert(_dbOBROTRA, IDKLPayment);
        }

        /// <summary>
        /// GetKLAlert
        /// </summary>
        /// <param name="IDKLPayment"></param>
        /// <returns></returns>
        public static IDataReader GetKLAlert(Database db, int IDKLPayment)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKLAlertByIDKLPayment");
            // Uses the same @IDRegister lookup value as GetIDAlertByIDKLPayment but returns the
            // alert rows as a reader instead of one id.
            SPAddInParameter(db, cmd, "@IDRegister", IDKLPayment);

            return SQLExecuteReader(db, cmd);
        }

        /// <summary>
        /// GetAllKLAlert
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllKLAlert(bool bActive)
        {
            return GetAllKLAlert(_dbOBROTRA, bActive);
        }

        /// <summary>
        /// GetAllKLAlert
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllKLAlert(Database db, bool bActive)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKLAlertGetALL");
            // bActive is passed as @Active; the filtering itself happens in the procedure.
            SPAddInParameter(db, cmd, "@Active", bActive);

            return SQLExecuteDataSet(db, cmd);
        }

        /// <summary>
        /// UpdateKLAlert
        /// </summary>
        /// <param name="oKLAlert"></param>
        /// <returns></returns>
        public static void UpdateKLAlert(objKLAlert oKLAlert)
        {
            UpdateKLAlert(_dbOBROTRA, null, oKLAlert);
        }

        /// <summary>
        /// UpdateKLAlert
        /// </summary>
        /// <param name="db"></param>
        /// <param name="oKLAlert"></param>
        public static void UpdateKLAlert(Database db, DbTransaction trans, objKLAlert oKLAlert)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKLAlertUpdate");

            // IDKLAlert selects the row to change, and the remaining values overwrite its fields.
            SPAddInParameter(db, cmd, "@IDKLAlert", oKLAlert.IDKLAlert);
            SPAddInParameter(db, cmd, "@IDAlert", oKLAlert.IDAlert);
            SPAddInParameter(db, cmd, "@IDRegister", oKLAlert.IDRegister);
            SPAddInParameter(db, cmd, "@Subject", oKLAlert.Subject);
            SPAddInParameter(db, cmd, "@Body", oKLAlert.Body);
            SPAddInParameter(db, cmd, "@BeginDate", oKLAlert.BeginDate);
            SPAddInParameter(db, cmd, "@EndDate", oKLAlert.EndDate);
            SPAddInParameter(db, cmd, "@Hour", oKLAlert.Hour);
            SPAddInParameter(db, cmd, "@ModifiedByUser", oKLAlert.ModifiedByUser);

            SQLExecuteNonQuery(db, cmd, trans);
        }

        /// <summary>
        /// DeteleKLAlert
        /// </summary>
        /// <returns></returns>
        public static void DeteleKLAlert(int IDAlert)
        {
            DeteleKLAlert(_dbOBROTRA, IDAlert);
        }
        /// <summary>
        /// DeteleKLAlert
        /// </summary>
        /// <returns></returns>
        public static void DeteleKLAlert(Database db, int IDAlert)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKLAlertDeleteByIDKLAlert");

            // The argument named IDAlert is sent as @IDKLAlert, so callers pass the record's
            // IDKLAlert key; this delete takes no transaction.
            SPAddInParameter(db, cmd, "@IDKLAlert", IDAlert);

            SQLExecuteNonQuery(db, cmd);
        }
    }
}
