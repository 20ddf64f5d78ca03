/*
 * Business rules for tasks (tarefas): they read task data, edit task billing fields, and link
 * tasks to fees (honorários), mostly by passing through to TarefaDataAccess. Many helpers check
 * the shared ConnectionManager singleton first. If its Transaction or Transaction2 is set, they
 * pass that DB and transaction so the write joins it. Otherwise they call the overload that takes
 * neither. The batch methods start that transaction and then call those helpers in a fixed order.
 * They commit or roll back, then clear Connection, Transaction and DB on the singleton, so later
 * helper calls no longer find an old transaction. Reader-based methods copy columns into objects
 * and skip database nulls, so those fields keep their default values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OBROTRA.Util;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.SqlClient;
using OBROTRA.DataAccess.Tarefa;

namespace OBROTRA.BusinessEntities.Tarefa
{
    /// <summary>
    /// All members are static. GetDRInt32, GetDRBoolean, GetDRString and GetDRDecimal, used in
    /// GetTaskByID, come from the BaseBusinessRules base class because this class does not declare
    /// them.
    /// </summary>
    public class TarefaBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Returns an open reader that is not disposed here, so the caller must dispose it to
        /// release the connection.
        /// </summary>
        public static IDataReader GetFacturacao(int tarefaID)
        {
            return TarefaDataAccess.GetFacturacao(tarefaID);
        }

        /// <summary>
        /// Reads every row the reader returns, and a later row overwrites an earlier one. When
        /// there are no rows, or a column is null, the ref argument keeps the value the caller
        /// passed in, so the caller's initial values act as defaults.
        /// </summary>
        public static void GetFacturacao(int tarefaID, ref DateTime dtDataFacturada, ref int incluidaNaFactura)
        {

            // The using block disposes the reader even when a column lookup throws, for example
            // when GetOrdinal is given a column name the result does not contain.
            using (IDataReader dr = TarefaDataAccess.GetFacturacao(tarefaID))
            {
                while (dr.Read())
                {
                    if (!dr.IsDBNull(dr.GetOrdinal("IncluidaNaFactura")))
                        incluidaNaFactura = dr.GetInt32(dr.GetOrdinal("IncluidaNaFactura"));
                    if (!dr.IsDBNull(dr.GetOrdinal("DataFacturada")))
                        dtDataFacturada = dr.GetDateTime(dr.GetOrdinal("DataFacturada"));
                }
            }
        }

        /// <summary>
        /// Uses the configuration database instance that the ConnectionManager singleton gives.
        /// </summary>
        public static DataSet SelectByContext(int clienteID, int dossierID, int processoID)
        {
            return TarefaDataAccess.SelectByContext(ConnectionManager.GetInstance().DBConfigInstance(), clienteID, dossierID, processoID);
        }

        /// <summary>
        /// inClauseDossierID is an already built in-clause string of dossier ids. A value of -1 in
        /// the other ids is handled by TarefaDataAccess, not here.
        /// </summary>
        public static DataSetTarefa.DTTarefaHonorarioDataTable SelectByContextDT(int clienteID, string inClauseDossierID, int processoID, int honorarioID)
        {
            // A fresh typed DataSet is filled on each call, so the returned table is never shared
            // between callers.
            DataSetTarefa dataSetTarefa = new DataSetTarefa();

            TarefaDataAccess.SelectByContext(ConnectionManager.GetInstance().DBConfigInstance(), dataSetTarefa, dataSetTarefa.DTTarefaHonorario.TableName, clienteID, inClauseDossierID, processoID, honorarioID);

            // Returns the DTTarefaHonorario table only when the DataSet holds any table; otherwise
            // the caller gets null and must check for it.
            if (dataSetTarefa != null && dataSetTarefa.Tables.Count > 0)
                return dataSetTarefa.DTTarefaHonorario;
            else
                return null;
        }

        /// <summary>
        /// Fills the caller's DataSet in place into its DTTarefaHonorario table. ds must not be
        /// null, because its table name is read before the query runs.
        /// </summary>
        public static void SelectByContext(ref DataSetTarefa ds, int clienteID, string inClauseDossierID, int processoID, int honorarioID)
        {
            TarefaDataAccess.SelectByContext(ConnectionManager.GetInstance().DBConfigInstance(), ds, ds.DTTarefaHonorario.TableName, clienteID, inClauseDossierID, processoID, honorarioID);
        }

        /// <summary>
        /// Splits the grid rows in dt into in-clause strings by their HonorarioID state. Inside one
        /// transaction it then unlinks the tasks that were cleared in the grid. Next it either
        /// updates or creates a single fee with its parent task, or inserts several fees, and it
        /// commits Transaction2 before Transaction. rounding is used only on the multi-fee path.
        /// </summary>
        public static void InsertUpdateTarefaHonorario(ref DataSetTarefa.DTTarefaHonorarioDataTable dt, bool bSingleHonorario, decimal dTarefasTotal, int iIvaID, decimal dRetencao, int honorarioID, string sDescricao, decimal rounding)
        {
            DataSetTarefa.DTTarefaHonorarioRow rHonorario = null;
            DataView dv;
            string sTarefaIDsMovimento = "";
            string sTarefaIDsSemAlteracao = "";
            string sTarefaIDsAlterar = "";
            string sTarefaIDsInsertHonorario = "";
            // Stays -1 until NextHonorarioIDInKL gives the id that the new child or multiple fees
            // receive.
            int iNextHonorarioID = -1;
            bool clienteIsPT = true;
            // -1 means no parent task is known yet. It is set either from the existing fee or by
            // inserting a new parent task.
            int iTarefaHonorarioPaiID = -1;
            ConnectionManager connectionManager = ConnectionManager.GetInstance();
            try
            {
                // The parent task of an existing fee is needed only when a single fee that already
                // exists is being updated.
                if (bSingleHonorario && honorarioID > 0)
                {
                    iTarefaHonorarioPaiID = OBROTRA.BusinessEntities.Honorario.HonorarioBusinessRules.GetTarefaIDByHonorarioID(honorarioID);
                }

                // The next id is read before BeginTransaction, so this lookup does not run inside
                // the transaction opened below.
                iNextHonorarioID = OBROTRA.BusinessEntities.Honorario.HonorarioBusinessRules.NextHonorarioIDInKL();

                // ModifiedCurrent with "HonorarioID is null" picks the rows that were edited and
                // now have no fee. Those tasks are unlinked from their fee further down.
                dv = new DataView(dt, "HonorarioID is null", "", DataViewRowState.ModifiedCurrent);
                if (dv.Count > 0)
                {
                    //tarefas para associar a honorário
                    sTarefaIDsMovimento = DBUtils.BuildInclauseRange(dv, "TarefaID");
                }

                // OriginalRows looks at the values as loaded, so this view holds the tasks that
                // were linked to a fee (HonorarioID > 0) before any edit in the grid.
                dv = new DataView(dt, "HonorarioID is not null and HonorarioID > 0", "", DataViewRowState.OriginalRows);
                if (dv.Count > 0)
                {
                    //tarefas com honorario associado - bd
                    rHonorario = (DataSetTarefa.DTTarefaHonorarioRow)dv[0].Row;
                    // The first originally linked row gives ClienteID, DossierID and ProcessoID
                    // for the fee and the parent task created below.
                    sTarefaIDsSemAlteracao = DBUtils.BuildInclauseRange(dv, "TarefaID", sTarefaIDsMovimento, false);
                }
                else
                {
                    // If no row was linked before, the first row of dt supplies the context
                    // instead. An empty dt makes this index throw before any transaction is
                    // opened.
                    rHonorario = (DataSetTarefa.DTTarefaHonorarioRow)dt.Rows[0];
                }
                dv = null;

                // Decides the language of the parent task description and is passed on to the fee
                // update and insert calls.
                clienteIsPT = OBROTRA.BusinessEntities.Cliente.ClienteBusinessRules.ClienteIsPT(rHonorario.ClienteID);


                // CurrentRows with HonorarioID >= 0 reflects the grid as edited now. Unlike the
                // original-rows view above, it also includes rows whose HonorarioID is 0.
                dv = new DataView(dt, "HonorarioID is not null and HonorarioID >=0 ", "", DataViewRowState.CurrentRows);
                if (dv.Count > 0)
                {
                    //tarefas com honorario associado - grelha
                    sTarefaIDsAlterar = DBUtils.BuildInclauseRange(dv, "TarefaID", sTarefaIDsSemAlteracao, false);
                }
                dv = null;

                // Joins the two in-clause strings and merges the brackets. For example, "(5,6)" +
                // "(7)" gives "(5,6)(7)", and the Replace turns that into "(5,6, 7)". If either
                // string is empty, the other is kept unchanged.
                sTarefaIDsInsertHonorario = sTarefaIDsAlterar + sTarefaIDsSemAlteracao;
                sTarefaIDsInsertHonorario = sTarefaIDsInsertHonorario.Replace(")(", ", ");

                // From here on Transaction is set on the singleton, so RemoveTarefaHonorario and
                // the other helpers that check it run inside this transaction.
                connectionManager.BeginTransaction(connectionManager.DBConfigInstance());

                //CUIDADO:: ESTA ORDENS DE INSERT/DELETE SÂO FUNDAMENTAIS
                //delete/clear tarefahonorario (bd e grelha com dados anteriores)
                if (sTarefaIDsMovimento != "")
                {
                    // Runs first, so that tasks cleared in the grid lose their old link before the
                    // fees are written again.
                    RemoveTarefaHonorario(sTarefaIDsMovimento);
                }

                if (bSingleHonorario)
                {
                    // Links every task that is changed or kept to the child fee id reserved above.
                    // This happens before the existing fee is updated or the new parent is
                    // created.
                    OBROTRA.BusinessEntities.Honorario.HonorarioBusinessRules.InsertUpdateHonorariosFilhos(sTarefaIDsInsertHonorario, iNextHonorarioID);
                    if (honorarioID > 0)
                    {
                        // Rewrites the existing fee with the new total, VAT id and retention.
                        // clienteIsPT is passed along as well.
                        OBROTRA.BusinessEntities.Honorario.HonorarioBusinessRules.Update(honorarioID, dTarefasTotal, iIvaID, dRetencao, clienteIsPT);
                        
                        // Records the parent task and all linked tasks for the existing fee, using
                        // the merged in-clause of changed and unchanged tasks.
                        OBROTRA.BusinessEntities.Honorario.HonorarioBusinessRules.UpdateInsertControlaHonorario(iTarefaHonorarioPaiID, sTarefaIDsInsertHonorario);
                    }
                    else
                    {
                        // Creates the parent task in both stores with the same id and returns it.
                        // Its description depends on clienteIsPT.
                        iTarefaHonorarioPaiID = InsertTarefaPaiInKLAnOBROTRA(rHonorario.ClienteID, rHonorario.DossierID, rHonorario.ProcessoID, clienteIsPT);
                        
                        // The new fee is tied to the parent task just inserted, and its id
                        // replaces the local honorarioID.
                        honorarioID = OBROTRA.BusinessEntities.Honorario.HonorarioBusinessRules.InsertHonorarioPai(rHonorario.ClienteID, rHonorario.DossierID, rHonorario.ProcessoID, iTarefaHonorarioPaiID, dTarefasTotal, iIvaID, dRetencao, clienteIsPT, sDescricao);

                        // A new fee records only the tasks currently linked in the grid
                        // (sTarefaIDsAlterar), not the merged list used for an existing fee.
                        if (sTarefaIDsAlterar.Length > 0)
                        {
                            OBROTRA.BusinessEntities.Honorario.HonorarioBusinessRules.UpdateInsertControlaHonorario(iTarefaHonorarioPaiID, sTarefaIDsAlterar);
                        }
                    }
                }
                else
                {
                    //"insert" multiplos honorarios
                    if (sTarefaIDsAlterar.Length > 0)
                    {
                        // Multiple fees are created by one call. It receives all currently linked
                        // tasks and the reserved starting id, and it applies rounding.
                        OBROTRA.BusinessEntities.Honorario.HonorarioBusinessRules.Insert(sTarefaIDsAlterar, iIvaID, dRetencao, iNextHonorarioID, rounding);
                    }
                }

                // Transaction2 is committed before Transaction. If the second commit fails, the
                // catch rolls back only what is still open.
                connectionManager.CommitTransaction2();
                connectionManager.CommitTransaction();
            }
            catch
            {
                // Each transaction is rolled back only if it is still set. throw then rethrows the
                // original exception with its stack unchanged.
                if (connectionManager.Transaction2 != null)
                    connectionManager.RollBackTransaction2();

                if (connectionManager.Transaction != null)
                    connectionManager.RollBackTransaction();

                throw;
            }
            finally
            {
                // Ends the second connection only while Transaction2 is still set.
                if (connectionManager.Transaction2 != null)
                    connectionManager.EndConnection2();

                // Clearing Transaction, Connection and DB after success or failure matters.
                // Helpers that test Transaction != null would otherwise send later writes to a
                // connection that is already closed.
                if (connectionManager.Connection != null)
                {
                    if (connectionManager.Transaction != null)
                        connectionManager.Transaction = null;

                    if (connectionManager.Connection.State != System.Data.ConnectionState.Closed)
                        connectionManager.Connection.Close();

                    connectionManager.Connection = null;
                    connectionManager.DB = null;
                }
            }
        }

        /// <summary>
        /// Writes the same billing date and invoice number to every modified row in dt that has a
        /// fee. The writes run in one transaction on the configuration database. The method returns
        /// true after commit; if anything fails it rolls back and the exception reaches the caller.
        /// </summary>
        public static bool UpdateTarefaFacturacao(ref DataSetTarefa.DTTarefaHonorarioDataTable dt, DateTime dtDataFacturada, int incluidaNaFactura)
        {
            bool retorno = false;
            StringBuilder tarefasUpdated = new StringBuilder();
            ConnectionManager connectionManager = ConnectionManager.GetInstance();
            try
            {
                // GetChanges returns a copy holding only the modified rows, or null when no row
                // was modified.
                DataSetTarefa.DTTarefaHonorarioDataTable dtTarefaHonorarioChanges = (DataSetTarefa.DTTarefaHonorarioDataTable)dt.GetChanges(DataRowState.Modified);
                if (dtTarefaHonorarioChanges != null)
                {
                    tarefasUpdated.Append("( ");

                    connectionManager.BeginTransaction(connectionManager.DBConfigInstance());
                    foreach (DataSetTarefa.DTTarefaHonorarioRow rTarefaHonorario in dtTarefaHonorarioChanges)
                    {
                        // Modified rows without a fee are skipped, so only tasks attached to a fee
                        // get billing data.
                        if (!rTarefaHonorario.IsHonorarioIDNull())
                        {
                            // The single-row overload sees the Transaction opened above and writes
                            // inside it.
                            UpdateTarefaFacturacao(rTarefaHonorario.TarefaID, rTarefaHonorario.TempoF, rTarefaHonorario.TipoDuracaoF, rTarefaHonorario.ValorHora, dtDataFacturada, incluidaNaFactura);
                        }
                    }

                    if (tarefasUpdated.ToString().EndsWith(", "))
                    {
                        tarefasUpdated.Remove(tarefasUpdated.Length - 2, 2);
                    }

                    tarefasUpdated.Append(" )");
                }

                connectionManager.CommitTransaction();
                retorno = true;
            }
            catch (Exception)
            {
                // Rolls back the transaction on the singleton before rethrowing, so none of the
                // per-row updates remain.
                connectionManager.RollBackTransaction();
                retorno = false;
                throw;
            }
            finally
            {
                // Same reset of the singleton as the other batch methods, so later callers do not
                // reuse this connection or transaction.
                if (connectionManager.Connection != null)
                {
                    if (connectionManager.Transaction != null)
                        connectionManager.Transaction = null;

                    if (connectionManager.Connection.State != System.Data.ConnectionState.Closed)
                        connectionManager.Connection.Close();

                    connectionManager.Connection = null;
                    connectionManager.DB = null;
                }
            }

            return retorno;
        }

        /// <summary>
        /// Writes only the billing fields of one task: billed time and unit, hourly value, billing
        /// date and invoice number. The schedule and duration arguments are given
        /// DateTime.MinValue, string.Empty and -1. How those values are stored is decided by
        /// TarefaDataAccess.Update.
        /// </summary>
        public static void UpdateTarefaFacturacao(int tarefaID, int iTempoF, string sDuracaoTipoF, decimal dValorHora, DateTime dtDataFacturada, int incluidaNaFactura)
        {
            ConnectionManager connectionManager = ConnectionManager.GetInstance();
            // An open transaction on the singleton is joined by passing its DB and Transaction.
            // Without one, the standalone overload runs.
            if (connectionManager.Transaction != null)
            {
                TarefaDataAccess.Update(connectionManager.DB, connectionManager.Transaction, tarefaID,
                DateTime.MinValue, string.Empty, DateTime.MinValue, string.Empty, DateTime.MinValue, string.Empty, DateTime.MinValue, -1, string.Empty,//dados efectuar+duracao
                iTempoF, sDuracaoTipoF, string.Empty, string.Empty, string.Empty, dValorHora, dtDataFacturada, incluidaNaFactura);//outros dados

            }
            else
            {
                TarefaDataAccess.Update(tarefaID,
                DateTime.MinValue, string.Empty, DateTime.MinValue, string.Empty, DateTime.MinValue, string.Empty, DateTime.MinValue, -1, string.Empty,//dados efectuar+duracao
                iTempoF, sDuracaoTipoF, string.Empty, string.Empty, string.Empty, dValorHora, dtDataFacturada, incluidaNaFactura);//outros dados
            }
        }

        /// <summary>
        /// Passes every field straight through. It never checks the singleton, so it always runs
        /// outside any open transaction.
        /// </summary>
        public static void Update(int tarefaID, DateTime dtEfectuarEm, string sEfectuarEmHora, DateTime dtEfectuarEmAte, string sEfectuarEmAteHora,
            DateTime dtLimite, string sLimiteHora, DateTime dtConcluidaA, int iDuracaoTempo, string sDuracaoTipo,
            int iDuracaoTempoF, string sDuracaoTipoF, string sResponsavel, string sSituacao,
            string sObservacoes, decimal dValorHora, DateTime dtDataFacturada, int incluidaNaFactura)
        {
            TarefaDataAccess.Update(tarefaID, dtEfectuarEm, sEfectuarEmHora, dtEfectuarEmAte, sEfectuarEmAteHora, 
                dtLimite, sLimiteHora, dtConcluidaA, iDuracaoTempo, sDuracaoTipo, iDuracaoTempoF, sDuracaoTipoF, 
                sResponsavel, sSituacao, sObservacoes, dValorHora, dtDataFacturada, incluidaNaFactura);
        }

        /// <summary>
        /// sTarefasInClause is a bracketed list of task ids. The removal joins the singleton's
        /// Transaction when one is open.
        /// </summary>
        public static void RemoveTarefaHonorario(string sTarefasInClause)
        {
            ConnectionManager connectionManager = ConnectionManager.GetInstance();
            if (connectionManager.Transaction != null)
            {
                TarefaDataAccess.RemoveTarefaHonorario(connectionManager.DB, connectionManager.Transaction, sTarefasInClause);
            }
            else
            {
                TarefaDataAccess.RemoveTarefaHonorario(sTarefasInClause);
            }
        }

        /// <summary>
        /// Unlike RemoveTarefaHonorario, this uses the second pair (DB2 and Transaction2), so it
        /// follows a different transaction from the main one.
        /// </summary>
        public static void ResetTarefaHonorarioInBDKL(string sTarefasInClause)
        {
            ConnectionManager connectionManager = ConnectionManager.GetInstance();
            if (connectionManager.Transaction2 != null)
            {
                TarefaDataAccess.ResetTarefaHonorario(connectionManager.DB2, connectionManager.Transaction2, sTarefasInClause);
            }
            else
            {
                TarefaDataAccess.ResetTarefaHonorario(sTarefasInClause);
            }
        }

        public static int Insert()
        {
            throw new Exception("TODO: código por implementar");
        }

        public static int QuickInsert()
        {
            throw new Exception("TODO: código por implementar");
        }

        /// <summary>
        /// Creates a parent task for a fee under one id in two stores. The id comes from
        /// NextTarefaIDInKL on DB2; InsertInKL writes to DB2 and Insert writes to DB. The row gets
        /// fixed defaults: the current time for the dates, "00:00" for the hours, zero duration in
        /// "minutos", owner "Admin" and state "Pendente". The returned value is that shared id.
        /// </summary>
        public static int InsertTarefaPaiInKLAnOBROTRA(int clienteID, int dossierID, int processoID, bool clienteIsPT)
        {
            string descricao = "Os nossos Honorários";
            // The description switches to "Fees" when the client is not PT; otherwise it is "Os
            // nossos Honorários".
            if (!clienteIsPT) descricao = "Fees";

            ConnectionManager connectionManager = ConnectionManager.GetInstance();
            int nextTaskId = -1;
            // When Transaction2 is open, both inserts are given transactions: DB2 with
            // Transaction2 and DB with Transaction. Both rows are then committed or rolled back by
            // whoever owns those transactions.
            if (connectionManager.Transaction2 != null)
            {
                // The id is read through DB2 without a transaction argument, before either insert
                // runs.
                nextTaskId = TarefaDataAccess.NextTarefaIDInKL(connectionManager.DB2);

                TarefaDataAccess.InsertInKL(
                    connectionManager.DB2, connectionManager.Transaction2, clienteID, dossierID, processoID, nextTaskId, descricao,
                    DateTime.Now, "00:00", DateTime.Now, "00:00", DateTime.Now, "00:00", string.Empty, 0, "minutos", 0, "minutos", "Admin",
                    "Pendente", string.Empty, 0, DateTime.MinValue);

                TarefaDataAccess.Insert(
                    connectionManager.DB, connectionManager.Transaction, clienteID, dossierID, processoID, nextTaskId, descricao,
                    DateTime.Now, "00:00", DateTime.Now, "00:00", DateTime.Now, "00:00", string.Empty, 0, "minutos", 0, "minutos", "Admin",
                    "Pendente", string.Empty, 0, DateTime.MinValue);
            }
            else
            {
                // Without Transaction2, InsertInKL is called with a null transaction, and the main
                // insert uses the overload that takes no DB.
                nextTaskId = TarefaDataAccess.NextTarefaIDInKL(connectionManager.DB2);

                TarefaDataAccess.InsertInKL(
                    connectionManager.DB2, null, clienteID, dossierID, processoID, nextTaskId, descricao,
                    DateTime.Now, "00:00", DateTime.Now, "00:00", DateTime.Now, "00:00", string.Empty, 0, "minutos", 0, "minutos", "Admin",
                    "Pendente", string.Empty, 0, DateTime.MinValue);

                TarefaDataAccess.Insert(
                    clienteID, dossierID, processoID, nextTaskId, descricao,
                    DateTime.Now, "00:00", DateTime.Now, "00:00", DateTime.Now, "00:00", string.Empty, 0, "minutos", 0, "minutos", "Admin",
                    "Pendente", string.Empty, 0, DateTime.MinValue);
            }

            return nextTaskId;
        }

        /// <summary>
        /// Same default values as InsertTarefaPaiInKLAnOBROTRA, but the caller supplies the id. It
        /// writes only through the main DB, joins Transaction when it is set, and returns whatever
        /// Insert returns.
        /// </summary>
        public static int InsertTarefaPai(int clienteID, int dossierID, int processoID, int tarefaid, bool clienteIsPT)
        {
            string descricao = "Os nossos Honorários";
            if (!clienteIsPT) descricao = "Fees";

            ConnectionManager connectionManager = ConnectionManager.GetInstance();

            if (connectionManager.Transaction != null)
            {
                return TarefaDataAccess.Insert(
                    connectionManager.DB, connectionManager.Transaction, clienteID, dossierID, processoID, tarefaid, descricao,
                    DateTime.Now, "00:00", DateTime.Now, "00:00", DateTime.Now, "00:00", string.Empty, 0, "minutos", 0, "minutos", "Admin",
                     "Pendente", string.Empty, 0, DateTime.MinValue);
            }
            else
            {
                return TarefaDataAccess.Insert(
                    clienteID, dossierID, processoID, tarefaid, descricao,
                    DateTime.Now, "00:00", DateTime.Now, "00:00", DateTime.Now, "00:00", string.Empty, 0, "minutos", 0, "minutos", "Admin",
                     "Pendente", string.Empty, 0, DateTime.MinValue);
            }
        }

        /// <summary>
        /// Fills the caller's DataSet into its DTDossierAdvogado table. bValorHoraAdvogado is
        /// passed on to choose the hourly value source inside TarefaDataAccess.
        /// </summary>
        public static void SelectValorHoraDossierAdvogado(ref DataSetTarefa ds, string sTarefasInClause, bool bValorHoraAdvogado)
        {
            TarefaDataAccess.SelectValorHoraDossierAdvogado(ConnectionManager.GetInstance().DBConfigInstance(), ds, ds.DTDossierAdvogado.TableName, sTarefasInClause, bValorHoraAdvogado);
        }

        /// <summary>
        /// Looks up a category id by its description on the configuration database.
        /// </summary>
        public static int GetCategoriaIDByDescricao(string descricao)
        {
            return TarefaDataAccess.GetCategoriaIDByDescricao(ConnectionManager.GetInstance().DBConfigInstance(), descricao);
        }

        #region Novas versóes para escrever na BDKL
        /// <summary>
        /// Works like GetFacturacao but is keyed by a fee id: the last non-null IncluidaNaFactura
        /// and DataFacturada win. The ref values stay unchanged when there are no rows.
        /// </summary>
        public static void GetInvoicing(int iIDKLFee, ref DateTime dtDataFacturada, ref int incluidaNaFactura)
        {

            using (IDataReader dr = TarefaDataAccess.GetInvoicing(iIDKLFee))
            {
                while (dr.Read())
                {
                    if (!dr.IsDBNull(dr.GetOrdinal("IncluidaNaFactura")))
                        incluidaNaFactura = dr.GetInt32(dr.GetOrdinal("IncluidaNaFactura"));
                    if (!dr.IsDBNull(dr.GetOrdinal("DataFacturada")))
                        dtDataFacturada = dr.GetDateTime(dr.GetOrdinal("DataFacturada"));
                }
            }
        }

        /// <summary>
        /// Inserts a parent task with the same defaults as the other parent inserts, linked to
        /// iIDKLFee. Here the id is not read beforehand; the value InsertTask returns is handed
        /// back. The insert joins Transaction when it is open.
        /// </summary>
        public static int InsertParentTask(int clienteID, int dossierID, int processoID, bool clienteIsPT, int iIDKLFee)
        {
            string descricao = "Os nossos Honorários";
            if (!clienteIsPT) descricao = "Fees";

            ConnectionManager connectionManager = ConnectionManager.GetInstance();
            int iNextTaksID;
            if (connectionManager.Transaction != null)
            {
                iNextTaksID = TarefaDataAccess.InsertTask(
                    connectionManager.DB, connectionManager.Transaction, clienteID, dossierID, processoID, descricao,
                    DateTime.Now, "00:00", DateTime.Now, "00:00", DateTime.Now, "00:00", string.Empty, 0, "minutos", 0, "minutos", "Admin",
                    "Pendente", string.Empty, 0, DateTime.MinValue, iIDKLFee);
            }
            else
            {
                iNextTaksID = TarefaDataAccess.InsertTask(
                    clienteID, dossierID, processoID, descricao,
                    DateTime.Now, "00:00", DateTime.Now, "00:00", DateTime.Now, "00:00", string.Empty, 0, "minutos", 0, "minutos", "Admin",
                    "Pendente", string.Empty, 0, DateTime.MinValue, iIDKLFee);
            }

            return iNextTaksID;
        }

        /// <summary>
        /// Unlike SelectValorHoraDossierAdvogado, no database instance is passed, so the data layer
        /// chooses its own connection.
        /// </summary>
        public static void SelectValorHoraDossierAdvogadoHKL(ref DataSetTarefa ds, string sTarefasInClause, bool bValorHoraAdvogado)
        {
            TarefaDataAccess.SelectValorHoraDossierAdvogadoHKL(ds, ds.DTDossierAdvogado.TableName, sTarefasInClause, bValorHoraAdvogado);
        }

        /// <summary>
        /// The same pattern as SelectByContext, but filling DTTarefaHonorario without a database
        /// instance argument.
        /// </summary>
        public static void SelectByContextHKL(ref DataSetTarefa ds, int clienteID, string inClauseDossierID, int processoID, int honorarioID)
        {
            TarefaDataAccess.SelectByContextHKL(ds, ds.DTTarefaHonorario.TableName, clienteID, inClauseDossierID, processoID, honorarioID);
        }
        #endregion

        /// <summary>
        /// Get Details of specific task
        /// </summary>
        /// <param name="iIDKLFolder">Code of the folder</param>
        /// <returns>Dataset with details of tasks</returns>
        public static DataSet GetTasksDetailByIDKLFolder(int iIDKLFolder, string cultureKey)
        {
            // cultureKey is passed on so that texts in the returned DataSet come back in that
            // culture.
            return TarefaDataAccess.GetTasksDetailByIDKLFolder(iIDKLFolder, cultureKey);
        }

        #region Lançamento de Tarefas

        /// <summary>
        /// The overloads funnel into one call. Folder only becomes "pt-PT", then lawyer -1; for
        /// example, GetTasksLaunchByIDKLFolder(7) reaches TarefaDataAccess as (7, -1, "pt-PT").
        /// </summary>
        public static DataSet GetTasksLaunchByIDKLFolder(int iIDKLFolder)
        {
            return GetTasksLaunchByIDKLFolder(iIDKLFolder, "pt-PT");
        }

        public static DataSet GetTasksLaunchByIDKLFolder(int iIDKLFolder, string cultureKey)
        {
            return GetTasksLaunchByIDKLFolder(iIDKLFolder, -1, cultureKey);
        }

        /// <summary>
        /// Fixes the culture at "pt-PT" and filters by the given lawyer entity.
        /// </summary>
        public static DataSet GetTasksLaunchByIDKLFolder(int IDKLFolder, int IDEntityLawyer)
        {
            return TarefaDataAccess.GetTasksLaunchByIDKLFolder(IDKLFolder, IDEntityLawyer, "pt-PT");
        }

        public static DataSet GetTasksLaunchByIDKLFolder(int IDKLFolder, int IDEntityLawyer, string cultureKey)
        {
            return TarefaDataAccess.GetTasksLaunchByIDKLFolder(IDKLFolder, IDEntityLawyer, cultureKey);
        }

        public static DataSet GetTasksLaunchByIDKLFolderGroupedByCase(int idKLFolder, string currentCultureKey)
        {
            // The same folder query, with results grouped by case.
            return TarefaDataAccess.GetTasksLaunchByIDKLFolderGroupedByCase(idKLFolder, currentCultureKey);
        }

        public static DataSet GetTasksLaunchByIDKLFolderGroupedByCaseVersus(int idKLFolder, string currentCultureKey)
        {
            // A grouped-by-case variant with its own data-access query.
            return TarefaDataAccess.GetTasksLaunchByIDKLFolderGroupedByCaseVersus(idKLFolder, currentCultureKey);
        }

        public static DataSet GetTasksLaunchByIDKLCase(int iIDKLCase, string sCurrenteCultureKey)
        {
            // Loads the task launch list for one case instead of a whole folder.
            return TarefaDataAccess.GetTasksLaunchByIDKLCase(iIDKLCase, sCurrenteCultureKey);
        }
        #endregion

        #region Despesas->Actualizar Preço de Compra

        /// <summary>
        /// Uses -1 for the expense category setup id when the caller gives none.
        /// </summary>
        public static DataSet GetTasksByIDKLFolderToExpense(int iIDKLFolder, int iIDKLExpense)
        {
            return GetTasksByIDKLFolderToExpense(iIDKLFolder, iIDKLExpense, -1);
        }
        public static DataSet GetTasksByIDKLFolderToExpense(int iIDKLFolder, int iIDKLExpense, int idExpenseCategorySetup)
        {
            return TarefaDataAccess.GetTasksByIDKLFolderToExpense(iIDKLFolder, iIDKLExpense, idExpenseCategorySetup);
        }
        #endregion

        #region Honorários->Actualizar Preço de Compra

        public static DataSet GetTasksByIDKLFolderToFee(int iIDKLFolder, int iIDKLFee)
        {
            // Lists the tasks of a folder for setting the purchase price of the given fee.
            return TarefaDataAccess.GetTasksByIDKLFolderToFee(iIDKLFolder, iIDKLFee);
        }
        #endregion

        #region Accoes Sobre Tarefas

        /// <summary>
        /// Get a task by its ID
        /// </summary>
        /// <param name="iIDTask">ID Task</param>
        /// <param name="iIDUser">ID User for security permissions purpose</param>
        /// <returns>Task for the given ID</returns>
        public static KLTarefa GetTaskByID(int iIDTask, int iIDUser)
        {
            // The GetTaskByID overloads fill defaults of culture "pt-PT" and offlineMode false
            // before reaching the four-argument version.
            return GetTaskByID(iIDTask, iIDUser, false);
        }

        public static KLTarefa GetTaskByID(int iIDTask, int iIDUser, string sCultureKey)
        {
            return GetTaskByID(iIDTask, iIDUser, sCultureKey, false);
        }

        public static KLTarefa GetTaskByID(int iIDTask, int iIDUser, bool offlineMode)
        {
            return GetTaskByID(iIDTask, iIDUser, "pt-PT", offlineMode);
        }

        /// <summary>
        /// Builds a KLTarefa from one reader. Every row overwrites the fields, so the last row
        /// wins, and a null column leaves the object's default in place. Fee and document fields
        /// are read inside their own try. Expenses are loaded afterwards unless offlineMode is set,
        /// and negative durations are set to zero before the task is returned.
        /// </summary>
        public static KLTarefa GetTaskByID(int iIDTask, int iIDUser, string sCultureKey, bool offlineMode)
        {
            KLTarefa myTarefa = new KLTarefa();

            // The id is set before reading. When the reader returns no rows, the result still
            // carries the requested id along with default values.
            myTarefa.tarefaID = iIDTask;

            // iIDUser is passed to the query along with the task id and culture.
            using (IDataReader dr = TarefaDataAccess.GetTaskByID(iIDTask, iIDUser, sCultureKey))
			{
			    while (dr.Read())
                {
                    if (!dr.IsDBNull(dr.GetOrdinal("ClienteID")))
                        myTarefa.ClienteID = dr.GetInt32(dr.GetOrdinal("ClienteID"));
                    if (!dr.IsDBNull(dr.GetOrdinal("DossierID")))
                        myTarefa.DossierID = dr.GetInt32(dr.GetOrdinal("DossierID"));
                    if (!dr.IsDBNull(dr.GetOrdinal("IDKLFolder")))
                        myTarefa.IDKLFolder = dr.GetInt32(dr.GetOrdinal("IDKLFolder"));
                    if (!dr.IsDBNull(dr.GetOrdinal("ProcessoID")))
                        myTarefa.ProcessoID = dr.GetInt32(dr.GetOrdinal("ProcessoID"));
                    if (!dr.IsDBNull(dr.GetOrdinal("IDKLCase")))
                        myTarefa.IDKLCase = dr.GetInt32(dr.GetOrdinal("IDKLCase"));
                    if (!dr.IsDBNull(dr.GetOrdinal("DescricaoT")))
                        myTarefa.DescricaoT = dr.GetString(dr.GetOrdinal("DescricaoT"));
                    if (!dr.IsDBNull(dr.GetOrdinal("EfectuarEm")))
                        myTarefa.EfectuarEm = dr.GetDateTime(dr.GetOrdinal("EfectuarEm"));
                    if (!dr.IsDBNull(dr.GetOrdinal("EfectuarHora")))
                        myTarefa.EfectuarHora = dr.GetString(dr.GetOrdinal("EfectuarHora"));
                    if (!dr.IsDBNull(dr.GetOrdinal("EfectuarAteEm")))
                        myTarefa.EfectuarAteEm = dr.GetDateTime(dr.GetOrdinal("EfectuarAteEm"));
                    if (!dr.IsDBNull(dr.GetOrdinal("EfectuarAteHora")))
                        myTarefa.EfectuarAteHora = dr.GetString(dr.GetOrdinal("EfectuarAteHora"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Limite")))
                        myTarefa.Limite = dr.GetDateTime(dr.GetOrdinal("Limite"));
                    if (!dr.IsDBNull(dr.GetOrdinal("LimiteHora")))
                        myTarefa.LimiteHora = dr.GetString(dr.GetOrdinal("LimiteHora"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Aviso")))
                        myTarefa.Aviso = dr.GetDateTime(dr.GetOrdinal("Aviso"));
                    if (!dr.IsDBNull(dr.GetOrdinal("AvisoHora")))
                        myTarefa.AvisoHora = dr.GetString(dr.GetOrdinal("AvisoHora"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Avisa")))
                        myTarefa.Avisa = dr.GetString(dr.GetOrdinal("Avisa"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Documento")))
                        myTarefa.Documento = dr.GetString(dr.GetOrdinal("Documento"));
                    if (!dr.IsDBNull(dr.GetOrdinal("DuracaoTempo")))
                        myTarefa.DuracaoTempo = dr.GetInt32(dr.GetOrdinal("DuracaoTempo"));
                    if (!dr.IsDBNull(dr.GetOrdinal("TipoDuracao")))
                        myTarefa.TipoDuracao = dr.GetString(dr.GetOrdinal("TipoDuracao"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Responsavel")))
                        myTarefa.Responsavel = dr.GetString(dr.GetOrdinal("Responsavel"));
                    if (!dr.IsDBNull(dr.GetOrdinal("IncluiFactura")))
                        myTarefa.IncluiFactura = dr.GetBoolean(dr.GetOrdinal("IncluiFactura"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Observacoes")))
                        myTarefa.Observacoes = dr.GetString(dr.GetOrdinal("Observacoes"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Situacao")))
                        myTarefa.Situacao = dr.GetString(dr.GetOrdinal("Situacao"));
                    if (!dr.IsDBNull(dr.GetOrdinal("ConcluidaA")))
                        myTarefa.ConcluidaA = dr.GetDateTime(dr.GetOrdinal("ConcluidaA"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Apagado")))
                        myTarefa.Apagado = dr.GetBoolean(dr.GetOrdinal("Apagado"));
                    if (!dr.IsDBNull(dr.GetOrdinal("TipoAviso")))
                        myTarefa.TipoAviso = dr.GetInt32(dr.GetOrdinal("TipoAviso"));
                    if (!dr.IsDBNull(dr.GetOrdinal("caminho_doc")))
                        myTarefa.Caminho_doc = dr.GetString(dr.GetOrdinal("caminho_doc"));
                    // PrazoJudicial is read with GetInt16, so the column has to come back as a
                    // 16-bit integer.
                    if (!dr.IsDBNull(dr.GetOrdinal("PrazoJudicial")))
                        myTarefa.PrazoJudicial = dr.GetInt16(dr.GetOrdinal("PrazoJudicial"));
                    if (!dr.IsDBNull(dr.GetOrdinal("RefInterna")))
                        myTarefa.refInterna = dr.GetString(dr.GetOrdinal("RefInterna"));
                    if (!dr.IsDBNull(dr.GetOrdinal("ControlImpressao")))
                        myTarefa.ControlImpressao = dr.GetBoolean(dr.GetOrdinal("ControlImpressao"));
                    if (!dr.IsDBNull(dr.GetOrdinal("OutlID")))
                        myTarefa.OutlID = dr.GetString(dr.GetOrdinal("OutlID"));

                    if (!dr.IsDBNull(dr.GetOrdinal("TempoF")))
                        myTarefa.TempoF = dr.GetInt32(dr.GetOrdinal("TempoF"));
                    if (!dr.IsDBNull(dr.GetOrdinal("TipoDuracaoF")))
                        myTarefa.TipoDuracaoF = dr.GetString(dr.GetOrdinal("TipoDuracaoF"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Facturada")))
                        myTarefa.Facturada = dr.GetBoolean(dr.GetOrdinal("Facturada"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Local")))
                        myTarefa.Local = dr.GetString(dr.GetOrdinal("Local"));
                    // ValorHora is read as a double and converted to decimal, so the column has to
                    // come back as a floating-point type.
                    if (!dr.IsDBNull(dr.GetOrdinal("ValorHora")))
                        myTarefa.ValorHora = (decimal)dr.GetDouble(dr.GetOrdinal("ValorHora"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Categoria")))
                        myTarefa.Categoria = dr.GetString(dr.GetOrdinal("Categoria"));
                    if (!dr.IsDBNull(dr.GetOrdinal("EntradaID")))
                        myTarefa.EntradaID = dr.GetInt32(dr.GetOrdinal("EntradaID"));
                    if (!dr.IsDBNull(dr.GetOrdinal("DataFacturada")))
                        myTarefa.DataFacturada = dr.GetDateTime(dr.GetOrdinal("DataFacturada"));                    
                    if (!dr.IsDBNull(dr.GetOrdinal("IncluidaNaFactura")))
                        myTarefa.IncluidaNaFactura = dr.GetInt32(dr.GetOrdinal("IncluidaNaFactura"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Avenca")))
                        myTarefa.Avenca = dr.GetBoolean(dr.GetOrdinal("Avenca"));
                    if (!dr.IsDBNull(dr.GetOrdinal("IDDocumento")))
                        myTarefa.DocumentoID = dr.GetInt32(dr.GetOrdinal("IDDocumento"));
                    if (!dr.IsDBNull(dr.GetOrdinal("AdvogadoID")))
                        myTarefa.AdvogadoID = dr.GetInt32(dr.GetOrdinal("AdvogadoID"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Estado")))
                        myTarefa.Estado = dr.GetString(dr.GetOrdinal("Estado"));
                    if (!dr.IsDBNull(dr.GetOrdinal("ExpectedExecutionDate")))
                        myTarefa.ExpectedExecutionDate = dr.GetDateTime(dr.GetOrdinal("ExpectedExecutionDate"));
                    if (!dr.IsDBNull(dr.GetOrdinal("IDSituacao")))
                        myTarefa.IDSituacao = dr.GetInt32(dr.GetOrdinal("IDSituacao"));
                    if (!dr.IsDBNull(dr.GetOrdinal("CreateDate")))
                        myTarefa.CreateDate = dr.GetDateTime(dr.GetOrdinal("CreateDate"));
                    if (!dr.IsDBNull(dr.GetOrdinal("IsInExpense")))
                        myTarefa.IsInExpense = dr.GetBoolean(dr.GetOrdinal("IsInExpense"));
                    if (!dr.IsDBNull(dr.GetOrdinal("StartTime")))
                        myTarefa.StartTime = dr.GetString(dr.GetOrdinal("StartTime"));
                    if (!dr.IsDBNull(dr.GetOrdinal("FinishTime")))
                        myTarefa.FinishTime = dr.GetString(dr.GetOrdinal("FinishTime"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Comment")))
                        myTarefa.Comment = dr.GetString(dr.GetOrdinal("Comment"));
                    // From here the inherited GetDR helpers read the columns by name instead of
                    // using the explicit IsDBNull checks above.
                    myTarefa.PrecarioID = GetDRInt32(dr, "PrecarioID");
                    myTarefa.ChargeTheClient = GetDRBoolean(dr, "ChargeTheClient");
                    myTarefa.IDDepartment = GetDRInt32(dr, "IDDepartment");
                    myTarefa.IDLanguage = GetDRInt32(dr, "IDLanguage");
                    myTarefa.TitleTranslated = GetDRString(dr, "TitleTranslated");
                    myTarefa.NotesTranslated = GetDRString(dr, "NotesTranslated");
                    myTarefa.IDKLTaskDiscountType = GetDRInt32(dr, "IDKLTaskDiscountType");
                    myTarefa.WriteDown = GetDRInt32(dr, "WriteDown");
                    myTarefa.IDCurrency = GetDRInt32(dr, "IDCurrency");
                    myTarefa.CurrencyExchangeRate = GetDRDecimal(dr, "CurrencyExchangeRate");
                    // The property FolderCurrencyHourValue is filled from the column named
                    // CurrencyHourValue.
                    myTarefa.FolderCurrencyHourValue = GetDRDecimal(dr, "CurrencyHourValue");
                    
                    // Fee and document columns are read in their own try. A missing column or a
                    // failed cast stops only this block, and the task fields already read are
                    // kept.
                    try
                    {                        
                        if (!dr.IsDBNull(dr.GetOrdinal("HonorarioID")))
                            myTarefa.myFee.HonorarioID = dr.GetInt32(dr.GetOrdinal("HonorarioID"));
                        if (!dr.IsDBNull(dr.GetOrdinal("DocID")))
                            myTarefa.myFee.DocID = dr.GetInt32(dr.GetOrdinal("DocID"));
                        if (!dr.IsDBNull(dr.GetOrdinal("data")))
                            myTarefa.myFee.data = dr.GetDateTime(dr.GetOrdinal("data"));
                        if (!dr.IsDBNull(dr.GetOrdinal("valor")))
                            myTarefa.myFee.Valor = dr.GetDecimal(dr.GetOrdinal("valor"));
                        if (!dr.IsDBNull(dr.GetOrdinal("NumeroEmissao")))
                            myTarefa.myFee.myDocumento.NumeroEmissao = dr.GetString(dr.GetOrdinal("NumeroEmissao"));
                        if (!dr.IsDBNull(dr.GetOrdinal("Sigla")))
                            myTarefa.myFee.myDocumento.Estado = dr.GetString(dr.GetOrdinal("Sigla"));
                        if (!dr.IsDBNull(dr.GetOrdinal("Descricao")))
                            myTarefa.myFee.myDocumento.DocumentoNome = dr.GetString(dr.GetOrdinal("Descricao"));
                        // GetValue returns object, and the (decimal) cast unboxes it. If Total is
                        // not stored as decimal, this throws InvalidCastException, which the catch
                        // below handles.
                        if (!dr.IsDBNull(dr.GetOrdinal("Total")))
                            myTarefa.myFee.myDocumento.ValorTotalEur = (decimal)dr.GetValue(dr.GetOrdinal("Total"));
                    } catch (Exception) {
                        // The error is only written to the console. The task is still returned,
                        // without the fee fields that were not read yet.
                        Console.Write("Error!");
                    }
                }
            }

            // Offline mode skips the expense lookup, so Expenses keeps whatever the new KLTarefa
            // held.
            if (!offlineMode)
                myTarefa.Expenses = Expense.ExpenseBusinessRules.GetExpenseByIDKLTask(myTarefa.tarefaID);

            // A negative duration read from the database is reported as 0. For example, -15
            // becomes 0, and 30 is left as it is.
            if (myTarefa.DuracaoTempo < 0)
                myTarefa.DuracaoTempo = 0;

            // Billed time is limited the same way, so callers never see a negative TempoF.
            if (myTarefa.TempoF < 0)
                myTarefa.TempoF = 0;

			return myTarefa;
        }

        /// <summary>
        /// Insert task
        /// </summary>
        /// <param name="myTarefa">Classe com dds da tarefa</param>
        /// <param name="IDUser">ID user</param>
        /// <returns>ID of the inserted task</returns>
        public static int InsertTarefa(KLTarefa myTarefa, int IDUser, int iRecordEntry)
        {
            // Flattens the KLTarefa into one data-access call and returns the id given back. The
            // expense id lists are turned into in-clause strings with BuildInclauseRange. The
            // trailing currency and language arguments must stay in the same order as in
            // UpdateTarefa.
            return TarefaDataAccess.InsertTarefa(myTarefa.ClienteID, myTarefa.DossierID, myTarefa.IDKLFolder, myTarefa.ProcessoID, myTarefa.IDKLCase, myTarefa.DescricaoT,
                            myTarefa.EfectuarEm, myTarefa.EfectuarHora, myTarefa.EfectuarAteEm, myTarefa.EfectuarAteHora, myTarefa.Limite, myTarefa.LimiteHora,
                            myTarefa.Aviso, myTarefa.AvisoHora, myTarefa.Avisa, myTarefa.Documento,
                            myTarefa.DuracaoTempo, myTarefa.TipoDuracao, myTarefa.Responsavel, myTarefa.AdvogadoID, myTarefa.IncluiFactura, myTarefa.Observacoes,
                            myTarefa.Situacao, myTarefa.ConcluidaA, myTarefa.Apagado, myTarefa.TipoAviso, myTarefa.Caminho_doc,
                            myTarefa.PrazoJudicial, myTarefa.refInterna, myTarefa.ControlImpressao, myTarefa.OutlID,
                            myTarefa.TempoF, myTarefa.TipoDuracaoF, myTarefa.Facturada, myTarefa.Local,
                            myTarefa.ValorHora, myTarefa.Categoria, myTarefa.EntradaID, myTarefa.DataFacturada, 
                            myTarefa.IncluidaNaFactura, myTarefa.Avenca, myTarefa.Cobrado, myTarefa.DocumentoID, IDUser,
                            myTarefa.IDSituacao, myTarefa.ExpectedExecutionDate, myTarefa.PrecarioID, myTarefa.GenerateFee, DBUtils.BuildInclauseRange(myTarefa.GetExpenseIds()),myTarefa.StartTime , myTarefa.FinishTime,myTarefa.ChargeTheClient,DBUtils.BuildInclauseRange(myTarefa.GetExpenseToMarkAsBilledIds()),myTarefa.CaseState,myTarefa.Comment, iRecordEntry
                            ,myTarefa.IDDepartment
                            ,myTarefa.IDLanguage
                            ,myTarefa.TitleTranslated
                            ,myTarefa.NotesTranslated
                            ,myTarefa.IDKLTaskDiscountType
                            ,myTarefa.WriteDown    
                            ,myTarefa.IDCurrency
                            ,myTarefa.CurrencyExchangeRate
                            ,myTarefa.FolderCurrencyHourValue
                            );
        }

        /// <summary>
        /// Update task
        /// </summary>
        /// <param name="myTarefa">Classe com os dados da tarefa</param>
        /// <param name="IDUser">ID User for alterations history</param>
        public static void UpdateTarefa( KLTarefa myTarefa, int IDUser)
        {
            // Mirrors InsertTarefa but leads with tarefaID. It differs in argument order:
            // PrecarioID comes after the expense lists here, and GenerateFee, CaseState and the
            // record-entry value are not passed. Check both signatures before moving any argument.
            TarefaDataAccess.UpdateTarefa(myTarefa.tarefaID, myTarefa.ClienteID,myTarefa.DossierID, myTarefa.IDKLFolder, myTarefa.ProcessoID, myTarefa.IDKLCase, myTarefa.DescricaoT,
                            myTarefa.EfectuarEm, myTarefa.EfectuarHora, myTarefa.EfectuarAteEm, myTarefa.EfectuarAteHora, myTarefa.Limite,myTarefa.LimiteHora,
                            myTarefa.Aviso, myTarefa.AvisoHora, myTarefa.Avisa, myTarefa.Documento,
                            myTarefa.DuracaoTempo, myTarefa.TipoDuracao, myTarefa.Responsavel, myTarefa.AdvogadoID, myTarefa.IncluiFactura, myTarefa.Observacoes,
                            myTarefa.Situacao, myTarefa.ConcluidaA, myTarefa.Apagado, myTarefa.TipoAviso, myTarefa.Caminho_doc,
                            myTarefa.PrazoJudicial, myTarefa.refInterna, myTarefa.ControlImpressao, myTarefa.OutlID,
                            myTarefa.TempoF, myTarefa.TipoDuracaoF, myTarefa.Facturada, myTarefa.Local,
                            myTarefa.ValorHora, myTarefa.Categoria, myTarefa.EntradaID, myTarefa.DataFacturada,
                            myTarefa.IncluidaNaFactura, myTarefa.Avenca, myTarefa.Cobrado, myTarefa.DocumentoID, IDUser,
                            myTarefa.IDSituacao, myTarefa.ExpectedExecutionDate, DBUtils.BuildInclauseRange(myTarefa.GetExpenseIds()),myTarefa.StartTime,myTarefa.FinishTime,myTarefa.ChargeTheClient, DBUtils.BuildInclauseRange(myTarefa.GetExpenseToMarkAsBilledIds()), myTarefa.PrecarioID, myTarefa.Comment
                            ,myTarefa.IDDepartment
                            ,myTarefa.IDLanguage
                            ,myTarefa.TitleTranslated
                            ,myTarefa.NotesTranslated
                            ,myTarefa.IDKLTaskDiscountType
                            ,myTarefa.WriteDown    
                            ,myTarefa.IDCurrency
                            ,myTarefa.CurrencyExchangeRate
                            ,myTarefa.FolderCurrencyHourValue
                            );
        }

        /// <summary>
        /// Delete Task
        /// </summary>
        /// <param name="iIDKLTask">ID task for delete</param>
        /// <param name="IDUser">ID User for alterations history</param>
        /// <returns>Delete with success or not</returns>
        public static bool DeleteTaskByID(int iIDKLTask, int IDUser)
        {
            // IDUser is passed for the change history. The returned flag is whatever the data
            // layer reports.
            return TarefaDataAccess.DeleteTaskByID(iIDKLTask, IDUser);
        }

        public static DataSet GetAllTaskCategories()
        {
            // Without an argument, categories are listed without their setup data.
            return GetAllTaskCategories(false);
        }

        public static DataSet GetAllTaskCategories(bool withSetup)
        {
            return TarefaDataAccess.GetAllTaskCategories(withSetup);
        }

        public static int GetCategoryIDByDescriptionHKL(string sDescription)
        {
            return TarefaDataAccess.GetCategoryIDByDescriptionHKL(sDescription);
        }

        public static DataSet GetAllLawyers()
        {
            return TarefaDataAccess.GetAllLawyers();
        }

        public static DataSet GetAllTaskStatus()
        {
            // The result of GetAllTaskStatus goes through dsDataTranslate on the "Situacao" column
            // before it is returned.
            return OBROTRA.Util.DBUtils.dsDataTranslate(TarefaDataAccess.GetAllTaskStatus(), "Situacao");
        }

        /// <summary>
        /// Despite the name, the template is found by id through GetTaskTemplateByID. PrecarioID is
        /// set to that id before reading, so it stays set even when no row comes back.
        /// </summary>
        public static Template GetTemplateByDescription(int iIDTemplate)
        {
            Template myTemplate = new Template();
            myTemplate.PrecarioID = iIDTemplate;

            using (IDataReader dr = TarefaDataAccess.GetTaskTemplateByID(iIDTemplate))
            {
                while (dr.Read())
                {                    
                    if (!dr.IsDBNull(dr.GetOrdinal("Descricao")))
                        myTemplate.Descricao = dr.GetString(dr.GetOrdinal("Descricao"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Tipo")))
                        myTemplate.Tipo = dr.GetBoolean(dr.GetOrdinal("Tipo"));
                    // The monetary fields Valor, ValorEuro, Iva and Retencao are read as doubles
                    // and converted to decimal.
                    if (!dr.IsDBNull(dr.GetOrdinal("Valor")))
                        myTemplate.Valor = (decimal)dr.GetDouble(dr.GetOrdinal("Valor"));
                    if (!dr.IsDBNull(dr.GetOrdinal("MoedaID")))
                        myTemplate.MoedaID = dr.GetInt32(dr.GetOrdinal("MoedaID"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Obs")))
                        myTemplate.Obs = dr.GetString(dr.GetOrdinal("Obs"));
                    if (!dr.IsDBNull(dr.GetOrdinal("ValorEuro")))
                        myTemplate.ValorEuro = (decimal)dr.GetDouble(dr.GetOrdinal("ValorEuro"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Iva")))
                        myTemplate.Iva = (decimal)dr.GetDouble(dr.GetOrdinal("Iva"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Duracao")))
                        myTemplate.Duracao = dr.GetInt32(dr.GetOrdinal("Duracao"));
                    if (!dr.IsDBNull(dr.GetOrdinal("TipoDuracao")))
                        myTemplate.TipoDuracao = dr.GetString(dr.GetOrdinal("TipoDuracao"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Retencao")))
                        myTemplate.Retencao = (decimal)dr.GetDouble(dr.GetOrdinal("Retencao"));
                    // The column names "Ref Interna" and "Tipo Unidade" contain spaces and must
                    // match the query's column aliases exactly.
                    if (!dr.IsDBNull(dr.GetOrdinal("Ref Interna")))
                        myTemplate.RefInterna = dr.GetString(dr.GetOrdinal("Ref Interna"));
                    // Tipo Unidade is read with GetInt16, so the column has to come back as a
                    // 16-bit integer.
                    if (!dr.IsDBNull(dr.GetOrdinal("Tipo Unidade")))
                        myTemplate.TipoUnidade = dr.GetInt16(dr.GetOrdinal("Tipo Unidade"));
                    if (!dr.IsDBNull(dr.GetOrdinal("PrazoJudicial")))
                        myTemplate.PrazoJudicial = dr.GetInt16(dr.GetOrdinal("PrazoJudicial"));
                    if (!dr.IsDBNull(dr.GetOrdinal("TipoProcesso")))
                        myTemplate.TipoProcesso = dr.GetInt32(dr.GetOrdinal("TipoProcesso"));
                    if (!dr.IsDBNull(dr.GetOrdinal("MudaEstadoPara")))
                        myTemplate.MudaEstadoPara = dr.GetInt32(dr.GetOrdinal("MudaEstadoPara"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Limite")))
                        myTemplate.Limite = dr.GetString(dr.GetOrdinal("Limite"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Documento")))
                        myTemplate.Documento = dr.GetString(dr.GetOrdinal("Documento"));
                    if (!dr.IsDBNull(dr.GetOrdinal("CategoriaID")))
                        myTemplate.CategoriaID = dr.GetInt32(dr.GetOrdinal("CategoriaID"));
                    if (!dr.IsDBNull(dr.GetOrdinal("CategoriaID")))
                        myTemplate.CategoriaID = dr.GetInt32(dr.GetOrdinal("CategoriaID"));
                }
            }

            return myTemplate;
        }

        public static DataSet GetAllTemplateTask(string sActiveFilter)
        {
            return TarefaDataAccess.GetAllTemplateTask(sActiveFilter);
        }

        public static DataSet GetTasksByFee(int IDFee)
        {
            return TarefaDataAccess.GetTasksByFee(IDFee);
        }

        /// <summary>
        /// Actualizar campo de facturação de tarefa
        /// </summary>
        /// <param name="iIDDocumento">ID documento de faturação/honorário</param>
        /// <param name="iIDutilizador">Utilizador que começou a actualização</param>
        /// <returns></returns>
        public static bool UpdateTaskInvoicing(ref DataSetTarefa.DTTarefaHonorarioDataTable dt, int iIDDocumento, int iIDutilizador)
        {
            bool retorno = false;

            ConnectionManager connectionManager = ConnectionManager.GetInstance();
            try
            {
                // GetChanges(Modified) returns a copy holding only the edited rows, or null when
                // nothing was edited.
                DataSetTarefa.DTTarefaHonorarioDataTable dsTarefaChanges = (DataSetTarefa.DTTarefaHonorarioDataTable)dt.GetChanges(DataRowState.Modified);
                if (dsTarefaChanges != null)
                {
                    connectionManager.BeginTransaction(connectionManager.DBKSIInstance());
                    foreach (DataSetTarefa.DTTarefaHonorarioRow rTarefa in dsTarefaChanges)
                    {
                        if (!rTarefa.IsHonorarioIDNull())
                        {
                            // Nullable columns are replaced before the call. For a row whose
                            // OrderOnFee, IDKLTaskDiscountType, WriteDown and ChargeTheClient are
                            // all null, the values passed are -1, -1, 0 and false. A null currency
                            // id, hour value or exchange rate is passed as -1.
                            UpdateTaskInvoicing(
                            rTarefa.TarefaID, rTarefa.TempoF, rTarefa.TipoDuracaoF, rTarefa.ValorHora, iIDDocumento, rTarefa.IsOrderOnFeeNull() ? -1 : rTarefa.OrderOnFee, 
                            rTarefa.IsIDKLTaskDiscountTypeNull() ? -1 : rTarefa.IDKLTaskDiscountType, rTarefa.IsWriteDownNull() ? 0 : rTarefa.WriteDown,
                            (!rTarefa.IsChargeTheClientNull() && rTarefa.ChargeTheClient), iIDutilizador, 
                            rTarefa.IsIDCurrencyNull() ? -1 : rTarefa.IDCurrency, 
                            rTarefa.IsCurrencyHourValueNull() ? -1 : rTarefa.CurrencyHourValue,
                            rTarefa.IsCurrencyExchangeRateNull() ? -1 : rTarefa.CurrencyExchangeRate);
                        }
                    }
                }

                // The commit is reached only after every per-row update has run in the transaction
                // opened above.
                connectionManager.CommitTransaction();
                retorno = true;
            }
            catch (Exception)
            {
                connectionManager.RollBackTransaction();
                retorno = false;
                throw;
            }
            finally
            {
                if (connectionManager.Connection != null)
                {
                    if (connectionManager.Transaction != null)
                        connectionManager.Transaction = null;

                    if (connectionManager.Connection.State != System.Data.ConnectionState.Closed)
                        connectionManager.Connection.Close();

                    connectionManager.Connection = null;
                    connectionManager.DB = null;
                }
            }

            return retorno;
        }

        /// <summary>
        /// Actualizar campo de facturação de tarefa
        /// </summary>
        /// <returns></returns>
        /// <param name="tarefaID"></param>
        /// <param name="iTempoF"></param>
        /// <param name="sDuracaoTipoF"></param>
        /// <param name="dValorHora"></param>
        /// <param name="iIDDocumento"></param>
        public static void UpdateTaskInvoicing(int tarefaID, int iTempoF, string sDuracaoTipoF, decimal dValorHora, int iIDDocumento, int orderOnFee, int idKLTaskDiscountType, decimal writeDown, bool chargeTheClient, int iIDUtilizador, int idCurrency, decimal currencyHourValue, decimal currencyExchangeRate)
        {
            ConnectionManager connectionManager = ConnectionManager.GetInstance();
            if (connectionManager.Transaction != null)
            {
                TarefaDataAccess.UpdateTaskInvoicing(connectionManager.DB, connectionManager.Transaction, tarefaID, iTempoF, sDuracaoTipoF, dValorHora, iIDDocumento, orderOnFee, idKLTaskDiscountType, writeDown, chargeTheClient, iIDUtilizador, idCurrency, currencyHourValue, currencyExchangeRate);

            }
            else
            {
                TarefaDataAccess.UpdateTaskInvoicing(tarefaID, iTempoF, sDuracaoTipoF, dValorHora, iIDDocumento, orderOnFee, idKLTaskDiscountType, writeDown, chargeTheClient, iIDUtilizador, idCurrency, currencyHourValue, currencyExchangeRate);
            }
        }

        /// <summary>
        /// Creates or updates fees for the grid rows in dt inside one transaction on DBKSIInstance,
        /// and returns the fee id. The sTarefaIDs strings split the rows as in
        /// InsertUpdateTarefaHonorario. For a single fee, per-dossier totals are written with
        /// InsertKLFeeFolder and the task rows are linked through UpdateTask. Several fees go
        /// through InsertFeeHKL.
        /// </summary>
        public static int InsertUpdateTaskFee(ref DataSetTarefa.DTTarefaHonorarioDataTable dt, bool bSingleHonorario, int clienteID, decimal dTarefasTotal, int iIvaID, decimal dRetencao, int honorarioID, int iIDUtilizador, string sDescricao, decimal rounding, int idOBROTRATemplateFee,  int idCurrency, decimal exchange, decimal currencyValue, decimal currencyRounding, decimal capFee, DateTime intervalFrom, DateTime intervalTo)
        {
            DataView dv;
            string sTarefaIDsMovimento = "";
            string sTarefaIDsSemAlteracao = "";
            string sTarefaIDsAlterar = "";
            string sTarefaIDsInsertHonorario = "";
            DataTable list = null;
            int iNextHonorarioID = -1;
            int iKLFeeId = -1;
            bool clienteIsPT = true;
            ConnectionManager connectionManager = ConnectionManager.GetInstance();

            try
            {
                // A new fee id is reserved only when no existing fee is given. This happens before
                // the transaction is opened.
                if (honorarioID <= 0)
                {
                    iNextHonorarioID = OBROTRA.BusinessEntities.Honorario.HonorarioBusinessRules.NextFeeID();
                }

                // Rows edited so that they now have no fee. Their links are removed first, inside
                // the transaction.
                dv = new DataView(dt, "HonorarioID is null", "", DataViewRowState.ModifiedCurrent);
                if (dv.Count > 0)
                {
                    //tarefas para associar a honorário
                    sTarefaIDsMovimento = DBUtils.BuildInclauseRange(dv, "TarefaID");
                }

                
                dv = new DataView(dt, "HonorarioID is not null and HonorarioID > 0", "", DataViewRowState.OriginalRows);
                if (dv.Count > 0)
                {
                    //tarefas com honorario associado - bd
                    sTarefaIDsSemAlteracao = DBUtils.BuildInclauseRange(dv, "TarefaID", sTarefaIDsMovimento, false);
                }

                dv = null;

                // The current grid rows with a fee id (including 0) give the in-clause and also a
                // detached copy in list, which is used for the per-dossier totals below.
                dv = new DataView(dt, "HonorarioID is not null and HonorarioID >=0 ", "", DataViewRowState.CurrentRows);
                if (dv.Count > 0)
                {
                    //tarefas com honorario associado - grelha
                    sTarefaIDsAlterar = DBUtils.BuildInclauseRange(dv, "TarefaID", sTarefaIDsSemAlteracao, false);
                    list = new DataTable();
                    list = dv.ToTable();
                }
                
                dv = null;

                // The same bracket merge as in InsertUpdateTarefaHonorario: "(5,6)" and "(7)"
                // become "(5,6, 7)".
                sTarefaIDsInsertHonorario = sTarefaIDsAlterar + sTarefaIDsSemAlteracao;
                sTarefaIDsInsertHonorario = sTarefaIDsInsertHonorario.Replace(")(", ", ");

                // Opens the transaction on DBKSIInstance. RemoveTaskFee and the fee helpers then
                // see Transaction set and join it.
                connectionManager.BeginTransaction(connectionManager.DBKSIInstance());
                
                //CUIDADO:: ESTA ORDENS DE INSERT/DELETE SÂO FUNDAMENTAIS
                //delete/clear tarefahonorario (bd e grelha com dados anteriores)
                if (sTarefaIDsMovimento != "")
                {
                    // Runs before any fee write, so tasks cleared in the grid are unlinked before
                    // the fee and folder totals are rebuilt.
                    RemoveTaskFee(sTarefaIDsMovimento, iIDUtilizador);
                }

                if (bSingleHonorario)
                {
                    // Collects each dossier id written for an existing fee, followed by a comma,
                    // for example "10,11,". This list is passed to DeleteFeeFolder.
                    string IDsToDelete = string.Empty;

                    if (honorarioID > 0)
                    {
                        OBROTRA.BusinessEntities.Honorario.HonorarioBusinessRules.UpdateFee(honorarioID, iKLFeeId, dTarefasTotal, iIvaID, dRetencao, clienteIsPT, iIDUtilizador, sDescricao, rounding,  idCurrency, exchange, currencyValue, currencyRounding, capFee, intervalFrom, intervalTo);

                        if (list != null && list.Rows.Count > 0)
                        {
                            // rounding is added once, to the first row of list only, so it goes
                            // into the total of exactly one dossier. The value goes through
                            // ToString and decimal.Parse before the addition.
                            list.Rows[0]["TotalAfterReduction"] = decimal.Parse(list.Rows[0]["TotalAfterReduction"].ToString()) + rounding;
                            // Totals per dossier are computed as follows. If capFee > 0, every
                            // dossier gets dTarefasTotal. Otherwise, with exchange > 0, the sum is
                            // divided by exchange; without it, the sum is used. Rows of 100 and 50
                            // in dossier 10 with rounding 0.5 sum to 150.5. With exchange 2 that
                            // gives 75.25, and currencyValue is 150.50; with exchange 0 the total
                            // is 150.50 and currencyValue is 0. Math.Round uses banker's rounding.
                            var dossiers = from r in list.Select()
                                group r by r.Field<int>("DossierID") into g
                                select new
                                {
                                    dossierID = g.Key,
                                    totalAfterReduction = capFee > 0 ? dTarefasTotal : exchange > 0 ? Math.Round(g.Sum(v => v.Field<decimal>("TotalAfterReduction")) / exchange, 2) : Math.Round(g.Sum(v => v.Field<decimal>("TotalAfterReduction")), 2),
                                    currencyValue = exchange > 0 ? Math.Round(g.Sum(v => v.Field<decimal>("TotalAfterReduction")), 2) : 0
                                };

                            foreach (var folder in dossiers)
                            {
                                // Writes one folder total per dossier. The dossier id is appended
                                // to IDsToDelete so that the later DeleteFeeFolder call receives
                                // every dossier written here.
                                OBROTRA.BusinessEntities.Honorario.HonorarioBusinessRules.InsertKLFeeFolder(honorarioID, folder.dossierID, folder.totalAfterReduction, iIDUtilizador, folder.currencyValue);
                                IDsToDelete = IDsToDelete + folder.dossierID + ",";
                            }

                            if(!string.IsNullOrEmpty(IDsToDelete))
                            {
                                OBROTRA.BusinessEntities.Honorario.HonorarioBusinessRules.DeleteFeeFolder(honorarioID, IDsToDelete);
                            }
                        }

                        if(sTarefaIDsInsertHonorario.Length > 0)
                        {
                            // Strips the brackets so the in-clause fits DataTable.Select, for
                            // example "(5,6, 7)" becomes "TarefaID IN(5,6, 7)". CopyToDataTable
                            // throws InvalidOperationException if no row matches.
                            var singleTask = dt.Select("TarefaID IN(" + sTarefaIDsInsertHonorario.Replace("(", "").Replace(")", "") + ")").CopyToDataTable();
                            OBROTRA.BusinessEntities.Honorario.HonorarioBusinessRules.UpdateTask(singleTask, honorarioID, iIDUtilizador);        
                        }
                    }
                    else
                    {
                        // Creates the parent fee for clienteID, with -1 in the second argument.
                        // All the currency, cap and interval values go into the new fee, and its
                        // id becomes the method's result.
                        honorarioID = OBROTRA.BusinessEntities.Honorario.HonorarioBusinessRules.InsertParentFeeHKL(clienteID, -1, iKLFeeId, dTarefasTotal, iIvaID, dRetencao, clienteIsPT, iIDUtilizador, sDescricao, rounding, idOBROTRATemplateFee, idCurrency, exchange, currencyValue, currencyRounding, capFee, intervalFrom, intervalTo);

                        if (list != null && list.Rows.Count > 0)
                        {
                            list.Rows[0]["TotalAfterReduction"] = decimal.Parse(list.Rows[0]["TotalAfterReduction"].ToString()) + rounding;
                            // The same per-dossier grouping as in the existing-fee branch, written
                            // to the new fee. Here no DeleteFeeFolder call follows.
                            var dossiers = from r in list.Select()
                                group r by r.Field<int>("DossierID") into g
                                select new
                                {
                                    dossierID = g.Key,
                                    totalAfterReduction = capFee > 0 ? dTarefasTotal : exchange > 0 ? Math.Round(g.Sum(v => v.Field<decimal>("TotalAfterReduction")) / exchange,2) : Math.Round(g.Sum(v => v.Field<decimal>("TotalAfterReduction")), 2),
                                    currencyValue = exchange > 0 ? Math.Round(g.Sum(v => v.Field<decimal>("TotalAfterReduction")),2) : 0
                                };

                            foreach (var folder in dossiers)
                            {
                                OBROTRA.BusinessEntities.Honorario.HonorarioBusinessRules.InsertKLFeeFolder(honorarioID, folder.dossierID, folder.totalAfterReduction, iIDUtilizador, folder.currencyValue);
                            }           
                        }

                        // A new fee links only the tasks currently in the grid
                        // (sTarefaIDsAlterar), selected the same way as above.
                        if (sTarefaIDsAlterar.Length > 0)
                        {
                            var singleTask = dt.Select("TarefaID IN(" + sTarefaIDsAlterar.Replace("(", "").Replace(")", "") + ")").CopyToDataTable();
                            OBROTRA.BusinessEntities.Honorario.HonorarioBusinessRules.UpdateTask(singleTask, honorarioID, iIDUtilizador);        
                        }
                    }
                }
                else
                {
                    //"insert" multiplos honorarios
                    if (sTarefaIDsAlterar.Length > 0)
                    {
                        // Multiple fees are inserted in one call from the current grid tasks,
                        // starting at the reserved id, with rounding and currency passed on.
                        OBROTRA.BusinessEntities.Honorario.HonorarioBusinessRules.InsertFeeHKL(sTarefaIDsAlterar, iIvaID, dRetencao, iNextHonorarioID, iIDUtilizador, rounding, idCurrency, exchange);
                    }
                }

                // This method uses only the main Transaction, and Transaction2 is never committed
                // here.
                connectionManager.CommitTransaction();
            }
            catch
            {
                // Rolls back only if the transaction is still open, then rethrows, so the caller
                // sees the failure rather than a returned id.
                if (connectionManager.Transaction != null)
                    connectionManager.RollBackTransaction();

                honorarioID = -1;
                throw;
            }
            finally
            {
                // Resets the singleton in the same way as the other batch methods.
                if (connectionManager.Connection != null)
                {
                    if (connectionManager.Transaction != null)
                        connectionManager.Transaction = null;

                    if (connectionManager.Connection.State != System.Data.ConnectionState.Closed)
                        connectionManager.Connection.Close();

                    connectionManager.Connection = null;
                    connectionManager.DB = null;
                }
            }

            // Returns the existing fee id or the newly inserted one. On the multiple-fee path it
            // is the value the caller passed in.
            return honorarioID;
        }

        public static void RemoveTaskFee(int iTarefaID, int iIDUtilizador)
        {
            // Wraps one id into a one-item in-clause, for example 42 becomes "(42)", and calls the
            // list overload.
            RemoveTaskFee("(" + iTarefaID.ToString() + ")", iIDUtilizador);
        }

        /// <summary>
        /// Unlinks the listed tasks from their fee, recording iIDUtilizador. The call joins the
        /// singleton's Transaction when one is open, as InsertUpdateTaskFee arranges.
        /// </summary>
        public static void RemoveTaskFee(string sTarefasInClause, int iIDUtilizador)
        {
            ConnectionManager connectionManager = ConnectionManager.GetInstance();
            if (connectionManager.Transaction != null)
            {
                TarefaDataAccess.RemoveTaskFee(connectionManager.DB, connectionManager.Transaction, sTarefasInClause, iIDUtilizador);
            }
            else
            {
                TarefaDataAccess.RemoveTaskFee(sTarefasInClause, iIDUtilizador);
            }
        }
        #endregion

        #region Associação/Desassociação de tarefas a despesas

        public static DataSet GetTasksByExpenseID(int iIDExpense)
        {
            return TarefaDataAccess.GetTasksByExpenseID(iIDExpense);
        }

        public static void AssociateTasksToExpense(int iIDExpense, string sEntityInclause)
        {
            // sEntityInclause is passed unchanged as the task list to associate with the expense.
            TarefaDataAccess.AssociateTasksToExpense(iIDExpense, sEntityInclause);
        }

        public static void DisassociateTaskFromExpense(int iIDExpense, int iIDTask)
        {
            // Removes the link between one task and one expense.
            TarefaDataAccess.DisassociateTasksFromExpense(iIDExpense, iIDTask);
        }

        #endregion

        #region History Task

        public static DataSet GetTaskHistoricByID(int iIDTask)
        {
            // Returns the change history recorded for one task.
            return TarefaDataAccess.GetTaskHistoricByID(iIDTask);
        }

        #endregion

        #region MoveFolder

        public static DataSet GetTasksByIDKLFolderToMoveFolder(int iIDKLFolder, int iIDKLCase)
        {
            // Lists the tasks of a folder, and the case given, that can be moved.
            return TarefaDataAccess.GetTasksByIDKLFolderToMoveFolder(iIDKLFolder, iIDKLCase);
        }

        public static void MoveTasksFolder(string sTaskInClause, int iIDKLFolder, int iIDKLCase, int idUser)
        {
            // Moves the tasks in the in-clause to the target folder and case, recording idUser.
            TarefaDataAccess.MoveTasksFolder(sTaskInClause, iIDKLFolder, iIDKLCase, idUser);
        }
        #endregion

        /// <summary>
        /// Contagem de tarefas
        /// </summary>
        /// <returns>Número de registos</returns>
        private static int CountTask()
        {
            return TarefaDataAccess.CountTask();
        }

        /// <summary>
        /// Check Task size
        /// </summary>
        /// <returns></returns>
        public static bool FreeLimitExceeded()
        {
            return CountTask() >= 1000;
        }

        public static DataSet GetAllTaskByEntityId(int iIDEntity)
        {
            return TarefaDataAccess.GetAllTaskByEntityId(iIDEntity);
        }

        /// <summary>
        /// Get all pedding tasks by user
        /// </summary>
        /// <param name="iIDUser"></param>
        /// <returns></returns>
        public static DataSet GetAllTaskPendingByUser(int iIDUser)
        {
            return TarefaDataAccess.GetAllTaskPendingByUser(iIDUser);
        }

        public static DataSet GetTopByUser(int iIDUser, int iTop)
        {
            // iTop is passed through as the number of rows to return for the user.
            return TarefaDataAccess.GetTopByUser(iIDUser, iTop);
        }

        public static decimal CheckLimitHoursByLawyer(int idEntityLawyer, decimal timeProduced)
        {
            // Returns the decimal the data layer computes for the lawyer and the time produced;
            // this method applies no rule of its own.
            return TarefaDataAccess.CheckLimitHoursByLawyer(idEntityLawyer, timeProduced);
        }

        /// <summary>
        /// Reads only the first row. If there is none, the method returns false and the ref value
        /// keeps what the caller passed. Both columns are read without null checks.
        /// </summary>
        public static bool CheckAllowTaskLessNumDays(int idUser, ref int allowTaskLessNumDaysValue)
        {
            bool allowTaskLessNumDays = false;
            using(IDataReader dr = TarefaDataAccess.CheckAllowTaskLessNumDays(idUser))
            {
                if (dr.Read())
                {
                    allowTaskLessNumDays = dr.GetBoolean(dr.GetOrdinal("AllowTaskLessNumDays"));
                    allowTaskLessNumDaysValue = dr.GetInt32(dr.GetOrdinal("AllowTaskLessNumDaysValue"));
                }
            }

            return allowTaskLessNumDays;
        }

        public static int TaskCheckLanguageByFolder(int idKLFolder, int idLanguage)
        {
            // Returns the data layer's result for the folder and language pair unchanged.
            return TarefaDataAccess.TaskCheckLanguageByFolder(idKLFolder, idLanguage);
        }

        public static void TaskUpdateLanguage(int idKLFolder, int idLanguage, int idUser)
        {
            // Sets the language of the folder's tasks, recording idUser as the one making the
            // change.
            TarefaDataAccess.TaskUpdateLanguage(idKLFolder, idLanguage, idUser);
        }

        public static DataSet TaskDiscountTypeGet()
        {
            // The discount types go through dsDataTranslate on the "Key" column, as
            // GetAllTaskStatus does with "Situacao".
            return DBUtils.dsDataTranslate(TarefaDataAccess.TaskDiscountTypeGet(), "Key");
        }
    }
}
