/*
 * Writes attribute, profile, role, address and contact rows for entities in the OBROTRA database
 * through static methods on the partial EntityDataAccess class. Most methods build a
 * stored-procedure command, attach named input parameters and run it with ExecuteNonQuery,
 * returning nothing; there is no try/catch, so any database error reaches the caller. Judge,
 * expert, witness, court and profile writes come in pairs. A short overload runs against the
 * shared _dbOBROTRA database with no transaction. A full overload takes a Database and an optional
 * DbTransaction, so several writes can commit or roll back together. The profile methods and the
 * two private SQL-text builders leave out values the caller did not supply, judged by zero, null,
 * empty or default-date checks.
 */
using System;
using System.Text;
using OBROTRA.BusinessObjects;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

using OBROTRA.Util;

namespace OBROTRA.DataAccess.Entidade
{
    public partial class EntityDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Inserts an employee attribute row through spEntityAttributeEmployeeInsert. Unlike the
        /// other writers here it has no overload that supplies _dbOBROTRA, so callers must always
        /// pass the database. All 25 values go through SPAddInParameter with no filtering, so zero
        /// ids, empty strings and default dates are handled however that helper treats them. The
        /// parameters are added in a different order from the signature, so each name string must
        /// match the procedure's own parameter name.
        /// </summary>
        public static void InsertEmployee(Database db, DbTransaction dbTransaction,
            int iIDEntity, bool bIntern, bool bIsActive, DateTime dtContractFinishDate, DateTime dtContractStartDate,
            int iIDContractType, string sAccountableReference, string sCategory, string sEmployeeFunction,
            string sInternalReference, string sNotes, string sNotesContract, string sSocialSecurityNumber, int iIDKLTeamRate,
            decimal dValueHour, decimal dCostHour, int iIDUser, int workableHours, int workPercentage,
            decimal dRemuneration, int iFrequency, decimal dPercRevenue, int globalCostIDScheduleFrequency,
            decimal globalCost, int workableHoursIDScheduleFrequency)
        {
            // Each call builds a fresh command, so nothing is shared between calls except the
            // Database object passed in.
            DbCommand theCommand = db.GetStoredProcCommand("spEntityAttributeEmployeeInsert");
            SPAddInParameter(db, theCommand, "@IDEntity", iIDEntity);
            SPAddInParameter(db, theCommand, "@IDContractType", iIDContractType);
            SPAddInParameter(db, theCommand, "@InternalReference", sInternalReference);
            SPAddInParameter(db, theCommand, "@AccountableReference", sAccountableReference);
            SPAddInParameter(db, theCommand, "@SocialSecurityNumber", sSocialSecurityNumber);
            SPAddInParameter(db, theCommand, "@Intern", bIntern);
            SPAddInParameter(db, theCommand, "@IsActive", bIsActive);
            SPAddInParameter(db, theCommand, "@ContractStartDate", dtContractStartDate);
            SPAddInParameter(db, theCommand, "@ContractFinishDate", dtContractFinishDate);
            SPAddInParameter(db, theCommand, "@Notes", sNotes);
            SPAddInParameter(db, theCommand, "@NotesContract", sNotesContract);
            SPAddInParameter(db, theCommand, "@EmployeeFunction", sEmployeeFunction);
            SPAddInParameter(db, theCommand, "@Category", sCategory);
            SPAddInParameter(db, theCommand, "@IDKLTeamRate", iIDKLTeamRate);
            SPAddInParameter(db, theCommand, "@ValueHour", dValueHour);
            SPAddInParameter(db, theCommand, "@CostHour", dCostHour);
            // The caller's user id is recorded as creator. The update methods below send the same
            // kind of value as @ModifiedByUser instead.
            SPAddInParameter(db, theCommand, "@CreatedByUser", iIDUser);
            SPAddInParameter(db, theCommand, "@WorkableHours", workableHours);
            SPAddInParameter(db, theCommand, "@WorkPercentage", workPercentage);
            SPAddInParameter(db, theCommand, "@Remuneration", dRemuneration);
            SPAddInParameter(db, theCommand, "@Frequency", iFrequency);
            SPAddInParameter(db, theCommand, "@PercRevenue", dPercRevenue);
            SPAddInParameter(db, theCommand, "@GlobalCostIDScheduleFrequency", globalCostIDScheduleFrequency);
            SPAddInParameter(db, theCommand, "@GlobalCost", globalCost);
            SPAddInParameter(db, theCommand, "@WorkableHoursIDScheduleFrequency", workableHoursIDScheduleFrequency);

            // With a transaction, the command runs on that transaction's connection and takes
            // effect only when the caller commits. Without one, Enterprise Library opens a
            // connection just for this command, so the insert is not tied to any other write.
            // Every method in this class ends with the same branch.
            if (dbTransaction != null)
                db.ExecuteNonQuery(theCommand, dbTransaction);
            else
                db.ExecuteNonQuery(theCommand);
        }

        #region Judge

        /// <summary>
        /// Convenience overload: forwards to the full overload with the shared _dbOBROTRA database
        /// and a null transaction.
        /// </summary>
        public static void UpdateJudge(
            int iIDAttributeJudge,
            int iIDCourt,
            string sNotes,
            int iIDUser)
        {
            UpdateJudge(_dbOBROTRA, null, iIDAttributeJudge, iIDCourt, sNotes, iIDUser);
        }

        /// <summary>
        /// Updates an existing judge attribute row identified by its attribute id, not by the
        /// entity id that InsertJudge uses. It sends the new court id and notes, and records the
        /// user as modifier.
        /// </summary>
        public static void UpdateJudge(Database db, DbTransaction dbTransaction,
            int iIDAttributeJudge,
            int iIDCourt,
            string sNotes,
            int iIDUser)
        {
            DbCommand theCommand = db.GetStoredProcCommand("spEntityAttributeJudgeUpdate");
            SPAddInParameter(db, theCommand, "@IDAttributeJudge", iIDAttributeJudge);
            SPAddInParameter(db, theCommand, "@IDCourt", iIDCourt);
            SPAddInParameter(db, theCommand, "@Notes", sNotes);
            SPAddInParameter(db, theCommand, "@ModifiedByUser", iIDUser);

            if (dbTransaction != null)
                db.ExecuteNonQuery(theCommand, dbTransaction);
            else
                db.ExecuteNonQuery(theCommand);
        }

        /// <summary>
        /// Adds a judge attribute to an entity by entity id, using the shared database outside any
        /// transaction.
        /// </summary>
        public static void InsertJudge(
            int iIDEntity,
            int iIDCourt,
            string sNotes,
            int iIDUser)
        {
            InsertJudge(_dbOBROTRA, null, iIDEntity, iIDCourt, sNotes, iIDUser);
        }

        /// <summary>
        /// Pass a transaction when the judge row must be created together with the entity or with
        /// other attribute rows; otherwise pass null.
        /// </summary>
        public static void InsertJudge(Database db, DbTransaction dbTransaction,
            int iIDEntity,
            int iIDCourt,
            string sNotes,
            int iIDUser)
        {
            DbCommand theCommand = db.GetStoredProcCommand("spEntityAttributeJudgeInsert"); 
            SPAddInParameter(db, theCommand, "@IDEntity", iIDEntity);
            SPAddInParameter(db, theCommand, "@IDCourt", iIDCourt);
            SPAddInParameter(db, theCommand, "@Notes", sNotes);
            SPAddInParameter(db, theCommand, "@CreatedByUser", iIDUser);

            if (dbTransaction != null)
                db.ExecuteNonQuery(theCommand, dbTransaction);
            else
                db.ExecuteNonQuery(theCommand);
        }
        #endregion

        #region Expert

        /// <summary>
        /// Expert updates are keyed by the expert attribute id and carry an organization id and a
        /// function description as well as notes.
        /// </summary>
        public static void UpdateExpert(
            int iIDAttributeExpert,
            int iIDOrganization,
            string sFunctionDescription,
            string sNotes,
            int iIDUser)
        {
            UpdateExpert(_dbOBROTRA, null, iIDAttributeExpert, iIDOrganization, sFunctionDescription, sNotes, iIDUser);
        }

        /// <summary>
        /// All five values are always sent, so an empty description or a zero organization id
        /// reaches the procedure as given.
        /// </summary>
        public static void UpdateExpert(Database db, DbTransaction dbTransaction,
            int iIDAttributeExpert,
            int iIDOrganization,
            string sFunctionDescription,
            string sNotes,
            int iIDUser)
        {
            DbCommand theCommand = db.GetStoredProcCommand("spEntityAttributeExpertUpdate");
            SPAddInParameter(db, theCommand, "@IDAttributeExpert", iIDAttributeExpert);
            SPAddInParameter(db, theCommand, "@IDOrganization", iIDOrganization);
            SPAddInParameter(db, theCommand, "@FunctionDescription", sFunctionDescription);
            SPAddInParameter(db, theCommand, "@Notes", sNotes);
            SPAddInParameter(db, theCommand, "@ModifiedByUser", iIDUser);

            if (dbTransaction != null)
                db.ExecuteNonQuery(theCommand, dbTransaction);
            else
                db.ExecuteNonQuery(theCommand);
        }

        /// <summary>
        /// Witness attributes carry only notes, so besides the attribute id this sends just the
        /// notes and the modifying user.
        /// </summary>
        public static void UpdateWitness(
            int iIDAttributeWitness,
            string sNotes,
            int iIDUser)
        {
            UpdateWitness(_dbOBROTRA, null, iIDAttributeWitness, sNotes, iIDUser);
        }

        public static void UpdateWitness(Database db, DbTransaction dbTransaction,
            int iIDAttributeWitness,
            string sNotes,
            int iIDUser)
        {
            DbCommand theCommand = db.GetStoredProcCommand("spEntityAttributeWitnessUpdate");
            SPAddInParameter(db, theCommand, "@IDAttributeWitness", iIDAttributeWitness);
            SPAddInParameter(db, theCommand, "@Notes", sNotes);
            SPAddInParameter(db, theCommand, "@ModifiedByUser", iIDUser);


            if (dbTransaction != null)
                db.ExecuteNonQuery(theCommand, dbTransaction);
            else
                db.ExecuteNonQuery(theCommand);
        }

        /// <summary>
        /// Creates an expert attribute for an entity through the shared database, with no
        /// transaction.
        /// </summary>
        public static void InsertExpert(
            int iIDEntity,
            int iIDOrganization,
            string sFunctionDescription,
            string sNotes,
            int iIDUser)
        {
            InsertExpert(_dbOBROTRA, null, iIDEntity, iIDOrganization, sFunctionDescription, sNotes, iIDUser);
        }

        /// <summary>
        /// Mirrors UpdateExpert but is keyed by entity id and records the user as creator.
        /// </summary>
        public static void InsertExpert(Database db, DbTransaction dbTransaction,
            int iIDEntity,
            int iIDOrganization,
            string sFunctionDescription,
            string sNotes,
            int iIDUser)
        {
            DbCommand theCommand = db.GetStoredProcCommand("spEntityAttributeExpertInsert");
            SPAddInParameter(db, theCommand, "@IDEntity", iIDEntity);
            SPAddInParameter(db, theCommand, "@IDOrganization", iIDOrganization);
            SPAddInParameter(db, theCommand, "@FunctionDescription", sFunctionDescription);
            SPAddInParameter(db, theCommand, "@Notes", sNotes);
            SPAddInParameter(db, theCommand, "@CreatedByUser", iIDUser);

            if (dbTransaction != null)
                db.ExecuteNonQuery(theCommand, dbTransaction);
            else
                db.ExecuteNonQuery(theCommand);
        }

        /// <summary>
        /// Creates a witness attribute for an entity through the shared database, with no
        /// transaction.
        /// </summary>
        public static void InsertWitness(
            int iIDEntity,
            string sNotes,
            int iIDUser)
        {
            InsertWitness(_dbOBROTRA, null, iIDEntity, sNotes, iIDUser);
        }

        /// <summary>
        /// Sends only the entity id, notes and creating user; nothing else describes a witness
        /// here.
        /// </summary>
        public static void InsertWitness(Database db, DbTransaction dbTransaction,
            int iIDEntity,
            string sNotes,
            int iIDUser)
        {
            DbCommand theCommand = db.GetStoredProcCommand("spEntityAttributeWitnessInsert");
            SPAddInParameter(db, theCommand, "@IDEntity", iIDEntity);
            SPAddInParameter(db, theCommand, "@Notes", sNotes);
            SPAddInParameter(db, theCommand, "@CreatedByUser", iIDUser);

            if (dbTransaction != null)
                db.ExecuteNonQuery(theCommand, dbTransaction);
            else
                db.ExecuteNonQuery(theCommand);
        }

        #endregion

        #region Court

        /// <summary>
        /// A court insert sends circle, judicial district, relation, notes and IDComarca along with
        /// the entity id and creator. All seven values are always passed, including empty strings
        /// and a zero IDComarca.
        /// </summary>
        public static void InsertCourt(
             int iIDEntity,
             string sCircle,
             string sJudicialDistrict,
             string sRelation,  
             string sNotes,
             int iIDUser,
             int IDComarca)
        {
            InsertCourt(_dbOBROTRA, null, iIDEntity, sCircle, sJudicialDistrict, sRelation, sNotes, iIDUser, IDComarca);
        }

        public static void InsertCourt(Database db, DbTransaction dbTransaction,
            int iIDEntity,
            string sCircle,
            string sJudicialDistrict,
            string sRelation,
            string sNotes,
            int iIDUser,
            int IDComarca)
        {
            DbCommand theCommand = db.GetStoredProcCommand("spEntityAttributeCourtInsert");
            SPAddInParameter(db, theCommand, "@IDEntity", iIDEntity);
            SPAddInParameter(db, theCommand, "@Circle", sCircle);
            SPAddInParameter(db, theCommand, "@JudicialDistrict", sJudicialDistrict);
            SPAddInParameter(db, theCommand, "@Relation", sRelation);
            SPAddInParameter(db, theCommand, "@Notes", sNotes);
            SPAddInParameter(db, theCommand, "@CreatedByUser", iIDUser);
            SPAddInParameter(db, theCommand, "@IDComarca", IDComarca);

            if (dbTransaction != null)
                db.ExecuteNonQuery(theCommand, dbTransaction);
            else
                db.ExecuteNonQuery(theCommand);
        }

        /// <summary>
        /// Shortcut to the full court update with _dbOBROTRA and no transaction.
        /// </summary>
        public static void UpdateCourt(
             int iIDAttributeCourt,
             string sCircle,
             string sJudicialDistrict,
             string sRelation,
             string sNotes, 
             int iIDUser,
             int IDComarca)
        {
            UpdateCourt(_dbOBROTRA, null, iIDAttributeCourt, sCircle, sJudicialDistrict, sRelation, sNotes, iIDUser, IDComarca);
        }

        /// <summary>
        /// Keyed by the court attribute id. The same six descriptive values as the insert are sent,
        /// with the user recorded as modifier.
        /// </summary>
        public static void UpdateCourt(Database db, DbTransaction dbTransaction,
             int iIDAttributeCourt,
             string sCircle,
             string sJudicialDistrict,
             string sRelation,
             string sNotes,
             int iIDUser,
             int IDComarca)
        {
            DbCommand theCommand = db.GetStoredProcCommand("spEntityAttributeCourtUpdate");
            SPAddInParameter(db, theCommand, "@IDAttributeCourt", iIDAttributeCourt);
            SPAddInParameter(db, theCommand, "@Circle", sCircle);
            SPAddInParameter(db, theCommand, "@JudicialDistrict", sJudicialDistrict);
            SPAddInParameter(db, theCommand, "@Relation", sRelation);
            SPAddInParameter(db, theCommand, "@Notes", sNotes);
            SPAddInParameter(db, theCommand, "@ModifiedByUser", iIDUser);
            SPAddInParameter(db, theCommand, "@IDComarca", IDComarca);

            if (dbTransaction != null)
                db.ExecuteNonQuery(theCommand, dbTransaction);
            else
                db.ExecuteNonQuery(theCommand);
        }

        #endregion

        #region Entity Profile

        /// <summary>
        /// Forwards every argument unchanged to the full overload with _dbOBROTRA and no
        /// transaction. iIDEntity comes last here, after idSystemOfProperty, so positional callers
        /// must keep that order.
        /// </summary>
        public static void UpdateEntityProfile(
            int iIDEntityProfile,
            int iIDJob,
            int iIDDepartment,
            int iIDEntitySpouse,
            string sJobTitle,
            string sPassportNumber,
            string sNationality,
            string sCivilStatus,
            string sNotesEntityProfile,
            string sIdentificationNumber,
            string sArchiveIdentification,
            DateTime dtIdentificationEmissionDate,
            DateTime dtIdentificationDueDate,
            string sFiscalNumber,
            string sBirthplace,
            string sSex,
            DateTime dtBirthdate,
            string sSystemOfProperty,
            int iIDUser,
            int idSystemOfProperty,
            int iIDEntity
            )
        {
            UpdateEntityProfile(_dbOBROTRA, null, iIDEntityProfile, iIDJob, iIDDepartment, iIDEntitySpouse, sJobTitle,
                sPassportNumber, sNationality, sCivilStatus, sNotesEntityProfile, sIdentificationNumber, sArchiveIdentification,
                dtIdentificationEmissionDate, dtIdentificationDueDate, sFiscalNumber, sBirthplace, sSex, dtBirthdate,
                sSystemOfProperty, iIDUser, idSystemOfProperty, iIDEntity);
        }

        public static void UpdateEntityProfile(Database db, DbTransaction dbTransaction,
            int iIDEntityProfile,
            int iIDJob,
            int iIDDepartment,
            int iIDEntitySpouse,
            string sJobTitle,
            string sPassportNumber,
            string sNationality,
            string sCivilStatus,
            string sNotesEntityProfile,
            string sIdentificationNumber,
            string sArchiveIdentification,
            DateTime dtIdentificationEmissionDate,
            DateTime dtIdentificationDueDate,
            string sFiscalNumber,
            string sBirthplace,
            string sSex,
            DateTime dtBirthdate,
            string sSystemOfProperty,
            int iIDUser,
            int idSystemOfProperty,
            int iIDEntity)
        {
            DbCommand theCommand = db.GetStoredProcCommand("spEntityProfileUpdate");


            // A zero or negative id counts as not supplied. For example, iIDJob = 0 leaves @IDJob
            // off the command entirely rather than sending 0.
            if (iIDEntityProfile > 0)
                db.AddInParameter(theCommand, "@IDEntityProfile", System.Data.DbType.Int32, iIDEntityProfile);

            if (iIDJob > 0)
                db.AddInParameter(theCommand, "@IDJob", System.Data.DbType.Int32, iIDJob);

            if (iIDDepartment > 0)
                db.AddInParameter(theCommand, "@IDDepartment", System.Data.DbType.Int32, iIDDepartment);

            if (iIDEntitySpouse > 0)
                db.AddInParameter(theCommand, "@IDEntitySpouse", System.Data.DbType.Int32, iIDEntitySpouse);

            // Null and empty string are treated alike, so this method cannot set a field to an
            // empty value. A single space would still be sent, since only Length is checked.
            if (sJobTitle != null && sJobTitle.Length > 0)
                db.AddInParameter(theCommand, "@JobTitle", System.Data.DbType.String, sJobTitle);

            if (sPassportNumber != null && sPassportNumber.Length > 0)
                db.AddInParameter(theCommand, "@PassportNumber", System.Data.DbType.String, sPassportNumber);

            if (sNationality != null && sNationality.Length > 0)
                db.AddInParameter(theCommand, "@Nationality", System.Data.DbType.String, sNationality);

            if (sCivilStatus != null && sCivilStatus.Length > 0)
                db.AddInParameter(theCommand, "@CivilStatus", System.Data.DbType.String, sCivilStatus);

            if (sNotesEntityProfile != null && sNotesEntityProfile.Length > 0)
                db.AddInParameter(theCommand, "@Notes", System.Data.DbType.String, sNotesEntityProfile);

            if (sIdentificationNumber != null && sIdentificationNumber.Length > 0)
                db.AddInParameter(theCommand, "@IdentificationNumber", System.Data.DbType.String, sIdentificationNumber);

            if (sArchiveIdentification != null && sArchiveIdentification.Length > 0)
                db.AddInParameter(theCommand, "@ArchiveIdentification", System.Data.DbType.String, sArchiveIdentification);


            // These dates are passed whatever their value, so a default DateTime reaches
            // SPAddInParameter instead of being skipped as it is in InsertEntityProfile.
            SPAddInParameter(db, theCommand, "@IdentificationEmissionDate", dtIdentificationEmissionDate);
            SPAddInParameter(db, theCommand, "@IdentificationDueDate", dtIdentificationDueDate);

            if (sFiscalNumber != null && sFiscalNumber.Length > 0)
                db.AddInParameter(theCommand, "@FiscalNumber", System.Data.DbType.String, sFiscalNumber);

            if (sBirthplace != null && sBirthplace.Length > 0)
                db.AddInParameter(theCommand, "@Birthplace", System.Data.DbType.String, sBirthplace);

            if (sSex != null && sSex.Length > 0)
                db.AddInParameter(theCommand, "@Sex", System.Data.DbType.String, sSex);

            SPAddInParameter(db, theCommand, "@Birthdate", dtBirthdate);

            if (sSystemOfProperty != null && sSystemOfProperty.Length > 0)
                db.AddInParameter(theCommand, "@SystemOfProperty", System.Data.DbType.String, sSystemOfProperty);

            // The modifier is recorded only for a positive user id.
            if (iIDUser > 0)
                db.AddInParameter(theCommand, "@ModifiedByUser", System.Data.DbType.Int32, iIDUser);


            // Added without any check, so a zero id is still sent for both of these.
            SPAddInParameter(db, theCommand, "@IDSystemOfProperty", idSystemOfProperty);

            SPAddInParameter(db, theCommand, "@IDEntity", iIDEntity);

            if (dbTransaction != null)
                db.ExecuteNonQuery(theCommand, dbTransaction);
            else
                db.ExecuteNonQuery(theCommand);
        }


        public static void InsertEntityProfile(
            int iIDEntity,
            int iIDJob,
            int iIDDepartment,
            int iIDEntitySpouse,
            string sJobTitle,
            string sPassportNumber,
            string sNationality,
            string sCivilStatus,
            string sNotesEntityProfile,
            string sIdentificationNumber,
            string sArchiveIdentification,
            DateTime dtIdentificationEmissionDate,
            DateTime dtIdentificationDueDate,
            string sFiscalNumber,
            string sNaturalization,
            string sSex,
            DateTime dtBirthdate,
            string sSystemOfProperty,
            int iIDUser,
            int idSystemOfProperty)
        {
            InsertEntityProfile(_dbOBROTRA, null, iIDEntity, iIDJob, iIDDepartment, iIDEntitySpouse, sJobTitle,
                sPassportNumber, sNationality, sCivilStatus, sNotesEntityProfile, sIdentificationNumber, sArchiveIdentification,
                dtIdentificationEmissionDate, dtIdentificationDueDate, sFiscalNumber, sNaturalization, sSex, dtBirthdate,
                sSystemOfProperty, iIDUser, idSystemOfProperty);
        }


        public static void InsertEntityProfile(Database db, DbTransaction dbTransaction,
            int iIDEntity,
            int iIDJob,
            int iIDDepartment,
            int iIDEntitySpouse,
            string sJobTitle,
            string sPassportNumber,
            string sNationality,
            string sCivilStatus,
            string sNotesEntityProfile,
            string sIdentificationNumber,
            string sArchiveIdentification,
            DateTime dtIdentificationEmissionDate,
            DateTime dtIdentificationDueDate,
            string sFiscalNumber,
            string sBirthplace,
            string sSex,
            DateTime dtBirthdate,
            string sSystemOfProperty,
            int iIDUser,
            int idSystemOfProperty)
        {
            DbCommand theCommand = db.GetStoredProcCommand("spEntityProfileInsert");

            if (iIDEntity > 0)
                db.AddInParameter(theCommand, "@IDEntity", System.Data.DbType.Int32, iIDEntity);

            if (iIDJob > 0)
                db.AddInParameter(theCommand, "@IDJob", System.Data.DbType.Int32, iIDJob);

            if (iIDDepartment > 0)
                db.AddInParameter(theCommand, "@IDDepartment", System.Data.DbType.Int32, iIDDepartment);

            if (iIDEntitySpouse > 0)
                db.AddInParameter(theCommand, "@IDEntitySpouse", System.Data.DbType.Int32, iIDEntitySpouse);

            if (sJobTitle != null && sJobTitle.Length > 0)
                db.AddInParameter(theCommand, "@JobTitle", System.Data.DbType.String, sJobTitle);

            if (sPassportNumber != null && sPassportNumber.Length > 0)
                db.AddInParameter(theCommand, "@PassportNumber", System.Data.DbType.String, sPassportNumber);

            if (sNationality != null && sNationality.Length > 0)
                db.AddInParameter(theCommand, "@Nationality", System.Data.DbType.String, sNationality);

            if (sCivilStatus != null && sCivilStatus.Length > 0)
                db.AddInParameter(theCommand, "@CivilStatus", System.Data.DbType.String, sCivilStatus);

            if (sNotesEntityProfile != null && sNotesEntityProfile.Length > 0)
                db.AddInParameter(theCommand, "@Notes", System.Data.DbType.String, sNotesEntityProfile);

            if (sIdentificationNumber != null && sIdentificationNumber.Length > 0)
                db.AddInParameter(theCommand, "@IdentificationNumber", System.Data.DbType.String, sIdentificationNumber);

            if (sArchiveIdentification != null && sArchiveIdentification.Length > 0)
                db.AddInParameter(theCommand, "@ArchiveIdentification", System.Data.DbType.String, sArchiveIdentification);

            // A date is sent only when it lies strictly between DateTime.MinValue and
            // DateTime.MaxValue. An unset default(DateTime) equals MinValue and is dropped; any
            // real date passes.
            if (dtIdentificationEmissionDate > DateTime.MinValue && dtIdentificationEmissionDate < DateTime.MaxValue)
                db.AddInParameter(theCommand, "@IdentificationEmissionDate", System.Data.DbType.DateTime, dtIdentificationEmissionDate);

            if (dtIdentificationDueDate > DateTime.MinValue && dtIdentificationDueDate < DateTime.MaxValue)
                db.AddInParameter(theCommand, "@IdentificationDueDate", System.Data.DbType.DateTime, dtIdentificationDueDate);

            if (sFiscalNumber != null && sFiscalNumber.Length > 0)
                db.AddInParameter(theCommand, "@FiscalNumber", System.Data.DbType.String, sFiscalNumber);

            if (sBirthplace != null && sBirthplace.Length > 0)
                db.AddInParameter(theCommand, "@Birthplace", System.Data.DbType.String, sBirthplace);

            if (sSex != null && sSex.Length > 0)
                db.AddInParameter(theCommand, "@Sex", System.Data.DbType.String, sSex);

            if (dtBirthdate > DateTime.MinValue && dtBirthdate < DateTime.MaxValue)
                db.AddInParameter(theCommand, "@Birthdate", System.Data.DbType.DateTime, dtBirthdate);

            if (sSystemOfProperty != null && sSystemOfProperty.Length > 0)
                db.AddInParameter(theCommand, "@SystemOfProperty", System.Data.DbType.String, sSystemOfProperty);

            if (iIDUser > 0)
                db.AddInParameter(theCommand, "@CreatedByUser", System.Data.DbType.Int32, iIDUser);


            // Unlike every other field in this method, this id is passed even when it is zero or
            // negative.
            SPAddInParameter(db, theCommand, "@IDSystemOfProperty", idSystemOfProperty);

            if (dbTransaction != null)
                db.ExecuteNonQuery(theCommand, dbTransaction);
            else
                db.ExecuteNonQuery(theCommand);
        }
        #endregion


        public static void saveContactRole(Database db, DbTransaction dbTransaction,
            int iIDEntity,
            int iIDUser)
        {
            DbCommand theCommand = db.GetStoredProcCommand("spEntityRoleEntityInsert");

            if (iIDEntity > 0)
                db.AddInParameter(theCommand, "@IDEntity", System.Data.DbType.Int32, iIDEntity);

            //iIDEntityRole 20 - Contact
            db.AddInParameter(theCommand, "@IDEntityRole", System.Data.DbType.Int32, 20);

            if (iIDUser > 0)
                db.AddInParameter(theCommand, "@CreatedByUser", System.Data.DbType.Int32, iIDUser);


            if (dbTransaction != null)
                db.ExecuteNonQuery(theCommand, dbTransaction);
            else
                db.ExecuteNonQuery(theCommand);
        }

        /// <summary>
        /// General form of the role link, sharing spEntityRoleEntityInsert with saveContactRole.
        /// All four values are always sent, so the caller chooses both the role and the entity
        /// type.
        /// </summary>
        public static void saveRole(Database db, DbTransaction dbTransaction,
            int idEntity,
            int idEntityRole,
            int idEntityType,
            int idUser)
        {

            DbCommand theCommand = db.GetStoredProcCommand("spEntityRoleEntityInsert");
            SPAddInParameter(db, theCommand, "@IDEntity", idEntity);
            SPAddInParameter(db, theCommand, "@IDEntityRole", idEntityRole);
            SPAddInParameter(db, theCommand, "@IDEntityType", idEntityType);
            SPAddInParameter(db, theCommand, "@CreatedByUser", idUser);

            if (dbTransaction != null)
                db.ExecuteNonQuery(theCommand, dbTransaction);
            else
                db.ExecuteNonQuery(theCommand);
        }


        /// <summary>
        /// Builds and runs an ad hoc UPDATE on EntityAddress rows matching one IDEntityAddress,
        /// instead of calling a stored procedure. sbSQL is passed by ref and replaced with a fresh
        /// builder, so after the call the caller holds the exact SQL text that ran. Date is also
        /// passed by ref but is only read. Address and Local are set whenever they are non-null, so
        /// an empty string does overwrite the column here, unlike in the profile methods.
        /// </summary>
        private static void UpdateEntityAddress(Database database, DbTransaction dbTransaction,
            int IDUser, ref DateTime Date, string Address, string Local, ref System.Text.StringBuilder sbSQL,
            int IDEntityAddress
            )
        {

            sbSQL = new System.Text.StringBuilder();

            // With IDUser 5, Address "X", Local null and IDEntityAddress 9, the text becomes
            // UPDATE EntityAddress SET  ModifiedByUser = 5, ModifyDate = '<formatted date>',
            // Address = @Address WHERE [IDEntityAddress] = 9.
            sbSQL.Append("UPDATE EntityAddress SET ");
            sbSQL.Append(" ModifiedByUser = " + IDUser);
            // The modify date is written into the text as a quoted literal produced by
            // DBUtils.FormatDate, not as a typed parameter.
            sbSQL.Append(", ModifyDate = '" + OBROTRA.Util.DBUtils.FormatDate(Date) + "'");

            // Each optional SET fragment starts with a comma because ModifiedByUser is always the
            // first assignment. This condition must stay in step with the matching AddInParameter
            // below, or the command would refer to an @Address with no value.
            if (Address != null)
                sbSQL.Append(", Address = @Address ");

            if (Local != null)
                sbSQL.Append(", Local = @Local ");

            sbSQL.Append("WHERE [IDEntityAddress] = " + IDEntityAddress);

            // GetSqlStringCommand creates a text command, so the @Address and @Local placeholders
            // are filled by name from the parameters added next.
            DbCommand theCommand = database.GetSqlStringCommand(sbSQL.ToString());

            if (Address != null)
                database.AddInParameter(theCommand, "@Address", System.Data.DbType.String, Address);

            if (Local != null)
                database.AddInParameter(theCommand, "@Local", System.Data.DbType.String, Local);

            if (dbTransaction != null)
                database.ExecuteNonQuery(theCommand, dbTransaction);
            else
                database.ExecuteNonQuery(theCommand);
        }


        /// <summary>
        /// Builds and runs an ad hoc UPDATE on every EntityContact row whose IDEntity matches,
        /// setting only the fields supplied. As in UpdateEntityAddress, sbSQL comes back holding
        /// the generated text. Date and DateOfBirth are passed by ref but only read.
        /// </summary>
        private static void UpdateEntityContact(Database database, DbTransaction dbTransaction,
            int IDUser, int IDEntity, ref DateTime Date, string CellPhoneNumber, string IdentificationNumber,
            string PassportNumber, ref DateTime DateOfBirth, ref System.Text.StringBuilder sbSQL
            )
        {

            sbSQL = new System.Text.StringBuilder();

            sbSQL.Append("UPDATE EntityContact SET ");

            // CellPhoneNumber is always the first assignment, either to the new value or to
            // itself, so the SET list is never empty and every later fragment can begin with a
            // comma.
            if (CellPhoneNumber != null)
                sbSQL.Append(" CellPhoneNumber = @CellPhoneNumber");
            else
                sbSQL.Append(" CellPhoneNumber = CellPhoneNumber");

            if (PassportNumber != null)
                sbSQL.Append(", PassportNumber = @PassportNumber");

            if (IdentificationNumber != null)
                sbSQL.Append(", IdentificationNumber = @IdentificationNumber");

            // A DateTime whose Year is 1, such as default(DateTime), means no birth date was given
            // and leaves the column untouched. Any other value is written as a quoted literal from
            // DBUtils.FormatDate.
            if (DateOfBirth.Year != 1)
                sbSQL.Append(", DateOfBirth = '" + OBROTRA.Util.DBUtils.FormatDate(DateOfBirth) + "'");

            // Modifier and modify date are always written last. The trailing space keeps WHERE
            // apart from the closing quote of the date.
            sbSQL.Append(", ModifiedByUser = " + IDUser);
            sbSQL.Append(", ModifyDate = '" + OBROTRA.Util.DBUtils.FormatDate(Date) + "' ");
            sbSQL.Append("WHERE [IDEntity] = " + IDEntity);

            DbCommand theCommand = database.GetSqlStringCommand(sbSQL.ToString());

            // Parameters are added under the same conditions used to build the text, so each
            // placeholder in the SQL gets exactly one value. The self-assigning CellPhoneNumber
            // form needs no parameter.
            if (CellPhoneNumber != null)
                database.AddInParameter(theCommand, "@CellPhoneNumber", System.Data.DbType.String, CellPhoneNumber);

            if (PassportNumber != null)
                database.AddInParameter(theCommand, "@PassportNumber", System.Data.DbType.String, PassportNumber);

            if (IdentificationNumber != null)
                database.AddInParameter(theCommand, "@IdentificationNumber", System.Data.DbType.String, IdentificationNumber);

            if (dbTransaction != null)
                database.ExecuteNonQuery(theCommand, dbTransaction);
            else
                database.ExecuteNonQuery(theCommand);
        }
    }
}
