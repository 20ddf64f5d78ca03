/*
 * Wraps the Mail stored procedures (load by ID, insert, update, list, delete) behind static
 * methods. Each public method has an overload that takes no Database and uses the shared
 * _dbOBROTRA instance, and one that takes the Database to run against. Save picks insert or update
 * from the object's IDMail and writes the new key back after an insert. Insert and update failures
 * surface as wrapped exceptions, while delete failures are logged and reported as false.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.BusinessObjects.Mail;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Mail
{
    /// <summary>
    ///  Class that contain all methods for database access in the context of Mail.
    /// </summary>
    public class MailDataAccess : BaseDataAccess
    {
        // Instance of DBKSI: DataBase OBROTRA
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        #region Methods

        #region LoadMailByID

        /// <summary>
        ///     Method to Load Mail By ID
        /// </summary>        
        /// <returns></returns>
        public static IDataReader LoadMailByID(int idMail)
        {
            return LoadMailByID(_dbOBROTRA, idMail);
        }

        /// <summary>
        /// Method to Load Mail By ID
        /// </summary>
        /// <param name="idMail"></param>
        /// <returns></returns>
        public static IDataReader LoadMailByID(Database db, int idMail)
        {
            // The reader comes back still attached to its command, so the caller owns it and must
            // close or dispose it after reading the mail row.
            DbCommand cmd = db.GetStoredProcCommand("spMailGetByID");
            SPAddInParameter(db, cmd, "@IDMail", idMail);
            return SQLExecuteReader(db, cmd);
        }

        #endregion

        #region InsertUpdateMail

        /// <summary>
        ///  Inserts/Updates in the database the Mail atributes (object passed on parameter).
        /// </summary>
        public static bool Save(objMail objMail, int IDUser)
        {
            return Save(_dbOBROTRA, objMail, IDUser);
        }

        /// <summary>
        ///  Inserts/Updates in the database the Mail atributes (object passed on parameter).
        /// </summary>
        public static bool Save(Database db, objMail objMail, int IDUser)
        {
            bool success;
            // Any positive IDMail means the row already exists. For example, an object with IDMail
            // 12 is updated, while one with IDMail 0 or -1 is inserted.
            if (objMail.IDMail > 0)
            {
                success = UpdateMail(db, objMail, IDUser);
            }
            else
            {
                success = InsertMail(db, objMail, IDUser);
            }
            // InsertMail and UpdateMail only return true or throw, so in practice Save returns
            // true or the exception reaches the caller.
            return success;
        }

        /// <summary>
        ///     Inserts in the database the Mail atributes (object passed on parameter).
        /// </summary>     
        private static bool InsertMail(objMail objMail, int IDUser)
        {
            return InsertMail(_dbOBROTRA, objMail, IDUser);
        }

        /// <summary>
        ///     Inserts in the database the Mail atributes (object passed on parameter).
        /// </summary>     
        private static bool InsertMail(Database db, objMail objMail, int IDUser)
        {         
            try
            {
                // Parameters are matched by name, so their order is free, but each name must match
                // a parameter of spMailInsert.
                DbCommand cmd = db.GetStoredProcCommand("spMailInsert");                
                //Add all parameters to DataBase
                SPAddInParameter(db, cmd, "@Date", objMail.Date);
                SPAddInParameter(db, cmd, "@IDMailReceivedBy", objMail.IDMailReceivedBy);
                SPAddInParameter(db, cmd, "@IDMailType", objMail.IDMailType);
                // The sender and receiver entity IDs go through SPAddInParameterIntAllowNull
                // instead of SPAddInParameter. They are the only two parameters here that do.
                SPAddInParameterIntAllowNull(db, cmd, "@IDEntitySender", objMail.IDEntitySender);
                // The object's Sender property supplies the @EntitySender parameter.
                SPAddInParameter(db, cmd, "@EntitySender", objMail.Sender);
                SPAddInParameter(db, cmd, "@IDKLFolder", objMail.IDKLFolder);
                SPAddInParameter(db, cmd, "@IDKLCase", objMail.IDKLCase);
                SPAddInParameter(db, cmd, "@InternalReference", objMail.InternalReference);
                SPAddInParameterIntAllowNull(db, cmd, "@IDEntityReceiver", objMail.IDEntityReceiver);
                SPAddInParameter(db, cmd, "@Notes", objMail.Notes);
                SPAddInParameter(db, cmd, "@IDLawfirmRecord", objMail.IDLawfirmRecord);
                SPAddInParameter(db, cmd, "@IDDeadline", objMail.IDDeadline);
                SPAddInParameter(db, cmd, "@IDUser", IDUser);
                SPAddInParameter(db, cmd, "@PostalRegisterDate", objMail.PostalRegisterDate);
                SPAddInParameter(db, cmd, "@PostalRegisterNumber", objMail.PostalRegisterNumber);
                SPAddInParameter(db, cmd, "@Send", objMail.Send);
                SPAddInParameter(db, cmd, "@Treated", objMail.Treated);
                SPAddInParameter(db, cmd, "@EntityReceiver", objMail.EntityReceiver);               

                // The scalar returned by the procedure becomes the mail's key on the caller's
                // object. A later Save of the same object therefore takes the update path instead
                // of inserting a duplicate.
                objMail.IDMail = SQLExecuteScalar(db, cmd);

                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including one from building the parameters, is rethrown with a
                // fixed message and the original exception as InnerException.
                throw new Exception("Ocorreu um erro ao Inserir a correspondência na BD", ex);
            }
        }

        /// <summary>
        ///     Updates in the database the Mail atributes (object passed on parameter).
        /// </summary>        
        private static bool UpdateMail(objMail objMail, int IDUser)
        {
            return UpdateMail(_dbOBROTRA, objMail, IDUser);
        }

        /// <summary>
        ///     Updates in the database the Mail atributes (object passed on parameter).
        /// </summary>        
        private static bool UpdateMail(Database db, objMail objMail, int IDUser)
        {           
            try
            {           
                DbCommand cmd = db.GetStoredProcCommand("spMailUpdate");
                //Updates all parameters to DataBase
                SPAddInParameter(db, cmd, "@IDMail", objMail.IDMail);
                SPAddInParameter(db, cmd, "@Date", objMail.Date);
                SPAddInParameter(db, cmd, "@IDMailReceivedBy", objMail.IDMailReceivedBy);
                SPAddInParameter(db, cmd, "@IDMailType", objMail.IDMailType);
                SPAddInParameterIntAllowNull(db, cmd, "@IDEntitySender", objMail.IDEntitySender);
                SPAddInParameter(db, cmd, "@EntitySender", objMail.Sender);
                SPAddInParameter(db, cmd, "@IDKLFolder", objMail.IDKLFolder);
                SPAddInParameter(db, cmd, "@IDKLCase", objMail.IDKLCase);
                SPAddInParameter(db, cmd, "@InternalReference", objMail.InternalReference);
                SPAddInParameterIntAllowNull(db, cmd, "@IDEntityReceiver", objMail.IDEntityReceiver);
                SPAddInParameter(db, cmd, "@Notes", objMail.Notes);
                SPAddInParameter(db, cmd, "@IDLawfirmRecord", objMail.IDLawfirmRecord);
                SPAddInParameter(db, cmd, "@IDDeadline", objMail.IDDeadline);
                SPAddInParameter(db, cmd, "@PostalRegisterDate", objMail.PostalRegisterDate);
                SPAddInParameter(db, cmd, "@PostalRegisterNumber", objMail.PostalRegisterNumber);
                SPAddInParameter(db, cmd, "@Send", objMail.Send);
                SPAddInParameter(db, cmd, "@Treated", objMail.Treated);
                SPAddInParameter(db, cmd, "@EntityReceiver", objMail.EntityReceiver);                               

                // The affected-row count is not checked, so an IDMail that matches no row still
                // returns true.
                SQLExecuteNonQuery(db, cmd);

                return true;
            }
            catch (Exception ex)
            {
                // Rethrown in the same way as the insert path, with the cause kept as
                // InnerException.
                throw new Exception("Ocorreu um erro ao alterar a correspondência na BD", ex);
            }
        }

        #endregion

        #region Get

        #region GetAllMail

        /// <summary>
        /// Get all mail
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllMail(int? idUser, string cultureKey)
        {
            return GetAllMail(_dbOBROTRA, idUser, cultureKey);
        }

        /// <summary>
        /// Get all mail
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllMail(Database db, int? idUser, string cultureKey)
        {
            DbCommand cmd = db.GetStoredProcCommand("spMailGetAll");
            // When idUser is null, @IDUser is not added at all, so the procedure's own handling of
            // a missing user parameter decides which mail is returned.
            if (idUser.HasValue)
            {
                SPAddInParameter(db, cmd, "@IDUser", (int)idUser);
            }
            // The culture key is always sent, even when it is null.
            SPAddInParameter(db, cmd, "@CultureKey", cultureKey);

            return SQLExecuteDataSet(db, cmd);
        }

        #endregion GetAllMail

        #endregion

        #region DeleteByID

        /// <summary>
        /// Delete a Mail by ID
        /// </summary>
        public static bool DeleteMailByID(int idMail, int idUser)
        {
            return DeleteMailByID(_dbOBROTRA, idMail, idUser);
        }

        /// <summary>
        /// Delete a Mail by ID
        /// </summary>
        public static bool DeleteMailByID(Database db, int idMail, int idUser)
        {
            try
            {
                // Both the mail ID and the acting user ID are passed to spMailDeleteByID.
                DbCommand cmd = db.GetStoredProcCommand("spMailDeleteByID");
                SPAddInParameter(db, cmd, "@IDMail", idMail);
                SPAddInParameter(db, cmd, "@IDUser", idUser);

                // The procedure's outcome is turned into a bool by the base-class helper.
                return SQLExecuteBoolean(db, cmd);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, and it is logged at the ALL level. A
                // caller receiving false cannot tell whether the procedure declined the delete or
                // an error occurred.
                Util.Logger.append(ex.Message, Util.Logger.ALL);
                return false;
            }
        }

        #endregion

        #endregion
    }
}
