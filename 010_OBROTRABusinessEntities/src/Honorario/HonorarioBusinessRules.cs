/*
 * Wraps the fee data-access layer so that callers get one static entry point for reading,
 * inserting, updating and deleting fee records, their child rows, control rows and fee–folder
 * links. Most write methods ask the ConnectionManager singleton whether a transaction is open. If
 * one is, they pass its DB and Transaction to the data-access overload that takes them; if not,
 * they call the overload without them. Methods whose names end in InBDKL check Transaction2 and
 * DB2, the second database, instead. Read methods fill an objHonorario field by field from an
 * IDataReader, and insert and update methods fill in a default description text when needed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using OBROTRA.Util;

using OBROTRA.BusinessEntities;
using OBROTRA.BusinessEntities.Processo;
using OBROTRA.BusinessEntities.Tarefa;

using OBROTRA.DataAccess.Honorario;


namespace OBROTRA.BusinessEntities.Honorario
{
    /// <summary>
    /// Holds no state of its own; every member is static, and the only shared state consulted is
    /// the ConnectionManager singleton's connections and open transactions.
    /// </summary>
    public class HonorarioBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Asks for the next fee ID through the configuration database instance, whereas
        /// NextHonorarioIDInKL uses the default instance and NextFeeID passes no instance at all.
        /// </summary>
        public static int NextHonorarioID()
        {
            return HonorarioDataAccess.NextHonorarioID(ConnectionManager.GetInstance().DBConfigInstance());
        }

        /// <summary>
        /// Looks up the task by fee ID through the configuration database instance, outside any
        /// open transaction.
        /// </summary>
        public static int GetTarefaIDByHonorarioID(int honorarioID)
        {
            return HonorarioDataAccess.GetTarefaIDByHonorarioID(ConnectionManager.GetInstance().DBConfigInstance(), honorarioID);
        }

        /// <summary>
        /// When the primary transaction is open, the child rows are written inside it, so they
        /// commit or roll back together with the caller's other writes in that transaction.
        /// </summary>
        public static void InsertUpdateHonorariosFilhos(string sTarefasInClause, int firstHonorarioID)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction != null)
                HonorarioDataAccess.InsertUpdateHonorariosFilhos(cm.DB, cm.Transaction, sTarefasInClause, firstHonorarioID);
            else
                HonorarioDataAccess.InsertUpdateHonorariosFilhos(sTarefasInClause, firstHonorarioID);
        }

        /// <summary>
        /// Checks Transaction2 rather than Transaction, so a primary transaction that is open on
        /// its own does not make this call transactional.
        /// </summary>
        public static void UpdateHonorariosFilhosInBDKL(string sTarefasInClause)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction2 != null)
                HonorarioDataAccess.UpdateHonorariosFilhos(cm.DB2, cm.Transaction2, sTarefasInClause);
            else
                HonorarioDataAccess.UpdateHonorariosFilhos(sTarefasInClause);
        }

        /// <summary>
        /// A null or empty description becomes the Portuguese default for Portuguese clients and
        /// "Fees" for everyone else, while any non-empty text is kept. The record is stamped with
        /// DateTime.Now and empty observations, and the method returns whatever Insert returns.
        /// </summary>
        public static int InsertHonorarioPai(int clienteID, int dossierID, int processoID, int tarefaID, decimal dTarefaValor, int iIvaID,
                                    decimal dRetencao, bool clienteIsPT, string sDescricao)
        {
            if (string.IsNullOrEmpty(sDescricao))
            {
                // The Portuguese text is set first and is then replaced for clients that are not
                // Portuguese.
                sDescricao = "Os nossos Honorários";
                if (!clienteIsPT)
                    sDescricao = "Fees";
            }
            return Insert(clienteID, dossierID, processoID, tarefaID, dTarefaValor, iIvaID, sDescricao, DateTime.Now, dRetencao, string.Empty);
        }

        /// <summary>
        /// Both branches pass the same arguments and return the data-access result; the only
        /// difference is whether cm.DB and the open transaction come along.
        /// </summary>
        public static int Insert(int clienteID, int dossierID, int processoID, int tarefaID, decimal dTarefaValor, int iIvaID,
                                            string sDescricao, DateTime dData, decimal dRetencao, string sObservacoes)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction != null)
                return HonorarioDataAccess.Insert(cm.DB, cm.Transaction, clienteID, dossierID, processoID, tarefaID, 
                            dTarefaValor, iIvaID, sDescricao, dData, dRetencao, sObservacoes);
            else
                return HonorarioDataAccess.Insert(clienteID, dossierID, processoID, tarefaID, dTarefaValor, iIvaID, 
                    sDescricao, dData, dRetencao, sObservacoes);
        }

        /// <summary>
        /// Takes no description parameter: every update rewrites the description to the default
        /// that clienteIsPT selects, so any custom text stored earlier is replaced.
        /// </summary>
        public static void Update(int honorarioID, decimal dTarefaValor, int iIvaID, decimal dRetencao, bool clienteIsPT)
        {
            string sDescricao = "Os nossos Honorários";
            if (!clienteIsPT)
                sDescricao = "Fees";
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction != null)
                HonorarioDataAccess.Update(cm.DB, cm.Transaction, honorarioID, dTarefaValor, iIvaID, dRetencao, sDescricao);
            else
                HonorarioDataAccess.Update(honorarioID, dTarefaValor, iIvaID, dRetencao, sDescricao);
        }

        /// <summary>
        /// Applies the same default-description rule as Update, but writes through DB2 inside the
        /// open Transaction2.
        /// </summary>
        public static void UpdateInBDKL(int honorarioID, decimal dTarefaValor, int iIvaID, decimal dRetencao, bool clienteIsPT)
        {
            string sDescricao = "Os nossos Honorários";
            if (!clienteIsPT)
                sDescricao = "Fees";
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction2 != null)
                HonorarioDataAccess.Update(cm.DB2, cm.Transaction2, honorarioID, dTarefaValor, iIvaID, dRetencao, sDescricao);
            else
                throw new Exception("TODO: código por implementar");
        }

        /// <summary>
        /// A bulk variant keyed by a task list instead of a single fee ID; only the VAT ID and the
        /// retention go along with the list, and no value or description is passed.
        /// </summary>
        public static void UpdateInBDKL(string sTarefasInClause, int iIvaID, decimal dRetencao)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction2 != null)
                HonorarioDataAccess.Update(cm.DB2, cm.Transaction2, sTarefasInClause, iIvaID, dRetencao);
            else
                throw new Exception("TODO: código por implementar");
        }

        /// <summary>
        /// A bulk insert for several tasks; firstHonorarioID and rounding are handed to the data
        /// layer unchanged.
        /// </summary>
        public static void Insert(string sTarefasInClause, int iIvaID, decimal dRetencao, int firstHonorarioID, decimal rounding)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction != null)
                HonorarioDataAccess.Insert(cm.DB, cm.Transaction, sTarefasInClause, iIvaID, dRetencao, firstHonorarioID, rounding);
            else
                HonorarioDataAccess.Insert(sTarefasInClause, iIvaID, dRetencao, firstHonorarioID, rounding);
        }

        /// <summary>
        /// Copies only client, dossier, process, task and value from the reader, and a NULL column
        /// leaves the existing field in registo as it was. Zero rows leave registo unchanged. With
        /// several rows, each non-null column overwrites the field again, so the last row wins. The
        /// using block disposes the reader even when a read throws.
        /// </summary>
        public static void GetHonorario(ref objHonorario registo)
        {
            //obter o cliente, dossier, processo, tarefa a que pertence o honorário
            using (IDataReader drB = HonorarioDataAccess.GetHonorario(registo.HonorarioID))
            {
                while (drB.Read())
                {
                    // Each column is tested for DBNull first because GetInt32 and GetDecimal throw
                    // on a NULL value.
                    if (!drB.IsDBNull(drB.GetOrdinal("ClienteID")))
                        registo.ClienteID = drB.GetInt32(drB.GetOrdinal("ClienteID"));
                    if (!drB.IsDBNull(drB.GetOrdinal("DossierID")))
                        registo.DossierID = drB.GetInt32(drB.GetOrdinal("DossierID"));
                    if (!drB.IsDBNull(drB.GetOrdinal("ProcessoID")))
                        registo.ProcessoID = drB.GetInt32(drB.GetOrdinal("ProcessoID"));
                    if (!drB.IsDBNull(drB.GetOrdinal("TarefaID")))
                        registo.TarefaID = drB.GetInt32(drB.GetOrdinal("TarefaID"));
                    if (!drB.IsDBNull(drB.GetOrdinal("Valor")))
                        registo.Valor = drB.GetDecimal(drB.GetOrdinal("Valor"));
                }
            }
        }

        /// <summary>
        /// Looks up the billing date and the invoice flag by registo.TarefaID, so TarefaID has to
        /// be set beforehand, for example by GetHonorario. IsFacturado turns true only when
        /// IncluidaNaFactura &gt; 0 and the date is later than DateTime.MinValue, and it is never
        /// reset to false here. Example: IncluidaNaFactura 3 with a MinValue date leaves
        /// IsFacturado as it was.
        /// </summary>
        public static void GetFacturacao(ref objHonorario registo)
        {
            TarefaBusinessRules.GetFacturacao(registo.TarefaID, ref registo.DataFacturada, ref registo.IncluidaNaFactura);
            if (registo.IncluidaNaFactura > 0)
            {
                if (registo.DataFacturada > DateTime.MinValue)
                    registo.IsFacturado = true;
            }
        }

        /// <summary>
        /// Takes an in-clause string the caller has already built; the int overload below builds a
        /// one-element clause.
        /// </summary>
        public static bool HonorarioIsFacturado(string sHonorarioInClause)
        {
            return HonorarioDataAccess.HonorarioIsFacturado(sHonorarioInClause);
        }

        public static bool HonorarioIsFacturado(int honorarioID)
        {
            // Wraps the single ID in parentheses, so 42 is sent as "(42)".
            return HonorarioDataAccess.HonorarioIsFacturado("(" + honorarioID.ToString() + ")");
        }

        /// <summary>
        /// Deletes through DB2 when Transaction2 is open, and otherwise calls the overload without
        /// a connection.
        /// </summary>
        public static void DeleteInBDKL(string sTarefasInClause)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction2 != null)
                HonorarioDataAccess.Delete(cm.DB2, cm.Transaction2, sTarefasInClause);
            else
                HonorarioDataAccess.Delete(sTarefasInClause);
        }

        //-------------------------------------- KL -------------------------------------
        public static int NextHonorarioIDInKL()
        {
            // Uses DBDefaultInstance, unlike NextHonorarioID, which uses DBConfigInstance.
            return HonorarioDataAccess.NextHonorarioIDInKL(ConnectionManager.GetInstance().DBDefaultInstance());
        }

        /// <summary>
        /// Joins the primary transaction when it is open, so the control rows stay consistent with
        /// fee writes made in the same transaction.
        /// </summary>
        public static void UpdateInsertControlaHonorario(int tarefaPaiID, string sTarefasInClause)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction != null)
                HonorarioDataAccess.UpdateInsertControlaHonorario(cm.DB, cm.Transaction, tarefaPaiID, sTarefasInClause);
            else
                HonorarioDataAccess.UpdateInsertControlaHonorario(tarefaPaiID, sTarefasInClause);
        }

        /// <summary>
        /// Writes through DB2 with the open Transaction2, passing the parent task ID and the task
        /// list along unchanged.
        /// </summary>
        public static void UpdateControlaHonorarioInBDKL(int tarefaPaiID, string sTarefasInClause)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction2 != null)
                HonorarioDataAccess.UpdateControlaHonorario(cm.DB2, cm.Transaction2, tarefaPaiID, sTarefasInClause);
            else
                throw new Exception("TODO: código por implementar");
        }

        /// <summary>
        /// Uses the second database's transaction when it is open, and otherwise the standalone
        /// overload.
        /// </summary>
        public static void DeleteControlaHonorarioInBDKL(string sTarefasInClause)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction2 != null)
                HonorarioDataAccess.DeleteControlaHonorario(cm.DB2, cm.Transaction2, sTarefasInClause);
            else
                HonorarioDataAccess.DeleteControlaHonorario(sTarefasInClause);
        }

        /// <summary>
        /// This overload is keyed by the parent task and uses the primary DB and Transaction,
        /// unlike the in-clause overload above, which uses DB2.
        /// </summary>
        public static void DeleteControlaHonorario(int tarefaPaiID)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction != null)
                HonorarioDataAccess.DeleteControlaHonorario(cm.DB, cm.Transaction, tarefaPaiID);
            else
                HonorarioDataAccess.DeleteControlaHonorario(tarefaPaiID);
        }

        /// <summary>
        /// Passes the fee ID, the task list and the user ID through, inside the primary transaction
        /// when one is open.
        /// </summary>
        public static void UpdateInsertControlFee(int iIDKLFee, string sTarefasInClause, int iIDUtilizador)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction != null)
                HonorarioDataAccess.UpdateInsertControlFee(cm.DB, cm.Transaction, iIDKLFee, sTarefasInClause, iIDUtilizador);
            else
                HonorarioDataAccess.UpdateInsertControlFee(iIDKLFee, sTarefasInClause, iIDUtilizador);
        }

        /// <summary>
        /// Hands the DataTable of tasks straight to the data layer; this method neither reads nor
        /// changes its rows.
        /// </summary>
        public static void UpdateTask(DataTable dtTask, int idFee, int idUser)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction != null)
                HonorarioDataAccess.UpdateTask( cm.DB, cm.Transaction ,dtTask, idFee, idUser);
            else
                HonorarioDataAccess.UpdateTask(dtTask, idFee, idUser);
        }

        /// <summary>
        /// Always runs outside any ConnectionManager transaction.
        /// </summary>
        public static int GetCustomerID(int honorarioID)
        {
            return HonorarioDataAccess.GetCustomerID(honorarioID);
        }

        /// <summary>
        /// Applies the same rule as GetFacturacao, but the lookup key is registo.HonorarioID rather
        /// than TarefaID, so HonorarioID has to be set first. IsFacturado only ever moves to true
        /// here.
        /// </summary>
        public static void GetInvoicing(ref objHonorario registo)
        {
            TarefaBusinessRules.GetInvoicing(registo.HonorarioID, ref registo.DataFacturada, ref registo.IncluidaNaFactura);
            if (registo.IncluidaNaFactura > 0)
            {
                if (registo.DataFacturada > DateTime.MinValue)
                    registo.IsFacturado = true;
            }
        }

        /// <summary>
        /// Uses the same default-description rule as InsertHonorarioPai, with DateTime.Now as the
        /// date and empty observations. Unlike InsertHonorarioPai, it has no dossier parameter and
        /// also forwards the user, currency, template, cap and interval values.
        /// </summary>
        public static int InsertParentFeeHKL(int clienteID, int processoID, int tarefaID, decimal dTarefaValor, int iIvaID, decimal dRetencao, bool clienteIsPT, int iIDUtilizador, 
            string sDescricao,
            decimal rounding,
            int idOBROTRATemplateFee,
            int idCurrency,
            decimal exchangeRate,
            decimal currencyValue,
            decimal currencyRounding,
            decimal capFee, DateTime intervalFrom, DateTime intervalTo)
        {
            if (string.IsNullOrEmpty(sDescricao))
            {
                if (clienteIsPT)
                    sDescricao = "Os nossos Honorários";
                else
                    sDescricao = "Fees";
            }
            
            return InsertFeeHKL(clienteID, processoID, tarefaID, dTarefaValor, iIvaID, sDescricao, DateTime.Now, dRetencao, string.Empty, iIDUtilizador, 
                rounding, idOBROTRATemplateFee, idCurrency, exchangeRate, currencyValue, currencyRounding, capFee,
                intervalFrom, intervalTo);
        }

        /// <summary>
        /// Both branches pass fixed arguments in the slots around exchangeRate: false and -1 before
        /// it, and false after it. Callers cannot set those positions through this method. The
        /// returned int is whatever the data layer returns.
        /// </summary>
        public static int InsertFeeHKL(int clienteID, int processoID, int tarefaID, decimal dTarefaValor, int iIvaID,
                                            string sDescricao, DateTime dData, decimal dRetencao, string sObservacoes, int iIDUtilizador, decimal rounding,
            int idOBROTRATemplateFee, int idCurrency, decimal exchangeRate, decimal currencyValue, decimal currencyRounding, decimal capFee, DateTime intervalFrom, DateTime intervalTo)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            
            if (cm.Transaction != null)
                return HonorarioDataAccess.InsertFeeHKL(cm.DB, cm.Transaction, clienteID, processoID, tarefaID, dTarefaValor,
                                                        iIvaID, sDescricao, dData, dRetencao, sObservacoes, iIDUtilizador,
                                                        idCurrency, false, -1, exchangeRate, false, rounding, idOBROTRATemplateFee,
                    currencyValue, currencyRounding, capFee, intervalFrom, intervalTo);
            else
                return HonorarioDataAccess.InsertFeeHKL(clienteID, processoID, tarefaID, dTarefaValor, iIvaID,
                                                        sDescricao, dData, dRetencao, sObservacoes, iIDUtilizador,
                                                        idCurrency, false, -1, exchangeRate, false, rounding, idOBROTRATemplateFee,
                    currencyValue, currencyRounding, capFee, intervalFrom, intervalTo);
        }
        
        /// <summary>
        /// A bulk insert for a task list, adding the user, the rounding, the currency ID and the
        /// exchange rate to the arguments of the older Insert overload.
        /// </summary>
        public static void InsertFeeHKL(string sTarefasInClause, int iIvaID, decimal dRetencao, int firstHonorarioID, int iIDUtilizador, decimal rounding, int idCurrency, decimal exchange)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction != null)
                HonorarioDataAccess.InsertFeeHKL(cm.DB, cm.Transaction, sTarefasInClause, iIvaID, dRetencao, firstHonorarioID, iIDUtilizador, rounding, idCurrency, exchange);
            else
                HonorarioDataAccess.InsertFeeHKL(sTarefasInClause, iIvaID, dRetencao, firstHonorarioID, iIDUtilizador, rounding, idCurrency, exchange);
        }

        /// <summary>
        /// Links one fee to one folder with an amount and a currency amount, inside the primary
        /// transaction when one is open.
        /// </summary>
        public static void InsertKLFeeFolder(int IDFee, int IDKLFolder, decimal Value, int IDUser, decimal CurrencyValue)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction != null)
                HonorarioDataAccess.InsertKLFeeFolder(cm.DB, cm.Transaction, IDFee, IDKLFolder, Value, IDUser, CurrencyValue);
            else
                HonorarioDataAccess.InsertKLFeeFolder(IDFee, IDKLFolder, Value, IDUser, CurrencyValue);
        }

        /// <summary>
        /// The default description is filled in only when sDescricao is empty and honorarioID &lt;=
        /// 0. For an existing fee, an empty description is forwarded as given. Example: ID 15 with
        /// "" sends ""; ID 0 with "" for a client that is not Portuguese sends "Fees". In the
        /// positions where UpdateFee(objHonorario, int) passes DossierID, ModifyDate and true, this
        /// overload passes -1, null and false.
        /// </summary>
        public static void UpdateFee(int honorarioID, int tarefaID, decimal dTarefaValor, int iIvaID, decimal dRetencao, bool clienteIsPT, 
            int iIDUtilizador, string sDescricao, decimal rounding, int idCurrency, 
            decimal exchange, decimal currencyValue, decimal currencyRounding, decimal capFee, DateTime intervalFrom, DateTime intervalTo)
        {

            if ( (string.IsNullOrEmpty(sDescricao))  && honorarioID <= 0 )
            {
                if (clienteIsPT)
                    sDescricao = "Os nossos Honorários";
                else
                    sDescricao = "Fees";
            }
            
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction != null)
                HonorarioDataAccess.UpdateFee(cm.DB, cm.Transaction, honorarioID, tarefaID, dTarefaValor, iIvaID, dRetencao,
                    sDescricao, iIDUtilizador, rounding, idCurrency, exchange, currencyValue, currencyRounding, -1, null, false, capFee, intervalFrom, intervalTo);
            else
                HonorarioDataAccess.UpdateFee(honorarioID, tarefaID, dTarefaValor, iIvaID, dRetencao, sDescricao, 
                    iIDUtilizador, rounding, idCurrency, exchange, 
                    currencyValue, currencyRounding, -1, null, false, capFee, intervalFrom, intervalTo);
        }

        /// <summary>
        /// Removes one fee–folder link identified by both IDs, joining the primary transaction when
        /// one is open.
        /// </summary>
        public static void DeleteKLFeeFolder(int honorarioID, int IDKLFolder)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction != null)
                HonorarioDataAccess.DeleteKLFeeFolder(cm.DB, cm.Transaction, honorarioID, IDKLFolder);
            else
                HonorarioDataAccess.DeleteKLFeeFolder(honorarioID, IDKLFolder);
        }

        /// <summary>
        /// Joins the primary transaction when it is open, so the children are written together with
        /// the parent fee inserted in the same transaction.
        /// </summary>
        public static void InsertUpdateFeeChildren(string sTarefasInClause, int firstHonorarioID)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction != null)
                HonorarioDataAccess.InsertUpdateFeeChildren(cm.DB, cm.Transaction, sTarefasInClause, firstHonorarioID);
            else
                HonorarioDataAccess.InsertUpdateFeeChildren(sTarefasInClause, firstHonorarioID);
        }

        /// <summary>
        /// Passes no ConnectionManager instance, unlike NextHonorarioID and NextHonorarioIDInKL.
        /// </summary>
        public static int NextFeeID()
        {
            return HonorarioDataAccess.NextFeeID();
        }

        /// <summary>
        /// Runs outside any ConnectionManager transaction.
        /// </summary>
        public static int GetTaskIDByFeeID(int honorarioID)
        {
            return HonorarioDataAccess.GetTaskIDByFeeID(honorarioID);
        }

        /// <summary>
        /// Runs outside any ConnectionManager transaction, like GetTaskIDByFeeID.
        /// </summary>
        public static int GetTaskParentIDByFeeID(int honorarioID)
        {
            return HonorarioDataAccess.GetTaskParentIDByFeeID(honorarioID);
        }

        /// <summary>
        /// Expects at least two tables: fees with HonorarioID in Tables[0] and fee–folder rows with
        /// IDKLFee in Tables[1].
        /// </summary>
        public static DataSet GetFeeByIDKLFolder(int iIDKLFolder, string sCultureKey)
        {
            DataSet ds = HonorarioDataAccess.GetFeeByIDKLFolder(iIDKLFolder, sCultureKey);
            //Dataset with the relation between Fee and Folder
            DataRelation drFee = new DataRelation("DR_Fee", ds.Tables[0].Columns["HonorarioID"], ds.Tables[1].Columns["IDKLFee"]);
            // This DataRelation constructor creates constraints, so each HonorarioID must be
            // unique and every IDKLFee must match one of them, or Add throws. Once added, the
            // relation lets callers reach a fee's folder rows through GetChildRows("DR_Fee").
            ds.Relations.Add(drFee);
            return ds;
        }

        public static objHonorario GetFeeByID(int iIDFee, int iIDKLFolder)
        {
            // Defaults the culture to "pt-PT".
            return GetFeeByID(iIDFee, iIDKLFolder, "pt-PT");
        }

        public static objHonorario GetFeeByID(int iIDFee, int iIDKLFolder, string sCultureKey)
        {
            // DossierID is seeded with the folder ID because the ref overload queries by
            // HonorarioID and DossierID. It is then replaced from the IDKLFolder column when that
            // column is not NULL.
            objHonorario myFee = new objHonorario();
            myFee.HonorarioID = iIDFee;
            myFee.DossierID = iIDKLFolder;
            GetFeeByID(ref myFee, sCultureKey);
            return myFee;
        }

        /// <summary>
        /// Fills myFee in place and returns the same reference. Zero rows leave the seeded keys as
        /// they were, and with several rows the last non-null value wins. The document columns are
        /// written into myFee.myDocumento, so that object has to exist whenever any of those
        /// columns is not NULL.
        /// </summary>
        public static objHonorario GetFeeByID(ref objHonorario myFee, string sCultureKey)
        {
            using (IDataReader drB = HonorarioDataAccess.GetFeeByID(myFee.HonorarioID, myFee.DossierID, sCultureKey))
            {
                while (drB.Read())
                {
                    //obter o cliente ID qdo o honorário é um honorário filho
                    if (!drB.IsDBNull(drB.GetOrdinal("ClienteID")))
                        myFee.ClienteID = drB.GetInt32(drB.GetOrdinal("ClienteID"));
                    if (!drB.IsDBNull(drB.GetOrdinal("IDKLFolder")))
                        myFee.DossierID = drB.GetInt32(drB.GetOrdinal("IDKLFolder"));
                    if (!drB.IsDBNull(drB.GetOrdinal("tarefaID")))
                        myFee.TarefaID = drB.GetInt32(drB.GetOrdinal("tarefaID"));
                    if (!drB.IsDBNull(drB.GetOrdinal("processoID")))
                        myFee.ProcessoID = drB.GetInt32(drB.GetOrdinal("processoID"));
                    if (!drB.IsDBNull(drB.GetOrdinal("valor")))
                        myFee.Valor = drB.GetDecimal(drB.GetOrdinal("valor"));
                    if (!drB.IsDBNull(drB.GetOrdinal("MoedaID")))
                        myFee.MoedaID = drB.GetInt32(drB.GetOrdinal("MoedaID"));
                    // GetFloat requires the column to be single precision. Convert.ToDecimal of a
                    // float keeps at most seven significant digits.
                    if (!drB.IsDBNull(drB.GetOrdinal("iva")))
                        myFee.iva = Convert.ToDecimal(drB.GetFloat(drB.GetOrdinal("iva")));
                    if (!drB.IsDBNull(drB.GetOrdinal("descricao")))
                        myFee.descricao = drB.GetString(drB.GetOrdinal("descricao"));
                    if (!drB.IsDBNull(drB.GetOrdinal("data")))
                        myFee.data = drB.GetDateTime(drB.GetOrdinal("data"));
                    if (!drB.IsDBNull(drB.GetOrdinal("incluir_na_Nota")))
                        myFee.incluir_na_nota = drB.GetBoolean(drB.GetOrdinal("incluir_na_Nota"));
                    if (!drB.IsDBNull(drB.GetOrdinal("obs")))
                        myFee.obs = drB.GetString(drB.GetOrdinal("obs"));
                    if (!drB.IsDBNull(drB.GetOrdinal("NotaHonorarioID")))
                        myFee.NotaHonorarioID = drB.GetInt32(drB.GetOrdinal("NotaHonorarioID"));
                    // Retention and exchange rate are read with GetDouble, so these columns must
                    // be double precision, unlike iva.
                    if (!drB.IsDBNull(drB.GetOrdinal("Retencao")))
                        myFee.Retencao = Convert.ToDecimal(drB.GetDouble(drB.GetOrdinal("Retencao")));
                    if (!drB.IsDBNull(drB.GetOrdinal("Cambio")))
                        myFee.Cambio = Convert.ToDecimal(drB.GetDouble(drB.GetOrdinal("Cambio")));
                    if (!drB.IsDBNull(drB.GetOrdinal("Apagado")))
                        myFee.Apagado = drB.GetBoolean(drB.GetOrdinal("Apagado"));
                    // GetInt16 requires a small-integer column.
                    if (!drB.IsDBNull(drB.GetOrdinal("TempoHonorario")))
                        myFee.TempoHonorario = drB.GetInt16(drB.GetOrdinal("TempoHonorario"));
                    if (!drB.IsDBNull(drB.GetOrdinal("TipoDuracao")))
                        myFee.TipoDuracao = drB.GetString(drB.GetOrdinal("TipoDuracao"));
                    // A non-null DocID also marks the fee as invoiced; a NULL leaves IsFacturado
                    // unchanged.
                    if (!drB.IsDBNull(drB.GetOrdinal("DocID")))
                    {
                        myFee.DocID = drB.GetInt32(drB.GetOrdinal("DocID"));
                        myFee.IsFacturado = true;
                    }
                    if (!drB.IsDBNull(drB.GetOrdinal("IDKSITemplateFee")))
                        myFee.IDKSITemplateFee = drB.GetInt32(drB.GetOrdinal("IDKSITemplateFee"));
                    if (!drB.IsDBNull(drB.GetOrdinal("ModifyDate")))
                        myFee.ModifyDate = drB.GetDateTime(drB.GetOrdinal("ModifyDate"));
                    if (!drB.IsDBNull(drB.GetOrdinal("NumeroEmissao")))
                        myFee.myDocumento.NumeroEmissao = drB.GetString(drB.GetOrdinal("NumeroEmissao"));
                    if (!drB.IsDBNull(drB.GetOrdinal("Sigla")))
                        myFee.myDocumento.Estado = drB.GetString(drB.GetOrdinal("Sigla"));
                    if (!drB.IsDBNull(drB.GetOrdinal("Descricao")))
                        myFee.myDocumento.DocumentoNome = drB.GetString(drB.GetOrdinal("Descricao"));
                    if (!drB.IsDBNull(drB.GetOrdinal("DataEmissao")))
                        myFee.myDocumento.DataEmissao = drB.GetDateTime(drB.GetOrdinal("DataEmissao"));
                    // The boxed value is unboxed straight to decimal, so the column has to come
                    // back as decimal; any other numeric type throws InvalidCastException.
                    if (!drB.IsDBNull(drB.GetOrdinal("Total")))
                        myFee.myDocumento.ValorTotalEur = (decimal)drB.GetValue(drB.GetOrdinal("Total"));
                }
            }
            return myFee;
        }

        /// <summary>
        /// Sends DossierID, ModifyDate and true where the parameter-list UpdateFee sends -1, null
        /// and false, and returns the data layer's string. It does not consult ConnectionManager
        /// and applies no default description.
        /// </summary>
        public static string UpdateFee(objHonorario myFee, int IDUser)
        {
            return HonorarioDataAccess.UpdateFee(myFee.HonorarioID, myFee.TarefaID, myFee.Valor, myFee.IvaID, myFee.Retencao, myFee.descricao, IDUser, myFee.Rounding, myFee.MoedaID, myFee.Cambio, myFee.CurrencyValue, myFee.CurrencyRounding, myFee.DossierID, myFee.ModifyDate, true, myFee.CapFee, myFee.IntervalFrom, myFee.IntervalTo);
        }

        /// <summary>
        /// Returns the data layer's bool, outside any ConnectionManager transaction.
        /// </summary>
        public static bool DeleteFee(int iIDFee, int IDUser)
        {
            return HonorarioDataAccess.DeleteFee(iIDFee, IDUser);
        }

        /// <summary>
        /// First inserts the fee to get its new ID, then adds one folder link per lstKLFeeFolder
        /// entry under that ID. Neither step passes a ConnectionManager DB or transaction.
        /// </summary>
        public static int InsertFee(objHonorario myFee, int IDUser)
        {
            int idFee = HonorarioDataAccess.InsertFee(myFee.ClienteID, myFee.DossierID, myFee.TarefaID,
                                                       myFee.ProcessoID, myFee.Valor, myFee.MoedaID, myFee.IvaID,
                                                       myFee.descricao, myFee.data, myFee.incluir_na_nota,
                                                       myFee.obs, myFee.NotaHonorarioID, myFee.Retencao,
                                                       myFee.Cambio, myFee.Apagado, myFee.TempoHonorario,
                                                       myFee.TipoDuracao, myFee.DocID, IDUser, myFee.Rounding,
                                                       myFee.IDKSITemplateFee, myFee.CurrencyValue, myFee.CurrencyRounding, myFee.CapFee, myFee.IntervalFrom, myFee.IntervalTo);
            // Links are inserted in list order; an empty list inserts the fee alone.
            myFee.lstKLFeeFolder.ForEach(r =>
                {
                    HonorarioDataAccess.InsertKLFeeFolder(idFee, r.IDKLFolder, r.Value, IDUser, r.CurrencyValue);
                });
            return idFee;
        }

        /// <summary>
        /// Takes a document ID and a prebuilt in-clause of fee IDs.
        /// </summary>
        public static void UpdateFeesAndTasksInvoicingWizard(int DocumentID, string inClauseFeeID)
        {
            HonorarioDataAccess.UpdateFeesAndTasksInvoicingWizard(DocumentID, inClauseFeeID);
        }

        /// <summary>
        /// Forwards the two flags and the user values unchanged and returns the data layer's int.
        /// </summary>
        public static int CalcHoursByCustomer(string sUser, int iIDUser, int iIDKLFee, bool detalhes, bool horas)
        {
            return HonorarioDataAccess.CalcHoursByCustomer(sUser, iIDUser, iIDKLFee, detalhes, horas);
        }

        /// <summary>
        /// Returns the data layer's int for the given user and fee.
        /// </summary>
        public static int CalcHoursByLawyer(string sUser, int iIDUser, int iIDKLFee)
        {
            return HonorarioDataAccess.CalcHoursByLawyer(sUser, iIDUser, iIDKLFee);
        }

        /// <summary>
        /// Returns the DataSet exactly as the data layer builds it.
        /// </summary>
        public static DataSet GetFeeHistoricByID(int iIDFee)
        {
            return HonorarioDataAccess.GetFeeHistoricByID(iIDFee);
        }

        /// <summary>
        /// Forwards the task in-clause and the exchange rate, outside any ConnectionManager
        /// transaction.
        /// </summary>
        public static void AssociateTasksToFee(int iIDKLFee, string sEntityInClause, int IDUser, decimal cambio)
        {
            HonorarioDataAccess.AssociateTasksToFee(iIDKLFee, sEntityInClause, IDUser, cambio);
        }

        /// <summary>
        /// Reads the value through the data layer on every call; nothing is cached.
        /// </summary>
        public static decimal GetFeeValue(int iIDKLFee)
        {
            return HonorarioDataAccess.GetFeeValue(iIDKLFee);
        }

        /// <summary>
        /// Queries the count afresh on each call.
        /// </summary>
        public static int CountFee()
        {
            return HonorarioDataAccess.CountFee();
        }

        public static bool FreeLimitExceeded()
        {
            // A count of 99 gives false; 100 or more gives true.
            return CountFee() >= 100;
        }

        public static DataSet GetCustomerHours(int iIDKLFee, bool bIncluedInvoiceDetail, bool bIncluedProducedHours, string sUserName)
        {
            // No relation or translation is added, unlike GetFeeByIDKLFolder and
            // TaskLanguageGetAll.
            DataSet ds = HonorarioDataAccess.GetCustomerHours(iIDKLFee, bIncluedInvoiceDetail, bIncluedProducedHours, sUserName);
            return ds;
        }

        /// <summary>
        /// Returns the distinct fee IDs in the order they first appear, so rows 5, 5, 8 give [5,
        /// 8]. No rows give an empty list, never null.
        /// </summary>
        public static List<int> GetFeeIDByDocumentID(int documentID)
        {
            List<int> feeIDList = new List<int>();
            using (IDataReader reader = HonorarioDataAccess.GetFeeIDByDocumentID(documentID))
            {
                while (reader.Read())
                {
                    // GetInt32 throws if a row holds NULL in HonorarioID.
                    int tempID = reader.GetInt32(reader.GetOrdinal("HonorarioID"));
                    // Contains scans the list linearly, so the check for repeats costs more as the
                    // list grows.
                    if (!feeIDList.Contains(tempID)) feeIDList.Add(tempID);
                }
            }
            return feeIDList;
        }

        public static List<string> LoadReportCustomerHoursOptions(bool allowsTasksByDepartment)
        {
            // Holds exactly ten labels, looked up by key with a Portuguese text as the second
            // argument; index i holds the label with key suffix Opt(i+1).
            List<string> listCheckBox = new List<string>() 
            { 
                DBUtils.GetResourceString("feeCustHoursOptions_Opt1", "Incluir horas produzidas"), 
                DBUtils.GetResourceString("feeCustHoursOptions_Opt2", "Incluir detalhes de facturação"), 
                DBUtils.GetResourceString("feeCustHoursOptions_Opt3", "Incluir executante das tarefas"), 
                DBUtils.GetResourceString("feeCustHoursOptions_Opt4", "Incluir valor/hora do executante"), 
                DBUtils.GetResourceString("feeCustHoursOptions_Opt5", "Incluir número da tarefa"),
                DBUtils.GetResourceString("feeCustHoursOptions_Opt6", "Incluir documento"),
                DBUtils.GetResourceString("feeCustHoursOptions_Opt7", "Incluir total de tempo"),
                DBUtils.GetResourceString("feeCustHoursOptions_Opt8", "Incluir total de honorário"),
                DBUtils.GetResourceString("feeCustHoursOptions_Opt9", "Incluir Horas Produzidas x Valor/ h"),
                DBUtils.GetResourceString("feeCustHoursOptions_Opt10", "Incluir Data")
            };
            return listCheckBox;
        }

        public static DataSet GetAllFeesUninvoicedToInvoicingWizard(string inClauseIDKLFolder)
        {
            // Passes the folder in-clause through and returns the DataSet unchanged.
            DataSet ds = HonorarioDataAccess.GetAllFeesUninvoicedToInvoicingWizard(inClauseIDKLFolder);
            return ds;
        }

        /// <summary>
        /// Devolve o n tarefas que tem no honorário com ShowInReportCustomerHours a verdade
        /// </summary>
        /// <param name="IDKLFee">ID do Honorário</param>
        public static int CheckTasksShowInReportCustomerHours(int IDKLFee)
        {
            // Returns the count the data layer computes for this fee.
            return HonorarioDataAccess.CheckTasksShowInReportCustomerHours(IDKLFee);
        }

        public static DataSet TaskLanguageGetAll(int IDKLFee)
        {
            DataSet ds = HonorarioDataAccess.TaskLanguageGetAll(IDKLFee);
            // The caller gets the DataSet that DSTranslate returns for the "Language" table with
            // columns IDLanguage and Language, not the raw result.
            return DBUtils.DSTranslate(ds, "Language", "IDLanguage", "Language");
        }

        public static void UpdateFeeValue(int idKLFee, int idKLFolder, decimal value, int idUser)
        {
            // Writes outside any ConnectionManager transaction.
            HonorarioDataAccess.UpdateFeeValue(idKLFee, idKLFolder, value, idUser);
        }

        public static void TasksFeesInfoGet(string inClauseDossierID, out int tasksCount, out string tasksTimeTotal, out int feesCount, out decimal feesTotal)
        {
            // All four out values are assigned by the data layer; this method only passes them
            // through.
            HonorarioDataAccess.TasksFeesInfoGet(inClauseDossierID, out tasksCount, out tasksTimeTotal, out feesCount, out feesTotal);
        }


        public static void GetFeeIDCurrency(int honorarioID, out int FeeIDCurrency, out decimal FeeCurrencyExchangeRate)
        {
            // Both out values are assigned by the data layer.
            HonorarioDataAccess.GetFeeIDCurrency (honorarioID, out FeeIDCurrency, out FeeCurrencyExchangeRate);
        }


        public static string GetFoldersInString(int honorarioID)
        {
            // Each folder ID is followed by ", ", so folders 3 and 7 give "3, 7, " and a fee
            // without folders gives "".
            StringBuilder foldersID = new StringBuilder();
            
            using (IDataReader drB = HonorarioDataAccess.GetFeeFolderByIDFee(honorarioID))
            {
                while (drB.Read())
                {
                    // GetDRInt32 comes from the base class and reads IDKLFolder before
                    // Converter.ToStr turns it into text.
                    foldersID.Append(OBROTRA.Util.Converter.ToStr(GetDRInt32(drB, "IDKLFolder")));
                    foldersID.Append(", ");
                }
            }
            return foldersID.ToString();
        }

        /// <summary>
        /// Internal, so it can only be called from this assembly; it joins the primary transaction
        /// when one is open and forwards the folder clause as given.
        /// </summary>
        internal static void DeleteFeeFolder(int honorarioID, string sFolderNotInClause)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            if (cm.Transaction != null)
                HonorarioDataAccess.DeleteFeeFolder(cm.DB, cm.Transaction, honorarioID, sFolderNotInClause);
            else
                HonorarioDataAccess.DeleteFeeFolder(honorarioID, sFolderNotInClause);
        }

        public static int FeeHaveTasks(int idFee)
        {
            // Returns the data layer's int rather than a bool, despite the name.
            return HonorarioDataAccess.FeeHaveTasks(idFee);
        }
    }
}
