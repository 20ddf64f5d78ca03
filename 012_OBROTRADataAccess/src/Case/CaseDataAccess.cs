/*
 * Reads and writes legal cases and their lookup lists in the KSI database through Enterprise
 * Library `Database` objects. Almost every operation has two overloads: a short one that resolves
 * the connection through `_dbOBROTRA`, and one that takes a `Database` so the caller can choose
 * the connection. Readers return either a `DataSet` or a live `IDataReader` from stored
 * procedures; one lookup uses plain SQL text. `UpdateCase` writes one `objCase` as a fixed series
 * of commands: the case row, court data, parties, sentence, incident, expropriation, TSA and
 * finally the outsourcing rows. When it is given a `DbTransaction`, every command it issues runs
 * inside it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;

using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using OBROTRA.Util;
using OBROTRA.BusinessObjects.Case;
using OBROTRA.DataAccess.File;
using OBROTRA.BusinessObjects.File;



namespace OBROTRA.DataAccess.Case
{
    public partial class CaseDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Calls `ConnectionManager.GetInstance().DBKSIInstance()` on every read, so this class
        /// holds no connection of its own. Each convenience overload gets whatever `Database` that
        /// call returns at that moment.
        /// </summary>
        private static Database _dbOBROTRA
        {
            get { return ConnectionManager.GetInstance().DBKSIInstance(); }
        }


        /// <summary>
        /// Forwards to the `Database` overload using the connection from `_dbOBROTRA`; the user ID
        /// is passed through unchanged.
        /// </summary>
        public static IDataReader GetCaseById(int IDKLCase, int iIDUser)
        {
            return GetCaseById(_dbOBROTRA, IDKLCase, iIDUser);
        }
        /// <summary>
        /// Runs `spCaseGetByID` with the case ID and the user ID as Int32 parameters. The reader
        /// comes back still open, so the caller must read and dispose it to release the underlying
        /// connection.
        /// </summary>
        public static IDataReader GetCaseById(Database db, int IDKLCase, int IDUser)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spCaseGetByID");

            db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, IDKLCase);
            db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);

            return db.ExecuteReader(dbCommand);
        }


        /// <summary>
        /// Returns the case quality list as a `DataSet`; `GetKLCaseQualityDR` runs the same stored
        /// procedure but returns a reader.
        /// </summary>
        public static DataSet GetKLCaseQuality()
        {
            return GetKLCaseQuality(_dbOBROTRA);
        }
        /// <summary>
        /// `spKLCaseQualityGetAll` takes no parameters, so the command goes straight to
        /// `SQLExecuteDataSet`.
        /// </summary>
        public static DataSet GetKLCaseQuality(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spKLCaseQualityGetAll");

            return SQLExecuteDataSet(db, dbCommand);
        }



        /// <summary>
        /// Reader form of `GetKLCaseQuality`; the returned reader must be disposed by the caller.
        /// </summary>
        public static IDataReader GetKLCaseQualityDR()
        {
            return GetKLCaseQualityDR(_dbOBROTRA);
        }
        /// <summary>
        /// Same procedure as `GetKLCaseQuality(Database)`, executed through `SQLExecuteReader`
        /// instead of `SQLExecuteDataSet`.
        /// </summary>
        public static IDataReader GetKLCaseQualityDR(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spKLCaseQualityGetAll");

            return SQLExecuteReader(db, dbCommand);
        }


        /// <summary>
        /// The user ID is forwarded, but the overload below never reads it.
        /// </summary>
        public static DataSet GetSuccessProbability(int iIDUser)
        {
            return GetSuccessProbability(_dbOBROTRA, iIDUser);
        }
        /// <summary>
        /// Builds fixed SQL text with no parameters, so `IDUser` has no effect on the result. It
        /// returns every `SuccessProbability` row ordered by `IDSuccessProbability`.
        /// </summary>
        public static DataSet GetSuccessProbability(Database db, int IDUser)
        {
            StringBuilder sb = new StringBuilder();

            // The leading and trailing spaces in each fragment keep the clauses apart once they
            // are joined.
            sb.Append(" SELECT * ");
            sb.Append(" FROM SuccessProbability ");
            sb.Append(" ORDER BY IDSuccessProbability ");

            return SQLExecuteDataSet(db, sb.ToString());
        }


        /// <summary>
        /// Convenience overload; `iIDUser` is passed along, but the `Database` overload does not
        /// send it to the procedure.
        /// </summary>
        public static DataSet GetKLCaseType(int? IDKLCaseQuality, int iIDUser)
        {
            return GetKLCaseType(_dbOBROTRA, IDKLCaseQuality, iIDUser);
        }
        /// <summary>
        /// Only the case quality filter goes to `spKLCaseTypeGet`; `IDUser` is accepted but not
        /// used. The nullable filter is added with `SPAddInParameter`, which, unlike
        /// `db.AddInParameter`, is given no `DbType`.
        /// </summary>
        public static DataSet GetKLCaseType(Database db, int? IDKLCaseQuality, int IDUser)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spKLCaseTypeGet");
            SPAddInParameter(db, dbCommand, "@IDKLCaseQuality", IDKLCaseQuality);

            return SQLExecuteDataSet(db, dbCommand);
        }


        /// <summary>
        /// Reader form of `GetKLCaseType` with the same quality filter and no user argument.
        /// </summary>
        public static IDataReader GetKLCaseTypeDR(int? IDKLCaseQuality)
        {
            return GetKLCaseTypeDR(_dbOBROTRA, IDKLCaseQuality);
        }
        /// <summary>
        /// Same command as `GetKLCaseType(Database, int?, int)`, returned as an open reader that
        /// the caller must dispose.
        /// </summary>
        public static IDataReader GetKLCaseTypeDR(Database db, int? IDKLCaseQuality)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spKLCaseTypeGet");
            SPAddInParameter(db, dbCommand, "@IDKLCaseQuality", IDKLCaseQuality);

            return SQLExecuteReader(db, dbCommand);
        }




        /// <summary>
        /// Convenience overload; the user ID does not reach the procedure.
        /// </summary>
        public static DataSet GetKLLawArea(int? IDKLCaseQuality, int iIDUser)
        {
            return GetKLLawArea(_dbOBROTRA, IDKLCaseQuality, iIDUser);
        }
        public static DataSet GetKLLawArea(Database db, int? IDKLCaseQuality, int IDUser)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spKLLawAreaGetAll");
            SPAddInParameter(db, dbCommand, "@IDKLCaseQuality", IDKLCaseQuality);

            return SQLExecuteDataSet(db, dbCommand);
        }


        /// <summary>
        /// Passes a null transaction, so each command in the overload below commits on its own. If
        /// a later section fails, the sections already written stay in the database.
        /// </summary>
        public static void UpdateCase(objCase Case, int IDUser)
        {
            UpdateCase(_dbOBROTRA, null, Case, IDUser);
        }
        /// <summary>
        /// Every section is written in a fixed order, and each one dereferences a child of `Case`:
        /// `Team`, `CaseStatus`, `Alerts`, `AdditionalData`, `CaseCourt`, `Sentence`,
        /// `KLCaseIncident`, `KLCaseExpropriation` and `KLCaseTSA`. If any of these is null, a
        /// NullReferenceException is raised partway through, after the earlier commands have
        /// already run. Pass a `dbTransaction` to make the whole update one unit that the caller
        /// commits or rolls back.
        /// </summary>
        public static void UpdateCase(Database db, DbTransaction dbTransaction, objCase Case, int IDUser)
        {

            #region Case

            // The main case row; values from `Team`, `CaseStatus` and `Alerts` are flattened into
            // this single `spCaseUpdate` call.
            DbCommand dbCommand = db.GetStoredProcCommand("spCaseUpdate");
            db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, Case.IDKLCase);
            db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, Case.IDKLFolder);
            db.AddInParameter(dbCommand, "@IDWCaseStatus", DbType.Int32, Case.IDWCaseStatus);
            db.AddInParameter(dbCommand, "@IDKLCaseQuality", DbType.Int32, Case.IDKLCaseQuality);
            db.AddInParameter(dbCommand, "@IDKLCaseParent", DbType.Int32, Case.IDKLCaseParent);
            db.AddInParameter(dbCommand, "@InternalReference", DbType.String, Case.InternalReference);
            db.AddInParameter(dbCommand, "@ClientReference", DbType.String, Case.ClientReference);
            db.AddInParameter(dbCommand, "@Description", DbType.String, Case.Description);
            db.AddInParameter(dbCommand, "@IDKLCaseType", DbType.Int32, Case.IDKLCaseType);
            db.AddInParameter(dbCommand, "@IDKLDepartment", DbType.Int32, Case.IDKLDepartment);
            db.AddInParameter(dbCommand, "@IDKLLawArea", DbType.Int32, Case.IDKLLawArea);
            // The client position IDs go through `SPAddInParameter` with no `DbType`, unlike the
            // typed Int32 parameters around them.
            SPAddInParameter(db, dbCommand, "@IDKLClientPosition", Case.IDKLClientPosition);
            SPAddInParameter(db, dbCommand, "@IDKLClientPositionVersus", Case.IDKLClientPositionVersus);
            db.AddInParameter(dbCommand, "@SuccessProbability", DbType.Int32, Case.SuccessProbability);
            db.AddInParameter(dbCommand, "@OpenDate", DbType.DateTime, Case.OpenDate);
            db.AddInParameter(dbCommand, "@CloseDate", DbType.DateTime, Case.CloseDate);
            db.AddInParameter(dbCommand, "@IDManager", DbType.Int32, Case.Team.IDManager);
            db.AddInParameter(dbCommand, "@Outsourcing", DbType.Boolean, Case.Team.Outsourcing);
            db.AddInParameter(dbCommand, "@OutsourcingEntity", DbType.Int32, Case.Team.OutsourcingEntity);
            db.AddInParameter(dbCommand, "@IDKLLocalization", DbType.Int32, Case.IDKLLocalization);
            db.AddInParameter(dbCommand, "@ConclusionNotes", DbType.String, Case.ConclusionNotes);
            SPAddInParameter(db, dbCommand, "@CaseNumByFolder", Case.CaseNumByFolder);
            SPAddInParameter(db, dbCommand, "@StatusDate", Case.CaseStatus.StatusDate);
            SPAddInParameter(db, dbCommand, "@Reason", Case.CaseStatus.Reason);

            db.AddInParameter(dbCommand, "@PrescriptionAlert", DbType.Boolean, Case.Alerts.PrescriptionAlert);
            db.AddInParameter(dbCommand, "@PrescriptionAlertValue", DbType.Int32, Case.Alerts.PrescriptionAlertValue);
            db.AddInParameter(dbCommand, "@PrescriptionDate", DbType.DateTime, Case.Alerts.PrescriptionDate);
            SPAddInParameter(db, dbCommand, "@AlertStatusChange", Case.Alerts.AlertStatusChange);
            SPAddInParameter(db, dbCommand, "@AlertStatusChangeType", Case.Alerts.AlertStatusChangeType);
            SPAddInParameter(db, dbCommand, "@AlertChangeRiskValue", Case.Alerts.AlertChangeRiskValue);
            SPAddInParameter(db, dbCommand, "@AlertChangeRiskValueType", Case.Alerts.AlertChangeRiskValueType);



            // The eleven free-text `AdditionalData` fields map one to one onto `@Field1` through
            // `@Field11`.
            db.AddInParameter(dbCommand, "@Field1", DbType.String, Case.AdditionalData.Field1);
            db.AddInParameter(dbCommand, "@Field2", DbType.String, Case.AdditionalData.Field2);
            db.AddInParameter(dbCommand, "@Field3", DbType.String, Case.AdditionalData.Field3);
            db.AddInParameter(dbCommand, "@Field4", DbType.String, Case.AdditionalData.Field4);
            db.AddInParameter(dbCommand, "@Field5", DbType.String, Case.AdditionalData.Field5);
            db.AddInParameter(dbCommand, "@Field6", DbType.String, Case.AdditionalData.Field6);
            db.AddInParameter(dbCommand, "@Field7", DbType.String, Case.AdditionalData.Field7);
            db.AddInParameter(dbCommand, "@Field8", DbType.String, Case.AdditionalData.Field8);
            db.AddInParameter(dbCommand, "@Field9", DbType.String, Case.AdditionalData.Field9);
            db.AddInParameter(dbCommand, "@Field10", DbType.String, Case.AdditionalData.Field10);
            db.AddInParameter(dbCommand, "@Field11", DbType.String, Case.AdditionalData.Field11);
            db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);

            // Acciones Judiciales
            SPAddInParameter(db, dbCommand, "@IDKLCaseActionAnalisys", Case.IDKLCaseActionAnalisys);
            SPAddInParameter(db, dbCommand, "@IDKLCaseReason", Case.IDKLCaseReason);
            SPAddInParameter(db, dbCommand, "@IDKLCaseResponsability", Case.IDKLCaseResponsability);

            // This same branch appears after every command: with a transaction the command is
            // enlisted in it, and without one it runs on its own.
            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);

            #endregion

            #region CaseCourt

            // `dbCommand` is reused for a new command, so the previous command's parameters do not
            // carry over. Court data is keyed by `Case.IDKLCase`.
            dbCommand = db.GetStoredProcCommand("spCaseCourtUpdate");

            db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, Case.IDKLCase);
            db.AddInParameter(dbCommand, "@CaseNumber", DbType.String, Case.CaseCourt.CaseNumber);
            db.AddInParameter(dbCommand, "@DateEntranceCourt", DbType.DateTime, Case.CaseCourt.DateEntranceCourt);
            db.AddInParameter(dbCommand, "@CourtUnit", DbType.String, Case.CaseCourt.CourtUnit);
            db.AddInParameter(dbCommand, "@DistributionDate", DbType.DateTime, Case.CaseCourt.DistributionDate);
            db.AddInParameter(dbCommand, "@CitationDate", DbType.DateTime, Case.CaseCourt.CitationDate);
            db.AddInParameter(dbCommand, "@CaseValue", DbType.Decimal, Case.CaseCourt.CaseValue);
            db.AddInParameter(dbCommand, "@Currency", DbType.String, Case.CaseCourt.Currency);
            db.AddInParameter(dbCommand, "@Notes", DbType.String, Case.CaseCourt.Notes);
            db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);

            SPAddInParameter(db, dbCommand, "@Judgment", Case.CaseCourt.Judgment);
            SPAddInParameter(db, dbCommand, "@Section", Case.CaseCourt.Section);
            SPAddInParameter(db, dbCommand, "@Tipstaff", Case.CaseCourt.Tipstaff);
            // `RequestedValue` is typed as Decimal, while `InterestValue` goes through
            // `SPAddInParameter` without a type.
            db.AddInParameter(dbCommand, "@RequestedValue", DbType.Decimal, Case.CaseCourt.RequestedValue);
            SPAddInParameter(db, dbCommand, "@InterestValue", Case.CaseCourt.InterestValue);




            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);

            #endregion

            #region CaseParty
            // The ten party updates all take the same `db`, `dbTransaction`, `Case.CasePlayers`
            // and `IDUser`, so they share the caller's transaction, if one was given.
            UpdateCasePlayersCustomers(db, dbTransaction, Case.CasePlayers, IDUser);
            UpdateCasePlayersVersusRepresentation(db, dbTransaction, Case.CasePlayers, IDUser);
            UpdateCasePlayersVersus(db, dbTransaction, Case.CasePlayers, IDUser);
            UpdateCasePlayersCourtHouse(db, dbTransaction, Case.CasePlayers, IDUser);
            UpdateCasePlayersWitness(db, dbTransaction, Case.CasePlayers, IDUser);
            UpdateCasePlayersExperts(db, dbTransaction, Case.CasePlayers, IDUser);
            UpdateCasePlayersJudges(db, dbTransaction, Case.CasePlayers, IDUser);
            UpdateCasePlayersOthers(db, dbTransaction, Case.CasePlayers, IDUser);
            UpdateCasePlayersTeam(db, dbTransaction, Case.CasePlayers, IDUser);
            UpdateCasePlayersVersusRepresentationVersus(db, dbTransaction, Case.CasePlayers, IDUser);
            #endregion

            #region CaseSentence

            // The procedure name says it updates or inserts the sentence row. It is keyed by
            // `@IDKLCase` and carries its own `@IDKLCaseQuality` separate from the case's.
            dbCommand = db.GetStoredProcCommand("spCaseSentenceUpdateInsert");

            db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, Case.IDKLCase);
            db.AddInParameter(dbCommand, "@AssociatedFile", DbType.String, Case.Sentence.AssociatedFile);
            db.AddInParameter(dbCommand, "@Date", DbType.DateTime, Case.Sentence.Date);
            db.AddInParameter(dbCommand, "@IDKLCaseQuality", DbType.Int32, Case.Sentence.IDKLCaseQuality);
            SPAddInParameter(db, dbCommand, "@IDKLSentenceResult", Case.Sentence.IDKLSentenceResult);
            db.AddInParameter(dbCommand, "@Notes", DbType.String, Case.Sentence.Notes);
            db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);

            db.AddInParameter(dbCommand, "@DoomValue", DbType.Decimal, Case.Sentence.DoomValue);
            db.AddInParameter(dbCommand, "@Currency", DbType.String, Case.Sentence.Currency);
            SPAddInParameter(db, dbCommand, "@InterestValue", Case.Sentence.InterestValue);
            SPAddInParameter(db, dbCommand, "@Total", Case.Sentence.Total);
            SPAddInParameter(db, dbCommand, "@CauseValueGains", Case.Sentence.CauseValueGains);

            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);

            #endregion

            #region CaseIncident
            
            // Every incident value, the case key included, is added with `SPAddInParameter`. The
            // audit user here comes from `KLCaseIncident.ModifiedByUser`, not from the `IDUser`
            // argument.
            dbCommand = db.GetStoredProcCommand("spKLCaseIncidentUpdate");

            SPAddInParameter(db, dbCommand, "@IDKLCase", Case.IDKLCase);
            SPAddInParameter(db, dbCommand, "@IDKLCategoryIncident", Case.KLCaseIncident.IDKLCategoryIncident);
            SPAddInParameter(db, dbCommand, "@ContainerInternalRef", Case.KLCaseIncident.ContainerInternalRef);
            SPAddInParameter(db, dbCommand, "@DateDamage", Case.KLCaseIncident.DateDamage);
            SPAddInParameter(db, dbCommand, "@AmountClaimed", Case.KLCaseIncident.AmountClaimed);
            SPAddInParameter(db, dbCommand, "@AmountBilled", Case.KLCaseIncident.AmountBilled);
            SPAddInParameter(db, dbCommand, "@AmountPaid", Case.KLCaseIncident.AmountPaid);
            SPAddInParameter(db, dbCommand, "@ParticipationInsurance", Case.KLCaseIncident.ParticipationInsurance);
            SPAddInParameter(db, dbCommand, "@PolicyType", Case.KLCaseIncident.PolicyType);
            SPAddInParameter(db, dbCommand, "@PolicyNumber", Case.KLCaseIncident.PolicyNumber);
            SPAddInParameter(db, dbCommand, "@CaseNumberInsurance", Case.KLCaseIncident.CaseNumberInsurance);
            SPAddInParameter(db, dbCommand, "@Franchise", Case.KLCaseIncident.Franchise);
            SPAddInParameter(db, dbCommand, "@Refund", Case.KLCaseIncident.Refund);
            SPAddInParameter(db, dbCommand, "@Examination", Case.KLCaseIncident.Examination);
            SPAddInParameter(db, dbCommand, "@ExaminationDate", Case.KLCaseIncident.ExaminationDate);
            SPAddInParameter(db, dbCommand, "@Notes", Case.KLCaseIncident.Notes);
            SPAddInParameter(db, dbCommand, "@ModifiedByUser", Case.KLCaseIncident.ModifiedByUser);

            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);        

            #endregion

            #region CaseExpropriation
            
            // Expropriation values follow the same pattern, with the modifying user taken from the
            // child object.
            dbCommand = db.GetStoredProcCommand("spKLCaseExpropriationUpdate");

            SPAddInParameter(db, dbCommand, "@IDKLCase", Case.IDKLCase);
            SPAddInParameter(db, dbCommand, "@Enterprise", Case.KLCaseExpropriation.Enterprise);
            SPAddInParameter(db, dbCommand, "@Parcel", Case.KLCaseExpropriation.Parcel);
            SPAddInParameter(db, dbCommand, "@ArbitrationValue", Case.KLCaseExpropriation.ArbitrationValue);
            SPAddInParameter(db, dbCommand, "@ExpropriatedValue", Case.KLCaseExpropriation.ExpropriatedValue);
            SPAddInParameter(db, dbCommand, "@ExpropriatingValue", Case.KLCaseExpropriation.ExpropriatingValue);
            SPAddInParameter(db, dbCommand, "@ExpertValue", Case.KLCaseExpropriation.ExpertValue);
            SPAddInParameter(db, dbCommand, "@ProjectValue", Case.KLCaseExpropriation.ProjectValue);
            SPAddInParameter(db, dbCommand, "@TransactionValue", Case.KLCaseExpropriation.TransactionValue);
            SPAddInParameter(db, dbCommand, "@ModifiedByUser", Case.KLCaseExpropriation.ModifiedByUser);

            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);

            #endregion

            #region CaseTSA

            // The TSA row needs only the case key, the TSA ID, the amount and the modifying user.
            dbCommand = db.GetStoredProcCommand("spKLCaseTSAUpdate");

            SPAddInParameter(db, dbCommand, "@IDKLCase", Case.IDKLCase);
            SPAddInParameter(db, dbCommand, "@IDTSA", Case.KLCaseTSA.IDTSA);
            SPAddInParameter(db, dbCommand, "@Amount", Case.KLCaseTSA.Amount);
            SPAddInParameter(db, dbCommand, "@ModifiedByUser", Case.KLCaseTSA.ModifiedByUser);

            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);

            #endregion

            #region CaseOutsourcing

            // The outsourcing rows are touched only when `Team.Outsourcing` is true. When it is
            // false, nothing is inserted, updated or deleted, and any existing rows stay as they
            // are. `KLCaseOutsourcing` holds the edited list and `KLCaseOutsourcingMaster` the
            // list as loaded; both must be non-null on this path.
            if (Case.Team.Outsourcing)
            {
                #region Insert

                // A row counts as new when its `IDKLCaseOutsourcing` is 0. Inserts run before the
                // update and delete lists are built, so by the time those lists are computed, the
                // new rows already carry their database IDs.
                List<objKLCaseOutsourcing> plCaseOutsourcingAdd
                    = Case.KLCaseOutsourcing.Where(c => c.IDKLCaseOutsourcing == 0).ToList();

                foreach (objKLCaseOutsourcing caseOutSourcing in plCaseOutsourcingAdd)
                {
                    // Stamps the parent case ID onto the object itself, so the inserted row and
                    // the in-memory object agree.
                    caseOutSourcing.IDKLCase = Case.IDKLCase;

                    dbCommand = db.GetStoredProcCommand("spKLCaseOutsourcingInsert");

                    SPAddInParameter(db, dbCommand, "@IDKLCase", caseOutSourcing.IDKLCase);
                    SPAddInParameter(db, dbCommand, "@IDOutsourcingStatus", caseOutSourcing.IDOutsourcingStatus);
                    SPAddInParameter(db, dbCommand, "@IDDocument", caseOutSourcing.IDDocument);
                    SPAddInParameter(db, dbCommand, "@Date", caseOutSourcing.Date);
                    SPAddInParameter(db, dbCommand, "@Description", caseOutSourcing.Description);
                    SPAddInParameter(db, dbCommand, "@Total", caseOutSourcing.Total);
                    SPAddInParameter(db, dbCommand, "@TotalPaid", caseOutSourcing.TotalPaid);
                    SPAddInParameter(db, dbCommand, "@CreatedByUser", caseOutSourcing.CreatedByUser);

                    // `ExecuteScalar` returns the new key, and it is written back onto the object
                    // through `Converter.ToInt`. The caller's list therefore holds real IDs after
                    // the call. `CreatedByUser` comes from the row, not from `IDUser`.
                    if (dbTransaction != null)
                        caseOutSourcing.IDKLCaseOutsourcing = Converter.ToInt
                            (db.ExecuteScalar(dbCommand, dbTransaction));
                    else
                        caseOutSourcing.IDKLCaseOutsourcing = Converter.ToInt(db.ExecuteScalar(dbCommand));
                }

                #endregion

                #region Update

                // Updates only the rows whose ID also appears in the master list. Example: master
                // IDs {5, 7} and current rows {5, new}; the new row is inserted first (say it
                // becomes 9), and the update list is then {5}.
                List<objKLCaseOutsourcing> plCaseOutsourcingChg = 
                    Case.KLCaseOutsourcing.Where(
                        c => (Case.KLCaseOutsourcingMaster.Any(
                            d => c.IDKLCaseOutsourcing == d.IDKLCaseOutsourcing))).ToList();

                foreach (objKLCaseOutsourcing caseOutSourcing in plCaseOutsourcingChg)
                {
                    dbCommand = db.GetStoredProcCommand("spKLCaseOutsourcingUpdate");

                    SPAddInParameter(db, dbCommand, "@IDKLCaseOutsourcing", caseOutSourcing.IDKLCaseOutsourcing);
                    SPAddInParameter(db, dbCommand, "@IDKLCase", caseOutSourcing.IDKLCase);
                    SPAddInParameter(db, dbCommand, "@IDOutsourcingStatus", caseOutSourcing.IDOutsourcingStatus);
                    SPAddInParameter(db, dbCommand, "@IDDocument", caseOutSourcing.IDDocument);
                    SPAddInParameter(db, dbCommand, "@Date", caseOutSourcing.Date);
                    SPAddInParameter(db, dbCommand, "@Description", caseOutSourcing.Description);
                    SPAddInParameter(db, dbCommand, "@Total", caseOutSourcing.Total);
                    SPAddInParameter(db, dbCommand, "@TotalPaid", caseOutSourcing.TotalPaid);
                    SPAddInParameter(db, dbCommand, "@ModifiedByUser", caseOutSourcing.ModifiedByUser);                     

                    if (dbTransaction != null)
                        db.ExecuteNonQuery(dbCommand, dbTransaction);
                    else
                        db.ExecuteNonQuery(dbCommand);
                }
                #endregion

                #region Delete

                // Deletes the master rows that no longer appear in the current list. Continuing
                // the example, master {5, 7} against current {5, 9} deletes 7 and leaves 5 alone.
                List<objKLCaseOutsourcing> plCaseOutsourcingDel =
                    Case.KLCaseOutsourcingMaster.Where(
                        c => !(Case.KLCaseOutsourcing.Any(
                            d => d.IDKLCaseOutsourcing == c.IDKLCaseOutsourcing))).ToList();

                foreach (objKLCaseOutsourcing caseOutSourcing in plCaseOutsourcingDel)
                {
                    // An attached file is removed only when `File` is set and has a positive
                    // `IDFile`, and this happens before the outsourcing row itself is deleted.
                    // `FileDataAccess.Delete` receives only the file ID, neither `db` nor
                    // `dbTransaction`.
                    if (caseOutSourcing.File != null && caseOutSourcing.File.IDFile > 0)
                        FileDataAccess.Delete(caseOutSourcing.File.IDFile);

                    dbCommand = db.GetStoredProcCommand("spKLCaseOutsourcingDelete");

                    SPAddInParameter(db, dbCommand, "@IDKLCaseOutsourcing", caseOutSourcing.IDKLCaseOutsourcing);

                    if (dbTransaction != null)
                        db.ExecuteNonQuery(dbCommand, dbTransaction);
                    else
                        db.ExecuteNonQuery(dbCommand);
                }

                #endregion
            }

            #endregion
        }


        /// <summary>
        /// Forwards to the `Database` and transaction overload with the `_dbOBROTRA` connection and
        /// no transaction, and returns the `objCase` that overload produces.
        /// </summary>
        public static objCase InsertCase(objCase Case, int IDUser)
        {
            return InsertCase(_dbOBROTRA, null, Case, IDUser);
        }
    }
}
