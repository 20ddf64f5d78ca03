/*
 * Reads and changes access permissions for users and profiles, scoped by company, calling one
 * stored procedure per operation. Each public shortcut passes the Database that DBKSIInstance()
 * returns at that moment to an overload taking an explicit Database. Queries return DataSets,
 * allow and deny operations return nothing, and the Has and check methods return the procedure's
 * single scalar as a bool. None of these methods takes a transaction, so each command runs on its
 * own.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.Util;
using OBROTRA.Util.Enums;

namespace OBROTRA.DataAccess.Pemission
{
    public class PermissionDataAccess : BaseDataAccess
    {
        #region ConnManager
        /// <summary>
        /// A property rather than a static field, so the database is looked up on every access
        /// instead of once when the type loads.
        /// </summary>
        private static Database _dbOBROTRA
        {
           get { return ConnectionManager.GetInstance().DBKSIInstance(); } 
        }
        #endregion

        #region GetPermissionsByModuleIDAndUserID
        public static DataSet GetPermissionsByModuleIDAndUserID(int iIDModule, int iIDUser, int idCompany)
        {
            return GetPermissionsByModuleIDAndUserID(_dbOBROTRA, iIDModule, iIDUser, idCompany);
        }

        /// <summary>
        /// Returns every result set of spUserGetPermissionByModuleUser as tables of one DataSet,
        /// selected by user and company ID.
        /// </summary>
        public static DataSet GetPermissionsByModuleIDAndUserID(Database db, int iIDModule, int iIDUser, int idCompany)
        {
            DbCommand cmd = db.GetStoredProcCommand("spUserGetPermissionByModuleUser");

            SPAddInParameter(db, cmd, "@IDUser", iIDUser);
            SPAddInParameter(db, cmd, "@IDCompany", idCompany);

            return db.ExecuteDataSet(cmd);
        }
        #endregion

        #region GetPermissionsByModuleIDAndProfileID
        public static DataSet GetPermissionsByModuleIDAndProfileID(int iIDModule, int iIDProfile, int idCompany)
        {
            return GetPermissionsByModuleIDAndProfileID(_dbOBROTRA, iIDModule, iIDProfile, idCompany);
        }

        public static DataSet GetPermissionsByModuleIDAndProfileID(Database db, int iIDModule, int iIDProfile, int idCompany)
        {
            DbCommand cmd = db.GetStoredProcCommand("spProfileGetPermissionByModuleProfile");

            SPAddInParameter(db, cmd, "@IDProfile", iIDProfile);
            SPAddInParameter(db, cmd, "@IDCompany", idCompany);

            return db.ExecuteDataSet(cmd);
        }
        #endregion

        public static DataSet GetPermissionsByObjectIDAndUserID(int iIDObject, int iIDUser, int idCompany)
        {
            return GetPermissionsByObjectIDAndUserID(_dbOBROTRA, iIDObject, iIDUser, idCompany);
        }

        /// <summary>
        /// Filters by object, user and company together; the DataSet is fully loaded before
        /// returning, so no reader stays open for the caller.
        /// </summary>
        public static DataSet GetPermissionsByObjectIDAndUserID(Database db, int iIDObject, int iIDUser, int idCompany)
        {
            DbCommand cmd = db.GetStoredProcCommand("spUserGetPermissionByObjectUser");

            SPAddInParameter(db, cmd, "@IDObject", iIDObject);
            SPAddInParameter(db, cmd, "@IDUser", iIDUser);
            SPAddInParameter(db, cmd, "@IDCompany", idCompany);

            return db.ExecuteDataSet(cmd);
        }

        #region GetPermissionsByObjectIDAndProfileID
        public static DataSet GetPermissionsByObjectIDAndProfileID(int iIDObject, int iIDProfile, int idCompany)
        {
            return GetPermissionsByObjectIDAndProfileID(_dbOBROTRA, iIDObject, iIDProfile, idCompany);
        }

        public static DataSet GetPermissionsByObjectIDAndProfileID(Database db, int iIDObject, int iIDProfile, int idCompany)
        {
            DbCommand cmd = db.GetStoredProcCommand("spProfileGetPermissionByObjectProfile");

            SPAddInParameter(db, cmd, "@IDObject", iIDObject);
            SPAddInParameter(db, cmd, "@IDProfile", iIDProfile);
            SPAddInParameter(db, cmd, "@IDCompany", idCompany);

            return db.ExecuteDataSet(cmd);
        }
        #endregion

        public static void DenyUserAccess(int iIDUser, int iIDObject, string sPermissionType, int iLoggedUser, int idCompany)
        {
            DenyUserAccess(_dbOBROTRA, iIDUser, iIDObject, sPermissionType, iLoggedUser, idCompany);
        }

        /// <summary>
        /// sPermissionType is passed through as text, so the accepted values are whatever
        /// spPermissionUserDenyAccess recognises.
        /// </summary>
        public static void DenyUserAccess(Database db, int iIDUser, int iIDObject, string sPermissionType, int iLoggedUser, int idCompany)
        {
            DbCommand cmd = db.GetStoredProcCommand("spPermissionUserDenyAccess");

            SPAddInParameter(db, cmd, "@IDUser", iIDUser);
            SPAddInParameter(db, cmd, "@IDObject", iIDObject);
            SPAddInParameter(db, cmd, "@PermissionType", sPermissionType);
            SPAddInParameter(db, cmd, "@LoggedUser", iLoggedUser);
            SPAddInParameter(db, cmd, "@IDCompany", idCompany);

            db.ExecuteNonQuery(cmd);
        }

        public static void DenyProfileAccess(int iIDProfile, int iIDObject, string sPermissionType, int iLoggedUser, bool boUpdateUserPermission, int idCompany)
        {
            DenyProfileAccess(_dbOBROTRA, iIDProfile, iIDObject, sPermissionType, iLoggedUser, boUpdateUserPermission, idCompany);
        }

        public static void DenyProfileAccess(Database db, int iIDProfile, int iIDObject, string sPermissionType, int iLoggedUser, bool boUpdateUserPermission, int idCompany)
        {
            DbCommand cmd = db.GetStoredProcCommand("spPermissionProfileDenyAccess");

            SPAddInParameter(db, cmd, "@IDProfile", iIDProfile);
            SPAddInParameter(db, cmd, "@IDObject", iIDObject);
            SPAddInParameter(db, cmd, "@PermissionType", sPermissionType);
            SPAddInParameter(db, cmd, "@LoggedUser", iLoggedUser);
            SPAddInParameter(db, cmd, "@IDCompany", idCompany);

            db.ExecuteNonQuery(cmd);

            // The two procedures run as separate commands with no shared transaction, so if the
            // second one fails, this method does not roll back the profile change made by the
            // first.
            if (boUpdateUserPermission)
            {
                // A new command object is created, so the parameters from the first call do not
                // carry over.
                cmd = db.GetStoredProcCommand("spUserProfileUpdatePermission");

                SPAddInParameter(db, cmd, "@IDProfile", iIDProfile);
                SPAddInParameter(db, cmd, "@IDObject", iIDObject);
                SPAddInParameter(db, cmd, "@CreatedByUser", iLoggedUser);
                SPAddInParameter(db, cmd, "@IDCompany", idCompany);

                db.ExecuteNonQuery(cmd);
            }
        }

        public static void AllowUserAccess(int iIDUser, int iIDObject, string sPermissionType, int iLoggedUser, int idCompany)
        {
            AllowUserAccess(_dbOBROTRA, iIDUser, iIDObject, sPermissionType, iLoggedUser, idCompany);  
        }

        /// <summary>
        /// Mirrors DenyUserAccess with spPermissionUserAllowAccess, sending the same parameters in
        /// the same order.
        /// </summary>
        public static void AllowUserAccess(Database db, int iIDUser, int iIDObject, string sPermissionType, int iLoggedUser, int idCompany)
        {
            DbCommand cmd = db.GetStoredProcCommand("spPermissionUserAllowAccess");

            SPAddInParameter(db, cmd, "@IDUser", iIDUser);
            SPAddInParameter(db, cmd, "@IDObject", iIDObject);
            SPAddInParameter(db, cmd, "@PermissionType", sPermissionType);
            SPAddInParameter(db, cmd, "@LoggedUser", iLoggedUser);
            SPAddInParameter(db, cmd, "@IDCompany", idCompany);

            db.ExecuteNonQuery(cmd);
        }

        public static void AllowProfileAccess(int iIDProfile, int iIDObject, string sPermissionType, int iLoggedUser, bool boUpdateUserPermission, int idCompany)
        {
            AllowProfileAccess(_dbOBROTRA, iIDProfile, iIDObject, sPermissionType, iLoggedUser, boUpdateUserPermission, idCompany);
        }

        /// <summary>
        /// Mirrors DenyProfileAccess, and has the same two-step order and the same lack of a shared
        /// transaction when boUpdateUserPermission is true.
        /// </summary>
        public static void AllowProfileAccess(Database db, int iIDProfile, int iIDObject, string sPermissionType, int iLoggedUser, bool boUpdateUserPermission, int idCompany)
        {
            DbCommand cmd = db.GetStoredProcCommand("spPermissionProfileAllowAccess");

            SPAddInParameter(db, cmd, "@IDProfile", iIDProfile);
            SPAddInParameter(db, cmd, "@IDObject", iIDObject);
            SPAddInParameter(db, cmd, "@PermissionType", sPermissionType);
            SPAddInParameter(db, cmd, "@LoggedUser", iLoggedUser);
            SPAddInParameter(db, cmd, "@IDCompany", idCompany);

            db.ExecuteNonQuery(cmd);

            if (boUpdateUserPermission)
            {
                cmd = db.GetStoredProcCommand("spUserProfileUpdatePermission");

                SPAddInParameter(db, cmd, "@IDProfile", iIDProfile);
                SPAddInParameter(db, cmd, "@IDObject", iIDObject);
                SPAddInParameter(db, cmd, "@CreatedByUser", iLoggedUser);
                SPAddInParameter(db, cmd, "@IDCompany", idCompany);

                db.ExecuteNonQuery(cmd);
            }
        }

        public static bool HasVisiblePermission(string sObjectName, int iIDUser, int iIDCompany)
        {
            return HasVisiblePermission(_dbOBROTRA, sObjectName, iIDUser, iIDCompany);
        }

        /// <summary>
        /// The procedure must return a bit in the first column of the first row. The (Boolean)
        /// unboxing throws NullReferenceException when no row comes back, and InvalidCastException
        /// for DBNull or an integer such as 1.
        /// </summary>
        public static bool HasVisiblePermission(Database db, string sObjectName, int iIDUser, int iIDCompany)
        {
            DbCommand cmd = db.GetStoredProcCommand("spPermissionHasVisible");
            SPAddInParameter(db, cmd, "@ObjectName", sObjectName);
            SPAddInParameter(db, cmd, "@IDUser", iIDUser);
            SPAddInParameter(db, cmd, "@IDCompany", iIDCompany);
            return (Boolean)db.ExecuteScalar(cmd);
        }

        public static bool HasEnablePermission(string sObjectName, int iIDUser, int iIDCompany)
        {
            return HasEnablePermission(_dbOBROTRA, sObjectName, iIDUser, iIDCompany);
        }

        /// <summary>
        /// Same contract as HasVisiblePermission: a missing or non-bit scalar makes the cast throw.
        /// </summary>
        public static bool HasEnablePermission(Database db, string sObjectName, int iIDUser, int iIDCompany)
        {
            DbCommand cmd = db.GetStoredProcCommand("spPermissionHasEnable");
            SPAddInParameter(db, cmd, "@ObjectName", sObjectName);
            SPAddInParameter(db, cmd, "@IDUser", iIDUser);
            SPAddInParameter(db, cmd, "@IDCompany", iIDCompany);
            return (Boolean)db.ExecuteScalar(cmd);
        }

        public static bool HasReadOnlyPermission(string sObjectName, int iIDUser, int iIDCompany)
        {
            return HasReadOnlyPermission(_dbOBROTRA, sObjectName, iIDUser, iIDCompany);
        }

        /// <summary>
        /// Same contract as HasVisiblePermission, using spPermissionHasReadOnly.
        /// </summary>
        public static bool HasReadOnlyPermission(Database db, string sObjectName, int iIDUser, int iIDCompany)
        {
            DbCommand cmd = db.GetStoredProcCommand("spPermissionHasReadOnly");
            SPAddInParameter(db, cmd, "@ObjectName", sObjectName);
            SPAddInParameter(db, cmd, "@IDUser", iIDUser);
            SPAddInParameter(db, cmd, "@IDCompany", iIDCompany);
            return (Boolean)db.ExecuteScalar(cmd);
        }

        public static bool UserPermissionCheck(string sObjectName, int iIDUser)
        {
            return UserPermissionCheck(_dbOBROTRA, sObjectName, iIDUser);
        }

        /// <summary>
        /// Checks by object name and user only, with no company parameter; the bit-result rule of
        /// HasVisiblePermission applies here too.
        /// </summary>
        public static bool UserPermissionCheck(Database db, string sObjectName, int iIDUser)
        {
            DbCommand cmd = db.GetStoredProcCommand("spUserPermissionCheck");
            SPAddInParameter(db, cmd, "@ObjectName", sObjectName);
            SPAddInParameter(db, cmd, "@IDUser", iIDUser);
            return (Boolean)db.ExecuteScalar(cmd);
        }
    }
}
