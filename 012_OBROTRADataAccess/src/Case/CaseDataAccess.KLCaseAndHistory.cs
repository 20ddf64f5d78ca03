/*
 * Saves a whole case object and answers the case lookups that go with it, using stored procedures
 * or short SQL commands on an Enterprise Library Database. UpdateCaseHCC writes in a fixed order:
 * the case row, its court data, the player lists through helpers of this class, the sentence, the
 * entity links, the document links, the expenses and the repayments. Each of those writes joins
 * the caller's transaction when one is passed. Most public methods come in pairs: the overload
 * without a Database passes the shared _dbOBROTRA field to the one that takes it, so a caller can
 * pick the connection. Read methods return DataSet, IDataReader, string, int or bool results
 * straight from the database, and the readers come back open for the caller to consume and close.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.Case;
using System.Collections;

namespace OBROTRA.DataAccess.Case
{
    public partial class CaseDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Every write here takes the same route: with a non-null dbTransaction each
        /// ExecuteNonQuery joins it, so if a later step throws, the caller can roll back all
        /// earlier steps; with null each command commits on its own, and a failure leaves the
        /// earlier writes in place. Case, Case.Team, Case.CaseCourt, Case.AdditionalData,
        /// Case.Sentence, the four enumerated collections and both lists are dereferenced without
        /// checks, so each must be non-null.
        /// </summary>
        public static void UpdateCaseHCC(Database db, DbTransaction dbTransaction, objCase Case, int IDUser)
        {
            // The case's own columns are written first; values go in as the object holds them,
            // with no conversion of dates or empty fields at this step.
            DbCommand dbComm = db.GetStoredProcCommand("spCaseUpdateHCC");
            db.AddInParameter(dbComm, "@IDKLCase", DbType.Int32, Case.IDKLCase);
            db.AddInParameter(dbComm, "@IDKLFolder", DbType.Int32, Case.IDKLFolder);
            db.AddInParameter(dbComm, "@IDWCaseStatus", DbType.Int32, Case.IDWCaseStatus);
            db.AddInParameter(dbComm, "@IDKLCaseQuality", DbType.Int32, Case.IDKLCaseQuality);
            db.AddInParameter(dbComm, "@InternalReference", DbType.String, Case.InternalReference);
            db.AddInParameter(dbComm, "@ClientReference", DbType.String, Case.ClientReference);
            db.AddInParameter(dbComm, "@Description", DbType.String, Case.Description);
            db.AddInParameter(dbComm, "@OpenDate", DbType.DateTime, Case.OpenDate);
            db.AddInParameter(dbComm, "@Outsourcing", DbType.Boolean, Case.Team.Outsourcing);
            db.AddInParameter(dbComm, "@OutsourcingEntity", DbType.Int32, Case.Team.OutsourcingEntity);
            db.AddInParameter(dbComm, "@SendDate", DbType.DateTime, Case.Team.SendDate);

            // Of AdditionalData, only Field7 and Field8 reach spCaseUpdateHCC.
            db.AddInParameter(dbComm, "@Field7", DbType.String, Case.AdditionalData.Field7);
            db.AddInParameter(dbComm, "@Field8", DbType.String, Case.AdditionalData.Field8);
            db.AddInParameter(dbComm, "@IDUser", DbType.Int32, IDUser);
            // This null test is repeated before every ExecuteNonQuery below; a new write added
            // without it would run outside the caller's transaction.
            if (dbTransaction != null)
            {
                db.ExecuteNonQuery(dbComm, dbTransaction);
            }
            else
            {
                db.ExecuteNonQuery(dbComm);
            }

            //Update da table [CaseCourt]
            DbCommand dbCommCaseCourt = db.GetStoredProcCommand("spCaseCourtUpdate");
            // The court details are keyed by the same IDKLCase and are written after the case row,
            // so in transaction mode both changes commit or roll back together.
            db.AddInParameter(dbCommCaseCourt, "@IDKLCase", DbType.Int32, Case.IDKLCase);
            db.AddInParameter(dbCommCaseCourt, "@CaseNumber", DbType.String, Case.CaseCourt.CaseNumber);
            db.AddInParameter(dbCommCaseCourt, "@DateEntranceCourt", DbType.DateTime, Case.CaseCourt.DateEntranceCourt);
            db.AddInParameter(dbCommCaseCourt, "@CourtUnit", DbType.String, Case.CaseCourt.CourtUnit);
            db.AddInParameter(dbCommCaseCourt, "@DistributionDate", DbType.DateTime, Case.CaseCourt.DistributionDate);
            db.AddInParameter(dbCommCaseCourt, "@CitationDate", DbType.DateTime, Case.CaseCourt.CitationDate);
            db.AddInParameter(dbCommCaseCourt, "@CaseValue", DbType.Decimal, Case.CaseCourt.CaseValue);
            db.AddInParameter(dbCommCaseCourt, "@Currency", DbType.String, Case.CaseCourt.Currency);
            db.AddInParameter(dbCommCaseCourt, "@Notes", DbType.String, Case.CaseCourt.Notes);
            db.AddInParameter(dbCommCaseCourt, "@IDUser", DbType.Int32, IDUser);

            // These four values go through the base-class SPAddInParameter, which takes no DbType
            // argument, unlike the explicit AddInParameter calls above.
            SPAddInParameter(db, dbCommCaseCourt, "@Judgment", Case.CaseCourt.Judgment);
            SPAddInParameter(db, dbCommCaseCourt, "@Section", Case.CaseCourt.Section);
            SPAddInParameter(db, dbCommCaseCourt, "@Tipstaff", Case.CaseCourt.Tipstaff);

            SPAddInParameter(db, dbCommCaseCourt, "@RequestedValue", Case.CaseCourt.RequestedValue);

            if (dbTransaction != null)
            {
                db.ExecuteNonQuery(dbCommCaseCourt, dbTransaction);
            }
            else
            {
                db.ExecuteNonQuery(dbCommCaseCourt);
            }


            //Update da table [dbo].[KLCasePlayer]

            UpdateCasePlayersCustomers(db, dbTransaction, Case.CasePlayers, IDUser);

            // Each player helper, including the customers one just above, receives the same
            // Case.CasePlayers, IDUser and transaction and runs in sequence, so an exception in
            // one skips every later helper and all of the sentence, entity, document, expense and
            // repayment writes.
            UpdateCasePlayersVersusRepresentation(db, dbTransaction, Case.CasePlayers, IDUser);

            UpdateCasePlayersVersus(db, dbTransaction, Case.CasePlayers, IDUser);

            UpdateCasePlayersCourtHouse(db, dbTransaction, Case.CasePlayers, IDUser);

            UpdateCasePlayersWitness(db, dbTransaction, Case.CasePlayers, IDUser);

            UpdateCasePlayersExperts(db, dbTransaction, Case.CasePlayers, IDUser);

            UpdateCasePlayersJudges(db, dbTransaction, Case.CasePlayers, IDUser);

            UpdateCasePlayersOthers(db, dbTransaction, Case.CasePlayers, IDUser);

            UpdateCasePlayersTeam(db, dbTransaction, Case.CasePlayers, IDUser);

            UpdateCasePlayersVersusRepresentationVersus(db, dbTransaction, Case.CasePlayers, IDUser);



            //Update da table [dbo].[KLCaseSentence]
            DbCommand dbCommSentence = db.GetStoredProcCommand("spCaseSentenceUpdateInsert");
            // The Sentence object is sent on every save, whatever its contents, with no check
            // beforehand on what is already stored for the case.
            db.AddInParameter(dbCommSentence, "@IDKLCase", DbType.Int32, Case.IDKLCase);
            db.AddInParameter(dbCommSentence, "@AssociatedFile", DbType.String, Case.Sentence.AssociatedFile);
            db.AddInParameter(dbCommSentence, "@Date", DbType.DateTime, Case.Sentence.Date);
            db.AddInParameter(dbCommSentence, "@IDKLCaseQuality", DbType.Int32, Case.Sentence.IDKLCaseQuality);
            db.AddInParameter(dbCommSentence, "@IDKLSentenceResult", DbType.Int32, Case.Sentence.IDKLSentenceResult);
            db.AddInParameter(dbCommSentence, "@Notes", DbType.String, Case.Sentence.Notes);
            db.AddInParameter(dbCommSentence, "@IDUser", DbType.Int32, IDUser);

            if (dbTransaction != null)
            {
                db.ExecuteNonQuery(dbCommSentence, dbTransaction);
            }
            else
            {
                db.ExecuteNonQuery(dbCommSentence);
            }

            // All four dictionary loops below share this enumerator; each reassigns it before its
            // first MoveNext, so no loop inherits another's position.
            IDictionaryEnumerator enumerator;
            
            #region Entidades Responsáveis Pre

            DbCommand dbParameterEntidadesRespPreExecuted;
            enumerator = Case.KLCaseResponsiblePreLitigation.GetEnumerator();
            while (enumerator.MoveNext())
            {
                // Entries whose key text is empty write nothing; every other entry produces one
                // insert.
                if (!string.IsNullOrEmpty(enumerator.Key.ToString()))
                {
                    // A new command is built for each entry because parameters stay attached to a
                    // command; reusing one would add a second @IDKLCase and so on.
                    dbParameterEntidadesRespPreExecuted = db.GetStoredProcCommand("spKLCaseEpisodeEntityInsert");

                    db.AddInParameter(dbParameterEntidadesRespPreExecuted, "@IDKLCase", DbType.Int32, Case.IDKLCase);
                    // The key string is bound to an Int32 parameter, so the provider converts it
                    // when the command runs; a key that is not a whole number makes that command
                    // fail after the earlier entries were already written.
                    db.AddInParameter(dbParameterEntidadesRespPreExecuted, "@IDEntity", DbType.Int32, enumerator.Key.ToString());
                    // The three insert loops differ only in their source collection and in two
                    // constants: this one sends status 2 with role 15, the next sends status 1
                    // with role 15, the third sends status 1 with role 25.
                    db.AddInParameter(dbParameterEntidadesRespPreExecuted, "@IDKLCaseStatus", DbType.Int32, 2);
                    db.AddInParameter(dbParameterEntidadesRespPreExecuted, "@IDEntityRole", DbType.Int32, 15);
                    db.AddInParameter(dbParameterEntidadesRespPreExecuted, "@CreatedByUser", DbType.Int32, IDUser);
                    // The entry's value supplies @Name through ToString, so every value in the
                    // collection must be non-null.
                    db.AddInParameter(dbParameterEntidadesRespPreExecuted, "@Name", DbType.String, enumerator.Value.ToString());

                    if (dbTransaction != null)
                    {
                        db.ExecuteNonQuery(dbParameterEntidadesRespPreExecuted, dbTransaction);
                    }
                    else
                    {
                        db.ExecuteNonQuery(dbParameterEntidadesRespPreExecuted);
                    }

                }

            }

            #endregion

            #region Entidades Responsáveis Litigio

            DbCommand dbParameterEntidadesRespLitiExecuted;
            // The same insert as above, fed from KLCaseResponsibleLitigation and sending
            // @IDKLCaseStatus 1.
            enumerator = Case.KLCaseResponsibleLitigation.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (!string.IsNullOrEmpty(enumerator.Key.ToString()))
                {
                    dbParameterEntidadesRespLitiExecuted = db.GetStoredProcCommand("spKLCaseEpisodeEntityInsert");

                    db.AddInParameter(dbParameterEntidadesRespLitiExecuted, "@IDKLCase", DbType.Int32, Case.IDKLCase);
                    db.AddInParameter(dbParameterEntidadesRespLitiExecuted, "@IDEntity", DbType.Int32, enumerator.Key.ToString());
                    db.AddInParameter(dbParameterEntidadesRespLitiExecuted, "@IDKLCaseStatus", DbType.Int32, 1);
                    db.AddInParameter(dbParameterEntidadesRespLitiExecuted, "@IDEntityRole", DbType.Int32, 15);
                    db.AddInParameter(dbParameterEntidadesRespLitiExecuted, "@CreatedByUser", DbType.Int32, IDUser);
                    db.AddInParameter(dbParameterEntidadesRespLitiExecuted, "@Name", DbType.String, enumerator.Value.ToString());

                    if (dbTransaction != null)
                    {
                        db.ExecuteNonQuery(dbParameterEntidadesRespLitiExecuted, dbTransaction);
                    }
                    else
                    {
                        db.ExecuteNonQuery(dbParameterEntidadesRespLitiExecuted);
                    }
                }
            }

            #endregion

            #region Arguido

            DbCommand dbParameterArguidoExecuted;
            // The same insert again, fed from KLArguido and sending @IDEntityRole 25.
            enumerator = Case.KLArguido.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (!string.IsNullOrEmpty(enumerator.Key.ToString()))
                {
                    dbParameterArguidoExecuted = db.GetStoredProcCommand("spKLCaseEpisodeEntityInsert");

                    db.AddInParameter(dbParameterArguidoExecuted, "@IDKLCase", DbType.Int32, Case.IDKLCase);
                    db.AddInParameter(dbParameterArguidoExecuted, "@IDEntity", DbType.Int32, enumerator.Key.ToString());
                    db.AddInParameter(dbParameterArguidoExecuted, "@IDKLCaseStatus", DbType.Int32, 1);
                    db.AddInParameter(dbParameterArguidoExecuted, "@IDEntityRole", DbType.Int32, 25);
                    db.AddInParameter(dbParameterArguidoExecuted, "@CreatedByUser", DbType.Int32, IDUser);
                    db.AddInParameter(dbParameterArguidoExecuted, "@Name", DbType.String, enumerator.Value.ToString());

                    if (dbTransaction != null)
                    {
                        db.ExecuteNonQuery(dbParameterArguidoExecuted, dbTransaction);
                    }
                    else
                    {
                        db.ExecuteNonQuery(dbParameterArguidoExecuted);
                    }
                }
            }


            #endregion

            #region Documentos
            DbCommand dbParameterDocumentosDossierUpdt;
            // Only the keys of KLDocuments are read; each key is the ID of an executive-title row
            // that is linked to this case, and the values are ignored.
            enumerator = Case.KLDocuments.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (!string.IsNullOrEmpty(enumerator.Key.ToString()))
                {
                    dbParameterDocumentosDossierUpdt = db.GetStoredProcCommand("spKLExecutiveTitleUpdateIDKLCase");

                    // int.Parse runs in C# before the command is sent, so a key "42" sends 42,
                    // while a non-numeric key throws FormatException and stops the rest of the
                    // save.
                    db.AddInParameter(dbParameterDocumentosDossierUpdt, "@IDKLExecutiveTitle", DbType.Int32, int.Parse(enumerator.Key.ToString()));
                    db.AddInParameter(dbParameterDocumentosDossierUpdt, "@IDKLCase", DbType.Int32, Case.IDKLCase);
                    db.AddInParameter(dbParameterDocumentosDossierUpdt, "@IDUser", DbType.Int32, IDUser);

                    if (dbTransaction != null)
                    {
                        db.ExecuteNonQuery(dbParameterDocumentosDossierUpdt, dbTransaction);
                    }
                    else
                    {
                        db.ExecuteNonQuery(dbParameterDocumentosDossierUpdt);
                    }
                }
            }
            #endregion

            #region Expenses

            // One command is sent per expense, in list order; an empty list sends nothing.
            for (int i = 0; i < Case.Expenses.Count; i++)
            {
                DbCommand dbParameterExpenses = db.GetStoredProcCommand("spKLCaseExpensesUpdate");

                // Each item carries its own DespesaID, while the case ID, folder and user come
                // from the method's arguments.
                db.AddInParameter(dbParameterExpenses, "@DespesaID", DbType.Int32, Case.Expenses[i].DespesaID);
                db.AddInParameter(dbParameterExpenses, "@IDKLCase", DbType.Int32, Case.IDKLCase);
                db.AddInParameter(dbParameterExpenses, "@valor", DbType.Decimal, Case.Expenses[i].valor);
                // DateTime.MinValue marks an unset date, and null is sent in its place rather than
                // that extreme value.
                if (Case.Expenses[i].data == DateTime.MinValue)
                {
                    db.AddInParameter(dbParameterExpenses, "@data", DbType.DateTime, null);
                }
                else
                {
                    db.AddInParameter(dbParameterExpenses, "@data", DbType.DateTime, Case.Expenses[i].data);
                }
                db.AddInParameter(dbParameterExpenses, "@obs", DbType.String, Case.Expenses[i].obs);
                db.AddInParameter(dbParameterExpenses, "@documentada", DbType.Boolean, Case.Expenses[i].documentada);
                db.AddInParameter(dbParameterExpenses, "@Executante", DbType.Int32, Case.Expenses[i].Executante);
                db.AddInParameter(dbParameterExpenses, "@ExecutanteNome", DbType.String, Case.Expenses[i].ExecutanteNome);
                db.AddInParameter(dbParameterExpenses, "@IDKLFolder", DbType.Int32, Case.IDKLFolder);
                // Both @IDKLFolder and @DossierID receive Case.IDKLFolder.
                db.AddInParameter(dbParameterExpenses, "@DossierID", DbType.Int32, Case.IDKLFolder);
                db.AddInParameter(dbParameterExpenses, "@IDUser", DbType.Int32, IDUser);
                db.AddInParameter(dbParameterExpenses, "@Categoria", DbType.Int32, Case.Expenses[i].IDCategory);

                if (dbTransaction != null)
                {
                    db.ExecuteNonQuery(dbParameterExpenses, dbTransaction);
                }
                else
                {
                    db.ExecuteNonQuery(dbParameterExpenses);
                }
            }

            #endregion

            #region Repayments

            // Repayments follow the expense pattern: one command per item, keyed by IDKLRepayment,
            // with the same MinValue-to-null rule for Date.
            for (int i = 0; i < Case.Repayments.Count; i++)
            {
                DbCommand dbParameterRepayments = db.GetStoredProcCommand("spKLCaseRepaymentUpdate");

                db.AddInParameter(dbParameterRepayments, "@IDKLCase", DbType.Int32, Case.IDKLCase);
                db.AddInParameter(dbParameterRepayments, "@IDKLRepayment", DbType.Int32, Case.Repayments[i].IDKLRepayment);
                db.AddInParameter(dbParameterRepayments, "@Value", DbType.Decimal, Case.Repayments[i].Value);
                if (Case.Repayments[i].Date == DateTime.MinValue)
                {
                    db.AddInParameter(dbParameterRepayments, "@Date", DbType.DateTime, null);
                }
                else
                {
                    db.AddInParameter(dbParameterRepayments, "@Date", DbType.DateTime, Case.Repayments[i].Date);
                }
                db.AddInParameter(dbParameterRepayments, "@IDUser", DbType.Int32, IDUser);

                if (dbTransaction != null)
                {
                    db.ExecuteNonQuery(dbParameterRepayments, dbTransaction);
                }
                else
                {
                    db.ExecuteNonQuery(dbParameterRepayments);
                }
            }

            #endregion
        }
        /// <summary>
        /// GetCaseByIds
        /// </summary>
        /// <param name="sIDKLCase"></param>
        public static DataSet GetCaseByIds(string sIDKLCase)
        {
            return GetCaseByIds(_dbOBROTRA, sIDKLCase);
        }
        public static DataSet GetCaseByIds(Database db , string sIDKLCase)
        {
            DbCommand dbComm = db.GetStoredProcCommand("spKLCaseByIDs");
            db.AddInParameter(dbComm, "@IDKLCase", DbType.String, sIDKLCase);
            return db.ExecuteDataSet(dbComm);
        }

        /// <summary>
        /// Passes null as the transaction, so the folder change commits on its own.
        /// </summary>
        public static void UpdateCaseIDKLFolder(int IDKLCase, int? IDKLFolder, int IDUser)
        {
            UpdateCaseIDKLFolder(_dbOBROTRA, null, IDKLCase, IDKLFolder, IDUser);
        }

        public static void UpdateCaseIDKLFolder(Database db, DbTransaction dbTransaction, int IDKLCase, int? IDKLFolder, int IDUser)
        {
            //Update da table [KLCase]
            DbCommand dbComm = db.GetStoredProcCommand("spCaseUpdateIDKLFolder");
            db.AddInParameter(dbComm, "@IDKLCase", DbType.Int32, IDKLCase);
            // IDKLFolder is nullable, and a null is handed to AddInParameter unchanged as the
            // value.
            db.AddInParameter(dbComm, "@IDKLFolder", DbType.Int32, IDKLFolder);
            db.AddInParameter(dbComm, "@IDUser", DbType.Int32, IDUser);

            if (dbTransaction != null)
            {
                db.ExecuteNonQuery(dbComm, dbTransaction);
            }
            else
            {
                db.ExecuteNonQuery(dbComm);
            }
        }

        public static IDataReader GetEntitiesFromCaseByIds(string sIDKLCase)
        {
            return GetEntitiesFromCaseByIds(_dbOBROTRA, sIDKLCase);
        }

        /// <summary>
        /// The reader from ExecuteReader is returned open; the caller must read and dispose it to
        /// release its connection.
        /// </summary>
        public static IDataReader GetEntitiesFromCaseByIds(Database db, string sIDKLCase)
        {
            DbCommand dbComm = db.GetStoredProcCommand("spKLCaseGetEntities");
            db.AddInParameter(dbComm, "@IDKLCase", DbType.String, sIDKLCase);
            return db.ExecuteReader(dbComm);
        }

        /// <summary>
        /// GetAllCaseByIDKLFolder
        /// </summary>
        /// <param name="IDKLFolder"></param>
        /// <returns></returns>
        public static DataSet GetAllCaseByIDKLFolder(int IDKLFolder, int idKLCase)
        {
            return GetAllCaseByIDKLFolder(_dbOBROTRA, IDKLFolder, idKLCase);
        }
        /// <summary>
        /// All GetAllCaseByIDKLFolder overloads end in the four-argument version, with idKLCase
        /// defaulting to -1 and excludeInvoiced to false; for example, GetAllCaseByIDKLFolder(7)
        /// runs as (_dbOBROTRA, 7) then (db, 7, -1) then (db, 7, -1, false).
        /// </summary>
        public static DataSet GetAllCaseByIDKLFolder(int IDKLFolder)
        {
            return GetAllCaseByIDKLFolder(_dbOBROTRA, IDKLFolder);
        }
        public static DataSet GetAllCaseByIDKLFolder(int IDKLFolder, bool excludeInvoiced)
        {
            return GetAllCaseByIDKLFolder(_dbOBROTRA, IDKLFolder, -1, excludeInvoiced);
        }
        public static DataSet GetAllCaseByIDKLFolder(Database db , int IDKLFolder)
        {
            return GetAllCaseByIDKLFolder(db, IDKLFolder, -1);
        }
        public static DataSet GetAllCaseByIDKLFolder(Database db, int IDKLFolder, int idKLCase)
        {
            return GetAllCaseByIDKLFolder(db, IDKLFolder, idKLCase, false);
        }

        public static DataSet GetAllCaseByIDKLFolder(Database db, int IDKLFolder, int idKLCase, bool excludeInvoiced)
        {
            DbCommand dbComm = db.GetStoredProcCommand("spKLCaseGetALLByIDFolder");
            db.AddInParameter(dbComm, "@IDKLFolder", DbType.Int32, IDKLFolder);
            // -1 is sent as an ordinary value for @IDKLCaseToExclude; this method does not turn it
            // into null.
            SPAddInParameter(db, dbComm, "@IDKLCaseToExclude", idKLCase);
            SPAddInParameter(db, dbComm, "@excludeInvoiced", excludeInvoiced);

            return db.ExecuteDataSet(dbComm);
            
        }

        /// <summary>
        /// GetAllCaseByIDKLFolderInClause
        /// </summary>
        /// <param name="inClauseDossierID"></param>
        /// <returns></returns>
        public static DataSet GetAllCaseByIDKLFolderInClause(string inClauseDossierID)
        {
            return GetAllCaseByIDKLFolderInClause(_dbOBROTRA, inClauseDossierID);
        }
        public static DataSet GetAllCaseByIDKLFolderInClause(Database db, string inClauseDossierID)
        {
            // Uses the same defaults as the single-folder overloads: no case excluded (-1) and
            // invoiced cases kept (false).
            return GetAllCaseByIDKLFolderInClause(db, inClauseDossierID, -1, false);
        }

        public static DataSet GetAllCaseByIDKLFolderInClause(Database db, string inClauseDossierID, int idKLCase, bool excludeInvoiced)
        {
            DbCommand dbComm = db.GetStoredProcCommand("spKLCaseGetALLByIDFolderInClause");
            // A non-empty input loses its last character and is wrapped in parentheses, so
            // "3,5,9," becomes "(3,5,9)"; null or empty sends an empty string instead.
            if (!string.IsNullOrEmpty(inClauseDossierID))
            {
                SPAddInParameter(db, dbComm, "@inClauseIDKLFolder", "(" + inClauseDossierID.Substring(0, inClauseDossierID.Length - 1) + ")");
            }
            else {
                SPAddInParameter(db, dbComm, "@inClauseIDKLFolder", string.Empty);
            }
            SPAddInParameter(db, dbComm, "@IDKLCaseToExclude", idKLCase);
            SPAddInParameter(db, dbComm, "@excludeInvoiced", excludeInvoiced);

            return db.ExecuteDataSet(dbComm);

        }
        /// <summary>
        /// DeleteKLCaseEntity
        /// </summary>
        /// <param name="IDKLCase"></param>
        /// <param name="IDEntity"></param>
        public static void DeleteKLCaseEntity(int IDKLCase, int IDEntity)
        {
            DeleteKLCaseEntity(_dbOBROTRA, IDKLCase, IDEntity);
        }

        public static void DeleteKLCaseEntity(Database db, int IDKLCase, int IDEntity)
        {
            DbCommand dbComm = db.GetStoredProcCommand("spKLCaseEpisodeEntityDelete");
            db.AddInParameter(dbComm, "@IDKLCase", DbType.Int32, IDKLCase);
            db.AddInParameter(dbComm, "@IDEntity", DbType.Int32, IDEntity);
            // This delete takes no transaction and always runs on its own, outside any save in
            // progress.
            db.ExecuteNonQuery(dbComm);
        }

        /// <summary>
        /// GetAllKLCase
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllKLCase()
        {
            return GetAllKLCase(_dbOBROTRA);
        }
        public static DataSet GetAllKLCase(Database db)
        {
            DbCommand dbComm = db.GetStoredProcCommand("spKLCasesHCCGetAll");
            return SQLExecuteDataSet(db, dbComm);
        }

        public static IDataReader CanDeleteKLCase(int iIDKLCase)
        {
            return CanDeleteKLCase(_dbOBROTRA, iIDKLCase);
        }
        public static IDataReader CanDeleteKLCase(Database db, int iIDKLCase)
        {

            DbCommand dbComm = db.GetStoredProcCommand("spCaseHCCCanDelete");
            db.AddInParameter(dbComm, "@IDKLCase", DbType.Int32, iIDKLCase);
            // The reader comes back unread; the caller interprets the procedure's answer and must
            // close the reader.
            return db.ExecuteReader(dbComm);
        }

        /// <summary>
        /// Delete a Case
        /// </summary>
        /// <param name="iIDKLCase"></param>
        public static void DeleteKLCaseByID(int iIDKLCase)
        {
            DeleteKLCaseByID(_dbOBROTRA, iIDKLCase);
        }
        public static void DeleteKLCaseByID(Database db, int iIDKLCase)
        {
            DeleteCaseByID(db, iIDKLCase, -1);
        }

        /// <summary>
        /// GetAllDocumentsByDocIDs
        /// </summary>
        /// <param name="klExecutiveTitlesIDs"></param>
        /// <returns></returns>
        public static DataSet GetAllDocumentsByDocIDs(string klExecutiveTitlesIDs)
        {
            return GetAllDocumentsByDocIDs(_dbOBROTRA, klExecutiveTitlesIDs);
        }

        public static DataSet GetAllDocumentsByDocIDs(Database db, string klExecutiveTitlesIDs)
        {
            DbCommand dbComm = db.GetStoredProcCommand("spKLExecutiveTitleGetByIDsForCase");
            // The ID string goes to @InClauseIDs as given: no parentheses are added and no
            // trailing character is removed, unlike GetAllCaseByIDKLFolderInClause.
            SPAddInParameter(db, dbComm, "@InClauseIDs", klExecutiveTitlesIDs);

            return SQLExecuteDataSet(db, dbComm);
        }

        /// <summary>
        /// GetSnsNumberByIDKLExecutiveTitle
        /// </summary>
        /// <param name="idKLExecutiveTitle"></param>
        /// <returns></returns>
        public static IDataReader GetSnsNumberByIDKLExecutiveTitle(int idKLExecutiveTitle)
        {
            return GetSnsNumberByIDKLExecutiveTitle(_dbOBROTRA, idKLExecutiveTitle);
        }
        
        public static IDataReader GetSnsNumberByIDKLExecutiveTitle(Database db, int idKLExecutiveTitle)
        {
            DbCommand dbComm = db.GetStoredProcCommand("spKLExecutiveTitleGetSnsByIDKLExecutiveTitle");
            SPAddInParameter(db, dbComm, "@IDKLExecutiveTitle", idKLExecutiveTitle);

            return SQLExecuteReader(db, dbComm);
        }

        /// <summary>
        /// GetAllAvailableTeam
        /// </summary>
        /// <returns></returns>
        public static IDataReader GetAllAvailableTeam()
        {
            return GetAllAvailableTeam(_dbOBROTRA);
        }
        public static IDataReader GetAllAvailableTeam(Database db)
        {
            DbCommand dbComm = db.GetStoredProcCommand("spCaseGetAllAvailableTeam");
            return SQLExecuteReader(db, dbComm);
        }

        public static string GetKLLawAreaByID(int idKLLawArea)
        {
            return GetKLLawAreaByID(_dbOBROTRA, idKLLawArea);
        }
        public static string GetKLLawAreaByID(Database db, int idKLLawArea)
        {
            // The scalar function is called from a parameterised SQL text command, and the base
            // helper returns its single result as a string.
            DbCommand dbComm = db.GetSqlStringCommand("select dbo.fxGetKLCaseLawArea(@idKLLawArea)");
            db.AddInParameter(dbComm, "@idKLLawArea", DbType.Int32, idKLLawArea);
            return SQLExecuteString(db, dbComm);
        }

        public static int GetIDKLFolderByIDKLCase(int idKLCase)
        {
            return GetIDKLFolderByIDKLCase(_dbOBROTRA, idKLCase);
        }
        public static int GetIDKLFolderByIDKLCase(Database db, int idKLCase)
        {
            DbCommand dbComm = db.GetSqlStringCommand("select IDKLFolder FROM KLCase WHERE IDKLCase = @IDKLCase");
            db.AddInParameter(dbComm, "@IDKLCase", DbType.Int32, idKLCase);
            // When SQLExecuteScalarOrNull yields no value, -1 is returned, so callers must test
            // for -1 rather than null.
            int? IDKLFolder = SQLExecuteScalarOrNull(db, dbComm);
            if (IDKLFolder.HasValue)
            {
                return IDKLFolder.Value;
            }
            else {
                return -1;
            }

        }

        public static DataSet GetCasehistory(int idKLCase){
            return GetCasehistory(_dbOBROTRA, idKLCase);
        }

        /// <summary>
        /// It has the same shape as GetCaseHistoryByID below; the two differ only in which
        /// procedure runs.
        /// </summary>
        public static DataSet GetCasehistory(Database db , int idKLCase)
        {
            DbCommand dbComm = db.GetStoredProcCommand("spCaseGetRecordHistoryByID");
            // The parameter name has no @ prefix, unlike most in this file, and reaches
            // SPAddInParameter as written.
            SPAddInParameter(db, dbComm, "IDKLCase", idKLCase); 
            return SQLExecuteDataSet(db, dbComm);
            
        }

        public static DataSet GetCaseHistoryByID(int idKLCase){
            return GetCaseHistoryByID(_dbOBROTRA, idKLCase);
        }

        public static DataSet GetCaseHistoryByID(Database db, int idKLCase)
        {
            DbCommand dbComm = db.GetStoredProcCommand("spCaseGetHistoryByID");
            SPAddInParameter(db, dbComm, "IDKLCase", idKLCase);
            return SQLExecuteDataSet(db, dbComm);
        }

        public static DataSet GetAllVersus()
        {
            return GetAllVersus(_dbOBROTRA);
        }

        public static DataSet GetAllVersus(Database db)
        {
            DbCommand sprocCmd =  db.GetStoredProcCommand("spReportCaseVersus");
            return BaseDataAccess.SQLExecuteDataSet(db, sprocCmd);
        }

        public static IDataReader LoadCaseIntRefSuggestions()
        {
            return LoadCaseIntRefSuggestions(_dbOBROTRA);
        }

        public static IDataReader LoadCaseIntRefSuggestions(Database db)
        {
            DbCommand sprocCmd = db.GetStoredProcCommand("spCaseGetIntRefSuggestions");
            return BaseDataAccess.SQLExecuteReader(db, sprocCmd);
        }

        /// <summary>
        /// -1 means no folder filter: the highest IDKLCase overall, with ISNULL giving 0 when the
        /// table is empty. Any other value is appended to the SQL text, so 12 yields "WHERE
        /// IDKLFolder=12", and with no ISNULL there, a folder without cases returns NULL to
        /// SQLExecuteScalar.
        /// </summary>
        public static int getLastCaseinFolder(int idKLFolder)
        {
            if (idKLFolder == -1)
                return BaseDataAccess.SQLExecuteScalar(_dbOBROTRA, "SELECT ISNULL(MAX(IDKLCase),0) FROM [OBROTRA01].[dbo].[KLCase]");
            else
                return BaseDataAccess.SQLExecuteScalar(_dbOBROTRA, "SELECT MAX(IDKLCase) FROM [OBROTRA01].[dbo].[KLCase] WHERE IDKLFolder=" + idKLFolder);
        }
        /// <summary>
        /// Sends the case ID and status ID to spResolveIfFolderShouldClose and returns its answer
        /// cast to bool; it always uses _dbOBROTRA and has no overload taking a Database or a
        /// transaction.
        /// </summary>
        public static bool isFinalCase(int idCase, int idStatus)
        {
            //declare variables
            DbCommand spComm = _dbOBROTRA.GetStoredProcCommand("spResolveIfFolderShouldClose");

            //Add parameter
            BaseDataAccess.SPAddInParameter(_dbOBROTRA, spComm, "@IDKLCase", idCase);
            BaseDataAccess.SPAddInParameter(_dbOBROTRA, spComm, "@IDWObjectStatusType", idStatus);

            //Execute and return values
            return (bool)BaseDataAccess.SQLExecuteBoolean(_dbOBROTRA, spComm);

        }
    }
}
