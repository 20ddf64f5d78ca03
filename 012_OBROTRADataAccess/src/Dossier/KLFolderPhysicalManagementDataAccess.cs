#region Using_Directives

using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

using OBROTRA.BusinessObjects;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using OBROTRA.Util.Enums;

#endregion

namespace OBROTRA.DataAccess.Dossier
{
    /// <summary>
    /// This class controls all database access and data transfer to outside the data layer
    /// for all objects of type KLFolderPhysicalManagement.
    /// </summary>
    public class KLFolderPhysicalManagementDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Attribute with database OBROTRA connection.
        /// </summary>
        private static Database _dbOBROTRA
        {
            // Resolved on every access rather than cached, so each call gets whatever instance the
            // connection manager hands out at that moment.
            get
            {
                return ConnectionManager.GetInstance().DBKSIInstance();
            }
        }

        /// <summary>
        /// Atribute with database KALERTS connection.
        /// </summary>
        private static Database _dbKALERTS
        {
            // This is a separate database from the main one. Only the e-mail configuration read
            // below uses it.
            get
            {
                return ConnectionManager.GetInstance().DBKAlertsInstance();
            }
        }

        /// <summary>
        /// Get Folder Physical Management by the params specified.
        /// </summary>
        /// <param name="idWClass">Contains IDWClass</param>
        /// <param name="idUser">Contains IDUser</param>
        public static IDataReader Get(int idWClass, int runQuery, int idUser)
        {
            // The returned reader holds its connection open. The caller must close or dispose it
            // once it is done reading.
            return Get(_dbOBROTRA, idWClass, runQuery, idUser);
        }

        /// <summary>
        /// Get Folder Physical Management by the params specified.
        /// </summary>
        /// <param name="db">
        /// Specifies the database manager.
        /// </param>
        /// <param name="idWClass">Contains IDWClass</param>
        /// <param name="idUser">Contains IDUser</param>
        public static IDataReader Get(Database db, int idWClass, int runQuery, int idUser)
        {
            // All three values are passed through unchanged. The procedure decides what runQuery
            // and idUser mean.
            DbCommand cmd = db.GetStoredProcCommand("spKLFolderPhysicalManagementGet");

            SPAddInParameter(db, cmd, "@IDWClass", idWClass);
            SPAddInParameter(db, cmd, "@RunQuery", runQuery);
            SPAddInParameter(db, cmd, "@IDUser", idUser);

            // The reader is handed back unread and still open. Disposing it is the caller's job.
            return db.ExecuteReader(cmd);
        }

        /// <summary>
        /// Receive of Folder Physical Management.
        /// </summary>
        /// <param name="idRegister">Contains IDRegister.</param>
        /// <param name="idWClass">Contains IDWClass.</param>
        /// <param name="Date">Contains dateTime;</param>
        /// <param name="deliveredByIDLocalizationType">Contains IDLocalization.</param>
        public static void Receive(int idRegister, int idWClass, DateTime Date, int deliveredByIDLocalizationType, int deliveredByLocalization, int idUser)
        {
            // Records that the folder was received, naming who delivered it as a localization type
            // and a localization id.
            Receive(_dbOBROTRA, idRegister, idWClass, Date, deliveredByIDLocalizationType, deliveredByLocalization, idUser);
        }

        /// <summary>
        /// Receive of Folder Physical Management.
        /// </summary>
        /// <param name="db">
        /// Specifies the database manager.
        /// </param>
        /// <param name="idRegister">Contains IDRegister.</param>
        /// <param name="idWClass">Contains IDWClass.</param>
        /// <param name="Date">Contains dateTime;</param>
        /// <param name="deliveredByIDLocalizationType">Contains IDLocalization.</param>
        public static void Receive(Database db, int idRegister, int idWClass, DateTime Date, int deliveredByIDLocalizationType, int deliveredByLocalization, int idUser)
        {
            // The parameter names must match the procedure exactly. The "DeliveredBy" pair here
            // mirrors the "ReceivedBy" pair in Deliver.
            DbCommand cmd = db.GetStoredProcCommand("spKLFolderPhysicalManagementReceive");

            SPAddInParameter(db, cmd, "@IDRegister", idRegister);
            SPAddInParameter(db, cmd, "@IDWClass", idWClass);
            SPAddInParameter(db, cmd, "@Date", Date);
            SPAddInParameter(db, cmd, "@DeliveredByIDLocalizationType", deliveredByIDLocalizationType);
            SPAddInParameter(db, cmd, "@DeliveredByLocalization", deliveredByLocalization);
            SPAddInParameter(db, cmd, "@IDUser", idUser);
            
            // No row count or result is returned. Callers get no signal about whether any row
            // changed.
            db.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Deliver of Folder Physical Management.
        /// </summary>
        /// <param name="idRegister">Contains IDRegister.</param>
        /// <param name="idWClass">Contains IDWClass.</param>
        /// <param name="Date">Contains dateTime;</param>
        /// <param name="receivedByIDLocalizationType">Contains IDLocalization.</param>
        public static void Deliver(int idRegister, int idWClass, DateTime Date, int receivedByIDLocalizationType, int receivedByLocalization, int idUser)
        {
            // Mirror of Receive. It records the handover and names the receiving side instead of
            // the delivering side.
            Deliver(_dbOBROTRA, idRegister, idWClass, Date, receivedByIDLocalizationType, receivedByLocalization, idUser);
        }
        public static void Deliver(Database db, int idRegister, int idWClass, DateTime Date, int receivedByIDLocalizationType, int receivedByLocalization, int idUser)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKLFolderPhysicalManagementDeliver");

            SPAddInParameter(db, cmd, "@IDRegister", idRegister);
            SPAddInParameter(db, cmd, "@IDWClass", idWClass);
            SPAddInParameter(db, cmd, "@Date", Date);
            SPAddInParameter(db, cmd, "@ReceivedByIDLocalizationType", receivedByIDLocalizationType);
            SPAddInParameter(db, cmd, "@ReceivedByLocalization", receivedByLocalization);
            SPAddInParameter(db, cmd, "@IDUser", idUser);

            // Fire and forget, as in Receive. Any failure surfaces only as an exception from the
            // database layer.
            db.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Get All ConfigurationEmail information.
        /// </summary>
        public static DataSet ConfigurationEmailGet()
        {
            // Reads from the alerts database, not the main one. Passing the main database to the
            // overload would call a procedure that may not exist there.
            return ConfigurationEmailGet(_dbKALERTS);
        }

        /// <summary>
        /// Get All ConfigurationEmail information.
        /// </summary>
        /// <param name="db">
        /// Specifies the database manager.
        /// </param>
        public static DataSet ConfigurationEmailGet(Database db)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKAAlertConfigurationEmailGetAll");

            // Every configuration row is returned with no filter. Callers pick the row they need.
            return db.ExecuteDataSet(cmd);
        }
    }// end KLFolderPhysicalManagementDataAccess
}// end OBROTRA.DataAccess.Dossier
