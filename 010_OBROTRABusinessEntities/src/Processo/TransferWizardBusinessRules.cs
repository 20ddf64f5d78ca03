/*
 * Backs a wizard that moves cases and their linked records from one folder to another.
 * getCasesInFolder, getInfoFromCases and getDestinyClients load DataSets whose column captions
 * come from resource strings and whose ID columns are hidden. getTranslation turns a transfer kind
 * into its display text. Move runs each requested transfer step in a fixed order inside one
 * database transaction and reports progress through the given BackgroundWorker. It commits only
 * after every step has run, and any exception rolls all the steps back.
 */
using System;
using System.Data;
using OBROTRA.DataAccess.Case;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using System.Linq;
using OBROTRA.DataAccess.Folder;
using System.ComponentModel;
using System.Data.Common;

namespace OBROTRA.BusinessEntities.Processo
{
    public class TransferWizardBusinessRules
    {

        #region Get Clients

        public static DataSet getCasesInFolder(int idKLFolder)
        {
            return CaseDataAccess.GetAllCaseByIDKLFolder(idKLFolder, true);
        }

        public static DataSet getInfoFromCases(int idKLFolder, string idKLCaseInClause, EnumTransferObject itemTransfer, string frmName, string cultureKey)
        {
            DataSet resDataSet = CaseDataAccess.getCaseInfo(idKLFolder, idKLCaseInClause, itemTransfer, cultureKey);

            // Each caption is looked up under the form name, an underscore and the column name,
            // with the column name also passed. For frmName "frmTransfer" and column "Name" the
            // key is "frmTransfer_Name".
            resDataSet.Tables[0].Columns.Cast<DataColumn>().ToList().ForEach(r => { r.Caption = DBUtils.GetResourceString(frmName + "_" + r.ColumnName, r.ColumnName); });

            //Escondemos o IDKLFolder
            resDataSet.Tables[0].Columns["IDKLFolder"].ColumnMapping = MappingType.Hidden;

            //Escondemos o IDEntity
            if(resDataSet.Tables[0].Columns.Contains("IDEntity"))
            {
                // IDEntity is optional here, but IDKLFolder above must exist, because a missing
                // column makes Columns[...] return null and the assignment throw.
                resDataSet.Tables[0].Columns["IDEntity"].ColumnMapping = MappingType.Hidden;
            }

            return resDataSet;
        }

        /// <summary>
        /// The inClause arguments are ID lists passed as strings to CaseDataAccess, and an empty or
        /// null list skips its step. inClauseItemTransfer holds EnumTransferObject names and is
        /// tested by substring, so "Client,Task" enables the client and task steps. worker must not
        /// be null, because ReportProgress(100) is always called.
        /// </summary>
        public static void Move(int idKLFolderSource, int idKLFolderDest, string inClauseIDKLCase, int idKLCaseDest, string inClauseIDEntityClient, int idEntityClientDest, 
                                string inClauseTarefaID, string inClauseDespesaID, string inClauseIDKLFee, string inClauseIDDeadline, string inClauseIDKLNote, string inClauseIDEntityTeam, 
                                     string inClauseIDEntityPlayers, string inClauseIDFile, string inClauseItemTransfer, int idUser, BackgroundWorker worker)
        {

            ConnectionManager connMgr = ConnectionManager.GetInstance();
            try
            {
                // The transaction is opened on the DBKSI database. Every step below passes
                // connMgr.DB together with this transaction, so all the moves commit or roll back
                // together.
                DbTransaction tran = connMgr.BeginTransaction(ConnectionManager.GetInstance().DBKSIInstance());

                //Clients
                if (inClauseItemTransfer.Contains(Enum.GetName(typeof(EnumTransferObject), EnumTransferObject.Client)) && idEntityClientDest == 0 && !string.IsNullOrEmpty(inClauseIDEntityClient))
                {
                    // Clients are moved only when no destination client was chosen
                    // (idEntityClientDest is 0). When a destination client is given, most later
                    // steps receive it as idEntityClientDest instead.
                    CaseDataAccess.MoveClients(connMgr.DB, tran, idKLFolderSource, idKLFolderDest, inClauseIDKLCase, idKLCaseDest, inClauseIDEntityClient, idUser);
                   
                    // Progress values rise from 1 to 100 in step order, so a skipped step only
                    // leaves a gap in the reported percentages.
                    worker.ReportProgress(1, EnumTransferObject.Client);
                }

                //File
                if (inClauseItemTransfer.Contains(Enum.GetName(typeof(EnumTransferObject), EnumTransferObject.File)) && !string.IsNullOrEmpty(inClauseIDFile))
                {
                    CaseDataAccess.MoveFiles(connMgr.DB, tran, idKLFolderDest, idKLCaseDest, idEntityClientDest, inClauseIDFile, idUser);
                    worker.ReportProgress(10, EnumTransferObject.Processo);
                }

                //Case
                if (inClauseItemTransfer.Contains(Enum.GetName(typeof(EnumTransferObject), EnumTransferObject.Processo)) && !string.IsNullOrEmpty(inClauseIDKLCase))
                {
                    // The steps run in this fixed order inside the one transaction, so each later
                    // call sees the changes made by the earlier ones.
                    CaseDataAccess.MoveCases(connMgr.DB, tran, idKLFolderSource, idKLFolderDest, inClauseIDKLCase, idEntityClientDest, idUser);
                    worker.ReportProgress(20, EnumTransferObject.Processo);
                }

                //Task
                if (inClauseItemTransfer.Contains(Enum.GetName(typeof(EnumTransferObject), EnumTransferObject.Task)) && !string.IsNullOrEmpty(inClauseTarefaID))
                {
                    CaseDataAccess.MoveTask(connMgr.DB, tran, idKLFolderDest, idKLCaseDest, idEntityClientDest, inClauseTarefaID, idUser);
                    worker.ReportProgress(30, EnumTransferObject.Task);
                }

                //Note
                if (inClauseItemTransfer.Contains(Enum.GetName(typeof(EnumTransferObject), EnumTransferObject.Note)) && !string.IsNullOrEmpty(inClauseIDKLNote))
                {
                    CaseDataAccess.MoveNotes(connMgr.DB, tran, idKLFolderDest, idKLCaseDest, idEntityClientDest, inClauseIDKLNote, idUser);
                    worker.ReportProgress(40, EnumTransferObject.Note);
                }

                //Expense
                if (inClauseItemTransfer.Contains(Enum.GetName(typeof(EnumTransferObject), EnumTransferObject.Expense)) && !string.IsNullOrEmpty(inClauseDespesaID))
                {
                    CaseDataAccess.MoveExpenses(connMgr.DB, tran, idKLFolderDest, idKLCaseDest, idEntityClientDest, inClauseDespesaID, idUser);
                    worker.ReportProgress(50, EnumTransferObject.Expense);
                }

                //Fee
                if (inClauseItemTransfer.Contains(Enum.GetName(typeof(EnumTransferObject), EnumTransferObject.Fee)) && !string.IsNullOrEmpty(inClauseIDKLFee))
                {
                    // Fees are moved by destination folder and client only, and no destination
                    // case ID is passed, unlike most steps.
                    CaseDataAccess.MoveFees(connMgr.DB, tran, idKLFolderDest, idEntityClientDest, inClauseIDKLFee, idUser);
                    worker.ReportProgress(60, EnumTransferObject.Fee);
                }

                //Deadline
                if (inClauseItemTransfer.Contains(Enum.GetName(typeof(EnumTransferObject), EnumTransferObject.Deadline)) && !string.IsNullOrEmpty(inClauseIDDeadline))
                {
                    CaseDataAccess.MoveDeadlines(connMgr.DB, tran, idKLFolderDest, idKLCaseDest, idEntityClientDest, inClauseIDDeadline, idUser);
                    worker.ReportProgress(70, EnumTransferObject.Deadline);
                }

                //Team
                if (inClauseItemTransfer.Contains(Enum.GetName(typeof(EnumTransferObject), EnumTransferObject.Team)) && !string.IsNullOrEmpty(inClauseIDEntityTeam))
                {
                    // The team and player moves receive neither the destination client nor the
                    // source folder.
                    CaseDataAccess.MoveTeam(connMgr.DB, tran, idKLFolderDest, idKLCaseDest, inClauseIDEntityTeam, idUser);
                    worker.ReportProgress(80, EnumTransferObject.Team);
                }

                //Players
                if (inClauseItemTransfer.Contains(Enum.GetName(typeof(EnumTransferObject), EnumTransferObject.Players)) && !string.IsNullOrEmpty(inClauseIDEntityPlayers))
                {
                    CaseDataAccess.MovePlayers(connMgr.DB, tran, idKLFolderDest, idKLCaseDest, inClauseIDEntityPlayers, idUser);
                    worker.ReportProgress(90, EnumTransferObject.Players);
                }

                worker.ReportProgress(100);

                // The commit happens only after all the selected steps and the final progress
                // report have succeeded.
                connMgr.CommitTransaction();
            }
            catch (Exception ex)
            {
                // Any failure, including one from a data access call or from ReportProgress,
                // undoes every step already run in this transaction before the exception is
                // rethrown.
                connMgr.RollBackTransaction();
                throw ex;
            }
            finally
            {
                // EndTransaction runs after both a commit and a rollback.
                connMgr.EndTransaction();
            }
        }

        public static DataSet getDestinyClients(int IDKLFolder, int IDKLCase, string frmName)
        {
            DataSet resDataSet = FolderDataAccess.getFolderClients(IDKLFolder, IDKLCase);

            // Captions use the same frmName_ColumnName lookup as getInfoFromCases. Here the
            // IDEntity column is required, because the unconditional lookup that follows throws if
            // it is absent.
            resDataSet.Tables[0].Columns.Cast<DataColumn>().ToList().ForEach(r => { r.Caption = DBUtils.GetResourceString(frmName + "_" + r.ColumnName, r.ColumnName); });

            //Escondemos o EntityID
            resDataSet.Tables[0].Columns["IDEntity"].ColumnMapping = MappingType.Hidden;

            return resDataSet;
        }

        public static string getTranslation(EnumTransferObject obj)
        {
            // For EnumTransferObject.Task the key is "EnumTransferObject_Task", and "Task" is also
            // passed as the second argument.
            return DBUtils.GetResourceString("EnumTransferObject_" + Enum.GetName(typeof(EnumTransferObject), obj), Enum.GetName(typeof(EnumTransferObject), obj));
        }

        #endregion

    }
}
