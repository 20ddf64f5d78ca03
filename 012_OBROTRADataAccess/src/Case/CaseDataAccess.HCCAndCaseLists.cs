/*
 * Static data-access helpers for cases, built on Enterprise Library Database objects, that count,
 * check, list and insert case data. Most public methods come in pairs: one uses the shared
 * _dbOBROTRA and passes it to an overload that takes the Database explicitly. Reads either build
 * inline SQL or call a stored procedure, then hand the command to the base-class SQLExecute
 * helpers or to db.ExecuteDataSet. InsertCaseHCC writes a case and its dependent rows in a fixed
 * order, and every step after the first needs the IDKLCase produced by the first. Each write joins
 * the caller's transaction when one is given.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
//Enterprise Library
using Microsoft.Practices.EnterpriseLibrary.Data;
//My objects
using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.Case;
using System.Collections;

namespace OBROTRA.DataAccess.Case
{
    //**************************************************************************
    //Clas para acesso dados CaseDataAccess
    //**************************************************************************
    public partial class CaseDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Devolve o número de Casos
        /// </summary>
        public static Int32 CountCase(Database db)
        {
            // count(IDKLCase) counts only rows where IDKLCase is not null; SQLExecuteScalar's
            // result is returned directly as the Int32 count.
            string query = "select count(IDKLCase) from KLCase";
            return SQLExecuteScalar(db, query);
        }

        /// <summary>
        /// Same check, run against the shared _dbOBROTRA database.
        /// </summary>
        public static bool ExistsVersusRepresentationVersus(int? idKLCaseVersus, int? idKLCaseRepresentationVersus, int idKLFolder, int idKLCase)
        {
            return ExistsVersusRepresentationVersus(_dbOBROTRA, idKLCaseVersus, idKLCaseRepresentationVersus, idKLFolder, idKLCase);
        }

        /// <summary>
        /// Builds an inline EXISTS query against dbo.KLCaseVersusRepresentationVersus.
        /// idKLCaseVersus wins when both ids are given, and the representation id is used only when
        /// it is the sole non-null one. Folder and case filters are added only for values above
        /// zero, so 0 or a negative number means no filter. Example: idKLCaseVersus 5, idKLFolder
        /// 0, idKLCase 9 gives "...where IDKLCaseVersus=5 and IDKLCase=9 ) then 1 else 0 end AS
        /// BIT) as Result". The ids are ints, so only numeric text is appended.
        /// </summary>
        public static bool ExistsVersusRepresentationVersus(Database db, int? idKLCaseVersus, int? idKLCaseRepresentationVersus, int idKLFolder, int idKLCase)
        {
            StringBuilder textQuery = new StringBuilder();
            // CAST to BIT turns the CASE result into a single bit column named Result, which
            // SQLExecuteBoolean reads.
            textQuery.Append("select CAST(");
            textQuery.Append("case when exists(select IDKLCaseVersusRepresentationVersus from dbo.KLCaseVersusRepresentationVersus where ");
            if (idKLCaseVersus != null)
            {
                textQuery.Append("IDKLCaseVersus=");
                textQuery.Append(idKLCaseVersus);
            }
            else if (idKLCaseRepresentationVersus != null)
            {
                textQuery.Append("IDKLCaseVersusRepresentation=");
                textQuery.Append(idKLCaseRepresentationVersus);
            }
            else
            {
                // With neither id there is nothing to match on, so this returns false without
                // touching the database.
                return false;
            }

            if (idKLFolder > 0)
            {
                textQuery.Append(" and IDKLFolder=");
                textQuery.Append(idKLFolder);
            }
            if (idKLCase > 0)
            {
                textQuery.Append(" and IDKLCase=");
                textQuery.Append(idKLCase);
            }
            // Closes both the EXISTS subquery and the CAST opened at the start, so the WHERE
            // clause must be complete before this line.
            textQuery.Append(" ) then 1 else 0 end AS BIT) as Result");

            return SQLExecuteBoolean(db, textQuery.ToString());
        }

        /// <summary>
        /// Devolve os procurados dos Casos juducial
        /// </summary>
        public static string GetJudicialDetailsToDeadline(int idKLCase)
        {
            return GetJudicialDetailsToDeadline(_dbOBROTRA, idKLCase);
        }

        /// <summary>
        /// Devolve os procurados dos Casos juducial
        /// </summary>
        public static string GetJudicialDetailsToDeadline(Database db, int idKLCase)
        {
            // The procedure's single value comes back as a string through SQLExecuteString.
            DbCommand cmd = db.GetStoredProcCommand("spCaseGetJudicialDetailsToDeadline");
            SPAddInParameter(db, cmd, "@IDKLCase", idKLCase);

            return (SQLExecuteString(db, cmd));
        }

        /// <summary>
        /// Passes a null transaction, so each command in the insert runs and commits on its own
        /// instead of as one unit.
        /// </summary>
        public static objCase InsertCaseHCC(objCase myCase, int IDUser)
        {
            return InsertCaseHCC(_dbOBROTRA, null, myCase, IDUser);
        }
        /// <summary>
        /// Insert order matters: spCaseHCCInsert runs first and its result sets myCase.IDKLCase.
        /// Court, sentence, expenses, repayments, court houses, responsible entities and document
        /// links are then written against that id. Every step uses the transaction overload when
        /// dbTransaction is not null. myCase.Team, AdditionalData, CaseCourt, Sentence, Expenses,
        /// Repayments and CasePlayers are dereferenced without checks, so a null one throws partway
        /// through the sequence. The same myCase instance is returned, now carrying the new id.
        /// </summary>
        public static objCase InsertCaseHCC(Database db, DbTransaction dbTransaction, objCase myCase, int IDUser)
        {
            DbCommand cmd = db.GetStoredProcCommand("spCaseHCCInsert");

            db.AddInParameter(cmd, "@IDKLFolder", DbType.Int32, myCase.IDKLFolder);
            db.AddInParameter(cmd, "@IDWCaseStatus", DbType.Int32, myCase.IDWCaseStatus);
            db.AddInParameter(cmd, "@IDKLCaseQuality", DbType.Int32, myCase.IDKLCaseQuality);
            db.AddInParameter(cmd, "@InternalReference", DbType.String, myCase.InternalReference);
            db.AddInParameter(cmd, "@ClientReference", DbType.String, myCase.ClientReference);
            db.AddInParameter(cmd, "@Description", DbType.String, myCase.Description);
            db.AddInParameter(cmd, "@OpenDate", DbType.DateTime, myCase.OpenDate);
            db.AddInParameter(cmd, "@Outsourcing", DbType.Boolean, myCase.Team.Outsourcing);
            db.AddInParameter(cmd, "@OutsourcingEntity", DbType.Int32, myCase.Team.OutsourcingEntity);
            db.AddInParameter(cmd, "@SendDate", DbType.DateTime, myCase.Team.SendDate);
            db.AddInParameter(cmd, "@Field7", DbType.String, myCase.AdditionalData.Field7);
            db.AddInParameter(cmd, "@Field8", DbType.String, myCase.AdditionalData.Field8);
            db.AddInParameter(cmd, "@IDUser", DbType.Int32, IDUser);

            // The using block closes the reader before the next commands run. If several rows come
            // back the last one's IDKLCase wins, and if none come back IDKLCase keeps whatever
            // value myCase already had.
            using (IDataReader reader = dbTransaction != null ? db.ExecuteReader(cmd, dbTransaction) : db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    myCase.IDKLCase = reader.GetInt32(reader.GetOrdinal("IDKLCase"));
                }
            }

            //Save CaseCourt
            DbCommand cmdCC = db.GetStoredProcCommand("spCaseCourtInsert");
            // The court row is keyed by the id just read. Judgment, Section, Tipstaff and
            // RequestedValue go through the SPAddInParameter helper instead of db.AddInParameter
            // with an explicit DbType.
            db.AddInParameter(cmdCC, "@IDKLCase", DbType.Int32, myCase.IDKLCase);
            db.AddInParameter(cmdCC, "@CaseNumber", DbType.String, myCase.CaseCourt.CaseNumber);
            db.AddInParameter(cmdCC, "@DateEntranceCourt", DbType.DateTime, myCase.CaseCourt.DateEntranceCourt);
            db.AddInParameter(cmdCC, "@CourtUnit", DbType.String, myCase.CaseCourt.CourtUnit);
            db.AddInParameter(cmdCC, "@DistributionDate", DbType.DateTime, myCase.CaseCourt.DistributionDate);
            db.AddInParameter(cmdCC, "@CitationDate", DbType.DateTime, myCase.CaseCourt.CitationDate);
            db.AddInParameter(cmdCC, "@CaseValue", DbType.Decimal, myCase.CaseCourt.CaseValue);
            db.AddInParameter(cmdCC, "@Currency", DbType.String, myCase.CaseCourt.Currency);
            db.AddInParameter(cmdCC, "@Notes", DbType.String, myCase.CaseCourt.Notes);
            db.AddInParameter(cmdCC, "@IDUser", DbType.Int32, IDUser);
            SPAddInParameter(db, cmdCC, "@Judgment", myCase.CaseCourt.Judgment);
            SPAddInParameter(db, cmdCC, "@Section", myCase.CaseCourt.Section);
            SPAddInParameter(db, cmdCC, "@Tipstaff", myCase.CaseCourt.Tipstaff);
            SPAddInParameter(db, cmdCC, "@RequestedValue", myCase.CaseCourt.RequestedValue);

            if (dbTransaction != null)
            {
                db.ExecuteNonQuery(cmdCC, dbTransaction);
            }
            else
            {
                db.ExecuteNonQuery(cmdCC);
            }

            //Save Sentence
            DbCommand cmdCS = db.GetStoredProcCommand("spCaseSentenceUpdateInsert");
            // Writes the sentence row for the new case, using the same caller transaction rule as
            // the court row.
            db.AddInParameter(cmdCS, "@IDKLCase", DbType.Int32, myCase.IDKLCase);
            db.AddInParameter(cmdCS, "@AssociatedFile", DbType.String, myCase.Sentence.AssociatedFile);
            db.AddInParameter(cmdCS, "@Date", DbType.DateTime, myCase.Sentence.Date);
            db.AddInParameter(cmdCS, "@IDKLCaseQuality", DbType.Int32, myCase.Sentence.IDKLCaseQuality);
            db.AddInParameter(cmdCS, "@IDKLSentenceResult", DbType.Int32, myCase.Sentence.IDKLSentenceResult);
            db.AddInParameter(cmdCS, "@Notes", DbType.String, myCase.Sentence.Notes);
            db.AddInParameter(cmdCS, "@IDUser", DbType.Int32, IDUser);

            if (dbTransaction != null)
                db.ExecuteNonQuery(cmdCS, dbTransaction);
            else
                db.ExecuteNonQuery(cmdCS);

            // Runs one spKLCaseExpensesInsert call per expense, so an empty list writes nothing.
            for (int i = 0; i < myCase.Expenses.Count; i++)
            {
                DbCommand cmd3 = db.GetStoredProcCommand("spKLCaseExpensesInsert");
                db.AddInParameter(cmd3, "@IDKLCase", DbType.Int32, myCase.IDKLCase);
                db.AddInParameter(cmd3, "@valor", DbType.Decimal, myCase.Expenses[i].valor);

                // DateTime.MinValue is treated as "no date" and sent as a null parameter instead
                // of the year-1 value.
                if (myCase.Expenses[i].data == DateTime.MinValue)
                    db.AddInParameter(cmd3, "@data", DbType.DateTime, null);
                else
                    db.AddInParameter(cmd3, "@data", DbType.DateTime, myCase.Expenses[i].data);

                db.AddInParameter(cmd3, "@obs", DbType.String, myCase.Expenses[i].obs);
                db.AddInParameter(cmd3, "@documentada", DbType.Boolean, myCase.Expenses[i].documentada);
                db.AddInParameter(cmd3, "@Executante", DbType.Int32, myCase.Expenses[i].Executante);
                db.AddInParameter(cmd3, "@ExecutanteNome", DbType.String, myCase.Expenses[i].ExecutanteNome);
                db.AddInParameter(cmd3, "@CreatedByUser", DbType.Int32, IDUser);
                db.AddInParameter(cmd3, "@IDKLFolder", DbType.Int32, myCase.IDKLFolder);
                // @DossierID receives the same folder id as @IDKLFolder.
                db.AddInParameter(cmd3, "@DossierID", DbType.Int32, myCase.IDKLFolder); 
                db.AddInParameter(cmd3, "@IDUser", DbType.Int32, IDUser);
                db.AddInParameter(cmd3, "@Categoria", DbType.Int32, myCase.Expenses[i].IDCategory);

                if (dbTransaction != null)
                    db.ExecuteNonQuery(cmd3, dbTransaction);
                else
                    db.ExecuteNonQuery(cmd3);
            }

            // Runs one spKLCaseRepaymentInsert call per repayment, with the same MinValue-to-null
            // rule for the date.
            for (int i = 0; i < myCase.Repayments.Count; i++)
            {
                DbCommand cmd5 = db.GetStoredProcCommand("spKLCaseRepaymentInsert");
                db.AddInParameter(cmd5, "@IDKLCase", DbType.Int32, myCase.IDKLCase);
                db.AddInParameter(cmd5, "@IDKLRepayment", DbType.Int32, myCase.Repayments[i].IDKLRepayment);
                db.AddInParameter(cmd5, "@Value", DbType.Decimal, myCase.Repayments[i].Value);

                if (myCase.Repayments[i].Date == DateTime.MinValue)
                    db.AddInParameter(cmd5, "@Date", DbType.DateTime, null);
                else
                    db.AddInParameter(cmd5, "@Date", DbType.DateTime, myCase.Repayments[i].Date);

                db.AddInParameter(cmd5, "@CreatedByUser", DbType.Int32, IDUser);

                if (dbTransaction != null)
                    db.ExecuteNonQuery(cmd5, dbTransaction);
                else
                    db.ExecuteNonQuery(cmd5);
            }

            // Stamps each court house with the new case id, and with the folder id when IDKLFolder
            // has a value, before UpdateCasePlayersCourtHouse receives the players. The ids must
            // be set first because they only exist after the first insert.
            foreach (objCaseCourtHouse courtHouse in myCase.CasePlayers.CaseCourtHouse)
            {
                courtHouse.IDKLCase = myCase.IDKLCase;
                if (myCase.IDKLFolder != null) courtHouse.IDKLFolder = myCase.IDKLFolder.Value;
            }
            // Receives the same db and dbTransaction, so its writes join the caller's transaction
            // when there is one.
            UpdateCasePlayersCourtHouse(db, dbTransaction, myCase.CasePlayers, IDUser);


            //Devedores
            foreach (DictionaryEntry de in myCase.KLCaseResponsiblePreLitigation)
            {
                // Entries with an empty key are skipped. The key's string form is passed as the
                // Int32 @IDEntity and the value's string form as @Name. This list passes literal
                // status 2 and role 15.
                if (!string.IsNullOrEmpty(de.Key.ToString()))
                {
                    DbCommand cmdKLCResponsible = db.GetStoredProcCommand("spKLCaseEpisodeEntityInsert");
                    db.AddInParameter(cmdKLCResponsible, "@IDKLCase", DbType.Int32, myCase.IDKLCase);
                    db.AddInParameter(cmdKLCResponsible, "@IDEntity", DbType.Int32, de.Key.ToString());
                    db.AddInParameter(cmdKLCResponsible, "@IDKLCaseStatus", DbType.Int32, 2);
                    db.AddInParameter(cmdKLCResponsible, "@IDEntityRole", DbType.Int32, 15);
                    db.AddInParameter(cmdKLCResponsible, "@CreatedByUser", DbType.Int32, IDUser);
                    db.AddInParameter(cmdKLCResponsible, "@Name", DbType.String, de.Value.ToString());

                    if (dbTransaction != null)
                        db.ExecuteNonQuery(cmdKLCResponsible, dbTransaction);
                    else
                        db.ExecuteNonQuery(cmdKLCResponsible);
                }
            }

            // Same insert as the previous loop, but status comes from objKLCaseStatus.Litigation;
            // the role stays 15.
            foreach (DictionaryEntry de in myCase.KLCaseResponsibleLitigation)
            {
                if (!string.IsNullOrEmpty(de.Key.ToString()))
                {
                    DbCommand cmdKLCResponsible = db.GetStoredProcCommand("spKLCaseEpisodeEntityInsert");
                    db.AddInParameter(cmdKLCResponsible, "@IDKLCase", DbType.Int32, myCase.IDKLCase);
                    db.AddInParameter(cmdKLCResponsible, "@IDEntity", DbType.Int32, de.Key.ToString());
                    db.AddInParameter(cmdKLCResponsible, "@IDKLCaseStatus", DbType.Int32, (Int32)OBROTRA.BusinessObjects.Case.Enumerations.objKLCaseStatus.Litigation);
                    db.AddInParameter(cmdKLCResponsible, "@IDEntityRole", DbType.Int32, 15);
                    db.AddInParameter(cmdKLCResponsible, "@CreatedByUser", DbType.Int32, IDUser);
                    db.AddInParameter(cmdKLCResponsible, "@Name", DbType.String, de.Value.ToString());

                    if (dbTransaction != null)
                        db.ExecuteNonQuery(cmdKLCResponsible, dbTransaction);
                    else
                        db.ExecuteNonQuery(cmdKLCResponsible);
                }
            }

            // KLArguido entries use the Litigation status like the previous loop, but role 25
            // instead of 15.
            foreach (DictionaryEntry de in myCase.KLArguido)
            {
                if (!string.IsNullOrEmpty(de.Key.ToString()))
                {
                    DbCommand cmdKLCResponsible = db.GetStoredProcCommand("spKLCaseEpisodeEntityInsert");
                    db.AddInParameter(cmdKLCResponsible, "@IDKLCase", DbType.Int32, myCase.IDKLCase);
                    db.AddInParameter(cmdKLCResponsible, "@IDEntity", DbType.Int32, de.Key.ToString());
                    db.AddInParameter(cmdKLCResponsible, "@IDKLCaseStatus", DbType.Int32, (Int32)OBROTRA.BusinessObjects.Case.Enumerations.objKLCaseStatus.Litigation);
                    db.AddInParameter(cmdKLCResponsible, "@IDEntityRole", DbType.Int32, 25);
                    db.AddInParameter(cmdKLCResponsible, "@CreatedByUser", DbType.Int32, IDUser);
                    db.AddInParameter(cmdKLCResponsible, "@Name", DbType.String, de.Value.ToString());

                    if (dbTransaction != null)
                        db.ExecuteNonQuery(cmdKLCResponsible, dbTransaction);
                    else
                        db.ExecuteNonQuery(cmdKLCResponsible);
                }
            }

            //Actualizar os Documentos com o IDKLCase
            foreach (DictionaryEntry de in myCase.KLDocuments)
            {
                // Each non-empty key is parsed with int.Parse as an executive-title id and linked
                // to the new case. A non-numeric key throws FormatException and stops the insert.
                // With no transaction, rows written by earlier steps stay in place.
                if (!string.IsNullOrEmpty(de.Key.ToString()))
                {
                    DbCommand cmdKLCResponsible = db.GetStoredProcCommand("spKLExecutiveTitleUpdateIDKLCase");
                    db.AddInParameter(cmdKLCResponsible, "@IDKLExecutiveTitle", DbType.Int32, int.Parse(de.Key.ToString()));
                    db.AddInParameter(cmdKLCResponsible, "@IDKLCase", DbType.Int32, myCase.IDKLCase);
                    db.AddInParameter(cmdKLCResponsible, "@IDUser", DbType.Int32, IDUser);

                    if (dbTransaction != null)
                        db.ExecuteNonQuery(cmdKLCResponsible, dbTransaction);
                    else
                        db.ExecuteNonQuery(cmdKLCResponsible);
                }
            }

            // Returns the same instance that was passed in, now updated with the new IDKLCase.
            return myCase;
        }


        /// <summary>
        /// Devolve DataSet com todos os Casos que não têm nenhum processo associado
        /// </summary>
        public static DataSet GetCasesWhithoutFolder()
        {
            // Reads from the shared _dbOBROTRA database.
            return GetCasesWhithoutFolder(_dbOBROTRA);
        }
        /// <summary>
        /// Devolve DataSet com todos os Casos que não têm nenhum processo associado
        /// </summary>
        public static DataSet GetCasesWhithoutFolder(Database db)
        {
            // Uses db.ExecuteDataSet directly instead of the SQLExecuteDataSet helper used by the
            // other list methods.
            DbCommand cmd = db.GetStoredProcCommand("spCaseGetAllWithoutFolder");
            return db.ExecuteDataSet(cmd);
        }

        /// <summary>
        /// Devolve DataSet com todos os Sub-Estados
        /// </summary>
        public static DataSet GetListKLCaseSubStatus()
        {
            // Inline query with no parameters that returns every column, ordered by
            // IDKLCaseSubStatusParent. This method has no Database overload and always uses
            // _dbOBROTRA.
            StringBuilder textQuery = new StringBuilder();
            textQuery.Append(" SELECT * ");
            textQuery.Append(" FROM KLCaseSubStatus ");
            textQuery.Append(" ORDER BY IDKLCaseSubStatusParent ");

            return SQLExecuteDataSet(_dbOBROTRA, textQuery.ToString());
        }

        /// <summary>
        /// Devolve DataSet com todos os reembolsos
        /// </summary>
        public static DataSet GetRepaymentsBYCase(int IDKLCase)
        {
            // This overload takes the case id before the Database, unlike the db-first order of
            // most overloads here.
            return GetRepaymentsBYCase(IDKLCase, _dbOBROTRA);
        }

        /// <summary>
        /// Devolve DataSet com todos os reembolsos
        /// </summary>
        public static DataSet GetRepaymentsBYCase(int IDKLCase, Database db)
        {
            DbCommand cmd;
            // An id of zero or below switches to spKLCaseRepayments, which takes no case
            // parameter. Example: 0 calls spKLCaseRepayments, while 12 calls
            // spKLCaseRepaymentsByCase with @IDKLCase 12.
            if (IDKLCase <= 0)
            {
                cmd = db.GetStoredProcCommand("spKLCaseRepayments");
            }
            else
            {
                cmd = db.GetStoredProcCommand("spKLCaseRepaymentsByCase");
                SPAddInParameter(db, cmd, "@IDKLCase", IDKLCase);
            }

            return SQLExecuteDataSet(db, cmd);
        }

        /// <summary>
        /// Devolve DataSet com todas as despesas
        /// </summary>
        public static DataSet GetExpensesBYCase(int IDKLCase)
        {
            // Like the repayments pair, this overload takes the id before the Database.
            return GetExpensesBYCase(IDKLCase, _dbOBROTRA);
        }

        /// <summary>
        /// Devolve DataSet com todas as despesas
        /// </summary>
        public static DataSet GetExpensesBYCase(int IDKLCase, Database db)
        {
            DbCommand cmd;
            // Same switch as for repayments: an id of zero or below calls spKLCaseExpenses with no
            // parameter, and a positive id calls spKLCaseExpensesByCaseID.
            if (IDKLCase <= 0)
            {
                cmd = db.GetStoredProcCommand("spKLCaseExpenses");
            }
            else
            {
                cmd = db.GetStoredProcCommand("spKLCaseExpensesByCaseID");
                SPAddInParameter(db, cmd, "@IDKLCase", IDKLCase);
            }

            return SQLExecuteDataSet(db, cmd);
        }

        /// <summary>
        /// Devolve a lista de Todos os Casos
        /// </summary>
        public static DataSet GetAllCases()
        {
            // Uses the shared _dbOBROTRA database.
            return GetAllCases(_dbOBROTRA);
        }
        public static DataSet GetAllCases(Database db)
        {
            // spKLCaseGetAll is called with no parameters.
            DbCommand cmd = db.GetStoredProcCommand("spKLCaseGetAll");
            return SQLExecuteDataSet(db, cmd);
        }

        /// <summary>
        /// Devolve Lista de Devedores
        /// </summary>
        public static DataSet GetResponsibleByIDKLCase(int IDKLQuality, int IDKLCase, int IDEntityRole)
        {
            // Passes the three filters through unchanged to the Database overload using
            // _dbOBROTRA.
            return GetResponsibleByIDKLCase(_dbOBROTRA, IDKLQuality, IDKLCase, IDEntityRole);
        }
        /// <summary>
        /// Devolve Lista de Devedores
        /// </summary>
        public static DataSet GetResponsibleByIDKLCase(Database db, int IDKLQuality, int IDKLCase, int IDEntityRole)
        {
            // All three values are sent as given, with no check for zero or negative ids, unlike
            // the repayment and expense lookups.
            DbCommand cmd = db.GetStoredProcCommand("spKLCaseGetResponsiblesByQuality");
            SPAddInParameter(db, cmd, "@IDKLQuality", IDKLQuality);
            SPAddInParameter(db, cmd, "@IDKLCase", IDKLCase);
            SPAddInParameter(db, cmd, "@IDEntityRole", IDEntityRole);

            return SQLExecuteDataSet(db, cmd);
        }

        /// <summary>
        /// Devolve DataSet com todos os Documentos por IDKLCase
        /// </summary>
        public static DataSet GetAllDocumentsByIDKLCase(int IDKLCase)
        {
            // Reads from the shared _dbOBROTRA database.
            return GetAllDocumentsByIDKLCase(_dbOBROTRA, IDKLCase);
        }

        /// <summary>
        /// Devolve DataSet com todos os Documentos por IDKLCase
        /// </summary>
        public static DataSet GetAllDocumentsByIDKLCase(Database db, int IDKLCase)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKLExecutiveTitleGetAllByIDKLCase");
            // @IDKLCase goes through SPAddInParameterIntAllowNull instead of SPAddInParameter, and
            // no range check on the id is made here.
            SPAddInParameterIntAllowNull(db, cmd, "@IDKLCase", IDKLCase);

            return SQLExecuteDataSet(db, cmd);
        }
    }
}
