/*
 * Inserts a new legal case and its dependent records through a chain of stored procedures, and
 * also holds two law-area helpers. InsertCase first runs spCaseInsert and reads back the generated
 * IDKLCase. It then stamps that id, and where missing the case folder, onto each player collection
 * before passing CasePlayers to the UpdateCasePlayers methods. Last it writes court, sentence,
 * incident, expropriation and TSA rows and, for outsourced cases, outsourcing rows, all keyed by
 * the same id. Each command built here runs inside dbTransaction when one is given and on its own
 * otherwise, so the caller decides whether the chain is atomic. GetListKLLawArea reads all law
 * areas with a usage flag, and UpdateLawArea forwards a list to an overload using the class's
 * default database.
 */
#region

using System;
using System.Data;
using System.Data.Common;
using System.Text;
using OBROTRA.BusinessObjects.Case;
using OBROTRA.Util;
using Microsoft.Practices.EnterpriseLibrary.Data;

#endregion

namespace OBROTRA.DataAccess.Case
{
    public partial class CaseDataAccess : BaseDataAccess
    {
        #region INSERT

        /// <summary>
        /// Insert CASE
        /// </summary>
        public static objCase InsertCase(Database db, DbTransaction dbTransaction, objCase Case, int IDUser)
        {
            // The main case row goes first because every later command in this method is keyed by
            // the IDKLCase it produces. CaseStatus, Team, Alerts and AdditionalData are
            // dereferenced without checks, so a null one throws NullReferenceException while
            // parameters are built, before anything is executed.
            DbCommand dbCommand = db.GetStoredProcCommand("spCaseInsert");
            // The incoming IDKLCase is sent as a parameter, but the id used afterwards is the one
            // the procedure returns in its result set.
            db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, Case.IDKLCase);
            db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, Case.IDKLFolder);
            db.AddInParameter(dbCommand, "@IDWCaseStatus", DbType.Int32, Case.CaseStatus.IDWObjectStatusType);
            db.AddInParameter(dbCommand, "@IDKLCaseQuality", DbType.Int32, Case.IDKLCaseQuality);
            db.AddInParameter(dbCommand, "@IDKLCaseParent", DbType.Int32, Case.IDKLCaseParent);
            db.AddInParameter(dbCommand, "@InternalReference", DbType.String, Case.InternalReference);
            db.AddInParameter(dbCommand, "@ClientReference", DbType.String, Case.ClientReference);
            db.AddInParameter(dbCommand, "@Description", DbType.String, Case.Description);
            db.AddInParameter(dbCommand, "@IDKLCaseType", DbType.Int32, Case.IDKLCaseType);
            db.AddInParameter(dbCommand, "@IDKLDepartment", DbType.Int32, Case.IDKLDepartment);
            db.AddInParameter(dbCommand, "@IDKLLawArea", DbType.Int32, Case.IDKLLawArea);
            // Some values go through SPAddInParameter instead of db.AddInParameter with an
            // explicit DbType; that helper takes only the name and value, so the parameter type is
            // left to it.
            SPAddInParameter(db, dbCommand, "@IDKLClientPosition", Case.IDKLClientPosition);
            SPAddInParameter(db, dbCommand, "@IDKLClientPositionVersus", Case.IDKLClientPositionVersus);
            db.AddInParameter(dbCommand, "@SuccessProbability", DbType.Int32, Case.SuccessProbability);
            db.AddInParameter(dbCommand, "@OpenDate", DbType.DateTime, Case.OpenDate);
            db.AddInParameter(dbCommand, "@CloseDate", DbType.DateTime, Case.CloseDate);
            // The Team values fill @IDManager, @Outsourcing and @OutsourcingEntity; the same
            // Team.Outsourcing flag later decides whether outsourcing rows are written at the end
            // of the method.
            db.AddInParameter(dbCommand, "@IDManager", DbType.Int32, Case.Team.IDManager);
            db.AddInParameter(dbCommand, "@Outsourcing", DbType.Boolean, Case.Team.Outsourcing);
            db.AddInParameter(dbCommand, "@OutsourcingEntity", DbType.Int32, Case.Team.OutsourcingEntity);
            db.AddInParameter(dbCommand, "@IDKLLocalization", DbType.Int32, Case.IDKLLocalization);
            db.AddInParameter(dbCommand, "@ConclusionNotes", DbType.String, Case.ConclusionNotes);
            db.AddInParameter(dbCommand, "@CaseSequentialNumber", DbType.Int32, Case.CaseSequentialNumber);
            SPAddInParameter(db, dbCommand, "@StatusDate", Case.CaseStatus.StatusDate);
            SPAddInParameter(db, dbCommand, "@Reason", Case.CaseStatus.Reason);
            db.AddInParameter(dbCommand, "@PrescriptionAlert", DbType.Boolean, Case.Alerts.PrescriptionAlert);
            db.AddInParameter(dbCommand, "@PrescriptionAlertValue", DbType.Int32, Case.Alerts.PrescriptionAlertValue);
            db.AddInParameter(dbCommand, "@PrescriptionDate", DbType.DateTime, Case.Alerts.PrescriptionDate);
            SPAddInParameter(db, dbCommand, "@AlertStatusChange", Case.Alerts.AlertStatusChange);
            SPAddInParameter(db, dbCommand, "@AlertStatusChangeType", Case.Alerts.AlertStatusChangeType);
            SPAddInParameter(db, dbCommand, "@AlertChangeRiskValue", Case.Alerts.AlertChangeRiskValue);
            SPAddInParameter(db, dbCommand, "@AlertChangeRiskValueType", Case.Alerts.AlertChangeRiskValueType);
            // The eleven AdditionalData fields map one to one onto @Field1 to @Field11, all sent
            // as strings.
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
            // IDUser is the acting user and goes to every insert here that takes @IDUser; the
            // incident, expropriation, TSA and outsourcing inserts instead take CreatedByUser from
            // their own objects.
            db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);
            SPAddInParameter(db, dbCommand, "@IDKLCaseActionAnalisys", Case.IDKLCaseActionAnalisys);
            SPAddInParameter(db, dbCommand, "@TextToReplaceCaseNrOnFolder", Case.TextToReplaceCaseNrOnFolder);
            SPAddInParameter(db, dbCommand, "@OriginalCaseNrOnFolderKey", Case.OriginalCaseNrOnFolderKey);
            SPAddInParameter(db, dbCommand, "@IDKLCaseReason", Case.IDKLCaseReason);
            SPAddInParameter(db, dbCommand, "@IDKLCaseResponsability", Case.IDKLCaseResponsability);

            // The reader overload is chosen by whether a transaction was supplied, and the using
            // block closes the reader before any further command runs on the same connection or
            // transaction.
            using (IDataReader reader = dbTransaction != null ? db.ExecuteReader(dbCommand, dbTransaction) : db.ExecuteReader(dbCommand))
            {
                // Each row read overwrites Case.IDKLCase, so with several rows the last one wins,
                // and with no rows the id passed in is kept and reused by every following insert.
                // Example: one row with IDKLCase 57 makes all later commands use 57.
                while (reader.Read())
                {
                    // Preenche o IDKLCase que deve ser gerado pela stored procedure
                    Case.IDKLCase = reader.GetInt32(reader.GetOrdinal("IDKLCase"));
                }
            }

            #region Insert CaseCourt
            {
                // A court row is inserted for every new case, even when CaseCourt holds no data,
                // and CaseCourt itself must be non-null since its fields are read directly.
                DbCommand dbCommandSentenceCourt = db.GetStoredProcCommand("spCaseCourtInsert");
                db.AddInParameter(dbCommandSentenceCourt, "@IDKLCase", DbType.Int32, Case.IDKLCase);
                db.AddInParameter(dbCommandSentenceCourt, "@CaseNumber", DbType.String, Case.CaseCourt.CaseNumber);
                db.AddInParameter(dbCommandSentenceCourt, "@DateEntranceCourt", DbType.DateTime, Case.CaseCourt.DateEntranceCourt);
                db.AddInParameter(dbCommandSentenceCourt, "@CourtUnit", DbType.String, Case.CaseCourt.CourtUnit);
                db.AddInParameter(dbCommandSentenceCourt, "@DistributionDate", DbType.DateTime, Case.CaseCourt.DistributionDate);
                db.AddInParameter(dbCommandSentenceCourt, "@CitationDate", DbType.DateTime, Case.CaseCourt.CitationDate);
                db.AddInParameter(dbCommandSentenceCourt, "@CaseValue", DbType.Decimal, Case.CaseCourt.CaseValue);
                db.AddInParameter(dbCommandSentenceCourt, "@Currency", DbType.String, Case.CaseCourt.Currency);
                db.AddInParameter(dbCommandSentenceCourt, "@Notes", DbType.String, Case.CaseCourt.Notes);
                db.AddInParameter(dbCommandSentenceCourt, "@IDUser", DbType.Int32, IDUser);
                SPAddInParameter(db, dbCommandSentenceCourt, "@Judgment", Case.CaseCourt.Judgment);
                SPAddInParameter(db, dbCommandSentenceCourt, "@Section", Case.CaseCourt.Section);
                SPAddInParameter(db, dbCommandSentenceCourt, "@Tipstaff", Case.CaseCourt.Tipstaff);
                SPAddInParameter(db, dbCommandSentenceCourt, "@RequestedValue", Case.CaseCourt.RequestedValue);
                SPAddInParameter(db, dbCommandSentenceCourt, "@InterestValue", Case.CaseCourt.InterestValue);

                // Without a transaction this insert commits by itself, so if a later step throws,
                // the case and court rows stay stored.
                if (dbTransaction != null)
                    db.ExecuteNonQuery(dbCommandSentenceCourt, dbTransaction);
                else
                    db.ExecuteNonQuery(dbCommandSentenceCourt);

            }
            #endregion

            #region Case Player CaseCustomers = 1, CaseVersusRepresentation = 2, CaseVersus = 3, CaseCourtHouse = 4,
            //                    CaseWitness = 5, CaseExperts = 6, CaseJudge = 7, CaseOthers = 8

            #region Primeiro associar o caso aos players novos
            foreach (var customer in Case.CasePlayers.CaseCustomers)
            {
                //Associa ao caso
                customer.IDKLCase.Add(Case.IDKLCase);
                // A customer's IDKLCase is a collection, so the new case is appended and earlier
                // links stay. Players whose folder id is zero or negative take the case's folder,
                // but only when that folder is above zero; a null case folder fails the > 0 test
                // and leaves the player unchanged. Example: customer folder 0 with case folder 12
                // becomes 12.
                if (customer.IDKLFolder <= 0)
                    if (Case.IDKLFolder > 0 && Case.IDKLFolder != null) //Caso o client ainda não exista for associado folder ao player 
                        customer.IDKLFolder = Case.IDKLFolder.Value;

            }

            // Customers marked as deleted get the new id in their iIDCase field; nothing else on
            // them is changed here.
            foreach (var customer in Case.CasePlayers.DeletedPlayers.DeletedCaseCustomers)
            {
                //Associa ao caso
                customer.iIDCase = Case.IDKLCase;

            }

            // Versus representation, versus, witness, expert, judge, other and team players follow
            // one pattern: the case id is assigned outright and the folder is filled only when the
            // player has none above zero. Each collection is iterated directly, so a null one
            // would throw.
            foreach (var caseVersusRepresentation in Case.CasePlayers.CaseVersusRepresentation)
            {
                caseVersusRepresentation.IDKLCase = Case.IDKLCase;
                if (caseVersusRepresentation.IDKLFolder <= 0)
                    if (Case.IDKLFolder > 0 && Case.IDKLFolder != null) //Caso o caseVersusRepresentation ainda não exista for associado folder ao player 
                        caseVersusRepresentation.IDKLFolder = Case.IDKLFolder.Value;
            }

            foreach (var caseVersus in Case.CasePlayers.CaseVersus)
            {
                caseVersus.IDKLCase = Case.IDKLCase;
                if (caseVersus.IDKLFolder <= 0)
                    if (Case.IDKLFolder > 0 && Case.IDKLFolder != null) //Caso o caseVersus ainda não exista for associado folder ao player 
                        caseVersus.IDKLFolder = Case.IDKLFolder.Value;
            }

            // Court houses differ: whenever the case folder has any value, it replaces the
            // player's folder even if one is already set, and a zero or negative case folder is
            // copied as well.
            foreach (var caseCourtHouse in Case.CasePlayers.CaseCourtHouse)
            {
                caseCourtHouse.IDKLCase = Case.IDKLCase;
                if (Case.IDKLFolder.HasValue)
                    caseCourtHouse.IDKLFolder = Case.IDKLFolder.Value;
            }

            foreach (var caseWitness in Case.CasePlayers.CaseWitness)
            {
                caseWitness.IDKLCase = Case.IDKLCase;
                if (caseWitness.IDKLFolder <= 0)
                    if (Case.IDKLFolder > 0 && Case.IDKLFolder != null) //Caso o caseWitness ainda não exista for associado folder ao player 
                        caseWitness.IDKLFolder = Case.IDKLFolder.Value;
            }

            foreach (var caseExperts in Case.CasePlayers.CaseExperts)
            {
                caseExperts.IDKLCase = Case.IDKLCase;
                if (caseExperts.IDKLFolder <= 0)
                    if (Case.IDKLFolder > 0 && Case.IDKLFolder != null) //Caso o caseExperts ainda não exista for associado folder ao player 
                        caseExperts.IDKLFolder = Case.IDKLFolder.Value;
            }

            foreach (var caseJudge in Case.CasePlayers.CaseJudge)
            {
                caseJudge.IDKLCase = Case.IDKLCase;
                if (caseJudge.IDKLFolder <= 0)
                    if (Case.IDKLFolder > 0 && Case.IDKLFolder != null) //Caso o caseJudge ainda não exista for associado folder ao player 
                        caseJudge.IDKLFolder = Case.IDKLFolder.Value;
            }

            foreach (var caseOthers in Case.CasePlayers.CaseOthers)
            {
                caseOthers.IDKLCase = Case.IDKLCase;
                if (caseOthers.IDKLFolder <= 0)
                    if (Case.IDKLFolder > 0 && Case.IDKLFolder != null) //Caso o caseOthers ainda não exista for associado folder ao player 
                        caseOthers.IDKLFolder = Case.IDKLFolder.Value;
            }

            // Team members are stamped the same way, so the team update below sees the new case
            // id.
            foreach (var caseTeam in Case.CasePlayers.CaseTeam)
            {
                caseTeam.IDKLCase = Case.IDKLCase;
                if (caseTeam.IDKLFolder <= 0)
                    if (Case.IDKLFolder > 0 && Case.IDKLFolder != null) //Caso o caseTeam ainda não exista for associado folder ao player 
                        caseTeam.IDKLFolder = Case.IDKLFolder.Value;
            }
            #endregion

            #region Gravar na base de dados
            // The stamping loops must finish before these calls, because each receives the whole
            // CasePlayers object and the ids set above are what tie the players to the new case.
            // All ten calls get the caller's transaction argument.
            UpdateCasePlayersCustomers(db, dbTransaction, Case.CasePlayers, IDUser);
            UpdateCasePlayersVersusRepresentation(db, dbTransaction, Case.CasePlayers, IDUser);
            UpdateCasePlayersVersus(db, dbTransaction, Case.CasePlayers, IDUser);
            UpdateCasePlayersCourtHouse(db, dbTransaction, Case.CasePlayers, IDUser);
            UpdateCasePlayersWitness(db, dbTransaction, Case.CasePlayers, IDUser);
            UpdateCasePlayersExperts(db, dbTransaction, Case.CasePlayers, IDUser);
            UpdateCasePlayersJudges(db, dbTransaction, Case.CasePlayers, IDUser);
            UpdateCasePlayersOthers(db, dbTransaction, Case.CasePlayers, IDUser);
            UpdateCasePlayersVersusRepresentationVersus(db, dbTransaction, Case.CasePlayers, IDUser);
            UpdateCasePlayersTeam(db, dbTransaction, Case.CasePlayers, IDUser);
            #endregion
            #endregion

            #region Inserir Sentença Caso
            {
                // A sentence row is written for each new case regardless of its content; Sentence
                // must be non-null because its fields are read without a check.
                DbCommand sentenceResult = db.GetStoredProcCommand("spCaseSentenceUpdateInsert");
                db.AddInParameter(sentenceResult, "@IDKLCase", DbType.Int32, Case.IDKLCase);
                db.AddInParameter(sentenceResult, "@AssociatedFile", DbType.String, Case.Sentence.AssociatedFile);
                db.AddInParameter(sentenceResult, "@Date", DbType.DateTime, Case.Sentence.Date);

                db.AddInParameter(sentenceResult, "@IDKLCaseQuality", DbType.Int32, Case.Sentence.IDKLCaseQuality);
                db.AddInParameter(sentenceResult, "@IDKLSentenceResult", DbType.Int32, Case.Sentence.IDKLSentenceResult);
                db.AddInParameter(sentenceResult, "@Notes", DbType.String, Case.Sentence.Notes);
                db.AddInParameter(sentenceResult, "@IDUser", DbType.Int32, IDUser);
                db.AddInParameter(sentenceResult, "@DoomValue", DbType.Decimal, Case.Sentence.DoomValue);
                db.AddInParameter(sentenceResult, "@Currency", DbType.String, Case.Sentence.Currency);
                SPAddInParameter(db, sentenceResult, "@InterestValue", Case.Sentence.InterestValue);
                SPAddInParameter(db, sentenceResult, "@Total", Case.Sentence.Total);
                SPAddInParameter(db, sentenceResult, "@CauseValueGains", Case.Sentence.CauseValueGains);

                if (dbTransaction != null) db.ExecuteNonQuery(sentenceResult, dbTransaction);
                else db.ExecuteNonQuery(sentenceResult);
            }
            #endregion

            #region Inserir a infomação do Caso
            {
                // The incident, expropriation and TSA blocks pass every value, the case id
                // included, through SPAddInParameter and execute their procedure once per case,
                // reading the nested object without a null check.
                DbCommand dbCommandIncident = db.GetStoredProcCommand("spKLCaseIncidentInsert");
                SPAddInParameter(db, dbCommandIncident, "@IDKLCase", Case.IDKLCase);
                SPAddInParameter(db, dbCommandIncident, "@IDKLCategoryIncident", Case.KLCaseIncident.IDKLCategoryIncident);
                SPAddInParameter(db, dbCommandIncident, "@ContainerInternalRef", Case.KLCaseIncident.ContainerInternalRef);
                SPAddInParameter(db, dbCommandIncident, "@DateDamage", Case.KLCaseIncident.DateDamage);
                SPAddInParameter(db, dbCommandIncident, "@AmountClaimed", Case.KLCaseIncident.AmountClaimed);
                SPAddInParameter(db, dbCommandIncident, "@AmountBilled", Case.KLCaseIncident.AmountBilled);
                SPAddInParameter(db, dbCommandIncident, "@AmountPaid", Case.KLCaseIncident.AmountPaid);
                SPAddInParameter(db, dbCommandIncident, "@ParticipationInsurance", Case.KLCaseIncident.ParticipationInsurance);
                SPAddInParameter(db, dbCommandIncident, "@PolicyType", Case.KLCaseIncident.PolicyType);
                SPAddInParameter(db, dbCommandIncident, "@PolicyNumber", Case.KLCaseIncident.PolicyNumber);
                SPAddInParameter(db, dbCommandIncident, "@CaseNumberInsurance", Case.KLCaseIncident.CaseNumberInsurance);
                SPAddInParameter(db, dbCommandIncident, "@Franchise", Case.KLCaseIncident.Franchise);
                SPAddInParameter(db, dbCommandIncident, "@Refund", Case.KLCaseIncident.Refund);
                SPAddInParameter(db, dbCommandIncident, "@Examination", Case.KLCaseIncident.Examination);
                SPAddInParameter(db, dbCommandIncident, "@ExaminationDate", Case.KLCaseIncident.ExaminationDate);
                SPAddInParameter(db, dbCommandIncident, "@Notes", Case.KLCaseIncident.Notes);
                SPAddInParameter(db, dbCommandIncident, "@CreatedByUser", Case.KLCaseIncident.CreatedByUser);

                // As with the other blocks, the transaction argument alone picks the overload, so
                // this step joins the caller's transaction or commits on its own.
                if (dbTransaction != null) db.ExecuteNonQuery(dbCommandIncident, dbTransaction);
                else db.ExecuteNonQuery(dbCommandIncident);
            }
            #endregion

            #region Inserir Expropriação associado ao caso
            {
                // Expropriation values come from Case.KLCaseExpropriation, keyed by the case id
                // set from the first result set.
                DbCommand dbCommandExpropriation = db.GetStoredProcCommand("spKLCaseExpropriationInsert");
                SPAddInParameter(db, dbCommandExpropriation, "@IDKLCase", Case.IDKLCase);
                SPAddInParameter(db, dbCommandExpropriation, "@Enterprise", Case.KLCaseExpropriation.Enterprise);
                SPAddInParameter(db, dbCommandExpropriation, "@Parcel", Case.KLCaseExpropriation.Parcel);
                SPAddInParameter(db, dbCommandExpropriation, "@ArbitrationValue", Case.KLCaseExpropriation.ArbitrationValue);
                SPAddInParameter(db, dbCommandExpropriation, "@ExpropriatedValue", Case.KLCaseExpropriation.ExpropriatedValue);
                SPAddInParameter(db, dbCommandExpropriation, "@ExpropriatingValue", Case.KLCaseExpropriation.ExpropriatingValue);
                SPAddInParameter(db, dbCommandExpropriation, "@ExpertValue", Case.KLCaseExpropriation.ExpertValue);
                SPAddInParameter(db, dbCommandExpropriation, "@ProjectValue", Case.KLCaseExpropriation.ProjectValue);
                SPAddInParameter(db, dbCommandExpropriation, "@TransactionValue", Case.KLCaseExpropriation.TransactionValue);
                SPAddInParameter(db, dbCommandExpropriation, "@CreatedByUser", Case.KLCaseExpropriation.CreatedByUser);

                if (dbTransaction != null) db.ExecuteNonQuery(dbCommandExpropriation, dbTransaction);
                else db.ExecuteNonQuery(dbCommandExpropriation);
            }
            #endregion

            #region Inserir TSA associado ao caso
            {
                // The TSA insert sends only the TSA id, amount and creator next to the case id.
                DbCommand dbCommandTSA = db.GetStoredProcCommand("spKLCaseTSAInsert");
                SPAddInParameter(db, dbCommandTSA, "@IDKLCase", Case.IDKLCase);
                SPAddInParameter(db, dbCommandTSA, "@IDTSA", Case.KLCaseTSA.IDTSA);
                SPAddInParameter(db, dbCommandTSA, "@Amount", Case.KLCaseTSA.Amount);
                SPAddInParameter(db, dbCommandTSA, "@CreatedByUser", Case.KLCaseTSA.CreatedByUser);

                if (dbTransaction != null) db.ExecuteNonQuery(dbCommandTSA, dbTransaction);
                else db.ExecuteNonQuery(dbCommandTSA);
            }
            #endregion

            #region Inserir KLCaseOutsourcing associado ao caso se o caso for Outsourcing
            // Outsourcing rows are inserted only when Team.Outsourcing is true; otherwise the
            // KLCaseOutsourcing list is ignored, even if it has entries.
            if (Case.Team.Outsourcing)
            {
                // Each record first receives the new case id, which is written back to the object
                // and also sent to the procedure.
                foreach (objKLCaseOutsourcing outsCase in Case.KLCaseOutsourcing)
                {
                    //Depois de guardar o IDKLCase temos de garantir que ele é passada aos registos de Outsourcing que acabaram de ser atualizados ou inseridos
                    outsCase.IDKLCase = Case.IDKLCase;
                    // A fresh command is built per record because parameters accumulate on a
                    // command, and reusing one would add the same names again.
                    DbCommand dbCommandOutsourcing = db.GetStoredProcCommand("spKLCaseOutsourcingInsert");

                    SPAddInParameter(db, dbCommandOutsourcing, "@IDKLCase", outsCase.IDKLCase);
                    SPAddInParameter(db, dbCommandOutsourcing, "@IDOutsourcingStatus", outsCase.IDOutsourcingStatus);
                    SPAddInParameter(db, dbCommandOutsourcing, "@IDDocument", outsCase.IDDocument);
                    SPAddInParameter(db, dbCommandOutsourcing, "@Date", outsCase.Date);
                    SPAddInParameter(db, dbCommandOutsourcing, "@Description", outsCase.Description);
                    SPAddInParameter(db, dbCommandOutsourcing, "@Total", outsCase.Total);
                    SPAddInParameter(db, dbCommandOutsourcing, "@TotalPaid", outsCase.TotalPaid);
                    SPAddInParameter(db, dbCommandOutsourcing, "@CreatedByUser", outsCase.CreatedByUser);

                    // ExecuteScalar returns the first column of the first row the procedure
                    // yields; converted by Converter.ToInt, it becomes the record's
                    // IDKLCaseOutsourcing, so the caller can see the stored ids on the objects.
                    if (dbTransaction != null)
                        outsCase.IDKLCaseOutsourcing = Converter.ToInt(db.ExecuteScalar(dbCommandOutsourcing, dbTransaction));
                    else
                        outsCase.IDKLCaseOutsourcing = Converter.ToInt(db.ExecuteScalar(dbCommandOutsourcing));
                }
            }
            #endregion


            // The same Case instance comes back, now carrying the generated case id, the stamped
            // player ids and folders and any outsourcing ids.
            return Case;
        }

        /// <summary>
        /// Writes the insurer fields of one case through spKLCaseAttributeInsurerSave, keyed by the
        /// idKLCase argument; insurer must be non-null since its fields are read directly, and the
        /// transaction choice matches InsertCase.
        /// </summary>
        private static void SaveInsuranceDate(Database db, DbTransaction dbTransaction, int idKLCase, InsurerFields insurer)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spKLCaseAttributeInsurerSave");
            SPAddInParameter(db, dbCommand, "@IDKLCase", idKLCase);
            SPAddInParameter(db, dbCommand, "@Sinister", insurer.Sinister);
            SPAddInParameter(db, dbCommand, "@SinisterSubNumber", insurer.SinisterSubNumber);
            SPAddInParameter(db, dbCommand, "@SinisterDate", insurer.SinisterDate);
            SPAddInParameter(db, dbCommand, "@IDEntityInsured", insurer.IDEntityInsured);
            SPAddInParameter(db, dbCommand, "@IDEntityInsurer", insurer.IDEntityInsurer);

            if (dbTransaction != null) db.ExecuteNonQuery(dbCommand, dbTransaction);
            else db.ExecuteNonQuery(dbCommand);

        }


        /// <summary>
        /// Loads every law area together with a flag telling whether anything references it,
        /// querying the class's _dbOBROTRA database without a transaction.
        /// </summary>
        public static LawAreaList GetListKLLawArea()
        {
            DataSet ds;
            LawAreaList LawAreaList = new LawAreaList();
            objLawArea LawArea;

            //Obtem os dados para preencher o form     
            StringBuilder SqlSelect = new StringBuilder();
            // IsUsed adds the counts of matching agreements, cases and child areas and casts the
            // sum to bit, which turns zero into false and any positive count into true. The three
            // left joins multiply rows, so the counts grow, but only zero versus nonzero matters.
            // Example: 2 agreements, no cases and 1 child give 2 joined rows, counts 2+0+2=4, cast
            // to 1; an area with no references yields one row of nulls, counts 0, so false.
            SqlSelect.AppendLine(" SELECT la.IDKLLawArea, la.IDKLLawAreaParent, la.Description, la.IDKLCaseQuality, la.IDWObjectType ");
            SqlSelect.AppendLine(" 		, CAST(COUNT(a.IDKLLawArea) ");
            SqlSelect.AppendLine(" 			+ COUNT(c.IDKLLawArea) ");
            SqlSelect.AppendLine(" 			+ COUNT(la2.IDKLLawArea) AS bit) as IsUsed ");
            SqlSelect.AppendLine(" FROM KLLawArea la ");
            SqlSelect.AppendLine(" LEFT JOIN KLAgreement a ON a.IDKLLawArea = la.IDKLLawArea ");
            SqlSelect.AppendLine(" LEFT JOIN KLCase c ON c.IDKLLawArea = la.IDKLLawArea ");
            SqlSelect.AppendLine(" LEFT JOIN KLLawArea la2 ON la2.IDKLLawAreaParent = la.IDKLLawArea ");
            // Every non-aggregated column of the SELECT is listed here, as grouping requires.
            SqlSelect.AppendLine(" GROUP BY la.IDKLLawArea, la.IDKLLawAreaParent, la.Description, la.IDKLCaseQuality ");
            SqlSelect.AppendLine(" 		, la.IDWObjectType ");
            // Rows come sorted by parent id; in SQL Server ascending order, areas with a null
            // parent come first.
            SqlSelect.AppendLine(" ORDER BY IDKLLawAreaParent ");
            // The built text runs as a plain query with no parameters.
            ds = SQLExecuteDataSet(_dbOBROTRA, SqlSelect.ToString());

            // Only the first table of the returned data set is read.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                LawArea = new objLawArea();
                LawArea.IDKLLawArea = (int)dr["IDKLLawArea"];
                // Nullable columns are checked against DBNull before unboxing, since casting
                // DBNull.Value to int would throw.
                if (dr["IDKLLawAreaParent"] == DBNull.Value)
                {
                    LawArea.IDKLLawAreaParent = null;
                }
                else
                {
                    LawArea.IDKLLawAreaParent = new int?((int)dr["IDKLLawAreaParent"]);
                }
                if (dr["IDKLCaseQuality"] == DBNull.Value)
                {
                    LawArea.IDKLCaseQuality = null;
                }
                else
                {
                    LawArea.IDKLCaseQuality = new int?((int)dr["IDKLCaseQuality"]);
                }
                if (dr["IDWObjectType"] == DBNull.Value)
                {
                    LawArea.IDWObjectType = null;
                }
                else
                {
                    LawArea.IDWObjectType = new int?((int)dr["IDWObjectType"]);
                }
                if (dr["IsUsed"] == DBNull.Value)
                {
                    LawArea.IDWObjectType = null;
                }
                else
                {
                    // The bit column produced by the query arrives as a bool and is unboxed
                    // directly.
                    LawArea.IsUsed = (bool)dr["IsUsed"];
                }
                // Description is cast directly, so a DBNull description would throw
                // InvalidCastException and end the whole load.
                LawArea.Description = (string)dr["Description"];
                // Adiciona um item à lista
                LawAreaList.LawArea.Add(LawArea);
            }

            // The list holds one objLawArea per row, in the query's parent order.
            return LawAreaList;
        }

        /// <summary>
        /// Applies the list against the class's default _dbOBROTRA database with a null
        /// transaction, leaving the work and the returned outcome to the four-argument
        /// UpdateLawArea.
        /// </summary>
        public static Boolean UpdateLawArea(LawAreaList LawAreaList, int IDUser)
        {
            return UpdateLawArea(_dbOBROTRA, null, LawAreaList, IDUser);
        }
    }
    #endregion
}
