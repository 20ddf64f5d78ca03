/*
 * Wraps the user data-access calls and turns their readers into user objects, while most members
 * simply pass their arguments through and return the data-access result unchanged. Insert and
 * update first write the user row and then save the user's profile list under the resulting id.
 * The reader-based getters each create a fresh user object and fill it from the columns that are
 * not NULL, and the reader is disposed once loading ends. Several loaders rely on the GetDR
 * helpers inherited from BaseBusinessRules. The rest forward to the data access, and only a few
 * add their own rule: the DataSet relation, the delete-reason message and the culture fallback.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using OBROTRA.BusinessObjects;
using OBROTRA.DataAccess.User;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.User
{
    /// <summary>
    /// Operations about different possible User classes - all the calls to the Data Access layer
    /// </summary>
    public class UserBusinessRules : BaseBusinessRules
    {



        /// <summary>
        /// Writes the user through the data access and stores the returned id on myUser, so the
        /// profile save and the return value both use the new id. The second argument is the acting
        /// user's id, which is passed along as the creator of the profile rows. Profiles are saved
        /// only when the list has at least one entry, so an empty list skips the call.
        /// </summary>
        public static int InsertUser(OBROTRA.BusinessObjects.User.objUser myUser, int iIDUser)
        {
            myUser.iIDUser = UserDataAccess.InsertUser(myUser, iIDUser);

            if (myUser.UserProfile.Count > 0)
                UserBusinessRules.UserProfileSave(myUser.iIDUser.ToInt(), myUser.UserProfile, iIDUser);

            return myUser.iIDUser.ToInt();
        }



        /// <summary>
        /// Unlike InsertUser, the profile save here runs unconditionally, so an empty UserProfile
        /// list is still handed to UserProfileSave. The user row is written first, then the
        /// profiles under myUser.iIDUser.
        /// </summary>
        public static void UpdateUser(OBROTRA.BusinessObjects.User.objUser myUser, int iIDUser)
        {
            UserDataAccess.UpdateUser(myUser, iIDUser);
            UserBusinessRules.UserProfileSave(myUser.iIDUser.ToInt(), myUser.UserProfile, iIDUser);
        }


        public static System.Data.DataSet GetAllUsersWithoutProfile(int? idProfile, List<int> idsToExclude)
        {
            return UserDataAccess.GetAllUsersWithoutProfile(idProfile, idsToExclude);
        }

        public static System.Data.DataSet GetAllUsers()
        {


            System.Data.DataSet myUsers;
            myUsers = UserDataAccess.GetAllUsers();
            return myUsers;
        }

        public static System.Data.DataSet FreeLicenseGet()
        {
            return UserDataAccess.FreeLicenseGet();
        }

        public static System.Data.DataSet GetUsersByInClauseRangeIDs(string sInClauseUsersIds)
        {
            return UserDataAccess.GetUsersByInClauseRangeIDs(sInClauseUsersIds);
        }

        /// <summary>
        /// Starts from a new object whose iIDUser is set to the argument, so a missing user still
        /// comes back as an object carrying the requested id and default values everywhere else.
        /// </summary>
        public static OBROTRA.BusinessObjects.User.objUser GetUserByID(int iIDUser)
        {
            OBROTRA.BusinessObjects.User.objUser myUser = new OBROTRA.BusinessObjects.User.objUser();
            myUser.iIDUser = iIDUser;

            // Be sure to dispose of the DataReader when you are finished with it.
            using (IDataReader dr = UserDataAccess.GetUserByID(iIDUser))
            {
                // Every row overwrites the previous one, so with several rows the last row's
                // values win. A NULL column leaves the field as it was, which is either the
                // constructor default or a value from an earlier row.
                while (dr.Read())
                {

                    if (!(dr.IsDBNull(dr.GetOrdinal("IDUser"))))
                        myUser.iIDUser = dr.GetInt32(dr.GetOrdinal("IDUser"));
                    if (!(dr.IsDBNull(dr.GetOrdinal("IDEntity"))))
                        myUser.iIDEntity = dr.GetInt32(dr.GetOrdinal("IDEntity"));
                    if (!(dr.IsDBNull(dr.GetOrdinal("IDLanguage"))))
                        myUser.iIDLanguage = dr.GetInt32(dr.GetOrdinal("IDLanguage"));
                    if (!(dr.IsDBNull(dr.GetOrdinal("Name"))))
                        myUser.sName = dr.GetString(dr.GetOrdinal("Name"));
                    if (!(dr.IsDBNull(dr.GetOrdinal("LoginApp"))))
                        myUser.sLoginApp = dr.GetString(dr.GetOrdinal("LoginApp"));
                    if (!(dr.IsDBNull(dr.GetOrdinal("LoginDomain"))))
                        myUser.sLoginDomain = dr.GetString(dr.GetOrdinal("LoginDomain"));
                    if (!(dr.IsDBNull(dr.GetOrdinal("Domain"))))
                        myUser.sDomain = dr.GetString(dr.GetOrdinal("Domain"));
                    if (!(dr.IsDBNull(dr.GetOrdinal("Contact"))))
                        myUser.sContact = dr.GetString(dr.GetOrdinal("Contact"));
                    if (!(dr.IsDBNull(dr.GetOrdinal("Email"))))
                        myUser.sEmail = dr.GetString(dr.GetOrdinal("Email"));
                    if (!(dr.IsDBNull(dr.GetOrdinal("Notes"))))
                        myUser.sNotes = dr.GetString(dr.GetOrdinal("Notes"));
                    if (!(dr.IsDBNull(dr.GetOrdinal("Password"))))
                        myUser.sPassword = dr.GetString(dr.GetOrdinal("Password"));
                    if (!(dr.IsDBNull(dr.GetOrdinal("Question"))))
                        myUser.sQuestion = dr.GetString(dr.GetOrdinal("Question"));
                    if (!(dr.IsDBNull(dr.GetOrdinal("Answer"))))
                        myUser.sAnswer = dr.GetString(dr.GetOrdinal("Answer"));
                    if (!(dr.IsDBNull(dr.GetOrdinal("Setup"))))
                        myUser.bSetup = dr.GetBoolean(dr.GetOrdinal("Setup"));
                    // From here on the inherited GetDR helpers read the column. Unlike the guarded
                    // reads above, they assign on every row rather than skipping NULLs.
                    if (!(dr.IsDBNull(dr.GetOrdinal("IDProfile"))))
                        myUser.IDProfile = GetDRInt32(dr, "IDProfile");

                    myUser.CreateDate = GetDRDate(dr, "CreateDate");
                    myUser.ModifyDate = GetDRDate(dr, "ModifyDate");
                    myUser.IsActive = GetDRBoolean(dr, "IsActive");
                    myUser.LastSession = GetDRDate(dr, "LastSession");
                    myUser.AllowTaskLessNumDays = GetDRBoolean(dr, "AllowTaskLessNumDays");
                    myUser.AllowTaskLessNumDaysValue = GetDRInt32(dr, "AllowTaskLessNumDaysValue");

                    myUser.SAASUser = GetDRBoolean(dr, "SAASUser");
                    myUser.SAASManager = GetDRBoolean(dr, "SAASManager");                            
                    myUser.HasPassword = GetDRBoolean(dr, "HasPassword");  
                    myUser.SaveAllFilesKL = GetDRBoolean(dr, "SaveAllFilesKL");
                    myUser.AllowCollectData = GetDRBoolean(dr, "AllowCollectData");
                    myUser.PasswordLawfirm = GetDRString(dr, "PasswordLawfirm");
                    myUser.Secondary = GetDRBoolean(dr, "Secondary");

                    myUser.Offer = GetDRBoolean(dr, "Offer");                                      


                }
            }
            return myUser;
        }
        public static System.Data.DataSet GetAllUsersByProfileID(int iIDProfile)
        {
            return UserDataAccess.GetAllUsersByProfileID(iIDProfile);
        }

        public static void DeleteUserByID(int? iIDUser)
        {
            UserDataAccess.DeleteUserById(iIDUser);
        }

        public static bool HaveLicenses(int iLicenses, out int iLicensesUsed)
        {
            return UserDataAccess.HaveLicenses(iLicenses, out iLicensesUsed);
        }

        public static System.Data.DataSet GetAllEntityByUserID(int iIDUser)
        {
            return UserDataAccess.GetAllEntityByUserID(iIDUser);
        }

        public static System.Data.DataSet GetAllJuristByUserID(int iIDUser)
        {
            return UserDataAccess.GetAllJuristByUserID(iIDUser);
        }

        /// <summary>
        /// Presets iIDEntity from the argument, so the result keeps that entity id even when no row
        /// comes back. Fields are filled by the shared loader, which reads fewer columns than
        /// GetUserByID.
        /// </summary>
        public static OBROTRA.BusinessObjects.User.objUser GetUserByIDentity(int IDEntity)
        {
            OBROTRA.BusinessObjects.User.objUser myEntity = new OBROTRA.BusinessObjects.User.objUser();
            myEntity.iIDEntity = IDEntity;

            // Be sure to dispose of the DataReader when you are finished with it.
            using (IDataReader dr = UserDataAccess.GetUserByIDentity(IDEntity))
            {
                UserBusinessRules.LoadUserFromDataReader(myEntity, dr);
            }
            return myEntity;
        }

        /// <summary>
        /// The overloads pass -1 for whichever ids are omitted. What -1 selects is decided by
        /// UserDataAccess.ByIDentityGet.
        /// </summary>
        public static DataSet ByIDentityGet()
        {
            return ByIDentityGet(-1, -1);
        }

        public static DataSet ByIDentityGet(int IDUser)
        {
            return ByIDentityGet(-1, IDUser);
        }

        public static DataSet ByIDentityGet(int IDEntity, int IDUser)
        {
            System.Data.DataSet myEntities;
            myEntities = UserDataAccess.ByIDentityGet(IDEntity, IDUser);

            // Links the first two tables on their "Key" columns under the name "Users", so callers
            // can navigate from parent rows to their child rows. The result must therefore contain
            // at least two tables with a Key column each. Adding the relation also creates the
            // default constraints, so parent Key values must be unique and every child Key must
            // match a parent, otherwise Add throws.
            myEntities.Relations.Add("Users", myEntities.Tables[0].Columns["Key"], myEntities.Tables[1].Columns["Key"]);

            return myEntities;
        }

        /// <summary>
        /// Shared loader for the single-user getters. It fills only the core columns from IDUser to
        /// Setup, so IDProfile, the dates and the flag fields stay at their defaults. As in
        /// GetUserByID, the last row wins and NULL columns are skipped.
        /// </summary>
        private static void LoadUserFromDataReader(OBROTRA.BusinessObjects.User.objUser myUser, IDataReader dr)
        {
            while (dr.Read())
            {
                if (!(dr.IsDBNull(dr.GetOrdinal("IDUser"))))
                    myUser.iIDUser = dr.GetInt32(dr.GetOrdinal("IDUser"));
                if (!(dr.IsDBNull(dr.GetOrdinal("IDEntity"))))
                    myUser.iIDEntity = dr.GetInt32(dr.GetOrdinal("IDEntity"));
                if (!(dr.IsDBNull(dr.GetOrdinal("IDLanguage"))))
                    myUser.iIDLanguage = dr.GetInt32(dr.GetOrdinal("IDLanguage"));
                if (!(dr.IsDBNull(dr.GetOrdinal("Name"))))
                    myUser.sName = dr.GetString(dr.GetOrdinal("Name"));
                if (!(dr.IsDBNull(dr.GetOrdinal("LoginApp"))))
                    myUser.sLoginApp = dr.GetString(dr.GetOrdinal("LoginApp"));
                if (!(dr.IsDBNull(dr.GetOrdinal("LoginDomain"))))
                    myUser.sLoginDomain = dr.GetString(dr.GetOrdinal("LoginDomain"));
                if (!(dr.IsDBNull(dr.GetOrdinal("Domain"))))
                    myUser.sDomain = dr.GetString(dr.GetOrdinal("Domain"));
                if (!(dr.IsDBNull(dr.GetOrdinal("Contact"))))
                    myUser.sContact = dr.GetString(dr.GetOrdinal("Contact"));
                if (!(dr.IsDBNull(dr.GetOrdinal("Email"))))
                    myUser.sEmail = dr.GetString(dr.GetOrdinal("Email"));
                if (!(dr.IsDBNull(dr.GetOrdinal("Notes"))))
                    myUser.sNotes = dr.GetString(dr.GetOrdinal("Notes"));
                if (!(dr.IsDBNull(dr.GetOrdinal("Password"))))
                    myUser.sPassword = dr.GetString(dr.GetOrdinal("Password"));
                if (!(dr.IsDBNull(dr.GetOrdinal("Question"))))
                    myUser.sQuestion = dr.GetString(dr.GetOrdinal("Question"));
                if (!(dr.IsDBNull(dr.GetOrdinal("Answer"))))
                    myUser.sAnswer = dr.GetString(dr.GetOrdinal("Answer"));
                if (!(dr.IsDBNull(dr.GetOrdinal("Setup"))))
                    myUser.bSetup = dr.GetBoolean(dr.GetOrdinal("Setup"));
            }
        }

        public static int GetUserIDByDomainAndUsername(string domain, string username)
        {
            return UserDataAccess.GetUserIDByDomainAndUsername(domain, username);
        }

        public static object GetUserSessions(int iDUser)
        {
            return UserDataAccess.GetUserSessions(iDUser);
        }

        /// <summary>
        /// Returns null when the user can be deleted, otherwise a multi-line message that explains
        /// why not.
        /// </summary>
        public static string CanDeleteUser(int idUser)
        {
            string sPrefixResource = "UserCanDel_";

            using (IDataReader dr = UserDataAccess.CanDeleteUser(idUser))
            {
                // Null is returned when no row comes back or Total is exactly 0. A NULL Total
                // falls through to the message, as does any non-zero Total.
                if (!dr.Read() || (!dr.IsDBNull(dr.GetOrdinal("Total")) && dr.GetInt32(dr.GetOrdinal("Total")) == 0))
                    return null;

                // informação de razões impeditivas.
                System.Text.StringBuilder SB = new System.Text.StringBuilder();
                // The heading line is always present once deletion is refused. Each reason line
                // after it is added only when its flag is true, so a refusal with both flags false
                // yields just the heading. For example, Total 2, setup true and fileControl false
                // give the heading plus the setup line.
                SB.AppendLine(OBROTRA.Util.DBUtils.GetResourceString("UserCanDel_CannotDeleteBecause", "Não pode eliminar esta entidade porque:"));
                // The resource key is the prefix plus the column name, for example
                // "UserCanDel_setup". The second argument is passed as the default text.
                if (!dr.IsDBNull(dr.GetOrdinal("setup")) && dr.GetBoolean(dr.GetOrdinal("setup")))
                    SB.AppendLine(OBROTRA.Util.DBUtils.GetResourceString(sPrefixResource + "setup", "É um utilizador de configuração."));
                if (!dr.IsDBNull(dr.GetOrdinal("fileControl")) && dr.GetBoolean(dr.GetOrdinal("fileControl")))
                    SB.AppendLine(OBROTRA.Util.DBUtils.GetResourceString(sPrefixResource + "fileControl", "Tem ficheiros associados na gestão documental."));

                return SB.ToString();
            }

        }


        public static void CheckKConsole(int IDUser)
        {
            UserDataAccess.CheckKConsole(IDUser);
        }

        public static BusinessObjects.User.objUser GetUserOfCustomerManager(int IDEntityCustomer)
        {
            OBROTRA.BusinessObjects.User.objUser myUser = new OBROTRA.BusinessObjects.User.objUser();

            using (IDataReader dr = UserDataAccess.GetUserOfCustomerManager(IDEntityCustomer))
            {
                UserBusinessRules.LoadUserFromDataReader(myUser, dr);
            }
            return myUser;
        }

        /// <summary>
        /// Builds one object per row through the GetDR helpers and returns the list, which is empty
        /// when the reader has no rows. The list only fills the fields read here, and it is meant
        /// to be handed back through SetAllUsersCheckUser. The IsWebUser column is stored in
        /// IsWebUserOnly.
        /// </summary>
        public static List<BusinessObjects.User.objUser> GetAllUsersToSetCheckUser()
        {

            List<BusinessObjects.User.objUser> myUsersList = new List<BusinessObjects.User.objUser>();
            BusinessObjects.User.objUser myUser;
            using (IDataReader dr = UserDataAccess.GetAllUsersToSetCheckUser())
            {
                while (dr.Read())
                {
                    myUser = new BusinessObjects.User.objUser();
                    myUser.bSetup = GetDRBoolean(dr, "Setup");
                    myUser.CreateDate = GetDRDate(dr, "CreateDate");
                    myUser.iIDUser = GetDRInt32(dr, "IDUser");
                    myUser.sName = GetDRString(dr, "Name");
                    myUser.IsActive = GetDRBoolean(dr, "IsActive");
                    myUser.IsWebUserOnly = GetDRBoolean(dr, "IsWebUser");
                    myUsersList.Add(myUser);
                }
            }

            return myUsersList;
        }

        public static void SetAllUsersCheckUser(List<BusinessObjects.User.objUser> myUsers)
        {
            UserDataAccess.SetAllUsersCheckUser(myUsers);
        }

        /// <summary>
        /// A null or empty culture name from the data access falls back to "pt-PT".
        /// CreateSpecificCulture maps a neutral name to a specific culture and throws
        /// CultureNotFoundException for an unknown name.
        /// </summary>
        public static System.Globalization.CultureInfo GetApplicationCulture(int iDUser)
        {
            string sCulture = UserBusinessRules.GetUserCulture(iDUser);
            if (string.IsNullOrEmpty(sCulture))
            {
                sCulture = "pt-PT";
            }
            return System.Globalization.CultureInfo.CreateSpecificCulture(sCulture);
        }


        public static string GetUserCulture(int iDUser)
        {
            return OBROTRA.DataAccess.User.UserDataAccess.GetUserCulture(iDUser);
        }



        public static bool AllowCreateOrEdit()
        {
            return OBROTRA.DataAccess.User.UserDataAccess.AllowCreateOrEdit();
        }

        /// <summary>
        /// Loads through the shared loader, so only the core columns are filled. When no row comes
        /// back, the object keeps its constructor defaults.
        /// </summary>
        public static BusinessObjects.User.objUser GetLastCreatedUser()
        {
            OBROTRA.BusinessObjects.User.objUser myUser = new OBROTRA.BusinessObjects.User.objUser();

            using (IDataReader dr = UserDataAccess.GetLastCreatedUser())
            {
                UserBusinessRules.LoadUserFromDataReader(myUser, dr);
            }
            return myUser;
        }

        public static DataSet UserEmailGet(int idEntity)
        {
            return UserDataAccess.UserEmailGet(idEntity);
        }

        public static OBROTRA.BusinessObjects.User.objUser UserByIDEntityGet(int idEntity)
        {
            return UserDataAccess.UserByIDEntityGet(idEntity);
        }

        public static void UpdateAllowCollectData(int idUser, bool allowCollectData)
        {
            UserDataAccess.UpdateAllowCollectData(idUser, allowCollectData);
        }

        public static void UpdateEntity(int idUser, int idEntity, string name, string loginApp, string loginDomain, string domain, string email, int idProfile, int modifiedByUser)
        {
            OBROTRA.DataAccess.User.UserDataAccess.UpdateEntity(idUser, idEntity, name, loginApp, loginDomain, domain, email, idProfile, modifiedByUser);
        }

        public static void UserDeactivate(int idUser, int idEntity, string newLicenseName, string domain, int modifiedByUser)
        {
            UserDataAccess.UserDeactivate(idUser, idEntity, newLicenseName, domain, modifiedByUser);
        }

        public static void UserChangeData(int idUser, int idEntity, string name, string loginApp, string loginDomain, string domain, string email, int idProfile, bool keepPermissions, int modifiedByUser)
        {
            UserDataAccess.UserChangeData(idUser, idEntity, name, loginApp, loginDomain, domain, email, idProfile, keepPermissions, modifiedByUser);
        }


        public static bool EntityInUseCheck(int idUser, int idEntity)
        {
            return UserDataAccess.EntityInUseCheck(idUser, idEntity);
        }

        public static System.Collections.Generic.List<OBROTRA.BusinessObjects.User.UserProfile> UserProfileGet(int idUser)
        {
            return UserDataAccess.UserProfileGet(idUser);
        }

        /// <summary>
        /// Used by both InsertUser and UpdateUser after the user row is written. createByUser is
        /// the acting user's id, not the user whose profiles are saved.
        /// </summary>
        public static void UserProfileSave(int idUser, System.Collections.Generic.List<OBROTRA.BusinessObjects.User.UserProfile> lstUserProfile, int createByUser)
        {
            UserDataAccess.UserProfileSave(idUser, lstUserProfile, createByUser);
        }

        public static void ProfileApplyPermissionUser(int idProfile, int idUser, int createByUser)
        {
            UserDataAccess.ProfileApplyPermissionUser(idProfile, idUser, createByUser);
        }

        /// <summary>
        /// Shortcut para retornar o idEntity apenas. Para melhor performance ao modificar.
        /// </summary>
        /// <param name="idUser"></param>
        /// <returns></returns>
        public static int GetIDEntityByIDUser(int idUser)
        {
            return UserDataAccess.GetIDEntityByIDUser(idUser);
        }
    }
}
