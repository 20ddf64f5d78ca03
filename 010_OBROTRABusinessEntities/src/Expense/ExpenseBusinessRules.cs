/*
 * Business-rule layer for expenses: static methods that sit between callers and ExpenseDataAccess,
 * mostly forwarding arguments unchanged and returning what the data layer gives back. A few
 * methods add work of their own. The HKL folder query and the by-user query attach two
 * DataRelations so each expense row can reach its child expenses and task rows. LoadExpenseByID
 * and GetExpenseContractByIDKLCase turn reader rows into KLExpense objects, column by column.
 * Insert and update may follow the write with a case-incident update, and delete first refuses
 * expenses the data layer reports as contract. Where no culture is given, "pt-PT" is used.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.DataAccess.Expense;

namespace OBROTRA.BusinessEntities.Expense
{
    /// <summary>
    /// Static-only rules class; GetDRInt32, GetDRString, GetDRDecimal and GetDRBoolean are called
    /// unqualified and are not declared here, so they come from BaseBusinessRules.
    /// </summary>
    public class ExpenseBusinessRules : BaseBusinessRules
    {
        private static Database _dbOBROTRA =OBROTRA.Util.ConnectionManager.GetInstance().DBKSIInstance();

        /// <summary>
        /// Get expense by id KL folder
        /// </summary>
        /// <param name="iIDKLFolder"></param>
        /// <returns></returns>
        public static DataSet GetExpenseByIDKFolder(int iIDKLFolder)
        {

            // Plain pass-through: unlike the HKL overloads, the DataSet is returned exactly as the
            // data layer built it, with no relations added.
            return ExpenseDataAccess.GetExpenseByIDKLFolder(iIDKLFolder);
        }

        /// <summary>
        /// Get expense by id KL folder pt-PT
        /// </summary>
        /// <param name="iIDKLFolder"></param>
        /// <returns></returns>
        public static DataSet HKLGetExpenseByIDKFolder(int iIDKLFolder)
        {
            // Shortest overload: fixes the culture to "pt-PT" and the case id to -1, then
            // delegates to the three-argument version, which does the relation setup.
            return HKLGetExpenseByIDKFolder(iIDKLFolder, "pt-PT", -1);
        }

        /// <summary>
        /// Get expense by id KL folder
        /// </summary>
        /// <param name="iIDKLFolder"></param>
        /// <param name="sCultureKey"></param>
        /// <returns></returns>
        public static DataSet HKLGetExpenseByIDKFolder(int iIDKLFolder, string sCultureKey)
        {
            // Keeps the caller's culture and passes -1 as the case id; an empty culture is still
            // replaced by "pt-PT" in the overload below.
            return HKLGetExpenseByIDKFolder(iIDKLFolder, sCultureKey, -1);
        }

        /// <summary>
        /// Get expense by id KL folder
        /// </summary>
        /// <param name="iIDKLFolder"></param>
        /// <param name="sCultureKey"></param>
        /// <returns></returns>
        public static DataSet HKLGetExpenseByIDKFolder(int iIDKLFolder, string sCultureKey, int idKLCase)
        {
            // A null or empty culture key is replaced with "pt-PT", so every overload ends up
            // querying with the same default culture.
            if (string.IsNullOrEmpty(sCultureKey))
                sCultureKey = "pt-PT";

            // The code below indexes Tables[0], Tables[1] and Tables[2], so the data layer must
            // return at least three tables, or an IndexOutOfRangeException is thrown before
            // anything is returned.
            DataSet dsExpense = ExpenseDataAccess.HKLGetExpenseByIDKLFolder(iIDKLFolder, sCultureKey, idKLCase);

            // Links each expense in table 0 by its "Nº Despesa" column to child expenses in table
            // 1 through DespesaPaiID. The column names must match the result set exactly; a
            // missing column yields null and the DataRelation constructor throws.
            DataRelation drExpense = new DataRelation(
                "DR_Expense",
                dsExpense.Tables[0].Columns["Nº Despesa"],
                dsExpense.Tables[1].Columns["DespesaPaiID"]
                );
            // Adding the relation with its default constraints puts a unique constraint on the
            // parent column and a foreign key on the child. A repeated "Nº Despesa" value, or a
            // DespesaPaiID with no matching parent, makes this Add throw.
            dsExpense.Relations.Add(drExpense);
            
            // Second relation from the same parent column to table 2's DespesaEntradaID, named
            // "DR_Task", so callers can use GetChildRows("DR_Task") on an expense row to reach its
            // related rows.
            DataRelation drTask = new DataRelation(
                "DR_Task",
                dsExpense.Tables[0].Columns["Nº Despesa"],
                dsExpense.Tables[2].Columns["DespesaEntradaID"]
            );
            // Relation names must be unique within one DataSet; the DataSet is freshly returned by
            // the data layer, so "DR_Expense" and "DR_Task" are added once each.
            dsExpense.Relations.Add(drTask);
            // The returned DataSet carries both relations; consumers can navigate from a table-0
            // row by relation name instead of filtering tables 1 and 2 themselves.
            return dsExpense;
        }

        /// <summary>
        /// Insert new Expense
        /// </summary>
        /// <param name="myExpense"></param>
        /// <param name="IDUser"></param>
        /// <returns></returns>
        public static int InsertExpense(KLExpense myExpense, int IDUser)
        {
            // Every KLExpense property is passed by position, so the order must match the
            // data-layer signature exactly; swapping two neighbours of the same type would compile
            // and store values in the wrong columns. This call sends dataLancamento but not
            // DespesaID, and it does not send ExpenseSumType. The new expense id comes back from
            // the data layer.
            int iExpenseId = ExpenseDataAccess.InsertExpense(myExpense.clienteID, myExpense.DossierID, myExpense.IDKLFolder, 
                myExpense.valor, myExpense.moeda1_ID, myExpense.moeda2_ID, myExpense.iva, myExpense.descricao, myExpense.data, 
                myExpense.dataLancamento, myExpense.incluir_na_Nota, myExpense.obs, myExpense.financeNotes, myExpense.NotaDespesaID, 
                myExpense.Movimento, myExpense.ProcessoID, myExpense.IDKLCase, myExpense.IvaIncluido, myExpense.Cambio, myExpense.Apagado, 
                myExpense.Retencao, myExpense.Unidades, myExpense.Custo_unitario, myExpense.qt_na_descricao, myExpense.Tipo_unidade, 
                myExpense.documentada, myExpense.RefInterna, myExpense.ControlImpressao, myExpense.AdvogadoAdientouDespesaID, 
                myExpense.Categoria, myExpense.DespesaPaiID, myExpense.EntradaID, myExpense.Fornecedor, myExpense.Executante, 
                myExpense.ExecutanteNome, myExpense.ResponsabilidadeDespesa, myExpense.DocumentoID, IDUser, myExpense.PrecarioID, myExpense.SupplierDoc,
                myExpense.IDSupplier, myExpense.IDSupplierDocument, myExpense.SupplierPaid, myExpense.SupplierPaidDate,
                myExpense.CashFundPayment, myExpense.IDBankPayment, myExpense.Internal, myExpense.Refund, myExpense.IDLanguage, myExpense.TitleTranslated,
                myExpense.NotesTranslated);

            //An expense that is contract cannot be inserted, it comes from process, cases
            //The task is set as contract - must update the incident after update the state
            if (myExpense.UpdateKLCaseIncident)
                UpdateKLCaseIncident(myExpense.IDKLCase, IDUser);

            // The id is only returned after the optional case-incident update; if that update
            // throws, the insert above has already run but the caller receives an exception
            // instead of the id.
            return iExpenseId;
        }

        /// <summary>
        /// Get a expense object by id expense
        /// </summary>
        /// <param name="ExpenseID"></param>
        /// <returns></returns>
        public static KLExpense LoadExpenseByID(int ExpenseID)
        {
            // Convenience overload that loads with the "pt-PT" culture.
            return LoadExpenseByID(ExpenseID, "pt-PT");
        }

        /// <summary>
        /// Get a expense object by id expense
        /// </summary>
        /// <param name="ExpenseID"></param>
        /// <param name="sCultureKey"></param>
        /// <returns></returns>
        public static KLExpense LoadExpenseByID(int ExpenseID, string sCultureKey)
        {
            // DespesaID is set from the argument before reading, so the returned object carries
            // the requested id even when the reader returns no rows. In that case every other
            // property keeps its KLExpense default value.
            KLExpense myExpense = new KLExpense();
            myExpense.DespesaID = ExpenseID;

            // The using block disposes the reader on every exit path, including the early return
            // inside it and any exception thrown by a column read.
            using (IDataReader dr = ExpenseDataAccess.GetExpenseByID(ExpenseID, sCultureKey))
            {
                // If the query yields several rows, each row overwrites the same object, so the
                // last row wins. A property guarded by IsDBNull keeps the previous row's value
                // when the later row has NULL in that column.
                while (dr.Read())
                {
                    // Pattern used for most columns: a NULL leaves the property untouched.
                    // GetOrdinal throws IndexOutOfRangeException if the result set lacks the
                    // column, so every column named here must be returned by the query.
                    if (!dr.IsDBNull(dr.GetOrdinal("ClienteID")))
                        myExpense.clienteID = dr.GetInt32(dr.GetOrdinal("ClienteID"));

                    if (!dr.IsDBNull(dr.GetOrdinal("DossierID")))
                        myExpense.DossierID = dr.GetInt32(dr.GetOrdinal("DossierID"));

                    // valor is read with GetDecimal, so the column must arrive as a decimal type;
                    // a float or integer column makes the typed getter throw InvalidCastException.
                    if (!dr.IsDBNull(dr.GetOrdinal("valor")))
                        myExpense.valor = dr.GetDecimal(dr.GetOrdinal("valor"));

                    if (!dr.IsDBNull(dr.GetOrdinal("moeda1_ID")))
                        myExpense.moeda1_ID = dr.GetInt32(dr.GetOrdinal("moeda1_ID"));

                    if (!dr.IsDBNull(dr.GetOrdinal("moeda2_ID")))
                        myExpense.moeda2_ID = dr.GetInt32(dr.GetOrdinal("moeda2_ID"));

                    // iva is read with GetFloat, so the column must be a single-precision real,
                    // then widened to decimal; for example a stored 23 becomes 23m.
                    if (!dr.IsDBNull(dr.GetOrdinal("iva")))
                        myExpense.iva = (decimal)dr.GetFloat(dr.GetOrdinal("iva"));

                    if (!dr.IsDBNull(dr.GetOrdinal("descricao")))
                        myExpense.descricao = dr.GetString(dr.GetOrdinal("descricao"));

                    // data and dataLancamento are loaded separately; UpdateExpense later sends
                    // data back but not dataLancamento.
                    if (!dr.IsDBNull(dr.GetOrdinal("data")))
                        myExpense.data = dr.GetDateTime(dr.GetOrdinal("data"));

                    if (!dr.IsDBNull(dr.GetOrdinal("dataLancamento")))
                        myExpense.dataLancamento = dr.GetDateTime(dr.GetOrdinal("dataLancamento"));

                    if (!dr.IsDBNull(dr.GetOrdinal("incluir_na_Nota")))
                        myExpense.incluir_na_Nota = dr.GetBoolean(dr.GetOrdinal("incluir_na_Nota"));

                    if (!dr.IsDBNull(dr.GetOrdinal("obs")))
                        myExpense.obs = dr.GetString(dr.GetOrdinal("obs"));

                    if (!dr.IsDBNull(dr.GetOrdinal("FinanceNotes")))
                        myExpense.financeNotes = dr.GetString(dr.GetOrdinal("FinanceNotes"));

                    if (!dr.IsDBNull(dr.GetOrdinal("NotaDespesaID")))
                        myExpense.NotaDespesaID = dr.GetInt32(dr.GetOrdinal("NotaDespesaID"));

                    if (!dr.IsDBNull(dr.GetOrdinal("Movimento")))
                        myExpense.Movimento = dr.GetInt32(dr.GetOrdinal("Movimento"));

                    if (!dr.IsDBNull(dr.GetOrdinal("ProcessoID")))
                        myExpense.ProcessoID = dr.GetInt32(dr.GetOrdinal("ProcessoID"));

                    if (!dr.IsDBNull(dr.GetOrdinal("IvaIncluido")))
                        myExpense.IvaIncluido = dr.GetBoolean(dr.GetOrdinal("IvaIncluido"));

                    // Cambio is read as a double and explicitly cast to decimal; a double outside
                    // decimal's range would throw OverflowException at this cast.
                    if (!dr.IsDBNull(dr.GetOrdinal("Cambio")))
                        myExpense.Cambio = (decimal)dr.GetDouble(dr.GetOrdinal("Cambio"));

                    if (!dr.IsDBNull(dr.GetOrdinal("Apagado")))
                        myExpense.Apagado = dr.GetBoolean(dr.GetOrdinal("Apagado"));

                    // Retencao follows the same double-to-decimal conversion as Cambio, so the
                    // column must be a float (double) type.
                    if (!dr.IsDBNull(dr.GetOrdinal("Retencao")))
                        myExpense.Retencao = (decimal)dr.GetDouble(dr.GetOrdinal("Retencao"));

                    // Unidades is read with GetInt32, so the column must be a 32-bit integer.
                    if (!dr.IsDBNull(dr.GetOrdinal("Unidades")))
                        myExpense.Unidades = dr.GetInt32(dr.GetOrdinal("Unidades"));

                    if (!dr.IsDBNull(dr.GetOrdinal("Custo_unitario")))
                        myExpense.Custo_unitario = dr.GetDecimal(dr.GetOrdinal("Custo_unitario"));

                    if (!dr.IsDBNull(dr.GetOrdinal("qt_na_descricao")))
                        myExpense.qt_na_descricao = dr.GetBoolean(dr.GetOrdinal("qt_na_descricao"));

                    if (!dr.IsDBNull(dr.GetOrdinal("Tipo_unidade")))
                        myExpense.Tipo_unidade = dr.GetInt32(dr.GetOrdinal("Tipo_unidade"));

                    if (!dr.IsDBNull(dr.GetOrdinal("documentada")))
                        myExpense.documentada = dr.GetBoolean(dr.GetOrdinal("documentada"));

                    if (!dr.IsDBNull(dr.GetOrdinal("RefInterna")))
                        myExpense.RefInterna = dr.GetString(dr.GetOrdinal("RefInterna"));

                    if (!dr.IsDBNull(dr.GetOrdinal("ControlImpressao")))
                        myExpense.ControlImpressao = dr.GetBoolean(dr.GetOrdinal("ControlImpressao"));

                    if (!dr.IsDBNull(dr.GetOrdinal("AdvogadoAdientouDespesaID")))
                        myExpense.AdvogadoAdientouDespesaID = dr.GetInt32(dr.GetOrdinal("AdvogadoAdientouDespesaID"));

                    if (!dr.IsDBNull(dr.GetOrdinal("Categoria")))
                        myExpense.Categoria = dr.GetString(dr.GetOrdinal("Categoria"));

                    if (!dr.IsDBNull(dr.GetOrdinal("DespesaPaiID")))
                        myExpense.DespesaPaiID = dr.GetInt32(dr.GetOrdinal("DespesaPaiID"));

                    if (!dr.IsDBNull(dr.GetOrdinal("EntradaID")))
                        myExpense.EntradaID = dr.GetInt32(dr.GetOrdinal("EntradaID"));

                    if (!dr.IsDBNull(dr.GetOrdinal("Fornecedor")))
                        myExpense.Fornecedor = dr.GetString(dr.GetOrdinal("Fornecedor"));

                    if (!dr.IsDBNull(dr.GetOrdinal("Executante")))
                        myExpense.Executante = dr.GetInt32(dr.GetOrdinal("Executante"));

                    if (!dr.IsDBNull(dr.GetOrdinal("ExecutanteNome")))
                        myExpense.ExecutanteNome = dr.GetString(dr.GetOrdinal("ExecutanteNome"));

                    if (!dr.IsDBNull(dr.GetOrdinal("ResponsabilidadeDespesa")))
                        myExpense.ResponsabilidadeDespesa = dr.GetInt32(dr.GetOrdinal("ResponsabilidadeDespesa"));

                    // The column is named IDDocumento but fills the DocumentoID property; the
                    // names differ, so a rename on either side breaks only this line.
                    if (!dr.IsDBNull(dr.GetOrdinal("IDDocumento")))
                        myExpense.DocumentoID = dr.GetInt32(dr.GetOrdinal("IDDocumento"));

                    if (!dr.IsDBNull(dr.GetOrdinal("IDKLFolder")))
                        myExpense.IDKLFolder = dr.GetInt32(dr.GetOrdinal("IDKLFolder"));

                    if (!dr.IsDBNull(dr.GetOrdinal("IDKLCase")))
                        myExpense.IDKLCase = dr.GetInt32(dr.GetOrdinal("IDKLCase"));

                    // The Estado column fills the lowercase estado property.
                    if (!dr.IsDBNull(dr.GetOrdinal("Estado")))
                        myExpense.estado = dr.GetString(dr.GetOrdinal("Estado"));

                    if (!dr.IsDBNull(dr.GetOrdinal("PrecarioID")))
                        myExpense.PrecarioID = dr.GetInt32(dr.GetOrdinal("PrecarioID"));

                    // PayedByName is loaded here but is not passed by InsertExpense or
                    // UpdateExpense.
                    if (!dr.IsDBNull(dr.GetOrdinal("PayedByName")))
                        myExpense.PayedByName = dr.GetString(dr.GetOrdinal("PayedByName"));

                    if (!dr.IsDBNull(dr.GetOrdinal("SupplierDoc")))
                        myExpense.SupplierDoc = dr.GetString(dr.GetOrdinal("SupplierDoc"));

                    if (!dr.IsDBNull(dr.GetOrdinal("IDSupplier")))
                        myExpense.IDSupplier = dr.GetInt32(dr.GetOrdinal("IDSupplier"));

                    if (!dr.IsDBNull(dr.GetOrdinal("SupplierPaid")))
                        myExpense.SupplierPaid = dr.GetBoolean(dr.GetOrdinal("SupplierPaid"));

                    if (!dr.IsDBNull(dr.GetOrdinal("SupplierPaidDate")))
                        myExpense.SupplierPaidDate = dr.GetDateTime(dr.GetOrdinal("SupplierPaidDate"));

                    // From here on, the GetDR helpers read by column name and their result is
                    // assigned on every row unconditionally, unlike the guarded reads above, so
                    // these properties always reflect the last row read.
                    myExpense.ExchangedUnitValue = GetDRDecimal(dr, "ExchangedUnitValue");
                    myExpense.ExchangedValue = GetDRDecimal(dr, "ExchangedValue");
                    // The CambioMoeda column fills ExchangeWorkCurrToExpenseCurr;
                    // ExchangedUnitValue and ExchangedValue are read here but not sent by insert
                    // or update.
                    myExpense.ExchangeWorkCurrToExpenseCurr = GetDRDecimal(dr, "CambioMoeda");
                    // IDSupplierDocument is loaded here and sent back by both InsertExpense and
                    // UpdateExpense.
                    myExpense.IDSupplierDocument = GetDRInt32(dr, "IDSupplierDocument");
                    // The MarkExpAsBilled column fills MarkAsBilled, which neither InsertExpense
                    // nor UpdateExpense passes to the data layer.
                    myExpense.MarkAsBilled = GetDRBoolean(dr, "MarkExpAsBilled");
                    
                    // CashFundPayment and IDBankPayment round-trip: both are read here and sent by
                    // insert and update.
                    myExpense.CashFundPayment = GetDRBoolean(dr, "CashFundPayment");
                    myExpense.IDBankPayment = GetDRInt32(dr, "IDBankPayment");

                    // Internal and Refund are read with the boolean helper and are also written by
                    // insert and update.
                    myExpense.Internal = GetDRBoolean(dr, "Internal");
                    myExpense.Refund = GetDRBoolean(dr, "Refund");

                    // ValueInitial is read into the object but is not among the arguments of
                    // either write method.
                    myExpense.ValueInitial = GetDRDecimal(dr, "ValueInitial");
                    
                    // ExpenseSumType is sent by UpdateExpense but not by InsertExpense, so only an
                    // update writes the value loaded here.
                    myExpense.ExpenseSumType = GetDRInt32(dr, "ExpenseSumType");
                    // The language fields IDLanguage, TitleTranslated and NotesTranslated are read
                    // here and passed by both insert and update.
                    myExpense.IDLanguage = GetDRInt32(dr, "IDLanguage");
                    myExpense.TitleTranslated = GetDRString(dr, "TitleTranslated");
                    myExpense.NotesTranslated = GetDRString(dr, "NotesTranslated");

                    //DADOS DO DOCUMENTO(FSR, FR)
                    if (!dr.IsDBNull(dr.GetOrdinal("NumeroEmissao")))
                        myExpense.myDocumento.NumeroEmissao = dr.GetString(dr.GetOrdinal("NumeroEmissao"));

                    // myDocumento is dereferenced without a null check, so KLExpense must create
                    // it. The Sigla column fills the document's Estado, which is separate from the
                    // expense's own estado above.
                    if (!dr.IsDBNull(dr.GetOrdinal("Sigla")))
                        myExpense.myDocumento.Estado = dr.GetString(dr.GetOrdinal("Sigla"));

                    // "Descricao" here and "descricao" earlier differ only in case, so the two
                    // reads resolve to different columns only if the reader's GetOrdinal tries an
                    // exact-case match first.
                    if (!dr.IsDBNull(dr.GetOrdinal("Descricao")))
                        myExpense.myDocumento.DocumentoNome = dr.GetString(dr.GetOrdinal("Descricao"));

                    // DataEmissao fills the issue date of the attached document, not the expense
                    // date.
                    if (!dr.IsDBNull(dr.GetOrdinal("DataEmissao")))
                        myExpense.myDocumento.DataEmissao = dr.GetDateTime(dr.GetOrdinal("DataEmissao"));

                    // GetValue returns a boxed object and the cast unboxes it, so the column's
                    // runtime type must be exactly decimal. A boxed double such as 10.5 would
                    // throw InvalidCastException here rather than convert.
                    if (!dr.IsDBNull(dr.GetOrdinal("Total")))
                        myExpense.myDocumento.ValorTotalEur = (decimal)dr.GetValue(dr.GetOrdinal("Total"));
                }

                // Returning inside the using still disposes the reader after the object is fully
                // populated.
                return myExpense;
            }
        }

        /// <summary>
        /// Update an Expense
        /// </summary>
        /// <param name="myExpense"></param>
        /// <param name="IDUser"></param>
        public static void UpdateExpense(KLExpense myExpense, int IDUser)
        {
            // Same positional mapping as the insert, with DespesaID added to identify the row to
            // update. dataLancamento is not among the arguments, and ExpenseSumType is, which
            // differs from the insert's argument list.
            ExpenseDataAccess.UpdateExpense(myExpense.clienteID, myExpense.DossierID, myExpense.IDKLFolder, myExpense.DespesaID,
                myExpense.valor, myExpense.moeda1_ID, myExpense.moeda2_ID, myExpense.iva, myExpense.descricao, myExpense.data,
                myExpense.incluir_na_Nota, myExpense.obs, myExpense.financeNotes, myExpense.NotaDespesaID, myExpense.Movimento, myExpense.ProcessoID,
                myExpense.IDKLCase, myExpense.IvaIncluido, myExpense.Cambio, myExpense.Apagado, myExpense.Retencao, myExpense.Unidades,
                myExpense.Custo_unitario, myExpense.qt_na_descricao, myExpense.Tipo_unidade, myExpense.documentada, myExpense.RefInterna,
                myExpense.ControlImpressao, myExpense.AdvogadoAdientouDespesaID, myExpense.Categoria, myExpense.DespesaPaiID, myExpense.EntradaID,
                myExpense.Fornecedor, myExpense.Executante, myExpense.ExecutanteNome, myExpense.ResponsabilidadeDespesa, myExpense.DocumentoID,
                IDUser, myExpense.PrecarioID, myExpense.SupplierDoc, myExpense.IDSupplier, myExpense.IDSupplierDocument, myExpense.SupplierPaid,
                myExpense.SupplierPaidDate, myExpense.CashFundPayment, myExpense.IDBankPayment, myExpense.Internal, myExpense.Refund,
                myExpense.ExpenseSumType, myExpense.IDLanguage, myExpense.TitleTranslated, myExpense.NotesTranslated);

            //An expense that is contract cannot be changed (can not be edited in UI) - must update the incident after update the state
            if (myExpense.UpdateKLCaseIncident)
                UpdateKLCaseIncident(myExpense.IDKLCase, IDUser);
        }

        /// <summary>
        /// Delete expense
        /// </summary>
        /// <param name="iIDExpenditure"></param>
        /// <param name="IDUser"></param>
        /// <returns></returns>
        public static bool DeleteExpense(int iIDExpenditure, int IDUser)
        {
            // The contract flag from the full overload is discarded; callers of this overload see
            // only the boolean result.
            bool b;

            // Delegates to the three-argument overload so the contract check always runs before
            // any delete.
            return DeleteExpense(iIDExpenditure, IDUser, out b);
        }

        /// <summary>
        /// Delete expense
        /// </summary>
        /// <param name="iIDExpenditure"></param>
        /// <param name="IDUser"></param>
        /// <returns></returns>
        public static bool DeleteExpense(int iIDExpenditure, int IDUser, out bool bExpenseIsContract)
        {
            // The contract check runs first and is always reported through the out parameter, even
            // when the delete goes ahead.
            bExpenseIsContract = ExpenseDataAccess.ExpenseIsContract(iIDExpenditure);

            // A contract expense makes the method return false without calling the delete. The out
            // flag lets a caller tell this refusal apart from a delete that the data layer itself
            // reported as failed.
            if (bExpenseIsContract)
                return false;

            // The boolean from the data layer is returned unchanged; no case-incident update is
            // made on delete.
            return ExpenseDataAccess.DeleteExpense(iIDExpenditure, IDUser);
        }

        /// <summary>
        /// Get all expense categories
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllExpenseCategories()
        {
            // Parameterless form equals calling the overload below with withSetup set to false.
            return ExpenseDataAccess.GetAllExpenseCategories(false);
        }

        /// <summary>
        /// Forwards the withSetup flag as given; the data layer decides what it changes in the
        /// result.
        /// </summary>
        public static DataSet GetAllExpenseCategories(bool withSetup)
        {
            return ExpenseDataAccess.GetAllExpenseCategories(withSetup);
        }

        /// <summary>
        /// Get all responsability expense
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllRespExpense()
        {
            // The data-layer DataSet is passed through DBUtils.dsDataTranslate with the "Role" key
            // before it reaches the caller, so callers never get the raw result.
            return (OBROTRA.Util.DBUtils.dsDataTranslate(ExpenseDataAccess.GetAllRespExpense(), "Role"));
        }

        /// <summary>
        /// Get associate expenses
        /// </summary>
        /// <param name="iIDExpense"></param>
        /// <returns></returns>
        public static DataSet GetExpensesByExpenseSourceID(int iIDExpense)
        {
            // Pass-through: associated expenses are returned exactly as the data layer provides
            // them.
            return ExpenseDataAccess.GetExpensesByExpenseSourceID(iIDExpense);
        }

        /// <summary>
        /// Get expenses that can be associated to a expense
        /// </summary>
        /// <param name="iIDExpense"></param>
        /// <param name="iIDKLFolder"></param>
        /// <returns></returns>
        public static DataSet GetExpensesByIDKLFolderToExpense(int iIDExpense, int iIDKLFolder)
        {
            // Both the source expense id and the folder id are forwarded unchanged; no filtering
            // happens here.
            return ExpenseDataAccess.GetExpensesByIDKLFolderToExpense(iIDExpense, iIDKLFolder);
        }

        /// <summary>
        /// Associate a expense to expense
        /// </summary>
        /// <param name="iIDExpense"></param>
        /// <param name="sEntityInclause"></param>
        /// <param name="IDUser"></param>
        public static void AssociateExpenseToExpense(int iIDExpense, string sEntityInclause, int IDUser)
        {
            // The id list arrives as a prebuilt string and is forwarded without parsing or
            // validation, so its format is whatever the data layer expects.
            ExpenseDataAccess.AssociateExpenseToExpense(iIDExpense, sEntityInclause, IDUser);
        }

        /// <summary>
        /// Desassociate a expense from a expense
        /// </summary>
        /// <param name="Expense"></param>
        /// <param name="IDUser"></param>
        public static void DisassociateExpenseFromExpense(int Expense, int IDUser)
        {
            // The parameter named Expense is an expense id, forwarded together with the acting
            // user.
            ExpenseDataAccess.DisassociateExpenseFromExpense(Expense, IDUser);
        }

        /// <summary>
        /// Get historic expense
        /// </summary>
        /// <param name="iIDExpense"></param>
        /// <returns></returns>
        public static DataSet GetExpenseHistoricByID(int iIDExpense)
        {
            // Pass-through to the data layer's history query for one expense id.
            return ExpenseDataAccess.GetExpenseHistoricByID(iIDExpense);
        }

        /// <summary>
        /// Get expenses from a specific folder and subfolders, excluding the expenses on servicesprovided controls
        /// </summary>
        /// <param name="iIDKLFolder"></param>
        /// <param name="iIDKLCase"></param>
        /// <returns></returns>
        public static DataSet GetExpenseByIDKLFolderToMoveFolder(int iIDKLFolder, int iIDKLCase)
        {
            // Both ids are forwarded unchanged; the exclusion of certain expenses is done by the
            // data layer.
            return ExpenseDataAccess.GetExpenseByIDKLFolderToMoveFolder(iIDKLFolder, iIDKLCase);
        }

        /// <summary>
        /// Move selected expenses
        /// </summary>
        /// <param name="sItemsInClause"></param>
        /// <param name="iIDKLFolder"></param>
        /// <param name="iIDKLCase"></param>
        /// <param name="idUser"></param>
        public static void MoveExpensesFolder(string sItemsInClause, int iIDKLFolder, int iIDKLCase, int idUser)
        {
            // As with the association method, the item string is forwarded as-is together with the
            // target folder, case and user.
            ExpenseDataAccess.MoveExpensesFolder(sItemsInClause, iIDKLFolder, iIDKLCase, idUser);
        }

        /// <summary>
        /// Get entities responsable case/folder
        /// </summary>
        /// <param name="iIDKLFolder"></param>
        /// <param name="iIDKLCase"></param>
        /// <returns></returns>
        public static DataSet GetAllResponsible(int iIDKLFolder, int? iIDKLCase)
        {
            // The case id is nullable and forwarded as-is, so a null reaches the data layer
            // unchanged.
            return ExpenseDataAccess.GetAllResponsible(iIDKLFolder, iIDKLCase);
        }

        /// <summary>
        /// Get expense by id user
        /// </summary>
        /// <param name="iIDUser"></param>
        /// <returns></returns>
        public static DataSet GetExpenseByIDUser(int iIDUser)
        {
            // Same two-relation setup as the HKL folder query, but the parent key column here is
            // named "NDespesa" rather than "Nº Despesa"; each query's column name must match the
            // name used in its own method.
            DataSet dsExpense = ExpenseDataAccess.GetExpenseByIDUser(iIDUser);
            
            // Default constraints apply: a duplicate NDespesa in table 0, or an orphan
            // DespesaPaiID in table 1, makes the Add below throw.
            DataRelation drExpense = new DataRelation(
                "DR_Expense",
                dsExpense.Tables[0].Columns["NDespesa"],
                dsExpense.Tables[1].Columns["DespesaPaiID"]
                );
            dsExpense.Relations.Add(drExpense);
            
            // Links NDespesa to DespesaEntradaID in table 2; the dataset again needs at least
            // three tables.
            DataRelation drTask = new DataRelation(
                "DR_Task",
                dsExpense.Tables[0].Columns["NDespesa"],
                dsExpense.Tables[2].Columns["DespesaEntradaID"]
            );
            dsExpense.Relations.Add(drTask);

            // Callers get the dataset with "DR_Expense" and "DR_Task" attached, matching the
            // relation names of the HKL folder query.
            return dsExpense;
        }

        /// <summary>
        /// Count expenses
        /// </summary>
        /// <returns></returns>
        public static int CountExpense()
        {
            // Returns the data layer's count; each call hits the database.
            return ExpenseDataAccess.CountExpense();
        }

        /// <summary>
        /// Free Limite Exceeded method
        /// </summary>
        /// <returns></returns>
        public static bool FreeLimitExceeded()
        {
            // True once the count reaches 500; for example 499 expenses gives false and 500 gives
            // true. Each call runs a fresh count query.
            return (CountExpense() >= 500);
        }

        /// <summary>
        /// Get expenses by id task
        /// </summary>
        /// <param name="idKLTask"></param>
        /// <returns></returns>
        public static List<KLExpense> GetExpenseByIDKLTask(int idKLTask)
        {
            // Lightweight mapping: only DespesaID, descricao and valor are filled; every other
            // KLExpense property keeps its default.
            List<KLExpense> lstExpense = new List<KLExpense>();
            KLExpense expense;

            using (IDataReader dr = ExpenseDataAccess.GetExpenseByIDKLTask(idKLTask))
            {
                while (dr.Read())
                {
                    expense = new KLExpense();
                    // Column names differ from the property names: "Despesa" fills descricao and
                    // "ValorEuro" fills valor.
                    expense.DespesaID = GetDRInt32(dr, "DespesaID");
                    expense.descricao = GetDRString(dr, "Despesa");
                    expense.valor = GetDRDecimal(dr, "ValorEuro");
                    
                    lstExpense.Add(expense);
                }
            }

            // When the task has no expenses the result is an empty list, never null.
            return lstExpense;
        }

        /// <summary>
        /// Return the expenses by KL Folder that can be associated with a tasks showing in tasks folder
        /// </summary>
        /// <param name="idKLFolder"></param>
        /// <param name="idsToExclude"></param>
        /// <returns></returns>
        public static DataSet GetExpensesByIDKLFolderToTask(int idKLFolder, List<int> idsToExclude, int idTaskCategory)
        {
            // The exclusion list and task category are forwarded unchanged, so a null list reaches
            // the data layer as null.
            return ExpenseDataAccess.GetExpensesByIDKLFolderToTask(idKLFolder, idsToExclude, idTaskCategory);
        }

        /// <summary>
        /// Get contract expenses by IDKLCase
        /// </summary>
        /// <param name="idKLCase"></param>
        /// <returns></returns>
        public static List<KLExpense> GetExpenseContractByIDKLCase(int idKLCase)
        {
            // Builds one KLExpense per row, unlike LoadExpenseByID, which merges all rows into a
            // single object.
            List<KLExpense> lstExpense = new List<KLExpense>();
            KLExpense expense;

            using (IDataReader dr = ExpenseDataAccess.GetExpenseContractByIDKLCase(idKLCase))
            {
                while (dr.Read())
                {
                    // A fresh object per row means NULL columns leave defaults, never values
                    // carried over from the previous row.
                    expense = new KLExpense();
                    // DespesaID comes from the row through the helper, since there is no single id
                    // argument to fall back on.
                    expense.DespesaID = GetDRInt32(dr, "DespesaID");

                    if (!dr.IsDBNull(dr.GetOrdinal("ClienteID")))
                        expense.clienteID = dr.GetInt32(dr.GetOrdinal("ClienteID"));

                    if (!dr.IsDBNull(dr.GetOrdinal("DossierID")))
                        expense.DossierID = dr.GetInt32(dr.GetOrdinal("DossierID"));

                    if (!dr.IsDBNull(dr.GetOrdinal("valor")))
                        expense.valor = dr.GetDecimal(dr.GetOrdinal("valor"));

                    if (!dr.IsDBNull(dr.GetOrdinal("moeda1_ID")))
                        expense.moeda1_ID = dr.GetInt32(dr.GetOrdinal("moeda1_ID"));

                    if (!dr.IsDBNull(dr.GetOrdinal("moeda2_ID")))
                        expense.moeda2_ID = dr.GetInt32(dr.GetOrdinal("moeda2_ID"));

                    if (!dr.IsDBNull(dr.GetOrdinal("iva")))
                        expense.iva = (decimal)dr.GetFloat(dr.GetOrdinal("iva"));

                    if (!dr.IsDBNull(dr.GetOrdinal("descricao")))
                        expense.descricao = dr.GetString(dr.GetOrdinal("descricao"));

                    if (!dr.IsDBNull(dr.GetOrdinal("data")))
                        expense.data = dr.GetDateTime(dr.GetOrdinal("data"));

                    if (!dr.IsDBNull(dr.GetOrdinal("dataLancamento")))
                        expense.dataLancamento = dr.GetDateTime(dr.GetOrdinal("dataLancamento"));

                    if (!dr.IsDBNull(dr.GetOrdinal("incluir_na_Nota")))
                        expense.incluir_na_Nota = dr.GetBoolean(dr.GetOrdinal("incluir_na_Nota"));

                    if (!dr.IsDBNull(dr.GetOrdinal("obs")))
                        expense.obs = dr.GetString(dr.GetOrdinal("obs"));

                    if (!dr.IsDBNull(dr.GetOrdinal("FinanceNotes")))
                        expense.financeNotes = dr.GetString(dr.GetOrdinal("FinanceNotes"));

                    if (!dr.IsDBNull(dr.GetOrdinal("NotaDespesaID")))
                        expense.NotaDespesaID = dr.GetInt32(dr.GetOrdinal("NotaDespesaID"));

                    if (!dr.IsDBNull(dr.GetOrdinal("Movimento")))
                        expense.Movimento = dr.GetInt32(dr.GetOrdinal("Movimento"));

                    if (!dr.IsDBNull(dr.GetOrdinal("ProcessoID")))
                        expense.ProcessoID = dr.GetInt32(dr.GetOrdinal("ProcessoID"));

                    if (!dr.IsDBNull(dr.GetOrdinal("IvaIncluido")))
                        expense.IvaIncluido = dr.GetBoolean(dr.GetOrdinal("IvaIncluido"));

                    if (!dr.IsDBNull(dr.GetOrdinal("Cambio")))
                        expense.Cambio = (decimal)dr.GetDouble(dr.GetOrdinal("Cambio"));

                    if (!dr.IsDBNull(dr.GetOrdinal("Apagado")))
                        expense.Apagado = dr.GetBoolean(dr.GetOrdinal("Apagado"));

                    if (!dr.IsDBNull(dr.GetOrdinal("Retencao")))
                        expense.Retencao = (decimal)dr.GetDouble(dr.GetOrdinal("Retencao"));

                    // Unidades is read here with GetInt32, so the column this query returns must
                    // be a 32-bit integer.
                    if (!dr.IsDBNull(dr.GetOrdinal("Unidades")))
                        expense.Unidades = dr.GetInt32(dr.GetOrdinal("Unidades"));

                    if (!dr.IsDBNull(dr.GetOrdinal("Custo_unitario")))
                        expense.Custo_unitario = dr.GetDecimal(dr.GetOrdinal("Custo_unitario"));

                    if (!dr.IsDBNull(dr.GetOrdinal("qt_na_descricao")))
                        expense.qt_na_descricao = dr.GetBoolean(dr.GetOrdinal("qt_na_descricao"));

                    if (!dr.IsDBNull(dr.GetOrdinal("Tipo_unidade")))
                        expense.Tipo_unidade = dr.GetInt32(dr.GetOrdinal("Tipo_unidade"));

                    if (!dr.IsDBNull(dr.GetOrdinal("documentada")))
                        expense.documentada = dr.GetBoolean(dr.GetOrdinal("documentada"));

                    if (!dr.IsDBNull(dr.GetOrdinal("RefInterna")))
                        expense.RefInterna = dr.GetString(dr.GetOrdinal("RefInterna"));

                    if (!dr.IsDBNull(dr.GetOrdinal("ControlImpressao")))
                        expense.ControlImpressao = dr.GetBoolean(dr.GetOrdinal("ControlImpressao"));

                    if (!dr.IsDBNull(dr.GetOrdinal("AdvogadoAdientouDespesaID")))
                        expense.AdvogadoAdientouDespesaID = dr.GetInt32(dr.GetOrdinal("AdvogadoAdientouDespesaID"));

                    if (!dr.IsDBNull(dr.GetOrdinal("Categoria")))
                        expense.Categoria = dr.GetString(dr.GetOrdinal("Categoria"));

                    if (!dr.IsDBNull(dr.GetOrdinal("DespesaPaiID")))
                        expense.DespesaPaiID = dr.GetInt32(dr.GetOrdinal("DespesaPaiID"));

                    if (!dr.IsDBNull(dr.GetOrdinal("EntradaID")))
                        expense.EntradaID = dr.GetInt32(dr.GetOrdinal("EntradaID"));

                    if (!dr.IsDBNull(dr.GetOrdinal("Fornecedor")))
                        expense.Fornecedor = dr.GetString(dr.GetOrdinal("Fornecedor"));

                    if (!dr.IsDBNull(dr.GetOrdinal("Executante")))
                        expense.Executante = dr.GetInt32(dr.GetOrdinal("Executante"));

                    if (!dr.IsDBNull(dr.GetOrdinal("ExecutanteNome")))
                        expense.ExecutanteNome = dr.GetString(dr.GetOrdinal("ExecutanteNome"));

                    if (!dr.IsDBNull(dr.GetOrdinal("ResponsabilidadeDespesa")))
                        expense.ResponsabilidadeDespesa = dr.GetInt32(dr.GetOrdinal("ResponsabilidadeDespesa"));

                    if (!dr.IsDBNull(dr.GetOrdinal("IDDocumento")))
                        expense.DocumentoID = dr.GetInt32(dr.GetOrdinal("IDDocumento"));

                    if (!dr.IsDBNull(dr.GetOrdinal("IDKLFolder")))
                        expense.IDKLFolder = dr.GetInt32(dr.GetOrdinal("IDKLFolder"));

                    if (!dr.IsDBNull(dr.GetOrdinal("IDKLCase")))
                        expense.IDKLCase = dr.GetInt32(dr.GetOrdinal("IDKLCase"));

                    if (!dr.IsDBNull(dr.GetOrdinal("Estado")))
                        expense.estado = dr.GetString(dr.GetOrdinal("Estado"));

                    if (!dr.IsDBNull(dr.GetOrdinal("PrecarioID")))
                        expense.PrecarioID = dr.GetInt32(dr.GetOrdinal("PrecarioID"));

                    if (!dr.IsDBNull(dr.GetOrdinal("PayedByName")))
                        expense.PayedByName = dr.GetString(dr.GetOrdinal("PayedByName"));

                    if (!dr.IsDBNull(dr.GetOrdinal("SupplierDoc")))
                        expense.SupplierDoc = dr.GetString(dr.GetOrdinal("SupplierDoc"));

                    if (!dr.IsDBNull(dr.GetOrdinal("IDSupplier")))
                        expense.IDSupplier = dr.GetInt32(dr.GetOrdinal("IDSupplier"));

                    if (!dr.IsDBNull(dr.GetOrdinal("SupplierPaid")))
                        expense.SupplierPaid = dr.GetBoolean(dr.GetOrdinal("SupplierPaid"));

                    if (!dr.IsDBNull(dr.GetOrdinal("SupplierPaidDate")))
                        expense.SupplierPaidDate = dr.GetDateTime(dr.GetOrdinal("SupplierPaidDate"));

                    // The reads below mirror LoadExpenseByID but add DocumentoLinhaID, customer id
                    // and document state, and omit IDSupplierDocument, the payment flags and the
                    // language fields.
                    expense.ExchangedUnitValue = GetDRDecimal(dr, "ExchangedUnitValue");
                    expense.ExchangedValue = GetDRDecimal(dr, "ExchangedValue");
                    expense.ExchangeWorkCurrToExpenseCurr = GetDRDecimal(dr, "CambioMoeda");
                    expense.DocumentoLinhaID = GetDRInt32(dr, "DocumentoLinhaID");

                    // The IDCustomer column fills the attached document's IDCliente.
                    expense.myDocumento.IDCliente = GetDRInt32(dr, "IDCustomer");
                    if (!dr.IsDBNull(dr.GetOrdinal("NumeroEmissao")))
                        expense.myDocumento.NumeroEmissao = dr.GetString(dr.GetOrdinal("NumeroEmissao"));

                    if (!dr.IsDBNull(dr.GetOrdinal("Sigla")))
                        expense.myDocumento.Estado = dr.GetString(dr.GetOrdinal("Sigla"));

                    if (!dr.IsDBNull(dr.GetOrdinal("Descricao")))
                        expense.myDocumento.DocumentoNome = dr.GetString(dr.GetOrdinal("Descricao"));

                    if (!dr.IsDBNull(dr.GetOrdinal("DataEmissao")))
                        expense.myDocumento.DataEmissao = dr.GetDateTime(dr.GetOrdinal("DataEmissao"));

                    // As in LoadExpenseByID, Total must be a boxed decimal for this unboxing cast
                    // to succeed.
                    if (!dr.IsDBNull(dr.GetOrdinal("Total")))
                        expense.myDocumento.ValorTotalEur = (decimal)dr.GetValue(dr.GetOrdinal("Total"));

                    // Casting an int to EnumDocumentState does not validate it, so any integer
                    // from DocumentoState is stored even if no enum member has that value.
                    expense.myDocumento.DocumentState = (EnumDocumentState)GetDRInt32(dr, "DocumentoState");
                    
                    // Each expense is appended in reader order, so the list follows the query's
                    // row order.
                    lstExpense.Add(expense);
                }
            }

            // An empty list is returned when the case has no contract expenses.
            return lstExpense;
        }

        /// <summary>
        /// Get all expenses on a list of folders
        /// </summary>
        /// <param name="inClauseDossierID"></param>
        /// <returns></returns>
        public static DataSet GetExpensesByIDKLFolderToInvoiceDS(string inClauseDossierID, int idKLCase)
        {
            // Returns the whole DataSet, whereas the method below returns only the first table's
            // view.
            return ExpenseDataAccess.GetExpensesByIDKLFolderToInvoice(inClauseDossierID, idKLCase);
        }

        /// <summary>
        /// Get all expenses on a list of folders
        /// </summary>
        /// <param name="inClauseDossierID"></param>
        /// <returns></returns>
        public static DataView GetExpensesByIDKLFolderToInvoice(string inClauseDossierID, int idKLCase)
        {
            // Same data-layer call as the DataSet variant; only the first table is used below.
            DataSet ds = ExpenseDataAccess.GetExpensesByIDKLFolderToInvoice(inClauseDossierID, idKLCase);

            // A null DataSet or one with no tables yields null instead of an exception, so callers
            // must check for null.
            if (ds != null && ds.Tables.Count>0)
            {
                // Any tables after the first are dropped; the caller gets a DataView over table 0
                // only.
                return ds.Tables[0].DefaultView;
            }
            return null;
        }

        /// <summary>
        /// Get all expenses on a list of folders that are no invoiced, for document wizard control
        /// </summary>
        /// <param name="inClauseIDKLFolder"></param>
        /// <returns></returns>
        public static DataSet GetAllExpensesUninvoicedToInvoicingWizard(string inClauseIDKLFolder)
        {
            // Pass-through: the folder list string goes to the data layer unchanged.
            return ExpenseDataAccess.GetAllExpensesUninvoicedToInvoicingWizard(inClauseIDKLFolder);
        }

        /// <summary>
        /// Update expenses that changed in the invoicing wizard
        /// </summary>
        /// <param name="DocumentID"></param>
        /// <param name="inClauseExpenseID"></param>
        public static void UpdateExpensesInvoicingWizard(int DocumentID, string inClauseExpenseID)
        {
            // Forwards the document id and the expense-id string as given.
            ExpenseDataAccess.UpdateExpensesInvoicingWizard(DocumentID, inClauseExpenseID);
        }
        
        /// <summary>
        /// Collects distinct DespesaID values in first-seen order; for example rows 5, 7, 5 give
        /// [5, 7]. Contains scans the list each time, so the cost grows with the square of the row
        /// count.
        /// </summary>
        public static List<int> GetExpensePaiIDByDocumentID(int documentID)
        {
            List<int> parentExpenseIdList = new List<int>();

            using (IDataReader dr = ExpenseDataAccess.GetExpensePaiIDByDocumentID(documentID))
            {
                while (dr.Read())
                {
                    // GetInt32 is called without an IsDBNull check, so a NULL DespesaID makes this
                    // line throw.
                    int parentExpenseId = dr.GetInt32(dr.GetOrdinal("DespesaID"));

                    if (!parentExpenseIdList.Contains(parentExpenseId))
                    {
                        parentExpenseIdList.Add(parentExpenseId);
                    }
                }
            }

            return parentExpenseIdList;
        }

        /// <summary>
        /// Get total expense by id case
        /// </summary>
        /// <param name="idKLCase"></param>
        /// <returns></returns>
        public static decimal CaseTotalExpenseGet(int idKLCase)
        {
            // Returns the data layer's decimal total for the case unchanged.
            return ExpenseDataAccess.CaseTotalExpenseGet(idKLCase);
        }

        /// <summary>
        /// Update the expense value by incident
        /// </summary>
        /// <param name="idExpense"></param>
        /// <param name="value"></param>
        /// <param name="idUser"></param>
        public static void UpdateExpenseValue(int idExpense, decimal value, int idUser)
        {
            // Writes a new value for one expense on behalf of a user; no contract check or
            // incident update happens here.
            ExpenseDataAccess.UpdateExpenseValue(idExpense, value, idUser);
        }

        /// <summary>
        /// Update Case Incident when change state of expense child from state contract
        /// </summary>
        /// <param name="idKLCase"></param>
        public static void UpdateKLCaseIncident(int idKLCase, int idUser)
        {
            // Also called by InsertExpense and UpdateExpense when the expense's
            // UpdateKLCaseIncident flag is set, after the write has completed.
            ExpenseDataAccess.UpdateKLCaseIncident(idKLCase, idUser);
        }

        /// <summary>
        /// Get expense language by id expense
        /// </summary>
        /// <param name="idExpenseParent"></param>
        /// <returns></returns>
        public static DataSet ExpenseLanguageGetAll(int idExpenseParent)
        {
            // Fetches the language rows for the given parent expense id.
            DataSet ds = ExpenseDataAccess.ExpenseLanguageGetAll(idExpenseParent);

            // The DataSet is passed through DBUtils.DSTranslate with the "Language" and
            // "IDLanguage" arguments before being returned.
            return (DBUtils.DSTranslate(ds, "Language", "IDLanguage", "Language"));
        }


        /// <summary>
        /// Get Expenses information by IDKLFolder
        /// </summary>
        /// <param name="inClauseDossierID"></param>
        /// <param name="expensesCount"></param>
        /// <param name="expensesTotal"></param>
        public static void ExpensesInfoGet(string inClauseDossierID, out int expensesCount, out decimal expensesTotal)
        {
            // Both out values are assigned by the data-layer call and returned as is; this layer
            // adds no computation.
            OBROTRA.DataAccess.Expense.ExpenseDataAccess.ExpensesInfoGet(inClauseDossierID, out expensesCount, out expensesTotal);
        }
    }
}
