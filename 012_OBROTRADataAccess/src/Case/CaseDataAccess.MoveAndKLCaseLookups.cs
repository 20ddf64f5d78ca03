/*
 * Static case data-access helpers, each of which builds a stored-procedure command, binds named
 * input parameters with SPAddInParameter, and runs it for a DataSet, a scalar, a reader or no
 * result. Most lookups come in pairs: an overload without a Database forwards to the shared
 * _dbOBROTRA instance, and the other runs against whichever Database the caller supplies. The Move
 * methods and RemoveFromCase take a caller-owned DbTransaction, so several of them can be
 * committed or rolled back together; the caller sets their order. Several records are passed as
 * one in-clause string rather than as separate parameters.
 */
using System;
using System.Data;
using System.Data.Common;
using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.Case;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using OBROTRA.Util.Enums;

namespace OBROTRA.DataAccess.Case
{
    public partial class CaseDataAccess : BaseDataAccess
    {
        #region Consulta

        public static DataSet getCaseInfo(int idKLFolder, string idKLCaseInClause, EnumTransferObject itemTransfer, string cultureKey)
        {
            // Runs on the shared _dbOBROTRA with no transaction, unlike the Move methods below, so
            // it sees only committed data and cannot join a move in progress.
            var cmd = _dbOBROTRA.GetStoredProcCommand("spGetCaseInfo");
            SPAddInParameter(_dbOBROTRA, cmd, "@IDKLFolder", idKLFolder);
            // The whole case-ID list goes to the procedure as a single string parameter; splitting
            // and matching the IDs happens in the procedure, not here.
            SPAddInParameter(_dbOBROTRA, cmd, "@IDKLCaseInClause", idKLCaseInClause);
            // The enum value is sent as its member name, not its number, so renaming an
            // EnumTransferObject member changes what the procedure receives; Enum.GetName returns
            // null for a value that is not a defined member.
            SPAddInParameter(_dbOBROTRA, cmd, "@WBOject", Enum.GetName(typeof(EnumTransferObject), itemTransfer));
            SPAddInParameter(_dbOBROTRA, cmd, "@CultureKey", cultureKey);
            return SQLExecuteDataSet(_dbOBROTRA, cmd);
        }

        #endregion

        #region Move

        //Move dos registros escolhidos
        public static void MoveCases(Database db, DbTransaction dbt, int idKLFolderSource, int idKLFolderDest,
                                     string idKLCaseInClause, int idEntityClientDest, int idUser)
        {
            // Moves the case rows themselves; unlike the item-level moves it needs the source
            // folder as well as the destination folder and client entity.
            var cmd = db.GetStoredProcCommand("spCaseMove");
            SPAddInParameter(db, cmd, "@IDKLFolderSource", idKLFolderSource);
            SPAddInParameter(db, cmd, "@IDKLFolderDest", idKLFolderDest);
            SPAddInParameter(db, cmd, "@IDKLCaseInClause", idKLCaseInClause);
            SPAddInParameter(db, cmd, "@IDEntityClientDest", idEntityClientDest);
            SPAddInParameter(db, cmd, "@IDUser", idUser);
            // Passing dbt enlists the command in the caller's transaction, so a failure here can
            // be rolled back with the other moves; committing or rolling back is left to the
            // caller.
            SQLExecuteNonQuery(db, cmd, dbt);
        }

        /// <summary>
        /// Item-level moves such as this one target a specific destination case by ID and need no
        /// source folder, since the items are identified by their own IDs in the in-clause.
        /// </summary>
        public static void MoveTask(Database db, DbTransaction dbt, int idKLFolderDest, int idKLCaseDest, int idEntityClientDest, string inClauseTarefaID, int idUser)
        {
            var cmd = db.GetStoredProcCommand("spCaseTaskMove");
            SPAddInParameter(db, cmd, "@IDKLFolderDest", idKLFolderDest);
            SPAddInParameter(db, cmd, "@IDKLCaseDest", idKLCaseDest);
            // The procedure's parameter is named @IDEntityDest even though the C# argument is
            // idEntityClientDest; the names must match the procedure, not the method.
            SPAddInParameter(db, cmd, "@IDEntityDest", idEntityClientDest);
            SPAddInParameter(db, cmd, "@TarefaIDInClause", inClauseTarefaID);
            SPAddInParameter(db, cmd, "@IDUser", idUser);
            SQLExecuteNonQuery(db, cmd, dbt);
        }

        public static void MoveFiles(Database db, DbTransaction dbt, int idKLFolderDest, int idKLCaseDest, int idEntityClientDest, string idFileInClause, int idUser)
        {
            // Same shape as MoveTask: destination folder, case and entity, plus the file-ID list,
            // under the caller's transaction.
            var cmd = db.GetStoredProcCommand("spCaseFilesMove");
            SPAddInParameter(db, cmd, "@IDKLFolderDest", idKLFolderDest);
            SPAddInParameter(db, cmd, "@IDKLCaseDest", idKLCaseDest);
            SPAddInParameter(db, cmd, "@IDEntityDest", idEntityClientDest);
            SPAddInParameter(db, cmd, "@IDFileInClause", idFileInClause);
            SPAddInParameter(db, cmd, "@IDUser", idUser);
            SQLExecuteNonQuery(db, cmd, dbt);
        }

        public static void MoveNotes(Database db, DbTransaction dbt, int idKLFolderDest, int idKLCaseDest, int idEntityClientDest, string inClauseIDKLNote, int idUser)
        {
            // Same shape as MoveTask, with the note IDs as the in-clause.
            var cmd = db.GetStoredProcCommand("spCaseNotesMove");
            SPAddInParameter(db, cmd, "@IDKLFolderDest", idKLFolderDest);
            SPAddInParameter(db, cmd, "@IDKLCaseDest", idKLCaseDest);
            SPAddInParameter(db, cmd, "@IDEntityDest", idEntityClientDest);
            SPAddInParameter(db, cmd, "@IDKLNoteInClause", inClauseIDKLNote);
            SPAddInParameter(db, cmd, "@IDUser", idUser);
            SQLExecuteNonQuery(db, cmd, dbt);
        }

        public static void MoveExpenses(Database db, DbTransaction dbt, int idKLFolderDest, int idKLCaseDest, int idEntityClientDest, string inClauseDespesaID, int idUser)
        {
            // Same shape as MoveTask, with the expense IDs as the in-clause.
            var cmd = db.GetStoredProcCommand("spCaseExpenseMove");
            SPAddInParameter(db, cmd, "@IDKLFolderDest", idKLFolderDest);
            SPAddInParameter(db, cmd, "@IDKLCaseDest", idKLCaseDest);
            SPAddInParameter(db, cmd, "@IDEntityDest", idEntityClientDest);
            SPAddInParameter(db, cmd, "@DespesaIDInClause", inClauseDespesaID);
            SPAddInParameter(db, cmd, "@IDUser", idUser);
            SQLExecuteNonQuery(db, cmd, dbt);
        }

        public static void MoveFees(Database db, DbTransaction dbt, int idKLFolderDest, int idEntityClientDest, string inClauseIDKLFee, int idUser)
        {
            // Unlike the other item moves, fees are given only a destination folder and entity,
            // with no destination case parameter.
            var cmd = db.GetStoredProcCommand("spCaseFeeMove");
            SPAddInParameter(db, cmd, "@IDKLFolderDest", idKLFolderDest);
            SPAddInParameter(db, cmd, "@IDEntityDest", idEntityClientDest);
            SPAddInParameter(db, cmd, "@HonorarioIDInClause", inClauseIDKLFee);
            SPAddInParameter(db, cmd, "@IDUser", idUser);
            SQLExecuteNonQuery(db, cmd, dbt);
        }

        public static void MoveDeadlines(Database db, DbTransaction dbt, int idKLFolderDest, int idKLCaseDest, int idEntityClientDest, string inClauseIDDeadline, int idUser)
        {
            // Same shape as MoveTask, with the deadline IDs as the in-clause.
            var cmd = db.GetStoredProcCommand("spCaseDeadlineMove");
            SPAddInParameter(db, cmd, "@IDKLFolderDest", idKLFolderDest);
            SPAddInParameter(db, cmd, "@IDKLCaseDest", idKLCaseDest);
            SPAddInParameter(db, cmd, "@IDEntityDest", idEntityClientDest);
            SPAddInParameter(db, cmd, "@IDDeadlineInClause", inClauseIDDeadline);
            SPAddInParameter(db, cmd, "@IDUser", idUser);
            SQLExecuteNonQuery(db, cmd, dbt);
        }

        public static void MoveTeam(Database db, DbTransaction dbt, int idKLFolderDest, int idKLCaseDest, string inClauseIDEntityTeam, int idUser)
        {
            // Team and player moves take no destination entity; the entities being moved are
            // themselves the IDs in the in-clause.
            var cmd = db.GetStoredProcCommand("spCaseTeamMove");
            SPAddInParameter(db, cmd, "@IDKLFolderDest", idKLFolderDest);
            SPAddInParameter(db, cmd, "@IDKLCaseDest", idKLCaseDest);
            SPAddInParameter(db, cmd, "@IDEntityInClause", inClauseIDEntityTeam);
            SPAddInParameter(db, cmd, "@IDUser", idUser);
            SQLExecuteNonQuery(db, cmd, dbt);
        }

        public static void MovePlayers(Database db, DbTransaction dbt, int idKLFolderDest, int idKLCaseDest, string inClauseIDEntityPlayers, int idUser)
        {
            // Mirrors MoveTeam, differing only in the procedure called.
            var cmd = db.GetStoredProcCommand("spCasePlayersMove");
            SPAddInParameter(db, cmd, "@IDKLFolderDest", idKLFolderDest);
            SPAddInParameter(db, cmd, "@IDKLCaseDest", idKLCaseDest);
            SPAddInParameter(db, cmd, "@IDEntityInClause", inClauseIDEntityPlayers);
            SPAddInParameter(db, cmd, "@IDUser", idUser);
            SQLExecuteNonQuery(db, cmd, dbt);
        }

        public static void MoveClients(Database db, DbTransaction dbt, int idKLFolderSource,int idKLFolderDest, string idKLCaseInClause, int idKLCaseDest, string inClauseIDEntityClient, int idUser)
        {
            // The only move that takes both the source folder with the source case list and a
            // single destination case, along with the client entity IDs to move.
            var cmd = db.GetStoredProcCommand("spClientMove");
            SPAddInParameter(db, cmd, "@IDKLFolderSource", idKLFolderSource);
            SPAddInParameter(db, cmd, "@IDKLFolderDest", idKLFolderDest);
            SPAddInParameter(db, cmd, "@IDKLCaseInClause", idKLCaseInClause);
            SPAddInParameter(db, cmd, "@IDKLCaseDest", idKLCaseDest);
            SPAddInParameter(db, cmd, "@IDEntityInClause", inClauseIDEntityClient);
            SPAddInParameter(db, cmd, "@IDUser", idUser);
            SQLExecuteNonQuery(db, cmd, dbt);
        }

        #endregion

        #region Remove tudo
        public static void RemoveFromCase(Database db, DbTransaction dbt, string idKLCaseInClause, EnumTransferObject tipo)
        {
            // Which kind of object is removed from the listed cases is selected by the enum member
            // name, encoded the same way as in getCaseInfo.
            var cmd = db.GetStoredProcCommand("spRemoveFromCase");
            SPAddInParameter(db, cmd, "@IDKLCaseInClause", idKLCaseInClause);
            SPAddInParameter(db, cmd, "@WBOject", Enum.GetName(typeof(EnumTransferObject), tipo));
            SQLExecuteNonQuery(db, cmd, dbt);
        }
        #endregion

        #region KLCase

            #region Get

            #region KLCaseGetSequentialNumber

            /// <summary>
            /// Get Sequential Number
            /// </summary>      
            public static int SequentialNumberGet()
            {
                // Forwards to the shared database.
                return SequentialNumberGet(_dbOBROTRA);
            }

            /// <summary>
            /// Get Sequential Number
            /// </summary>      
            public static int SequentialNumberGet(Database db)
            {
                var cmd = db.GetStoredProcCommand("spKLCaseSequentialNumberGet");
                // Runs directly on db with no parameters and no transaction, so it is not tied to
                // any transaction the caller holds.
                var idKLCaseSequentialNumber = db.ExecuteScalar(cmd);
                // Whatever Converter.ToInt makes of the scalar, any result that is not positive is
                // returned as 0: a scalar of 42 gives 42, while -3 gives 0.
                return Converter.ToInt(idKLCaseSequentialNumber) > 0 ? Converter.ToInt(idKLCaseSequentialNumber) : 0;
            }

            #endregion

            #region KLCaseGetIncident


            /// <summary>
            /// Obtem incidente
            /// </summary>
            public static DataSet KLCategoryIncidentGet()
            {
                // Forwards to the shared database.
                return KLCategoryIncidentGet(_dbOBROTRA);
            }

            /// <summary>
            /// Obtem incidente
            /// </summary>
            public static DataSet KLCategoryIncidentGet(Database db)
            {
                var cmd = db.GetStoredProcCommand("spKLCategoryIncidentGet");
                // Takes no parameters, so every call runs the same query.
                return SQLExecuteDataSet(db, cmd);
            }

            #endregion

            #region KLComplexityTimeToReplyGet


            /// <summary>
            /// calcula os dias para responder outra complexidade
            /// </summary>
            public static DateTime KLComplexityTimeToReplyGet(int idKLFolder, DateTime dateOpen)
            {
                // Forwards to the shared database.
                return KLComplexityTimeToReplyGet(_dbOBROTRA, idKLFolder, dateOpen);
            }

            /// <summary>
            /// calcula os dias para responder outra complexidade
            /// </summary>
            public static DateTime KLComplexityTimeToReplyGet(Database db, int idKLFolder, DateTime dateOpen)
            {
                // The procedure computes a date from the folder and the opening date; the method
                // returns that date rather than a count of days.
                var cmd = db.GetStoredProcCommand("spKLComplexityPrescriptionDateCalculate");
                SPAddInParameter(db, cmd, "@IDKLFolder", idKLFolder);
                SPAddInParameter(db, cmd, "@DateOpen", dateOpen);                
                var resultado = db.ExecuteScalar(cmd);
                // A null scalar, or one whose text is empty (DBNull.ToString() gives an empty
                // string), yields DateTime.MinValue, so callers must treat MinValue as "no date"
                // rather than as a real date.
                return (resultado != null && !string.IsNullOrEmpty(resultado.ToString()))
                    ? Converter.ToDateTime(resultado)
                    : DateTime.MinValue;
            }

            #endregion

            #region KLCaseGetOutsourcingInfo

            /// <summary>
            /// Obtém dados de terceirização
            /// </summary>
            public static IDataReader KLCaseOutsourcingGet(int idKLCase)
            {
                // Forwards to the shared database; the returned reader is still open.
                return KLCaseOutsourcingGet(_dbOBROTRA, idKLCase);
            }

            /// <summary>
            /// Obtém dados de terceirização
            /// </summary>
            /// <param name="db">Banco de dados</param>
            /// <param name="idKLCase">ID do Caso</param>
            /// <returns>DataReader com os dados</returns>
            public static IDataReader KLCaseOutsourcingGet(Database db, int idKLCase)
            {
                var cmd = db.GetStoredProcCommand("spKLCaseOutsourcingGet");
                SPAddInParameter(db, cmd, "@IDKLCase", idKLCase);
                // The culture comes from ResourcesManager.CurrentCulture at call time instead of a
                // cultureKey argument, so results follow whatever culture is current on the
                // calling thread.
                SPAddInParameter(db, cmd, "@CultureKey", ResourcesManager.CurrentCulture.Name);
                // The reader is returned open and keeps its connection until the caller disposes
                // it, so every caller must close or dispose it.
                return db.ExecuteReader(cmd);
            }

            #endregion

            #region KLCaseOutsourcingFilesGet

            /// <summary>
            /// Obtem propostas de orçamento de terceirização pelo metadado
            /// </summary>
            /// <param name="idKLCaseOutsourcing">ID do caso de terceirização</param>
            /// <param name="idWClass">idWClass</param>
            /// <returns>propostas de orçamento de terceirização pelo metadado</returns>
            public static IDataReader KLCaseOutsourcingFilesGet(int idKLCaseOutsourcing, int idWClass)
            {
                // Forwards to the shared database; the returned reader is still open.
                return KLCaseOutsourcingFilesGet(_dbOBROTRA, idKLCaseOutsourcing, idWClass);
            }

            /// <summary>
            /// Obtem propostas de orçamento de terceirização pelo metadado
            /// </summary>
            /// <param name="db">Database</param>
            /// <param name="idKLCaseOutsourcing">ID do caso de terceirização</param>
            /// <param name="idWClass">idWClass</param>
            /// <returns>propostas de orçamento de terceirização pelo metadado</returns>
            public static IDataReader KLCaseOutsourcingFilesGet(Database db, int idKLCaseOutsourcing, int idWClass)
            {
                // Files are selected by the outsourcing-case ID together with the class ID, passed
                // as separate integer parameters.
                var cmd = db.GetStoredProcCommand("spFilesByMetaDataGet");
                SPAddInParameter(db, cmd, "@IDKLCaseOutsourcing", idKLCaseOutsourcing);
                SPAddInParameter(db, cmd, "@IDWClass", idWClass);
                // As with KLCaseOutsourcingGet, the open reader must be disposed by the caller.
                return db.ExecuteReader(cmd);
            }

            #endregion

            #region KLCaseOutsourcingDocumentRemove
            /// <summary>
            /// Remove a associação de um documento com um caso de terceirização
            /// </summary>            
            /// <param name="idKLCase">ID do caso</param>
            /// <param name="idDocument">ID do documento</param>
            public static void KLCaseOutsourcingDocumentRemove(int idKLCase, int idDocument)
            {
                // Forwards to the shared database.
                KLCaseOutsourcingDocumentRemove(_dbOBROTRA, idKLCase, idDocument);
            }

            /// <summary>
            /// Remove a associação de um documento com um caso de terceirização
            /// </summary>
            /// <param name="db">Database</param>
            /// <param name="idKLCase">ID do caso</param>
            /// <param name="idDocument">ID do documento</param>
            public static void KLCaseOutsourcingDocumentRemove(Database db, int idKLCase, int idDocument)
            {
                var cmd = db.GetStoredProcCommand("spKLCaseOutsourcingDocumentRemove");
                SPAddInParameter(db, cmd, "@IDKLCase", idKLCase);
                SPAddInParameter(db, cmd, "@IDDocument", idDocument);
                // Calls db.ExecuteNonQuery directly rather than SQLExecuteNonQuery and takes no
                // transaction, so the removal commits on its own.
                db.ExecuteNonQuery(cmd);
            }

            #endregion

            #region OutsourcingStatusGet
            /// <summary>
            /// Obtém os status da terceirização
            /// </summary>            
            public static DataSet OutsourcingStatusGet()
            {
                // Forwards to the shared database.
                return OutsourcingStatusGet(_dbOBROTRA);
            }

            /// <summary>
            /// Obtém os status da terceirização
            /// </summary>
            /// <param name="db">Database</param>   
            public static DataSet OutsourcingStatusGet(Database db)
            {
                var cmd = db.GetStoredProcCommand("spOutsourcingStatusGet");
                // Uses db.ExecuteDataSet directly rather than the SQLExecuteDataSet helper used by
                // getCaseInfo and KLCategoryIncidentGet.
                return db.ExecuteDataSet(cmd);
            }
            #endregion
        
            #region KLCaseTypeKeyGet
        /// <summary>
        /// Obtém a chave do tipo de caso de um caso.
        /// </summary>
        /// <param name="idKLCase">ID do caso</param>
        /// <returns>Key do tipo de caso</returns>
        public static string KLCaseTypeKeyGet(int idKLCase)
        {
            // Forwards to the shared database.
            return KLCaseTypeKeyGet(_dbOBROTRA, idKLCase);
        }

        /// <summary>
        /// Obtém a chave do tipo de caso de um caso.
        /// </summary>
        /// <param name="db">Database</param>
        /// <param name="idKLCase">ID do caso</param>
        /// <returns>Key do tipo de caso</returns>
        public static string KLCaseTypeKeyGet(Database db, int idKLCase)
        {
            var cmd = db.GetStoredProcCommand("spKLCaseGetTypeByIDKLCase");
            SPAddInParameter(db, cmd, "@IDKLCase", idKLCase);
            // Returns a single scalar value; the procedure is expected to yield one key for the
            // case.
            var result = db.ExecuteScalar(cmd);
            // The scalar is converted with Converter.ToStr, so the string returned for a case with
            // no type depends on that converter rather than on a check here.
            return Converter.ToStr(result);
        }

            #endregion

            #endregion

        #endregion

        /// <summary>
        /// Gera a marcação
        /// </summary>
        public static DataSet PrintMark(string cmdSP, int idKLCase, string cultureKey)
        {
            // Forwards to the shared database with the caller's procedure name.
            return PrintMark(_dbOBROTRA, cmdSP, idKLCase, cultureKey);
        }

        /// <summary>
        /// Gera a marcação
        /// </summary>
        /// <param name="db">Database</param>
        /// <param name="cmdSP">Comando</param>
        /// <param name="idKLCase">ID do Caso</param> 
        /// <param name="cultureKey">Cultura</param>
        /// <returns>DataSet com a marcação dos casos</returns> 
        public static DataSet PrintMark(Database db, string cmdSP, int idKLCase, string cultureKey)
        {
            // The stored-procedure name comes from the caller, so one method serves several
            // marking procedures; each one passed must accept @IDKLCase and @CultureKey, or the
            // call fails when executed.
            var cmd = db.GetStoredProcCommand(cmdSP);
            SPAddInParameter(db, cmd, "@IDKLCase", idKLCase);
            SPAddInParameter(db, cmd, "@CultureKey", cultureKey);
            return db.ExecuteDataSet(cmd);
        }
    }
}
