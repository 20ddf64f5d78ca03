/*
 * Wraps the user table and its stored procedures for the rest of the program, through static
 * methods that turn arguments or an objUser into command parameters and return a scalar, a
 * DataSet, an IDataReader or nothing. Most operations come in pairs: an overload that uses the
 * shared database field and one that takes an explicit Enterprise Library Database, with the first
 * forwarding to the second. Some queries are built as inline SQL text, and the user-profile
 * methods use LINQ to SQL DataContexts opened on the database's connection string. UserProfileSave
 * loads a user's current profile rows, compares them with a supplied list and then inserts,
 * updates or deletes rows and applies or removes profile permissions for each change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Linq;
using OBROTRA.BusinessObjects.User;
using OBROTRA.Util;
using System.Text;
using System.Data.Common;
using System.Text.RegularExpressions;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.User
{
    /// <summary>
    /// Every member is static, so the class keeps no per-instance state, and the only shared state
    /// is the database field below.
    /// </summary>
    public class UserDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Set once when the type is first used, from the ConnectionManager singleton; every
        /// overload without a Database parameter runs against this instance.
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();
        #region Insert User
        /// <summary>
        /// Forwards to the overload below, with the shared database; iIDUser is the acting user
        /// recorded as creator, not the user being inserted.
        /// </summary>
        public static int InsertUser(objUser myUser, int iIDUser)
        {
            return InsertUser(_dbOBROTRA, myUser, iIDUser);
        }

        /// <summary>
        /// Maps each objUser field onto a parameter of spUserInsert; parameter names must match the
        /// procedure's, so renaming one here without changing the procedure makes the call fail.
        /// </summary>
        public static int InsertUser(Database db, objUser myUser, int iIDUser)
        {
            DbCommand dbCommandWrapper = db.GetStoredProcCommand("spUserInsert");
            SPAddInParameter(db, dbCommandWrapper, "@IDLanguage", myUser.iIDLanguage);
            SPAddInParameter(db, dbCommandWrapper, "@IDEntity", myUser.iIDEntity);
            SPAddInParameter(db, dbCommandWrapper, "@Name", myUser.sName);
            SPAddInParameter(db, dbCommandWrapper, "@Login", myUser.sLoginApp);
            SPAddInParameter(db, dbCommandWrapper, "@LoginDomain", myUser.sLoginDomain);
            SPAddInParameter(db, dbCommandWrapper, "@Domain", myUser.sDomain);
            SPAddInParameter(db, dbCommandWrapper, "@Contact", myUser.sContact);
            SPAddInParameter(db, dbCommandWrapper, "@Email", myUser.sEmail);
            SPAddInParameter(db, dbCommandWrapper, "@Notes", myUser.sNotes);
            SPAddInParameter(db, dbCommandWrapper, "@Password", myUser.sPassword);
            SPAddInParameter(db, dbCommandWrapper, "@Question", myUser.sQuestion);
            SPAddInParameter(db, dbCommandWrapper, "@Answer", myUser.sAnswer);
            // The associated entity IDs go over as one string built by DBUtils.BuildInclauseRange,
            // not as a table parameter, so the procedure has to parse that string.
            SPAddInParameter(db, dbCommandWrapper, "@InClauseEntities", DBUtils.BuildInclauseRange(myUser.lstAssociatedEntities));
            SPAddInParameter(db, dbCommandWrapper, "@CreatedByUser", iIDUser);
            // The creation date is taken from the object, so the caller must set CreateDate before
            // inserting; the update path does not send it.
            SPAddInParameter(db, dbCommandWrapper, "@CreateDate", myUser.CreateDate);
            SPAddInParameter(db, dbCommandWrapper, "@IDProfile", myUser.IDProfile);
            SPAddInParameter(db, dbCommandWrapper, "@AllowTaskLessNumDays", myUser.AllowTaskLessNumDays);
            SPAddInParameter(db, dbCommandWrapper, "@AllowTaskLessNumDaysValue", myUser.AllowTaskLessNumDaysValue);
            SPAddInParameter(db, dbCommandWrapper, "@SaveAllFilesKL", myUser.SaveAllFilesKL);
            SPAddInParameter(db, dbCommandWrapper, "@AllowCollectData", myUser.AllowCollectData);
            SPAddInParameter(db, dbCommandWrapper, "@SaasUser", myUser.SAASUser);
            SPAddInParameter(db, dbCommandWrapper, "@SaasManager", myUser.SAASManager);
            SPAddInParameter(db, dbCommandWrapper, "@PasswordLawfirm", myUser.PasswordLawfirm);
            // Returns the integer scalar that spUserInsert selects, read through the base class
            // helper.
            return SQLExecuteScalar(db, dbCommandWrapper); 
        }
        #endregion

        #region Update User
        public static void UpdateUser(objUser myUser, int iIDUser)
        {
            UpdateUser(_dbOBROTRA, myUser, iIDUser);
        }

        /// <summary>
        /// Differs from the insert by also sending the user's own ID, CheckUser and IsActive, and
        /// by recording iIDUser as the modifier; no value is returned.
        /// </summary>
        public static void UpdateUser(Database db, objUser myUser, int iIDUser)
        {
            DbCommand dbCommandWrapper = db.GetStoredProcCommand("spUserUpdate");
            SPAddInParameter(db, dbCommandWrapper, "@IDUser", myUser.iIDUser);
            SPAddInParameter(db, dbCommandWrapper, "@IDEntity", myUser.iIDEntity);
            SPAddInParameter(db, dbCommandWrapper, "@IDLanguage", myUser.iIDLanguage);
            SPAddInParameter(db, dbCommandWrapper, "@Name", myUser.sName);
            SPAddInParameter(db, dbCommandWrapper, "@Login", myUser.sLoginApp);
            SPAddInParameter(db, dbCommandWrapper, "@LoginDomain", myUser.sLoginDomain);
            SPAddInParameter(db, dbCommandWrapper, "@Domain", myUser.sDomain);
            SPAddInParameter(db, dbCommandWrapper, "@Contact", myUser.sContact);
            SPAddInParameter(db, dbCommandWrapper, "@Email", myUser.sEmail);
            SPAddInParameter(db, dbCommandWrapper, "@Notes", myUser.sNotes);
            SPAddInParameter(db, dbCommandWrapper, "@Password", myUser.sPassword);
            SPAddInParameter(db, dbCommandWrapper, "@Question", myUser.sQuestion);
            SPAddInParameter(db, dbCommandWrapper, "@Answer", myUser.sAnswer);
            SPAddInParameter(db, dbCommandWrapper, "@InClauseEntities", DBUtils.BuildInclauseRange(myUser.lstAssociatedEntities));
            SPAddInParameter(db, dbCommandWrapper, "@ModifiedByUser", iIDUser);
            SPAddInParameter(db, dbCommandWrapper, "@IDProfile", myUser.IDProfile);
            // CheckUser and IsActive are only sent here, so a new user gets whatever the insert
            // procedure gives those columns.
            SPAddInParameter(db, dbCommandWrapper, "@CheckUser", myUser.CheckUser);
            SPAddInParameter(db, dbCommandWrapper, "@IsActive", myUser.IsActive);
            SPAddInParameter(db, dbCommandWrapper, "@AllowTaskLessNumDays", myUser.AllowTaskLessNumDays);
            SPAddInParameter(db, dbCommandWrapper, "@AllowTaskLessNumDaysValue", myUser.AllowTaskLessNumDaysValue);
            SPAddInParameter(db, dbCommandWrapper, "@SaveAllFilesKL", myUser.SaveAllFilesKL);
            SPAddInParameter(db, dbCommandWrapper, "@AllowCollectData", myUser.AllowCollectData);
            SPAddInParameter(db, dbCommandWrapper, "@SaasUser", myUser.SAASUser);
            SPAddInParameter(db, dbCommandWrapper, "@SaasManager", myUser.SAASManager);
            SPAddInParameter(db, dbCommandWrapper, "@PasswordLawfirm", myUser.PasswordLawfirm);
            db.ExecuteNonQuery(dbCommandWrapper);
        }
        #endregion

        #region GetAllUsers
        public static DataSet GetAllUsers()
        {
            return GetAllUsers(_dbOBROTRA);
        }

        /// <summary>
        /// Runs spUserGetAll with no parameters and returns the whole result as a DataSet.
        /// </summary>
        public static DataSet GetAllUsers(Database db)
        {
            DbCommand dbCommandWrapper = db.GetStoredProcCommand("spUserGetAll");
            return db.ExecuteDataSet(dbCommandWrapper);
        }
        #endregion

        #region Free License Get
        public static DataSet FreeLicenseGet()
        {
            return FreeLicenseGet(_dbOBROTRA);
        }

        /// <summary>
        /// Runs spUserFreeLicenseGet with no parameters; what counts as a free license is decided
        /// inside the procedure.
        /// </summary>
        public static DataSet FreeLicenseGet(Database db)
        {
            DbCommand dbCommandWrapper = db.GetStoredProcCommand("spUserFreeLicenseGet");
            return db.ExecuteDataSet(dbCommandWrapper);
        }
        #endregion

        #region GetAllUsersWithoutProfile
        /// <summary>
        /// Get All the users to user in profile
        /// </summary>
        /// <param name="idProfile">Id Profile Used only for selection</param>
        /// <param name="idsToExclude">Id Users to exclude, that are already in profile</param>
        public static DataSet GetAllUsersWithoutProfile(int? idProfile, List<int> idsToExclude)
        {
            return GetAllUsersWithoutProfile(_dbOBROTRA, idProfile, idsToExclude);
        }

        /// <summary>
        /// Get All the users to user in profile
        /// </summary>
        /// <param name="idProfile">Id Profile Used only for selection</param>
        /// <param name="idsToExclude">Id Users to exclude, that are already in profile</param>
        public static DataSet GetAllUsersWithoutProfile(Database db, int? idProfile, List<int> idsToExclude)
        {
            // idProfile is nullable and is passed through as is; excluded IDs go as one string
            // built by DBUtils.BuildInclauseRange.
            DbCommand dbCommandWrapper = db.GetStoredProcCommand("spUserGetAllWithoutProfile");
            SPAddInParameter(db, dbCommandWrapper, "@IDProfile", idProfile);
            // An empty or null exclusion list is handed to BuildInclauseRange unchanged, so its
            // result for that case is what the procedure receives.
            SPAddInParameter(db, dbCommandWrapper, "@IDsToExclude", DBUtils.BuildInclauseRange(idsToExclude));
            return db.ExecuteDataSet(dbCommandWrapper);
        }
        #endregion

        #region GetUsersByInClauseRangeIDs
        public static DataSet GetUsersByInClauseRangeIDs(string sInClauseUsersIds)
        {
            return GetUsersByInClauseRangeIDs(_dbOBROTRA, sInClauseUsersIds);
        }

        /// <summary>
        /// Turns a free-form ID string into a parameterised IN list, so the text itself never
        /// becomes part of the SQL; only the four listed columns are returned, with LoginApp
        /// renamed to Login.
        /// </summary>
        public static DataSet GetUsersByInClauseRangeIDs(Database db, string sInClauseUsersIds)
        {
            StringBuilder sSQLSelect = new StringBuilder();
            sSQLSelect.Append("SELECT [IDUser], [Name], [Email], [LoginApp] as [Login] FROM [User] WHERE IDUSER IN ");

            List<int> ids = new List<int>();
            // Any run of digits with an optional leading minus counts as an ID, whatever separates
            // them; for example "3, -7;12" yields 3, -7 and 12, and a null input is treated as
            // empty.
            foreach (Match match in Regex.Matches(sInClauseUsersIds ?? string.Empty, @"-?\d+"))
            {
                int id;
                // Runs of digits too large for an int, such as 99999999999, fail TryParse and are
                // skipped without error.
                if (int.TryParse(match.Value, out id))
                    ids.Add(id);
            }

            List<string> names = new List<string>();
            // One placeholder per ID, numbered from zero; for the example above the SQL ends with
            // IN (@IDUser0,@IDUser1,@IDUser2).
            for (int i = 0; i < ids.Count; i++)
                names.Add("@IDUser" + i);
            sSQLSelect.Append("(");
            // With no IDs the clause becomes IN (NULL), which keeps the SQL valid and matches no
            // row, so an empty DataSet comes back.
            sSQLSelect.Append(names.Count > 0 ? string.Join(",", names.ToArray()) : "NULL");
            sSQLSelect.Append(")");

            DbCommand dbCommandWrapper = db.GetSqlStringCommand(sSQLSelect.ToString());
            // Placeholders and values are added in the same index order, so names[i] is bound to
            // ids[i] as an Int32.
            for (int i = 0; i < ids.Count; i++)
                db.AddInParameter(dbCommandWrapper, names[i], DbType.Int32, ids[i]);
            return SQLExecuteDataSet(db, dbCommandWrapper);
        }
        #endregion

        #region GetUserByID
        public static IDataReader GetUserByID(int iIDUser
          )
        {
            return GetUserByID(_dbOBROTRA, iIDUser);
        }

        /// <summary>
        /// Returns an open reader on spUserGetByID; the caller owns the reader and must dispose it
        /// so its connection is released.
        /// </summary>
        public static IDataReader GetUserByID(Database db, int iIDUser
          )
        {
            DbCommand dbCommandWrapper = db.GetStoredProcCommand("spUserGetByID");
            SPAddInParameter(db, dbCommandWrapper, "@IDUser", iIDUser);
            // Enterprise Library keeps the connection open for the life of the reader, so the
            // reader has to be closed after use.
            return db.ExecuteReader(dbCommandWrapper);
        }
        #endregion

        #region GetAllUsersByProfileID
        public static DataSet GetAllUsersByProfileID(int iIDProfile
          )
        {
            return GetAllUsersByProfileID(_dbOBROTRA, iIDProfile);
        }

        public static DataSet GetAllUsersByProfileID(Database db, int iIDProfile
          )
        {
            DbCommand dbCommandWrapper = db.GetStoredProcCommand("spUserGetAllByProfileID");
            SPAddInParameter(db, dbCommandWrapper, "@IDProfile", iIDProfile);
            return db.ExecuteDataSet(dbCommandWrapper);

        }
        #endregion

        #region DeleteUserById
        public static void DeleteUserById(int? iIDUser
          )
        {
            DeleteUserById(_dbOBROTRA, iIDUser);
        }

        /// <summary>
        /// A null ID is passed through to spUserDelete as a null parameter value.
        /// </summary>
        public static void DeleteUserById(Database db, int? iIDUser
          )
        {
            DbCommand dbCommandWrapper = db.GetStoredProcCommand("spUserDelete");
            SPAddInParameter(db, dbCommandWrapper, "@IDUser", iIDUser);
            // Any rows the procedure selects are read into a DataSet that is then discarded; the
            // call matters only for its effect.
            db.ExecuteDataSet(dbCommandWrapper);
        }
        #endregion

        /// <summary>
        /// Check if there is licenses available to create a new user.
        /// </summary>
        public static bool HaveLicenses(int iLicenses, out int iLicensesUsed)
        {
            return HaveLicenses(_dbOBROTRA, iLicenses, out iLicensesUsed);
        }/// <summary>
        /// Check if there is licenses available to create a new user.
        /// </summary>
        public static bool HaveLicenses(Database db, int iLicenses, out int iLicensesUsed)
        {
            // The first count covers users with Setup = 1; the second covers active users whose
            // Setup is 0 or null.
            StringBuilder sSQLSelect = new StringBuilder();
            // When more than two Setup users exist the query reports 9999 used licenses; otherwise
            // it reports the count of active non-setup users.
            sSQLSelect.Append("SELECT case when (select Count(*) from [User] where [Setup] = 1) > 2 then 9999 else Count(*) end ");
            sSQLSelect.Append("FROM [User] where ([Setup] = 0 or [Setup] is null) and IsActive = 1");

            iLicensesUsed = SQLExecuteScalar(db, sSQLSelect.ToString());

            // A limit of zero or below means no limit. For example, a limit of 5 with 5 used gives
            // false, 4 used gives true, and a limit of 0 gives true whatever is used.
            if (iLicensesUsed >= iLicenses && iLicenses > 0)
                return false;

            return true;
        }

        public static DataSet GetAllEntityByUserID(int iIDUser)
        {
            return GetAllEntityByUserID(_dbOBROTRA, iIDUser);
        }

        /// <summary>
        /// Returns the entities linked to the given user, as selected by
        /// spUserGetAllEntityByIDUser.
        /// </summary>
        public static DataSet GetAllEntityByUserID(Database db, int iIDUser)
        {
            DbCommand dbCommandWrapper = db.GetStoredProcCommand("spUserGetAllEntityByIDUser");
            SPAddInParameter(db, dbCommandWrapper, "@IDUser", iIDUser);
            return db.ExecuteDataSet(dbCommandWrapper);
        }

        public static DataSet GetAllJuristByUserID(int iIDUser)
        {
            return GetAllJuristByUserID(_dbOBROTRA, iIDUser);
        }

        /// <summary>
        /// Same pattern as the entity lookup above, but against spUserGetAllJuristByIDUser.
        /// </summary>
        public static DataSet GetAllJuristByUserID(Database db, int iIDUser)
        {
            DbCommand dbCommandWrapper = db.GetStoredProcCommand("spUserGetAllJuristByIDUser");
            SPAddInParameter(db, dbCommandWrapper, "@IDUser", iIDUser);
            return db.ExecuteDataSet(dbCommandWrapper);
        }

        public static IDataReader GetUserByIDentity(int IDEntity)
        {
            return GetUserByIDentity(_dbOBROTRA, IDEntity);
        }

        /// <summary>
        /// Returns an open reader that the caller must dispose; no check is made here on how many
        /// rows match the entity.
        /// </summary>
        public static IDataReader GetUserByIDentity(Database db, int IDEntity)
        {
            DbCommand dbCommandWrapper = db.GetStoredProcCommand("spUserGetByIDEntity");
            SPAddInParameter(db, dbCommandWrapper, "@IDEntity", IDEntity);
            return db.ExecuteReader(dbCommandWrapper);
        }

        public static DataSet ByIDentityGet(int IDEntity, int IDUser)
        {
            return ByIDentityGet(_dbOBROTRA, IDEntity, IDUser);
        }

        /// <summary>
        /// Passes both the entity and the user ID to spUserByIDEntityGet and returns the full
        /// result set.
        /// </summary>
        public static DataSet ByIDentityGet(Database db, int IDEntity, int IDUser)
        {
            DbCommand dbCommandWrapper = db.GetStoredProcCommand("spUserByIDEntityGet");
            SPAddInParameter(db, dbCommandWrapper, "@IDEntity", IDEntity);
            SPAddInParameter(db, dbCommandWrapper, "@IDUser", IDUser);
            return db.ExecuteDataSet(dbCommandWrapper);
        }

        /// <returns>-1 if the user was not found</returns>
        public static int GetUserIDByDomainAndUsername(string domain, string username)
        {
            return GetUserIDByDomainAndUsername(_dbOBROTRA, domain, username);
        }

        /// <returns>-1 if the user was not found</returns>
        public static int GetUserIDByDomainAndUsername(Database db, string domain, string username)
        {
            // Sends the domain and user name as @Domain and @Username; the returned scalar is read
            // as a nullable int.
            DbCommand dbCommandWrapper = db.GetStoredProcCommand("spUserGetIDByDomainAndPassword");
            SPAddInParameter(db, dbCommandWrapper, "@Domain", domain);
            SPAddInParameter(db, dbCommandWrapper, "@Username", username);

            // A null scalar, which is what an empty result gives, is mapped to -1, so callers test
            // for -1 rather than null.
            int? userID = SQLExecuteScalarOrNull(db, dbCommandWrapper);
            if (userID.HasValue == false)
                return -1;

            return userID.Value;



        }

        public static object GetUserSessions(int iDUser)
        {
            return GetUserSessions(_dbOBROTRA, iDUser);
        }


        /// <summary>
        /// The DataSet is returned typed as object, so callers must cast it back to DataSet.
        /// </summary>
        public static object GetUserSessions(Database db, int iDUser)
        {
            DbCommand dbCommandWrapper = db.GetStoredProcCommand("spReportUserSessions");
            // @band is fixed at 1 for this call; other values of the procedure's parameter are not
            // reachable through this method.
            SPAddInParameter(db, dbCommandWrapper, "@band", 1);
            SPAddInParameter(db, dbCommandWrapper, "@IDUser", iDUser);
            return SQLExecuteDataSet(db, dbCommandWrapper);
        }

        public static IDataReader CanDeleteUser(int idUser)
        {
            return CanDeleteUser(_dbOBROTRA, idUser);
        }

        /// <summary>
        /// Returns a reader from spUserCanDelete; the caller reads whatever columns it returns to
        /// decide whether deletion is allowed and must dispose it afterward.
        /// </summary>
        public static IDataReader CanDeleteUser(Database db, int idUser)
        {
            DbCommand dbCommandWrapper = db.GetStoredProcCommand("spUserCanDelete");
            SPAddInParameter(db, dbCommandWrapper, "@IDUser", idUser);
            return SQLExecuteReader(db, dbCommandWrapper);
        }

        public static void CheckKConsole(int IDUser)
        {
            CheckKConsole(_dbOBROTRA, IDUser);
        }

        /// <summary>
        /// Runs spKConsolaCheckUsers for one user with no result read back.
        /// </summary>
        public static void CheckKConsole(Database db, int IDUser)
        {
            DbCommand dbCommandWrapper = db.GetStoredProcCommand("spKConsolaCheckUsers");
            SPAddInParameter(db, dbCommandWrapper, "@IDUser", IDUser);
            SQLExecuteNonQuery(db, dbCommandWrapper);
        }
        /// <summary>
        /// Get users from customer manager
        /// </summary>
        public static IDataReader GetUserOfCustomerManager(int IDEntityCustomer)
        {
            return GetUserOfCustomerManager(_dbOBROTRA, IDEntityCustomer);
        }

        /// <summary>
        /// Get users from customer manager
        /// </summary>
        public static IDataReader GetUserOfCustomerManager(Database db, int IDEntityCustomer)
        {
            // Looks up users by a customer entity ID through spUserGetManagerByIDEntityCustomer
            // and hands back an open reader that the caller must dispose.
            DbCommand dbCommandWrapper = db.GetStoredProcCommand("spUserGetManagerByIDEntityCustomer");
            SPAddInParameter(db, dbCommandWrapper, "@IDEntityCustomer", IDEntityCustomer);
            return SQLExecuteReader(db, dbCommandWrapper);
        }

        /// <summary>
        /// Has no Database overload and always runs against the shared database.
        /// </summary>
        public static IDataReader GetAllUsersToSetCheckUser()
        {
            var sql = new StringBuilder();
            // Rows come back only when no user has a CheckUser value yet; if any user already has
            // one the batch selects nothing and the reader has no result set.
            sql.AppendLine("IF( NOT EXISTS( SELECT * FROM [User] WHERE CheckUser IS NOT NULL)) ");
            sql.AppendLine("BEGIN ");
            sql.AppendLine("\tSELECT * FROM [User] WHERE CheckUser IS NULL");
            sql.AppendLine("END ");
            return SQLExecuteReader(_dbOBROTRA, sql.ToString());
        }


        /// <summary>
        /// Writes every user's CheckUser column in one UPDATE with no WHERE clause, inside an
        /// explicit transaction.
        /// </summary>
        public static void SetAllUsersCheckUser(List<objUser> myUsers)
        {
            var sql = new StringBuilder();
            sql.AppendLine("BEGIN TRANSACTION ");
            sql.AppendLine("UPDATE [User] ");
            sql.AppendLine("SET CheckUser = ( CASE");
            // Adds one WHEN branch per user, keyed on IDUser; the list needs at least one user,
            // because a T-SQL CASE must have a WHEN branch.
            foreach (var user in myUsers)
            {
                sql.AppendLine(" WHEN IDUser = " + user.iIDUser + " THEN " + user.CheckUser);
            }
            // Users not in the list fall through to ELSE NULL, so their CheckUser is cleared.
            sql.AppendLine("ELSE NULL ");
            sql.AppendLine("END )");
            sql.AppendLine("COMMIT TRANSACTION ");
            SQLExecuteNonQuery(_dbOBROTRA, sql.ToString());
        }


        public static string GetUserCulture(int iDUser)
        {
            return GetUserCulture(_dbOBROTRA, iDUser);
        }


        /// <summary>
        /// Reads one string from spUserGetApplicationCulture for the given user through the base
        /// class string helper.
        /// </summary>
        public static string GetUserCulture(Database db, int iDUser)
        {
            DbCommand dbCommandWrapper = db.GetStoredProcCommand("spUserGetApplicationCulture");
            SPAddInParameter(db, dbCommandWrapper, "@IDUser", iDUser);
            return SQLExecuteString(db, dbCommandWrapper);
        }

        public static bool AllowCreateOrEdit()
        {
            return AllowCreateOrEdit(_dbOBROTRA);
        }


        /// <summary>
        /// Counts users by the Setup flag; users whose Setup is null fall into neither count.
        /// </summary>
        public static bool AllowCreateOrEdit(Database db)
        {
            var sql = new StringBuilder();
            // Allowed only while there are at most two Setup = 1 users and at most one Setup = 0
            // user; for example two setup users and one normal user give true, and a second normal
            // user gives false.
            sql.AppendLine("if( (select count(*) from [User] where Setup = 1) <= 2");
            sql.AppendLine("and (select count(*) from [User] where Setup = 0) <= 1)");
            sql.AppendLine("begin ");
            sql.AppendLine("select cast(1 as bit) as Allow ");
            sql.AppendLine("end else begin ");
            sql.AppendLine("select cast(0 as bit) as Allow ");
            sql.AppendLine("end ");
            return SQLExecuteBoolean(db, sql.ToString());
        }
		/// <summary>
        /// Gets user created by setup assistant
        /// </summary>
        public static IDataReader GetLastCreatedUser()
        {
            return GetLastCreatedUser(_dbOBROTRA);
        }

        /// <summary>
        /// Gets user created by setup assistant
        /// </summary>
        public static IDataReader GetLastCreatedUser(Database db)
        {
            // Uses the same Setup counts as AllowCreateOrEdit, so the two methods agree on when
            // editing is allowed.
            var sql = new StringBuilder();
            sql.AppendLine("if( (select count(*) from [User] where Setup = 1) <= 2");
            sql.AppendLine("and (select count(*) from [User] where Setup = 0) <= 1)");
            sql.AppendLine("begin ");
            sql.AppendLine("select top 1 * from [User]");
            sql.AppendLine("where Setup = 0");
            sql.AppendLine("order by IDUser desc");
            sql.AppendLine("end else begin ");
            // Severity 1 is an informational message in SQL Server, so no exception is thrown and
            // the reader simply has no rows.
            sql.AppendLine("RAISERROR ('Não pode criar ou editar utilizadores a partir deste assistente.', 1, 1)");
            sql.AppendLine("end ");
            return SQLExecuteReader(db, sql.ToString());
        }

        public static DataSet UserEmailGet (int idEntity)
        {
            return UserEmailGet(_dbOBROTRA, idEntity);
        }


        /// <summary>
        /// Returns one row per email found for the entity, paired with a display name.
        /// </summary>
        public static DataSet UserEmailGet(Database db, int idEntity)
        {
            // The professional name from AttributeJurist wins over the entity name when it exists;
            // the left joins keep an entity with no jurist row or no email, giving a null Email.
            // The ID is an int, so only digits are appended to the text.
            var sql = @"
select
     Name = case when aj.ProfessionalName is null then e.Name else aj.ProfessionalName end,
     em.Email
from Entity e
left join AttributeJurist aj on aj.[IDEntity] = e.[IDEntity]
left join vwEntityAllEmails em on em.[IDEntity] = e.[IDEntity]
where
     e.[IDEntity] = " + idEntity;
            return SQLExecuteDataSet(db, sql);
        }


        /// <summary>
        /// Update the user allow collect data
        /// </summary>
        public static void UpdateAllowCollectData(int idUser, bool allowCollectData)
        {
            UpdateAllowCollectData(_dbOBROTRA, idUser, allowCollectData);
        }

        /// <summary>
        /// Update the user allow collect data
        /// </summary>
        public static void UpdateAllowCollectData(Database db, int idUser, bool allowCollectData)
        {
            // Changes only the AllowCollectData flag, leaving the user's other columns to the
            // procedure.
            var command = db.GetStoredProcCommand("spUserUpdateAllowCollectData");
            SPAddInParameter(db, command, "@IDUser", idUser);
            SPAddInParameter(db, command, "@AllowCollectData", allowCollectData);
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Update the user entity information
        /// </summary>
        public static void UpdateEntity(int idUser, int idEntity, string name, string loginApp, string loginDomain, string domain, string email, int idProfile, int modifiedByUser)
        {
            UpdateEntity(_dbOBROTRA, idUser, idEntity, name, loginApp, loginDomain, domain, email, idProfile, modifiedByUser);
        }

        /// <summary>
        /// Update the user entity information
        /// </summary>
        public static void UpdateEntity(Database db, int idUser, int idEntity, string name, string loginApp, string loginDomain, string domain, string email, int idProfile, int modifiedByUser)
        {
            // Sends a subset of the user's fields to spUserUpdateEntity, with modifiedByUser
            // recorded as the editor.
            var command = db.GetStoredProcCommand("spUserUpdateEntity");
            SPAddInParameter(db, command, "@IDUser", idUser);
            SPAddInParameter(db, command, "@IDEntity", idEntity);
            SPAddInParameter(db, command, "@IDProfile", idProfile);
            SPAddInParameter(db, command, "@Name", name);
            SPAddInParameter(db, command, "@LoginApp", loginApp);
            SPAddInParameter(db, command, "@LoginDomain", loginDomain);
            SPAddInParameter(db, command, "@Domain", domain);
            SPAddInParameter(db, command, "@Email", email);
            SPAddInParameter(db, command, "@ModifiedByUser", modifiedByUser);
            db.ExecuteNonQuery(command);

        }

        /// <summary>
        /// Deactivates an user
        /// </summary>
        public static void UserDeactivate(int idUser, int idEntity, string newLicenseName, string domain, int modifiedByUser)
        {
            UserDeactivate(_dbOBROTRA, idUser, idEntity, newLicenseName, domain, modifiedByUser);
        }

        /// <summary>
        /// Deactivates an user
        /// </summary>
        public static void UserDeactivate(Database db, int idUser, int idEntity, string newLicenseName, string domain, int modifiedByUser)
        {
            // Passes a new license name and domain along with the IDs; what is renamed or disabled
            // is decided by spUserDeactivate.
            var command = db.GetStoredProcCommand("spUserDeactivate");
            SPAddInParameter(db, command, "@IDUser", idUser);
            SPAddInParameter(db, command, "@IDEntity", idEntity);
            SPAddInParameter(db, command, "@NewLicenseName", newLicenseName);
            SPAddInParameter(db, command, "@Domain", domain);
            SPAddInParameter(db, command, "@ModifiedByUser", modifiedByUser);
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Change the user data, entity
        /// </summary>
        public static void UserChangeData(int idUser, int idEntity, string name, string loginApp, string loginDomain, string domain, string email, int idProfile, bool keepPermissions, int modifiedByUser)
        {
            UserChangeData(_dbOBROTRA, idUser, idEntity, name, loginApp, loginDomain, domain, email, idProfile, keepPermissions, modifiedByUser);
        }

        /// <summary>
        /// Change the user data, entity
        /// </summary>
        public static void UserChangeData(Database db, int idUser, int idEntity, string name, string loginApp, string loginDomain, string domain, string email, int idProfile, bool keepPermissions, int modifiedByUser)
        {
            // Like UpdateEntity, but also sends keepPermissions so the procedure can choose
            // whether to keep the user's existing permissions.
            var command = db.GetStoredProcCommand("spUserChangeData");
            SPAddInParameter(db, command, "@IDUser", idUser);
            SPAddInParameter(db, command, "@IDEntity", idEntity);
            SPAddInParameter(db, command, "@IDProfile", idProfile);
            SPAddInParameter(db, command, "@Name", name);
            SPAddInParameter(db, command, "@LoginApp", loginApp);
            SPAddInParameter(db, command, "@LoginDomain", loginDomain);
            SPAddInParameter(db, command, "@Domain", domain);
            SPAddInParameter(db, command, "@Email", email);
            SPAddInParameter(db, command, "@KeepPermissions", keepPermissions);
            SPAddInParameter(db, command, "@ModifiedByUser", modifiedByUser);
            db.ExecuteNonQuery(command);
        }


        public static bool EntityInUseCheck(int idUser, int idEntity)
        {
            return EntityInUseCheck(_dbOBROTRA, idUser, idEntity);
        }

        /// <summary>
        /// Converter.ToBool turns whatever scalar the procedure returns into the result.
        /// </summary>
        public static bool EntityInUseCheck(Database db, int idUser, int idEntity)
        {
            var command = db.GetStoredProcCommand("spUserEntityInUseCheck");
            SPAddInParameter(db, command, "@IDUser", idUser);
            SPAddInParameter(db, command, "@IDEntity", idEntity);
            // ExecuteScalar reads the first column of the first row only.
            return Converter.ToBool(db.ExecuteScalar(command));
        }


        /// <summary>
        /// Return one user by his entity id
        /// </summary>
        public static objUser UserByIDEntityGet(int idEntity)
        {
            return UserByIDEntityGet(_dbOBROTRA, idEntity);
        }

        /// <summary>
        /// Return one user by his entity id
        /// </summary>
        static objUser UserByIDEntityGet(Database db, int idEntity)
        {
            // A LINQ to SQL context on the same connection string; objUser must be mapped as a
            // table for GetTable to work.
            var sqlDB = new DataContext(db.ConnectionString);
            var users = from user in sqlDB.GetTable<objUser>()
                        where user.iIDEntity == idEntity
                        select user;

            // Returns null when no user has this entity, and the first match when several do.
            return users.FirstOrDefault();
        }


        /// <summary>
        /// Return an User Entity ID by his user id
        /// </summary>
        public static int GetIDEntityByIDUser(int idUser)
        {
            return GetIDEntityByIDUser(_dbOBROTRA, idUser);
        }

        /// <summary>
        /// Return an User Entity ID by his user id
        /// </summary>
        static int GetIDEntityByIDUser(Database db, int idUser)
        {
            // Only the entity column is selected, so a single value comes back from the database.
            var sqlDB = new DataContext(db.ConnectionString);
            var users = from user in sqlDB.GetTable<objUser>()
                        where user.iIDUser == idUser
                        select user.iIDEntity;

            // With no matching user FirstOrDefault yields the default value, and ToInt converts
            // whatever came back to the returned int.
            return users.FirstOrDefault().ToInt();
        }




        /// <summary>
        /// Get this users profiles
        /// </summary>
        public static List<UserProfile> UserProfileGet(int idUser)
        {
            return UserProfileGet(_dbOBROTRA, idUser);
        }

        /// <summary>
        /// Get this users profiles
        /// </summary>
        static List<UserProfile> UserProfileGet(Database db, int idUser)
        {
            // Materialises all of the user's profile rows into a list detached from any later
            // query.
            var sqlDB = new DataContext(db.ConnectionString);
            var userProfiles = from userProfile in sqlDB.GetTable<UserProfile>()
                               where userProfile.IDUser == idUser
                               select userProfile;

            return userProfiles.ToList();
        }

        /// <summary>
        /// Reconciles the user's stored profiles with lstUserProfile by IDUserProfile. For example,
        /// with stored rows 10 (profile 1) and 11 (profile 2) and a list of 10 (profile 3) and a
        /// new row with ID 0 (profile 4), the new row is inserted, row 10 is updated and row 11 is
        /// deleted, with permissions applied or removed for each.
        /// </summary>
        public static void UserProfileSave(int idUser, List<UserProfile> lstUserProfile, int createByUser)
        {
            // This snapshot is taken once, before any change, and all three change lists below are
            // computed from it.
            var database = UserProfileGet(_dbOBROTRA, idUser);


            // Each item to insert is given the owner and creator first; this changes the caller's
            // objects, and the permissions of the new profile are applied right after the row is
            // written.
            var dbAdd = UserProfileInsertedGet(database, lstUserProfile);
            if (dbAdd.Count > 0)
                dbAdd.ForEach(item =>
                {
                    item.IDUser = idUser;
                    item.CreatedByUser = createByUser;
                    UserProfileInsert(_dbOBROTRA, item);
                    ProfileApplyPermissionUser(item.IDProfile, item.IDUser, createByUser);
                });


            // Updated rows also have their profile permissions applied again for the profile now
            // on the row.
            var dbUpdate = UserProfileUpdatedGet(database, lstUserProfile);
            if (dbUpdate.Count > 0)
                dbUpdate.ForEach(item =>
                {
                    item.IDUser = idUser;
                    item.ModifiedByUser = createByUser;
                    UserProfileUpdate(_dbOBROTRA, item);
                    ProfileApplyPermissionUser(item.IDProfile, item.IDUser, createByUser);
                });


            // Rows come from the stored snapshot, so their stored IDUser and IDProfile are used to
            // remove permissions.
            var dbDelete = UserProfileDeletedGet(database, lstUserProfile);
            if (dbDelete.Count > 0)
                dbDelete.ForEach(item =>
                {
                    // Each insert, update and delete opens its own context and submits on its own,
                    // so an error partway leaves earlier changes saved.
                    UserProfileDelete(_dbOBROTRA, item);
                    ProfileDeletePermissionUser(item.IDProfile, item.IDUser);
                });


        }

        /// <summary>
        /// Inserts one profile row on a fresh context and submits at once.
        /// </summary>
        static void UserProfileInsert(Database db, UserProfile userProfile)
        {
            var sqlDB = new DataContext(db.ConnectionString);
            // value is the same object as the argument, so setting the date also changes the
            // caller's item.
            var value = userProfile;
            value.CreateDate = DateTime.Now;
            sqlDB.GetTable<UserProfile>().InsertOnSubmit(value);
            sqlDB.SubmitChanges();
        }

        static void UserProfileUpdate(Database db, UserProfile userProfile)
        {
            var sqlDB = new DataContext(db.ConnectionString);
            // Single throws if no row, or more than one row, has this IDUserProfile.
            var values = sqlDB.GetTable<UserProfile>().Single(oform => oform.IDUserProfile == userProfile.IDUserProfile);
            // The tracked row loaded above is passed to PropertiesCopy; only changes made to that
            // tracked row are saved by SubmitChanges.
            userProfile.PropertiesCopy(values);
            // Set after the copy, so the modify date is not overwritten by it.
            values.ModifyDate = DateTime.Now;
            sqlDB.SubmitChanges();
        }

        static void UserProfileDelete(Database db, UserProfile userProfile)
        {
            var sqlDB = new DataContext(db.ConnectionString);
            // The row is loaded on this context first, because DeleteOnSubmit needs an entity
            // tracked by the same context; Single throws if the row is gone.
            var values = sqlDB.GetTable<UserProfile>().Single(oform => oform.IDUserProfile == userProfile.IDUserProfile);
            sqlDB.GetTable<UserProfile>().DeleteOnSubmit(values);
            sqlDB.SubmitChanges();

        }

        /// <summary>
        /// New items are those whose IDUserProfile matches no stored row, which includes items
        /// whose ID has not been assigned yet.
        /// </summary>
        static List<UserProfile> UserProfileInsertedGet(List<UserProfile> lstDatabase, List<UserProfile> lstUserProfile)
        {
            return lstUserProfile
                .Where(d => !lstDatabase.Select(s => s).Any(item => item.IDUserProfile == d.IDUserProfile))
                .ToList();
        }

        /// <summary>
        /// Items count as updated only when their ID matches a stored row whose IDUser or IDProfile
        /// differs; matching rows with the same user and profile are left alone.
        /// </summary>
        static List<UserProfile> UserProfileUpdatedGet(List<UserProfile> lstDatabase, List<UserProfile> lstUserProfile)
        {
            return lstUserProfile
                .Where(d => lstDatabase
                .Where(s => s.IDUser != d.IDUser || s.IDProfile != d.IDProfile)
                .Any(item => item.IDUserProfile == d.IDUserProfile))
                .ToList();
        }

        /// <summary>
        /// Stored rows whose ID no longer appears in the supplied list are the ones to delete.
        /// </summary>
        static List<UserProfile> UserProfileDeletedGet(List<UserProfile> lstDatabase, List<UserProfile> lstUserProfile)
        {
            return lstDatabase
                .Where(s => !lstUserProfile.Select(d => d).Any(item => item.IDUserProfile == s.IDUserProfile))
                .ToList();
        }


        public static void ProfileApplyPermissionUser(int idProfile, int idUser, int createByUser)
        {
            ProfileApplyPermissionUser(_dbOBROTRA, idProfile, idUser, createByUser);
        }

        /// <summary>
        /// Runs spProfileApplyPermissionUser, giving the user the profile's permissions;
        /// createByUser is recorded as the creator.
        /// </summary>
        public static void ProfileApplyPermissionUser(Database db, int idProfile, int idUser, int createByUser)
        {
            var command = db.GetStoredProcCommand("spProfileApplyPermissionUser");
            SPAddInParameter(db, command, "@IDProfile", idProfile);
            SPAddInParameter(db, command, "@IDUser", idUser);
            SPAddInParameter(db, command, "@CreatedByUser", createByUser);
            db.ExecuteNonQuery(command);
        }

        public static void ProfileDeletePermissionUser(int idProfile, int idUser)
        {
            ProfileDeletePermissionUser(_dbOBROTRA, idProfile, idUser);
        }

        /// <summary>
        /// The reverse of the method above: removes the permissions granted by the profile for this
        /// user through spProfileDeletePermissionUser.
        /// </summary>
        public static void ProfileDeletePermissionUser(Database db, int idProfile, int idUser)
        {
            var command = db.GetStoredProcCommand("spProfileDeletePermissionUser");
            SPAddInParameter(db, command, "@IDProfile", idProfile);
            SPAddInParameter(db, command, "@IDUser", idUser);
            db.ExecuteNonQuery(command);
        }
    }
}
