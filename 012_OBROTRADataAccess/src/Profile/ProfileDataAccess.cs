using System;
using System.Collections.Generic;
using System.Linq;
using OBROTRA.Util;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using OBROTRA.BusinessObjects.User;
using OBROTRA.BusinessObjects.Profile;

namespace OBROTRA.DataAccess.Profile
{
    /// <summary>
    /// Each public method comes in two overloads: one without a Database uses the shared
    /// _dbOBROTRA instance, the other runs against the Database the caller passes in.
    /// </summary>
    public class ProfileDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Resolved once, when the class is first used, so a later change in ConnectionManager does
        /// not reach these overloads.
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        /// <summary>
        /// Get All User Profiles
        /// </summary>
        /// <returns>DataSet</returns>
        public static DataSet GetAllUserProfiles()
        {
            return GetAllUserProfiles(_dbOBROTRA);
        }

        /// <summary>
        /// Get All User Profiles
        /// </summary>
        /// <param name="db">db</param>
        /// <returns>DataSet</returns>
        public static DataSet GetAllUserProfiles(Database db)
        {
            DbCommand cmd = db.GetStoredProcCommand("spProfileGetAll");
            return db.ExecuteDataSet(cmd);
        }


        /// <summary>
        /// Update Profile
        /// </summary>
        /// <param name="myProfile">myProfile</param>
        /// <param name="iIDUser">iIDUser</param>
        public static void UpdateProfile(objProfile myProfile, int iIDUser)
        {
            UpdateProfile(_dbOBROTRA, myProfile, iIDUser);
        }

        /// <summary>
        /// Update Profile
        /// </summary>
        /// <param name="db">db</param>
        /// <param name="myProfile">myProfile</param>
        /// <param name="iIDUser">iIDUser</param>
        public static void UpdateProfile(Database db, objProfile myProfile, int iIDUser)
        {
            // The steps run in order as separate commands, with no transaction shown. If a later
            // step fails, the profile row stays updated while users and menus are only partly
            // replaced.
            DbCommand cmd = db.GetStoredProcCommand("spProfileUpdate");

            SPAddInParameter(db, cmd, "@IDProfile", myProfile.iIDProfile);
            SPAddInParameter(db, cmd, "@Profile", myProfile.sName);
            SPAddInParameter(db, cmd, "@Notes", myProfile.sNotes);
            SPAddInParameter(db, cmd, "@ModifiedByUser", iIDUser);            
            db.ExecuteNonQuery(cmd);

            //Passagem da Lista de Utilisadores para ser introduzida por Texto (IN)
            cmd = db.GetStoredProcCommand("spProfileAssociateUsers");
            SPAddInParameter(db, cmd, "@IDProfile", myProfile.iIDProfile);
            SPAddInParameter(db, cmd, "@InClauseUsers", myProfile.GetInClauseUsers());
            SPAddInParameter(db, cmd, "@CreatedByUser", iIDUser);
            db.ExecuteNonQuery(cmd);



            // A profile user ID of zero or less means there is no single user whose permission
            // should be removed, so the call is skipped.
            if (myProfile.iIDUserProfile > 0)
            {
                cmd = db.GetStoredProcCommand("spUserProfileRemovePermission");
                SPAddInParameter(db, cmd, "@IDProfile", myProfile.iIDProfile);
                SPAddInParameter(db, cmd, "@IDUser", myProfile.iIDUserProfile);
                db.ExecuteNonQuery(cmd);
            }

            //Eliminar dos Perfis o Menu MyWork
            cmd = db.GetStoredProcCommand("spProfileMenuMyWorkDelete");
            SPAddInParameter(db, cmd, "@IDProfile", myProfile.iIDProfile);
            db.ExecuteNonQuery(cmd);
            foreach (objProfileMenuMyWork o in myProfile.lstProfileMenuMyWork)
            {
                cmd = db.GetStoredProcCommand("spProfileMenuMyWorkInsert");
                SPAddInParameter(db, cmd, "@IDProfile", myProfile.iIDProfile);
                SPAddInParameter(db, cmd, "@IDTool", o.IDTool);
                // @IDUser here is the user making the change, not a member of the profile.
                SPAddInParameter(db, cmd, "@IDUser", iIDUser);
                db.ExecuteNonQuery(cmd);
            }

        }

        /// <summary>
        /// Insert Profile
        /// </summary>
        /// <param name="myProfile">myProfile</param>
        /// <param name="iIDUser">iIDUser</param>
        public static void InsertProfile(objProfile myProfile, int iIDUser)
        {
            InsertProfile(_dbOBROTRA, myProfile, iIDUser);
        }

        /// <summary>
        /// Insert Profile
        /// </summary>
        /// <param name="db">db</param>
        /// <param name="myProfile">myProfile</param>
        /// <param name="iIDUser">iIDUser</param>
        public static void InsertProfile(Database db, objProfile myProfile, int iIDUser)
        {
            DbCommand cmd = db.GetStoredProcCommand("spProfileInsert");
            SPAddInParameter(db, cmd, "@Profile", myProfile.sName);
            SPAddInParameter(db, cmd, "@Notes", myProfile.sNotes);
            SPAddInParameter(db, cmd, "@CreatedByUser", iIDUser);
            // The new profile ID comes back from ExecuteScalar and is written onto myProfile
            // before the association calls, which depend on it. The cast throws if the procedure
            // returns no row or a non-int value.
            myProfile.iIDProfile = (int)(db.ExecuteScalar(cmd));

            //Passagem da Lista de Utilisadores para ser introduzida por Texto (IN)
            if (myProfile.lstUser.Count > 0)
            {
                cmd = db.GetStoredProcCommand("spProfileAssociateUsers");
                SPAddInParameter(db, cmd, "@IDProfile", myProfile.iIDProfile);
                SPAddInParameter(db, cmd, "@InClauseUsers", myProfile.GetInClauseUsers());
                SPAddInParameter(db, cmd, "@CreatedByUser", iIDUser);
                db.ExecuteNonQuery(cmd);
            }

            foreach (objProfileMenuMyWork o in myProfile.lstProfileMenuMyWork)
            {                
                cmd = db.GetStoredProcCommand("spProfileMenuMyWorkInsert");                
                SPAddInParameter(db, cmd, "@IDProfile", myProfile.iIDProfile);
                SPAddInParameter(db, cmd, "@IDTool", o.IDTool);
                SPAddInParameter(db, cmd, "@IDUser", iIDUser);
                db.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Get Profile By ID
        /// </summary>
        /// <param name="iIDProfile">iIDProfile</param>
        /// <returns>IDataReader</returns>
        public static IDataReader GetProfileByID(int iIDProfile)
        {
            return GetProfileByID(_dbOBROTRA, iIDProfile);
        }

        /// <summary>
        /// Get Profile By ID
        /// </summary>
        /// <param name="iIDProfile">iIDProfile</param>
        /// <param name="db">db</param>
        /// <returns>IDataReader</returns>
        public static IDataReader GetProfileByID(Database db, int iIDProfile)
        {
            DbCommand cmd = db.GetStoredProcCommand("spProfileGetByID");
            SPAddInParameter(db, cmd, "@IDProfile", iIDProfile);
            return db.ExecuteReader(cmd);
        }


        /// <summary>
        /// Delete Profile
        /// </summary>
        /// <param name="iIDProfile">iIDProfile</param>
        public static void DeleteProfile(int? iIDProfile)
        {
            DeleteProfile(_dbOBROTRA, iIDProfile);
        }

        /// <summary>
        /// Delete Profile
        /// </summary>
        /// <param name="db">db</param>
        /// <param name="iIDProfile">iIDProfile</param>
        public static void DeleteProfile(Database db, int? iIDProfile)
        {
            //Eliminar dos Perfis o Menu MyWork
            DbCommand cmd = db.GetStoredProcCommand("spProfileMenuMyWorkDelete");
            // iIDProfile is nullable and is passed on as it is.
            SPAddInParameter(db, cmd, "@IDProfile", iIDProfile);
            db.ExecuteNonQuery(cmd);
            //Eliminar Perfil
            cmd = db.GetStoredProcCommand("spProfileDelete");
            SPAddInParameter(db, cmd, "@IDProfile", iIDProfile);
            db.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Get All Profile SystemOF Property Type
        /// </summary>
        /// <returns>DataSet</returns>
        public static DataSet GetAllProfileSystemOfPropertyType()
        {
            return GetAllProfileSystemOfPropertyType(_dbOBROTRA);
        }

        /// <summary>
        /// Get All Profile SystemOF Property Type
        /// </summary>
        /// <param name="db">db</param>
        /// <returns>DataSet</returns>
        public static DataSet GetAllProfileSystemOfPropertyType(Database db)
        {
            // Runs as an EXECUTE text query, not through GetStoredProcCommand. The query takes no
            // parameters.
            String query = " EXECUTE [spProfileSystemOfPropertyTypeGetAll] ";
            return SQLExecuteDataSet(db, query);
        }

        /// <summary>
        /// Get All Profile CivilStatus Type
        /// </summary>
        /// <returns>DataSet</returns>
        public static DataSet GetAllProfileCivilStatusType()
        {
            return GetAllProfileCivilStatusType(_dbOBROTRA);
        }

        /// <summary>
        /// Get All Profile CivilStatus Type
        /// </summary>
        /// <param name="db">db</param>
        /// <returns>DataSet</returns>
        public static DataSet GetAllProfileCivilStatusType(Database db)
        {
            String query = " EXECUTE [spProfileCivilStatusTypeGetAll] ";
            return SQLExecuteDataSet(db, query);
        }


        /// <summary>
        /// Retrieves Profiles by User Id
        /// </summary>
        public static List<UserProfile> GetProfilesByUser(int idUser)
        {
            return GetProfilesByUser(_dbOBROTRA, idUser);
        }

        /// <summary>
        /// Retrieves Profiles by User Id
        /// </summary>
        public static List<UserProfile> GetProfilesByUser(Database db, int idUser)
        {

            // A new DataContext is opened on the connection string for every call and is never
            // disposed here.
            DataContext context = new DataContext(db.ConnectionString);
            Table<UserProfile> uptable = context.GetTable<UserProfile>();
            Table<objProfile> pftable = context.GetTable<objProfile>();

            // The join on the profile table only keeps user-profile rows whose profile exists. The
            // result is the UserProfile entities of the given user.
            var query = uptable.Join(pftable,
                userProfile => userProfile.IDProfile,
                profile => profile.iIDProfile,
                (userProfile, profile) => new { userProfile, profile }
                ).Where(finalJoin => finalJoin.userProfile.IDUser == idUser).Select(finalJoin => finalJoin.userProfile);


            var retorno = query.ToList();
            // One extra query runs per returned row to fill in the profile name, so N profiles
            // cost N+1 round trips.
            retorno.ForEach(item =>
            {
                // FirstOrDefault is dereferenced directly, so a missing profile row would throw
                // NullReferenceException.
                item.Profile = pftable.Where(profile => profile.iIDProfile == item.IDProfile).FirstOrDefault().sName;
            });
            return retorno;
        }
    }
}
