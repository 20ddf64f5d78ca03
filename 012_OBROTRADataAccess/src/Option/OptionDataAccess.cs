/*
 * Gathers the stored-procedure calls behind the option settings: terms and option values, office
 * value-time years, team rates and their replacement, interest, document menus, logo orientation,
 * team objectives, and translated terms. Most methods build a command and run it through the
 * BaseDataAccess helpers. The team objective and term writes call ExecuteNonQuery on the Database
 * directly, and LoadTermsTranslated calls ExecuteReader directly. _dbOBROTRA is a property that
 * asks ConnectionManager for the database on every read, so no Database instance is cached in this
 * class. Methods that return IDataReader leave closing the reader to the caller.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.BusinessObjects.Invoice;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Option
{
    /// <summary>
    ///    Class that contain all methods for database access in the context of Option
    /// </summary>
    public class OptionDataAccess : BaseDataAccess
    {

        #region LoadTerms

        /// <summary>
        ///     Method to Load Terms            
        /// </summary>        
        /// <returns></returns>
        public static IDataReader LoadTerms()
        {
            // _dbOBROTRA is evaluated at call time, so each call fetches the database from
            // ConnectionManager.
            return LoadTerms(_dbOBROTRA);
        }

        /// <summary>
        /// Method to Load Terms
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public static IDataReader LoadTerms(Database db)
        {
            DbCommand cmd = db.GetStoredProcCommand("spOBROTRAOptionGetAllByGroup");
            // The option group is sent as the integer value of the Terms member of the
            // eOBROTRAOptionGroup enum.
            SPAddInParameter(db, cmd, "@IDKSIOptionGroup", (int)Globals.eOBROTRAOptionGroup.Terms);
            return SQLExecuteReader(db, cmd);
        }

        #endregion

        #region LoadOptions
        /// <summary>
        /// Method to Load Options     
        /// </summary>
        /// <returns></returns>
        public static IDataReader LoadOptions()
        {
            return LoadOptions(_dbOBROTRA);
        }

        /// <summary>
        /// Method to Load Options
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public static IDataReader LoadOptions(Database db)
        {
            // Takes no parameters, so every option row the procedure yields comes back in one open
            // reader.
            DbCommand cmd = db.GetStoredProcCommand("spOBROTRAOptionGetAll");

            return SQLExecuteReader(db, cmd);
        }
        #endregion

        #region GetValueByOptionKey

        /// <summary>
        /// Gets value a Option By Key
        /// </summary>
        /// <param name="sOptionKey"></param>
        /// <returns></returns>
        public static IDataReader GetValueByOptionKey(string sOptionKey)
        {
            return GetValueByOptionKey(_dbOBROTRA, sOptionKey);
        }

        /// <summary>
        /// Gets value a Option By Key
        /// </summary>
        /// <param name="sOptionKey"></param>
        /// <returns></returns>
        public static IDataReader GetValueByOptionKey(Database db, string sOptionKey)
        {
            DbCommand cmd = db.GetStoredProcCommand("spOBROTRAOptionGetValueByOptionKey");
            // Options are looked up by their string key. The reader holds whatever rows the
            // procedure returns for that key.
            SPAddInParameter(db, cmd, "@OptionKey", sOptionKey);
            return SQLExecuteReader(db, cmd);
        }

        #endregion

        /// <summary>
        /// Method to Save
        /// </summary>
        /// <param name="idOBROTRAOption"></param>
        /// <param name="value"></param>
        public static void Save(int idOBROTRAOption, string value)
        {
            Save(_dbOBROTRA, idOBROTRAOption, value);
        }

        /// <summary>
        /// Method to Save
        /// </summary>
        /// <param name="idOBROTRAOption"></param>
        /// <param name="value"></param>
        public static void Save(Database db, int idOBROTRAOption, string value)
        {
            // Updates the value of an existing option, identified by its ID. No insert path exists
            // here.
            DbCommand cmd = db.GetStoredProcCommand("spOBROTRAOptionUpdate");

            // These parameter names are passed without the leading @ that the other calls in this
            // class use.
            SPAddInParameter(db, cmd, "IDKSIOption", idOBROTRAOption);
            SPAddInParameter(db, cmd, "Value", value);

            SQLExecuteNonQuery(db, cmd);
        }

        /// <summary>
        /// Method to Load Office Years VH     
        /// </summary>
        public static DataSet LoadOfficeYearsVH()
        {
            // The command is built only to obtain its CommandText, which is the procedure name.
            // Only that string is passed to SQLExecuteDataSet.
            DbCommand cmd = _dbOBROTRA.GetStoredProcCommand("spGetOfficeValueTime");

            return SQLExecuteDataSet(_dbOBROTRA, cmd.CommandText);
        }

        /// <summary>
        /// Method to Load Team Rate     
        /// </summary>
        public static DataSet LoadTeamRate()
        {
            DbCommand cmd = _dbOBROTRA.GetStoredProcCommand("spGetTeamRate");

            // As in LoadOfficeYearsVH, only the procedure name is handed to the string overload of
            // SQLExecuteDataSet.
            return SQLExecuteDataSet(_dbOBROTRA, cmd.CommandText);
        }

        /// <summary>
        /// Method to Load Interest
        /// </summary>
        public static DataSet LoadInterest(int IDInterestType)
        {
            DbCommand Cmd = _dbOBROTRA.GetStoredProcCommand("spGetInterest");
            // The property is read again for each argument, so the command is built and run on
            // whatever ConnectionManager returns at each read.
            SPAddInParameter(_dbOBROTRA, Cmd, "@IDInterestType", IDInterestType);

            return SQLExecuteDataSet(_dbOBROTRA, Cmd);
        }

        /// <summary>
        /// Method to Load Document Menu
        /// </summary>
        public static DataSet LoadDocumentMenu(bool AvailablePT)
        {
            DbCommand Cmd = _dbOBROTRA.GetStoredProcCommand("spGetDocumentMenu");
            // The flag goes to spGetDocumentMenu to choose which document menu rows come back.
            SPAddInParameter(_dbOBROTRA, Cmd, "@AvailablePT", AvailablePT);
            return SQLExecuteDataSet(_dbOBROTRA, Cmd);
        }

        /// <summary>
        /// Method to Load Document
        /// </summary>
        public static DataSet LoadDocument(string CultureKey, bool AvailablePT)
        {
            DbCommand Cmd = _dbOBROTRA.GetStoredProcCommand("spOptionsDocumentGet");

            // Filters the document options by culture key and by the same availability flag as the
            // menu query.
            SPAddInParameter(_dbOBROTRA, Cmd, "@CultureKey", CultureKey);
            SPAddInParameter(_dbOBROTRA, Cmd, "@AvailablePT", AvailablePT);
            return SQLExecuteDataSet(_dbOBROTRA, Cmd);
        }

        #region LoadLogoOrientation

        /// <summary>
        /// Method to Load Logo Orientation       
        /// </summary>
        public static DataSet LoadLogoOrientation()
        {
            DbCommand cmd = _dbOBROTRA.GetStoredProcCommand("spLogoOrientationGetAll");

            return SQLExecuteDataSet(_dbOBROTRA, cmd);
        }
        #endregion

        #region CanDeleteItem

        /// <summary>
        /// Can Delete Item
        /// </summary>
        public static int CanDeleteItem(int idToDelete)
        {
            return CanDeleteItem(_dbOBROTRA, idToDelete);
        }

        /// <summary>
        /// Can Delete Item
        /// </summary>
        public static int CanDeleteItem(Database db, int idToDelete)
        {
            // Returns the integer produced by spTeamRateCanDeleteItem for the team rate ID. How
            // that integer is read is up to the caller.
            DbCommand cmd = db.GetStoredProcCommand("spTeamRateCanDeleteItem");
            SPAddInParameter(db, cmd, "@IdToDelete", idToDelete);

            return SQLExecuteScalar(db, cmd);
        }

        #endregion CanDeleteItem

        #region ReplaceID

        /// <summary>
        /// Replace ID
        /// </summary>
        public static bool ReplaceID(int newID, int oldID)
        {
            return ReplaceID(_dbOBROTRA, newID, oldID);
        }

        /// <summary>
        /// Replace ID
        /// </summary>
        public static bool ReplaceID(Database db, int newID, int oldID)
        {
            // Argument order matters: @NewID gets the first argument and @OldID the second.
            // Swapping them at a call site would reverse the replacement.
            DbCommand cmd = db.GetStoredProcCommand("spTeamRateReplaceID");
            SPAddInParameter(db, cmd, "@NewID", newID);
            SPAddInParameter(db, cmd, "@OldID", oldID);

            return SQLExecuteBoolean(db, cmd);
        }

        #endregion ReplaceID

        #region SaveOfficeYearsVH

        /// <summary>
        /// Method to Save Office Years VH
        /// </summary>
        /// <param name="data"></param>
        public static void SaveOfficeYearsVH(string data)
        {
            DbCommand cmd = _dbOBROTRA.GetStoredProcCommand("spSaveOfficeValueTime");

            // All office value-time data travels as one string in @YearsBuiltIn. Its format is
            // defined by the caller and the procedure.
            SPAddInParameter(_dbOBROTRA, cmd, "@YearsBuiltIn", data);

            SQLExecuteNonQuery(_dbOBROTRA, cmd);
        }
        #endregion

        #region SQLQueryExecute

        /// <summary>
        /// Execute SQL
        /// </summary>
        /// <param name="sSQL"></param>
        public static void SQLQueryExecute(string sSQL)
        {
            SQLQueryExecute(_dbOBROTRA, sSQL);
        }

        /// <summary>
        /// Execute SQL
        /// </summary>
        /// <param name="sSQL"></param>
        public static void SQLQueryExecute(Database db, string sSQL)
        {
            // The StringBuilder holds only the one appended string, so the caller's SQL text is
            // passed unchanged to the string overload of SQLExecuteNonQuery.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append(sSQL);

            SQLExecuteNonQuery(db, sb.ToString());
        }

        #endregion SQLQueryExecute

        #region LoadTeamObjectives

        public static IDataReader LoadTeamObjectives()
        {
            DbCommand cmd = _dbOBROTRA.GetStoredProcCommand("spOBROTRAOptionTeamObjectivesGet");

            // Like the other name-only calls, this passes only the procedure name to
            // SQLExecuteReader. The resulting open reader belongs to the caller.
            return SQLExecuteReader(_dbOBROTRA, cmd.CommandText);
        }

        #endregion LoadTeamObjectives

        #region InsertTeamObjectives

        public static void InsertTeamObjectives(int idFrequency, int year, decimal hoursProduced, decimal hoursBilled, decimal billingMin, int idUser)
        {
            // The property is read once into a local, so the command is built and executed against
            // the same Database instance.
            Database db = _dbOBROTRA;
            DbCommand dbCom = db.GetStoredProcCommand("spOBROTRAOptionTeamObjectivesInsert");
            SPAddInParameter(db, dbCom, "@IDFrequency", idFrequency);
            SPAddInParameter(db, dbCom, "@Year", year);
            SPAddInParameter(db, dbCom, "@HoursProduced", hoursProduced);
            SPAddInParameter(db, dbCom, "@HoursBilled", hoursBilled);
            SPAddInParameter(db, dbCom, "@BillingMin", billingMin);
            // On insert the user is recorded through @CreatedByUser, and on update through
            // @ModifiedByUser.
            SPAddInParameter(db, dbCom, "@CreatedByUser", idUser);

            // Runs without the base-class helpers, so no extra handling is applied and any
            // exception propagates.
            db.ExecuteNonQuery(dbCom);
        }

        #endregion InsertTeamObjectives

        #region UpdateTeamObjectives

        public static void UpdateTeamObjectives(int idOBROTRAOptionTeamObjectives, int idFrequency, int year, decimal hoursProduced, decimal hoursBilled, decimal billingMin, int idUser)
        {
            Database db = _dbOBROTRA;
            DbCommand dbCom = db.GetStoredProcCommand("spOBROTRAOptionTeamObjectivesUpdate");
            // The row is identified through the @IDKSIOptionTeamObjectives parameter, which takes
            // the idOBROTRAOptionTeamObjectives argument.
            SPAddInParameter(db, dbCom, "@IDKSIOptionTeamObjectives", idOBROTRAOptionTeamObjectives);
            SPAddInParameter(db, dbCom, "@IDFrequency", idFrequency);
            SPAddInParameter(db, dbCom, "@Year", year);
            SPAddInParameter(db, dbCom, "@HoursProduced", hoursProduced);
            SPAddInParameter(db, dbCom, "@HoursBilled", hoursBilled);
            SPAddInParameter(db, dbCom, "@BillingMin", billingMin);
            SPAddInParameter(db, dbCom, "@ModifiedByUser", idUser);

            db.ExecuteNonQuery(dbCom);
        }

        #endregion UpdateTeamObjectives

        /// <summary>
        /// Method to Delete Team Objectives
        /// </summary>
        /// <param name="idOBROTRAOptionTeamObjectives"></param>
        public static void DeleteTeamObjectives(int idOBROTRAOptionTeamObjectives)
        {
            Database db = _dbOBROTRA;
            DbCommand dbCom = db.GetStoredProcCommand("spOBROTRAOptionTeamObjectivesDelete");
            // Deletes by the objective row ID only. No return value reports whether a row was
            // removed.
            SPAddInParameter(db, dbCom, "@IDKSIOptionTeamObjectives", idOBROTRAOptionTeamObjectives);

            db.ExecuteNonQuery(dbCom);
        }

        #region LoadTermsTranslated

        public static IDataReader LoadTermsTranslated()
        {
            DbCommand cmd = _dbOBROTRA.GetStoredProcCommand("spOptionsTermsGetAll");

            // Calls the library reader directly, and the open reader is the caller's to close.
            return _dbOBROTRA.ExecuteReader(cmd);
        }

        #endregion LoadTermsTranslated

        #region InsertTerms

        public static void InsertTerms(int idLanguage, string key, string value, int idUser)
        {
            Database db = _dbOBROTRA;
            // Insert and update send the same four parameters and differ only in the procedure. A
            // term is identified by its language ID and key.
            DbCommand dbCom = db.GetStoredProcCommand("spOptionsTermsInsert");
            SPAddInParameter(db, dbCom, "@IDLanguage", idLanguage);
            SPAddInParameter(db, dbCom, "@Key", key);
            SPAddInParameter(db, dbCom, "@Value", value);
            SPAddInParameter(db, dbCom, "@IDUser", idUser);

            db.ExecuteNonQuery(dbCom);
        }

        #endregion InsertTerms

        #region UpdateTerms

        public static void UpdateTerms(int idLanguage, string key, string value, int idUser)
        {
            Database db = _dbOBROTRA;
            // Sends the same language and key pair as the insert, so that pair picks the term
            // whose value changes.
            DbCommand dbCom = db.GetStoredProcCommand("spOptionsTermsUpdate");
            SPAddInParameter(db, dbCom, "@IDLanguage", idLanguage);
            SPAddInParameter(db, dbCom, "@Key", key);
            SPAddInParameter(db, dbCom, "@Value", value);
            SPAddInParameter(db, dbCom, "@IDUser", idUser);

            db.ExecuteNonQuery(dbCom);
        }

        #endregion UpdateTerms

        #region DeleteTerms

        public static void DeleteTerms(int idLanguage, string key)
        {
            Database db = _dbOBROTRA;
            // Deletion needs only the language and key, so one call removes the term for one
            // language only.
            DbCommand dbCom = db.GetStoredProcCommand("spOptionsTermsDelete");
            SPAddInParameter(db, dbCom, "@IDLanguage", idLanguage);
            SPAddInParameter(db, dbCom, "@Key", key);

            db.ExecuteNonQuery(dbCom);
        }

        #endregion DeleteTerms

        #region Get Data

        // Instance of DBKSI: DataBase OBROTRA
        private static Database _dbOBROTRA
        {
            get
            {
                // Evaluated on every access, so each use of _dbOBROTRA asks ConnectionManager
                // again instead of holding a field initialized once.
                return ConnectionManager.GetInstance().DBKSIInstance();
            }
        }

        #endregion Get Data

    }
}
