/*
 * Reads and writes expense rows in a SQL Server database through Enterprise Library Database
 * objects. Public operations come in pairs: one overload takes a Database and does the work, and
 * the other passes the shared static _dbOBROTRA, so callers either choose a connection or take the
 * default. Most calls go to named stored procedures. Their parameters are added with the inherited
 * SPAddInParameter helpers and run with the inherited SQLExecute helpers. A few methods build SQL
 * text instead, and AssociateExpenseToExpense parses an in-clause string into typed parameters.
 * Results come back as DataSets, open readers, scalars or out values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using OBROTRA.Util;


namespace OBROTRA.DataAccess.Expense
{
    /// <summary>
    /// Class ExpenseDataAccess
    /// </summary>
    public class ExpenseDataAccess : BaseDataAccess
    {
        /// <summary>
        /// The _db
        /// </summary>
        static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();
        /// <summary>
        /// Gets the expense by ID.
        /// </summary>
        /// <param name="ExpenseID">The expense ID.</param>
        /// <param name="sCultureKey">The s culture key.</param>
        /// <returns>IDataReader.</returns>
        public static IDataReader GetExpenseByID(int ExpenseID, string sCultureKey)
        {
            // Uses the static Database that ConnectionManager's instance supplies when the class
            // is initialised; every single-argument-list overload in this class forwards that same
            // object.
            return GetExpenseByID(_dbOBROTRA, ExpenseID, sCultureKey);
        }
        /// <summary>
        /// Gets the expense by ID.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="ExpenseID">The expense ID.</param>
        /// <param name="sCultureKey">The s culture key.</param>
        /// <returns>IDataReader.</returns>
        public static IDataReader GetExpenseByID(Database db, int ExpenseID, string sCultureKey)
        {
            // The procedure gets both the expense id and the culture key. The caller owns the
            // returned reader and should dispose it, as InsertExpense does with its own lookup
            // reader.
            DbCommand cmd = db.GetStoredProcCommand("spExpenseGetByID");
            SPAddInParameter(db, cmd, "@IDKLExpense", ExpenseID);
            SPAddInParameter(db, cmd, "@CultureKey", sCultureKey);
            return SQLExecuteReader(db, cmd);
        }

        /// <summary>
        /// Updates the expense.
        /// </summary>
        public static void UpdateExpense(int clienteID, int DossierID, int IDKLFolder, int DespesaID, decimal valor, int moeda1_ID, int? moeda2_ID, 
                            decimal iva, string descricao, DateTime data, bool incluir_na_Nota, string obs, string financeNotes, int NotaDespesaID,
                            int Movimento, int ProcessoID, int IDKLCase, bool IvaIncluido, decimal? Cambio, bool Apagado, 
                            decimal Retencao, int Unidades, decimal Custo_unitario, bool qt_na_descricao, int Tipo_unidade, bool documentada, 
                            string RefInterna, bool ControlImpressao, int AdvogadoAdientouDespesaID, string Categoria, int DespesaPaiID,
                            int EntradaID, string Fornecedor, int Executante, string ExecutanteNome, int ResponsabilidadeDespesa, int DocumentoID,
                            int IDUser, int PrecarioID, string supplierDoc, int idSupplier, int idSupplierDoc, bool bSupplierPaid, 
                            DateTime? dtSupplierPaidDate, bool cashFundPayment, int idBankPayment, bool Internal, bool refund, int expenseSumType, int idLanguage, string titleTranslated, string notesTranslated)
        {
            // Arguments pass through in the declared order. Many neighbours share a type (int,
            // bool, decimal), so a swapped pair would still compile; keep this list aligned with
            // the Database overload's signature.
            UpdateExpense(_dbOBROTRA, clienteID, DossierID, IDKLFolder, DespesaID, valor, moeda1_ID, moeda2_ID, iva, descricao,
                       data, incluir_na_Nota, obs, financeNotes, NotaDespesaID, Movimento, ProcessoID, IDKLCase, IvaIncluido, Cambio,
                       Apagado, Retencao, Unidades, Custo_unitario, qt_na_descricao, Tipo_unidade, documentada, 
                       RefInterna, ControlImpressao, AdvogadoAdientouDespesaID, Categoria, DespesaPaiID, EntradaID, 
                       Fornecedor, Executante, ExecutanteNome, ResponsabilidadeDespesa, DocumentoID, IDUser, PrecarioID, supplierDoc,
                       idSupplier, idSupplierDoc, bSupplierPaid, dtSupplierPaidDate, cashFundPayment, idBankPayment, Internal, refund, expenseSumType, idLanguage, titleTranslated, notesTranslated);

        }
        /// <summary>
        /// Updates the expense.
        /// </summary>
        public static void UpdateExpense(Database db, int clienteID, int DossierID, int IDKLFolder, int DespesaID, decimal valor, int moeda1_ID, int? moeda2_ID,
                            decimal iva, string descricao, DateTime data, bool incluir_na_Nota, string obs, string financeNotes, int NotaDespesaID,
                            int Movimento, int ProcessoID, int IDKLCase, bool IvaIncluido, decimal? Cambio, bool Apagado,
                            decimal Retencao, int Unidades, decimal Custo_unitario, bool qt_na_descricao, int Tipo_unidade, bool documentada,
                            string RefInterna, bool ControlImpressao, int AdvogadoAdientouDespesaID, string Categoria, int DespesaPaiID,
                            int EntradaID, string Fornecedor, int Executante, string ExecutanteNome, int ResponsabilidadeDespesa, int DocumentoID,
                            int IDUser, int PrecarioID, string supplierDoc, int idSupplier, int idSupplierDoc, bool bSupplierPaid, 
                            DateTime? dtSupplierPaidDate, bool cashFundPayment, int idBankPayment, bool Internal, bool refund, int expenseSumType, int idLanguage, string titleTranslated, string notesTranslated)
        {
            // Sends every field of the expense, keyed by DespesaID. Unlike InsertExpense there is
            // no unit-name lookup here, so descricao is stored exactly as given even when
            // qt_na_descricao is true.
            DbCommand cmd = db.GetStoredProcCommand("spExpenseUpdate");

            // The order of these calls does not follow the C# signature (IDKLFolder and IDKLCase
            // come late). That is harmless because SqlClient binds stored procedure parameters by
            // name.
            SPAddInParameter(db, cmd, "@clienteID", clienteID);
            SPAddInParameter(db, cmd, "@DossierID", DossierID);
            SPAddInParameter(db, cmd, "@DespesaID", DespesaID);
            SPAddInParameter(db, cmd, "@valor", valor);
            SPAddInParameter(db, cmd, "@moeda1_ID", moeda1_ID);
            SPAddInParameter(db, cmd, "@moeda2_ID", moeda2_ID);
            SPAddInParameter(db, cmd, "@iva", iva);
            SPAddInParameter(db, cmd, "@descricao", descricao);
            SPAddInParameter(db, cmd, "@data", data);
            SPAddInParameter(db, cmd, "@incluir_na_Nota", incluir_na_Nota);
            SPAddInParameter(db, cmd, "@obs", obs);
            SPAddInParameter(db, cmd, "@FinanceNotes", financeNotes);
            SPAddInParameter(db, cmd, "@NotaDespesaID", NotaDespesaID);
            SPAddInParameter(db, cmd, "@Movimento", Movimento);
            SPAddInParameter(db, cmd, "@ProcessoID", ProcessoID);
            SPAddInParameter(db, cmd, "@IvaIncluido", IvaIncluido);
            SPAddInParameter(db, cmd, "@Cambio", Cambio);
            SPAddInParameter(db, cmd, "@Apagado", Apagado);
            SPAddInParameter(db, cmd, "@Retencao", Retencao);
            SPAddInParameter(db, cmd, "@Unidades", Unidades);
            SPAddInParameter(db, cmd, "@Custo_unitario", Custo_unitario);
            SPAddInParameter(db, cmd, "@qt_na_descricao", qt_na_descricao);
            SPAddInParameter(db, cmd, "@Tipo_unidade", Tipo_unidade);
            SPAddInParameter(db, cmd, "@documentada", documentada);
            SPAddInParameter(db, cmd, "@RefInterna", RefInterna);
            SPAddInParameter(db, cmd, "@ControlImpressao", ControlImpressao);
            SPAddInParameter(db, cmd, "@AdvogadoAdientouDespesaID", AdvogadoAdientouDespesaID);
            SPAddInParameter(db, cmd, "@Categoria", Categoria);
            SPAddInParameter(db, cmd, "@DespesaPaiID", DespesaPaiID);
            SPAddInParameter(db, cmd, "@EntradaID", EntradaID);
            SPAddInParameter(db, cmd, "@Fornecedor", Fornecedor);
            SPAddInParameter(db, cmd, "@Executante", Executante);
            SPAddInParameter(db, cmd, "@ExecutanteNome", ExecutanteNome);
            SPAddInParameter(db, cmd, "@ResponsabilidadeDespesa", ResponsabilidadeDespesa);
            // The C# and procedure names differ here: DocumentoID is sent as @IDDocumento, the
            // column that DeleteExpense and the move-candidate query test for null.
            SPAddInParameter(db, cmd, "@IDDocumento", DocumentoID);
            SPAddInParameter(db, cmd, "@IDKLFolder", IDKLFolder);
            SPAddInParameter(db, cmd, "@IDKLCase", IDKLCase);
            SPAddInParameter(db, cmd, "@IDUser", IDUser);
            SPAddInParameter(db, cmd, "@PrecarioID", PrecarioID);
            SPAddInParameter(db, cmd, "@SupplierDoc", supplierDoc);
            SPAddInParameter(db, cmd, "@IDSupplier", idSupplier);
            // The supplier document id and the paid date go through their own helpers rather than
            // SPAddInParameter, so any special handling of zero or missing values lives in those
            // helpers.
            SPAddInParameterIntFK(db, cmd, "@IDSupplierDoc", idSupplierDoc);
            SPAddInParameter(db, cmd, "@SupplierPaid", bSupplierPaid);
            SPAddInParameterDateTimeAllowNull(db, cmd, "@SupplierPaidDate", dtSupplierPaidDate);
            SPAddInParameter(db, cmd, "@CashFundPayment", cashFundPayment);
            SPAddInParameter(db, cmd, "@IDBankPayment", idBankPayment);
            SPAddInParameter(db, cmd, "@Internal", Internal);
            SPAddInParameter(db, cmd, "@Refund", refund);
            // ExpenseSumType is sent only on update; InsertExpense takes no such argument.
            SPAddInParameter(db, cmd, "@ExpenseSumType", expenseSumType);
            SPAddInParameter(db, cmd, "@IDLanguage", idLanguage);
            SPAddInParameter(db, cmd, "@TitleTranslated", titleTranslated);
            SPAddInParameter(db, cmd, "@NotesTranslated", notesTranslated);

            // Nothing is returned, so the caller cannot tell from here whether any row matched
            // DespesaID.
            SQLExecuteNonQuery(db, cmd);

        }
        /// <summary>
        /// Gets the expense by ID kl folder.
        /// </summary>
        public static DataSet GetExpenseByIDKLFolder(int iIDKLFolder)
        {
            return GetExpenseByIDKLFolder(_dbOBROTRA, iIDKLFolder);
        }
        /// <summary>
        /// Gets the expense by ID kl folder.
        /// </summary>
        public static DataSet GetExpenseByIDKLFolder(Database db, int iIDKLFolder)
        {
            // Sends only the folder id. HKLGetExpenseByIDKLFolder calls a different procedure and
            // also sends a culture key and a case id.
            DbCommand cmd = db.GetStoredProcCommand("spExpenseGetAllByIDKLFolder");
            SPAddInParameter(db, cmd, "@IDKLFolder", iIDKLFolder);
            return SQLExecuteDataSet(db, cmd);
        }
        /// <summary>
        /// Gets the expense by ID kl folder.
        /// </summary>
        public static DataSet HKLGetExpenseByIDKLFolder(int iIDKLFolder, string sCultureKey, int idKLCase)
        {
            return HKLGetExpenseByIDKLFolder(_dbOBROTRA, iIDKLFolder, sCultureKey, idKLCase);
        }
        /// <summary>
        /// Gets the expense by ID kl folder.
        /// </summary>
        public static DataSet HKLGetExpenseByIDKLFolder(Database db, int iIDKLFolder, string sCultureKey, int idKLCase)
        {
            // Uses spExpenseSelectAllByFolder rather than the procedure GetExpenseByIDKLFolder
            // calls, and adds the culture key and case id. The result is returned as a DataSet, so
            // no reader is left for the caller to close.
            DbCommand cmd = db.GetStoredProcCommand("spExpenseSelectAllByFolder");
            SPAddInParameter(db, cmd, "@IDKLFolder", iIDKLFolder);
            SPAddInParameter(db, cmd, "@CultureKey", sCultureKey);
            SPAddInParameter(db, cmd, "@IDKLCase", idKLCase);
            return SQLExecuteDataSet(db, cmd);
        }




        /// <summary>
        /// Inserts the expense.
        /// </summary>
        public static int InsertExpense(int clienteID, int DossierID, int IDKLFolder, decimal valor, int moeda1_ID, int? moeda2_ID,
                            decimal iva, string descricao, DateTime data, DateTime dataLancamento, bool incluir_na_Nota, string obs, string financeNotes, int NotaDespesaID,
                            int Movimento, int ProcessoID, int IDKLCase, bool IvaIncluido, decimal? Cambio, bool Apagado,
                            decimal Retencao, int Unidades, decimal Custo_unitario, bool qt_na_descricao, int Tipo_unidade, bool documentada,
                            string RefInterna, bool ControlImpressao, int AdvogadoAdientouDespesaID, string Categoria, int DespesaPaiID,
                            int EntradaID, string Fornecedor, int Executante, string ExecutanteNome, int ResponsabilidadeDespesa, int DocumentoID,
                            int IDUser, int PrecarioID, string supplierDoc, int idSupplier, int idSupplierDoc, bool bSupplierPaid, 
                            DateTime? dtSupplierPaidDate, bool cashFundPayment, int idBankPayment, bool Internal, bool refund, int idLanguage, string titleTranslated, string notesTranslated)
        {
            // Unlike UpdateExpense, this list has dataLancamento and takes no DespesaID or
            // expenseSumType, and the method returns an int.
            return InsertExpense(_dbOBROTRA, clienteID, DossierID, IDKLFolder, valor, moeda1_ID, moeda2_ID, iva, descricao, data, dataLancamento, incluir_na_Nota, obs, financeNotes, NotaDespesaID,
                                    Movimento, ProcessoID, IDKLCase, IvaIncluido, Cambio, Apagado, Retencao, Unidades, Custo_unitario, qt_na_descricao, Tipo_unidade, documentada,
                                    RefInterna, ControlImpressao, AdvogadoAdientouDespesaID, Categoria, DespesaPaiID, EntradaID, Fornecedor, Executante, ExecutanteNome,
                                    ResponsabilidadeDespesa, DocumentoID, IDUser,
                                    PrecarioID, supplierDoc, idSupplier, idSupplierDoc, bSupplierPaid, dtSupplierPaidDate, cashFundPayment, idBankPayment, Internal, refund, idLanguage, titleTranslated, notesTranslated);

        }

        /// <summary>
        /// Inserts the expense.
        /// </summary>
        public static int InsertExpense(Database db, int clienteID, int DossierID, int IDKLFolder, decimal valor, int moeda1_ID, int? moeda2_ID,
                            decimal iva, string descricao, DateTime data, DateTime dataLancamento, bool incluir_na_Nota, string obs, string financeNotes, int NotaDespesaID,
                            int Movimento, int ProcessoID, int IDKLCase, bool IvaIncluido, decimal? Cambio, bool Apagado,
                            decimal Retencao, int Unidades, decimal Custo_unitario, bool qt_na_descricao, int Tipo_unidade, bool documentada,
                            string RefInterna, bool ControlImpressao, int AdvogadoAdientouDespesaID, string Categoria, int DespesaPaiID,
                            int EntradaID, string Fornecedor, int Executante, string ExecutanteNome, int ResponsabilidadeDespesa, int DocumentoID,
                            int IDUser, int PrecarioID, string supplierDoc, int idSupplier, int idSupplierDoc, bool bSupplierPaid, 
                            DateTime? dtSupplierPaidDate, bool cashFundPayment, int idBankPayment, bool Internal, bool refund, int idLanguage, string titleTranslated, string notesTranslated)
        {
            // Stays empty unless the unit name has to be written into the description.
            string tipo_unidade = "";
            IDataReader day;
            // When qt_na_descricao is set, the unit name for the Tipo_unidade id is looked up and
            // appended, together with the quantity, to descricao before the insert. Otherwise
            // descricao is stored unchanged.
            if (qt_na_descricao)
            {
                // Plain SQL text run on the same db. It selects the Unidade column of the row
                // whose IdUnidade equals Tipo_unidade, and only the first row is read.
                string query = "SELECT Unidade FROM FensatiaGest002.dbo.Unidade WHERE IdUnidade = " + Tipo_unidade;
                // The using block disposes the reader once the name has been read, so no reader is
                // still open when the insert command runs on the same db.
                using (day = SQLExecuteReader(db, query))
                {
                    day.Read();
                    tipo_unidade = day.GetString(day.GetOrdinal("Unidade"));
                }
                // Worked example: descricao "Taxi", Unidades 3 and a unit row reading "km" give
                // "Taxi - 3 km", followed by whatever the final AppendLine adds.
                StringBuilder temp = new StringBuilder(descricao);
                temp.Append(" - ");
                temp.Append(Unidades);
                temp.Append(" ");
                temp.Append(tipo_unidade);
                temp.AppendLine("'");

                // The extended text replaces descricao only inside this method. Below, @descricao
                // sends that extended form while @Tipo_unidade still sends the numeric id.
                descricao = temp.ToString();
            }


            // The insert goes through this procedure, and its scalar result becomes the method's
            // return value.
            DbCommand cmd = db.GetStoredProcCommand("spExpenseInsert");

            SPAddInParameter(db, cmd, "@clienteID", clienteID);
            SPAddInParameter(db, cmd, "@DossierID", DossierID);
            SPAddInParameter(db, cmd, "@valor", valor);
            SPAddInParameter(db, cmd, "@moeda1_ID", moeda1_ID);
            SPAddInParameter(db, cmd, "@moeda2_ID", moeda2_ID);
            SPAddInParameter(db, cmd, "@iva", iva);
            SPAddInParameter(db, cmd, "@descricao", descricao);
            SPAddInParameter(db, cmd, "@data", data);
            SPAddInParameter(db, cmd, "@dataLancamento", dataLancamento);
            SPAddInParameter(db, cmd, "@incluir_na_Nota", incluir_na_Nota);
            SPAddInParameter(db, cmd, "@obs", obs);
            SPAddInParameter(db, cmd, "@FinanceNotes", financeNotes);
            SPAddInParameter(db, cmd, "@NotaDespesaID", NotaDespesaID);
            SPAddInParameter(db, cmd, "@Movimento", Movimento);
            SPAddInParameter(db, cmd, "@ProcessoID", ProcessoID);
            SPAddInParameter(db, cmd, "@IvaIncluido", IvaIncluido);
            SPAddInParameter(db, cmd, "@Cambio", Cambio);
            SPAddInParameter(db, cmd, "@Apagado", Apagado);
            SPAddInParameter(db, cmd, "@Retencao", Retencao);
            SPAddInParameter(db, cmd, "@Unidades", Unidades);
            SPAddInParameter(db, cmd, "@Custo_unitario", Custo_unitario);
            SPAddInParameter(db, cmd, "@qt_na_descricao", qt_na_descricao);
            SPAddInParameter(db, cmd, "@Tipo_unidade", Tipo_unidade);
            SPAddInParameter(db, cmd, "@documentada", documentada);
            SPAddInParameter(db, cmd, "@RefInterna", RefInterna);
            SPAddInParameter(db, cmd, "@ControlImpressao", ControlImpressao);
            SPAddInParameter(db, cmd, "@AdvogadoAdientouDespesaID", AdvogadoAdientouDespesaID);
            SPAddInParameter(db, cmd, "@Categoria", Categoria);
            SPAddInParameter(db, cmd, "@DespesaPaiID", DespesaPaiID);
            SPAddInParameter(db, cmd, "@EntradaID", EntradaID);
            SPAddInParameter(db, cmd, "@Fornecedor", Fornecedor);
            SPAddInParameter(db, cmd, "@Executante", Executante);
            SPAddInParameter(db, cmd, "@ExecutanteNome", ExecutanteNome);
            SPAddInParameter(db, cmd, "@ResponsabilidadeDespesa", ResponsabilidadeDespesa);
            SPAddInParameter(db, cmd, "@IDDocumento", DocumentoID);
            SPAddInParameter(db, cmd, "@IDKLFolder", IDKLFolder);
            SPAddInParameter(db, cmd, "@IDKLCase", IDKLCase);
            SPAddInParameter(db, cmd, "@IDUser", IDUser);
            // The same IDUser fills both @IDUser and @CreatedByUser, so on insert the creator and
            // the current user are the same id.
            SPAddInParameter(db, cmd, "@CreatedByUser", IDUser);
            SPAddInParameter(db, cmd, "@PrecarioID", PrecarioID);
            SPAddInParameter(db, cmd, "@SupplierDoc", supplierDoc);
            SPAddInParameter(db, cmd, "@IDSupplier", idSupplier);
            SPAddInParameterIntFK(db, cmd, "@IDSupplierDoc", idSupplierDoc);
           
            SPAddInParameter(db, cmd, "@SupplierPaid", bSupplierPaid);
            SPAddInParameterDateTimeAllowNull(db, cmd, "@SupplierPaidDate", dtSupplierPaidDate);

            SPAddInParameter(db, cmd, "@CashFundPayment", cashFundPayment);
            SPAddInParameter(db, cmd, "@IDBankPayment", idBankPayment);
            SPAddInParameter(db, cmd, "@Internal", Internal);
            SPAddInParameter(db, cmd, "@Refund", refund );

            SPAddInParameter(db, cmd, "@IDLanguage", idLanguage);
            SPAddInParameter(db, cmd, "@TitleTranslated", titleTranslated);
            SPAddInParameter(db, cmd, "@NotesTranslated", notesTranslated);

            // The first value the procedure selects comes back from SQLExecuteScalar as an int and
            // is passed to the caller unchanged.
            return SQLExecuteScalar(db, cmd);


        }
        /// <summary>
        /// Deletes the expense.
        /// </summary>
        public static bool DeleteExpense(int iIDExpense, int IDUser)
        {
            return DeleteExpense(_dbOBROTRA, iIDExpense, IDUser);
        }
        /// <summary>
        /// Deletes the expense.
        /// </summary>
        public static bool DeleteExpense(Database db, int iIDExpense, int IDUser)
        {
            // Builds one SQL batch wrapped in begin and commit transaction. The guard, the delete,
            // the unlinking of children, the removal of task links and the history row therefore
            // all run in a single round trip.
            StringBuilder sb = new StringBuilder();
            
            sb.AppendLine(" begin transaction ");
            // The guard refuses the delete when this expense has a parent (DespesaPaiID) or is
            // tied to a document (IDDocumento). In that case nothing changes and the batch selects
            // 0.
            sb.Append(" IF NOT EXISTS(SELECT * FROM KL_Despesa WHERE ((DespesaPaiID IS NOT NULL) OR (IDDocumento IS NOT NULL)) AND DespesaID = ");
            sb.Append(iIDExpense.ToString());
            sb.AppendLine(" ) ");
            sb.AppendLine(" BEGIN ");

            // The row is deleted first. The UPDATE that follows clears DespesaPaiID on any
            // expenses that named this one as parent, so no child keeps pointing to a removed id.
            sb.AppendLine("DELETE FROM KL_Despesa ");
            sb.Append("WHERE DespesaID = ");
            sb.AppendLine(iIDExpense.ToString());

            sb.AppendLine("UPDATE KL_Despesa ");
            sb.AppendLine("SET DespesaPaiID = NULL");
            sb.Append("WHERE DespesaPaiID = ");
            sb.AppendLine(iIDExpense.ToString());

            // Task links are removed by DespesaEntradaID, the same column
            // GetExpenseByIDKLFolderToMoveFolder counts to report HasTasks.
            sb.AppendLine("DELETE FROM KL_DespesasETarefas ");
            sb.Append("WHERE DespesaEntradaID = ");
            sb.AppendLine(iIDExpense.ToString());

            // Writes a history row with the user, the server time and action code 2.
            // GetExpenseHistoricByID reads these rows back. The leading \n only adds a line break
            // to the SQL text.
            sb.AppendLine("\nINSERT INTO KL_DespesaHist (DespesaID, IDUser, Date, Action) ");
            sb.Append("VALUES (");
            sb.Append(iIDExpense);
            sb.Append(", ");
            sb.Append(IDUser);
            sb.AppendLine(", GETDATE(), 2)");
            
            // Selecting 1 marks the delete branch. An id with no row also passes the NOT EXISTS
            // guard and reaches this branch: nothing is deleted, yet a history row is written and
            // 1 is selected.
            sb.AppendLine(" SELECT CAST(1 as bit) ");
            sb.AppendLine(" END ");
            sb.AppendLine(" ELSE ");
            sb.AppendLine(" BEGIN ");
            sb.AppendLine(" SELECT CAST(0 as bit) ");
            sb.AppendLine(" END ");
            // Both branches end at this same commit, so a refused delete commits a transaction
            // that changed nothing.
            sb.AppendLine(" commit transaction ");
            // SQLExecuteBoolean receives the bit selected by whichever branch ran. True means the
            // delete branch was taken.
            return SQLExecuteBoolean(db, sb.ToString());
        }
        /// <summary>
        /// Gets all expense categories.
        /// </summary>
        public static DataSet GetAllExpenseCategories(bool withSetup)
        {
            return GetAllExpenseCategories(_dbOBROTRA, withSetup);
        }
        /// <summary>
        /// Gets all expense categories.
        /// </summary>
        public static DataSet GetAllExpenseCategories(Database db, bool withSetup)
        {
            // withSetup is passed straight through as @WithSetup; its effect is decided by the
            // procedure.
            DbCommand cmd = db.GetStoredProcCommand("spExpenseCategoriesGetAll");
            SPAddInParameter(db, cmd, "@WithSetup", withSetup);
            return SQLExecuteDataSet(db, cmd);

        }
        /// <summary>
        /// Gets all responsible to to expense.
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllRespExpense()
        {
            return GetAllRespExpense(_dbOBROTRA);
        }
        /// <summary>
        /// Gets all responsible to to expense.
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllRespExpense(Database db)
        {
            // Plain SQL text that returns every row and column of the responsibility table, with
            // no filter or ordering.
            StringBuilder sql = new StringBuilder();

            sql.Append("SELECT * ");
            sql.Append("FROM KL_DespesaResponsabilidade ");

            return SQLExecuteDataSet(db, sql.ToString());
        }
        /// <summary>
        /// Expenses the is contract.
        /// </summary>
        public static bool ExpenseIsContract(int iIDExpense)
        {
            return ExpenseIsContract(_dbOBROTRA, iIDExpense);
        }
        /// <summary>
        /// Expenses the is contract.
        /// </summary>
        public static bool ExpenseIsContract(Database db, int iIDExpense)
        {
            // The yes/no answer comes entirely from spExpenseCategoryIsContract through
            // SQLExecuteBoolean; this method adds no logic of its own.
            DbCommand cmd = db.GetStoredProcCommand("spExpenseCategoryIsContract");
            SPAddInParameter(db, cmd, "@IDExpense", iIDExpense);
            return SQLExecuteBoolean(db, cmd);
        }
        /// <summary>
        /// Gets the expenses by expense source ID.
        /// </summary>
        public static DataSet GetExpensesByExpenseSourceID(int iIDExpense)
        {
            return GetExpensesByExpenseSourceID(_dbOBROTRA, iIDExpense);
        }
        /// <summary>
        /// Gets the expenses by expense source ID.
        /// </summary>
        public static DataSet GetExpensesByExpenseSourceID(Database db, int iIDExpense)
        {
            // Lists the children of one expense: rows whose DespesaPaiID equals iIDExpense.
            // AssociateExpenseToExpense sets that link and DisassociateExpenseFromExpense clears
            // it.
            StringBuilder sql = new StringBuilder();

            // The column aliases are display headers containing spaces and accented letters. Code
            // that reads these columns by name must use the aliases exactly as written.
            sql.Append("SELECT DespesaID as [Nº Despesa], d.data as Data, d.descricao as Descrição, ");
            sql.Append("d.valor as [Total] ");
            sql.Append("FROM KL_Despesa d ");

            sql.Append("WHERE DespesaPaiID = " + iIDExpense);
            return SQLExecuteDataSet(db, sql.ToString());
        }
        /// <summary>
        /// Gets the expenses by ID kl folder to associate to an expense.
        /// </summary>
        public static DataSet GetExpensesByIDKLFolderToExpense(int iIDExpense, int iIDKLFolder)
        {
            return GetExpensesByIDKLFolderToExpense(_dbOBROTRA, iIDExpense, iIDKLFolder);
        }
        /// <summary>
        /// Gets the expenses by ID kl folder to associate to an expense.
        /// </summary>
        public static DataSet GetExpensesByIDKLFolderToExpense(Database db, int iIDExpense, int iIDKLFolder)
        {
            // The parent expense id is sent as @IDParentExpense alongside the folder; the
            // procedure decides which candidate expenses come back.
            DbCommand cmd = db.GetStoredProcCommand("spExpenseGetAllByIDKLFolderToExpense");
            SPAddInParameter(db, cmd, "@IDKLFolder", iIDKLFolder);
            SPAddInParameter(db, cmd, "@IDParentExpense", iIDExpense);
            return SQLExecuteDataSet(db, cmd);
        }
        /// <summary>
        /// Associates the expense to expense.
        /// </summary>
        public static void AssociateExpenseToExpense(int iIDExpense, string sEntityInclause, int IDUser)
        {
            AssociateExpenseToExpense(_dbOBROTRA, iIDExpense, sEntityInclause, IDUser);
        }
        /// <summary>
        /// Associates the expense to expense.
        /// </summary>
        public static void AssociateExpenseToExpense(Database db, int iIDExpense, string sEntityInclause, int IDUser)
        {
            // Sets the parent of several expenses in one statement, and stamps the user and the
            // modification time on each of them.
            StringBuilder sql = new StringBuilder();

            sql.AppendLine(" UPDATE KL_Despesa ");
            sql.Append(" SET DespesaPaiID = ");
            sql.AppendLine(iIDExpense.ToString());
            sql.Append(" , IDUser = ");
            sql.AppendLine(IDUser.ToString());
            sql.Append(" , ModifiedByUser = ");
            sql.AppendLine(IDUser.ToString());
            // ModifyDate comes from the database server's clock through GETDATE, not from the
            // application's time.
            sql.AppendLine(" , ModifyDate = GETDATE()");

            // The caller's in-clause text is never pasted into the SQL. It is parsed into ints
            // first, and each id then gets its own named parameter. A FormatException from a
            // non-numeric piece stops the method before any command is built, so nothing is
            // updated.
            List<int> expenseIDs = ParseInclauseIDs(sEntityInclause);
            List<string> parameterNames = new List<string>();
            // Worked example: "(5, 9)" yields ids 5 and 9, names @DespesaID0 and @DespesaID1, and
            // the clause WHERE DespesaID IN (@DespesaID0, @DespesaID1).
            for (int i = 0; i < expenseIDs.Count; i++)
            {
                parameterNames.Add("@DespesaID" + i.ToString());
            }
            // An empty list such as "()" leaves the clause as IN (), which SQL Server rejects as a
            // syntax error when the command runs.
            sql.AppendLine(" WHERE DespesaID IN (" + string.Join(", ", parameterNames.ToArray()) + ")");

            // A text command rather than a stored procedure: the batch built above runs as
            // written, and the parameters added next fill the @DespesaIDn placeholders by name.
            DbCommand cmd = db.GetSqlStringCommand(sql.ToString());
            for (int i = 0; i < expenseIDs.Count; i++)
            {
                // parameterNames and expenseIDs share indexes, so the i-th placeholder receives
                // the i-th parsed id.
                SPAddInParameter(db, cmd, parameterNames[i], expenseIDs[i]);
            }

            SQLExecuteNonQuery(db, cmd);

        }
        /// <summary>
        /// Reads the expense IDs of an in clause such as "(1, 2, 3)".
        /// </summary>
        private static List<int> ParseInclauseIDs(string inClause)
        {
            // Accepts text such as " (1, 2,,3) ". The outer spaces are trimmed, every leading '('
            // and trailing ')' is stripped, and the rest is split on commas with empty pieces
            // dropped, which gives 1, 2 and 3.
            List<int> ids = new List<int>();
            string[] parts = inClause.Trim().TrimStart('(').TrimEnd(')').Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string part in parts)
            {
                // Each piece is trimmed and parsed with the invariant culture. A piece holding
                // only spaces, as in "1, ,2", survives the split, trims to empty and makes
                // int.Parse throw FormatException. A null inClause throws at the first Trim.
                ids.Add(int.Parse(part.Trim(), System.Globalization.CultureInfo.InvariantCulture));
            }
            // Ids keep their input order, and duplicates are kept as they are.
            return ids;
        }
        /// <summary>
        /// Disassociates the expense from expense.
        /// </summary>
        public static void DisassociateExpenseFromExpense(int Expense, int IDUser)
        {
            DisassociateExpenseFromExpense(_dbOBROTRA, Expense, IDUser);
        }
        /// <summary>
        /// Disassociates the expense from expense.
        /// </summary>
        public static void DisassociateExpenseFromExpense(Database db, int Expense, int IDUser)
        {
            StringBuilder sql = new StringBuilder();

            // Clears the parent link of one expense and records the user. Unlike
            // AssociateExpenseToExpense, it sets neither ModifiedByUser nor ModifyDate.
            sql.AppendLine(" UPDATE KL_Despesa ");
            sql.AppendLine(" SET DespesaPaiID = NULL ");
            sql.AppendLine(" ,IDUser = " + IDUser);
            sql.AppendLine(" WHERE DespesaID = " + Expense);

            // An id that matches no row simply updates nothing.
            SQLExecuteNonQuery(db, sql.ToString());

        }
        /// <summary>
        /// Gets the expense history by ID.
        /// </summary>
        public static DataSet GetExpenseHistoricByID(int iIDExpense)
        {
            return GetExpenseHistoricByID(_dbOBROTRA, iIDExpense);
        }
        /// <summary>
        /// Gets the expense history by ID.
        /// </summary>
        public static DataSet GetExpenseHistoricByID(Database db, int iIDExpense)
        {
            StringBuilder sql = new StringBuilder();

            // Both joins are LEFT JOINs, so a history row whose user or action type has no match
            // still appears, with Name or Action null.
            sql.AppendLine("SELECT Date, a.Action, u.Name  ");
            sql.AppendLine("FROM KL_DespesaHist dh ");
            // The user name comes from a table in another database named with a three-part name,
            // so db's connection must be able to reach that database on the same server.
            sql.AppendLine("LEFT JOIN FensatiaSI.dbo.OBROTRAUser u ON dh.IDUser = u.IDKSIUser ");
            sql.AppendLine("LEFT JOIN ActionType a ON dh.Action = a.IDActionType ");
            sql.AppendLine("WHERE dh.DespesaID = " + iIDExpense);
            // Newest history entries come first.
            sql.AppendLine("ORDER BY Date Desc");
            return SQLExecuteDataSet(db, sql.ToString());
        }
        /// <summary>
        /// Gets the expenses of a folder that can be moved to another folder.
        /// </summary>
        public static DataSet GetExpenseByIDKLFolderToMoveFolder(int iIDKLFolder, int iIDKLCase)
        {
            return GetExpenseByIDKLFolderToMoveFolder(_dbOBROTRA, iIDKLFolder, iIDKLCase);
        }
        /// <summary>
        /// Gets the expenses of a folder that can be moved to another folder.
        /// </summary>
        public static DataSet GetExpenseByIDKLFolderToMoveFolder(Database db, int iIDKLFolder, int iIDKLCase)
        {
            StringBuilder sql = new StringBuilder();

            // Lists the expenses of one folder that can be moved, with a flag that tells whether
            // each one has task links.
            sql.AppendLine(" SELECT d.DespesaID as [ItemNumber], d.descricao as [Description], d.IDKLFolder, d.IDKLCase  ");
            // count over the LEFT JOINed task links is 0 for an expense with none and 1 or more
            // otherwise. Casting to bit turns that into 0 or 1, so an expense with 3 links reports
            // HasTasks = 1.
            sql.AppendLine("      , CAST(count(dt.DespesaEntradaID) as bit) as HasTasks ");
            sql.AppendLine(" FROM KL_Despesa d ");
            sql.AppendLine(" LEFT JOIN KL_TarefasCategoria tc ON tc.CategoriaID = d.Categoria ");
            sql.AppendLine(" LEFT JOIN KL_DespesasETarefas dt ON dt.DespesaEntradaID = d.DespesaID ");
            // Expenses tied to a document (IDDocumento set) and child expenses (DespesaPaiID set)
            // are left out. These are the same two conditions that make DeleteExpense refuse.
            sql.AppendLine(" WHERE d.IDDocumento IS NULL AND d.IDKLFolder = " + iIDKLFolder);
            sql.AppendLine(" AND d.DespesapaiID IS NULL ");
            // -1 means no case filter, so every case in the folder is listed. Any other value,
            // including 0, restricts the list to that exact IDKLCase.
            if(iIDKLCase != -1)
	        {
                sql.AppendLine(" AND d.IDKLCase = " + iIDKLCase);
	        }
            // Rows with no task-category match have a null IDSetup and are kept; only rows whose
            // IDSetup is exactly 1 are excluded.
            sql.AppendLine(" AND (tc.IDSetup IS NULL OR tc.IDSetup != 1)");
            // The join yields one row per task link; GROUP BY folds these back into one row per
            // expense, which the count above needs.
            sql.AppendLine(" GROUP BY d.DespesaID, d.descricao, d.IDKLFolder, d.IDKLCase ");
            return SQLExecuteDataSet(db, sql.ToString());
        }

        /// <summary>
        /// Moves the expenses folder.
        /// </summary>
        public static void MoveExpensesFolder(string sItemsInClause, int iIDKLFolder, int iIDKLCase, int idUser)
        {
            MoveExpensesFolder(_dbOBROTRA, sItemsInClause, iIDKLFolder, iIDKLCase, idUser);
        }
        /// <summary>
        /// Moves the expenses folder.
        /// </summary>
        public static void MoveExpensesFolder(Database db, string sItemsInClause, int iIDKLFolder, int iIDKLCase, int idUser)
        {
            // The in-clause text goes to the procedure unparsed, as one string parameter, so its
            // expected format is set by spExpenseMove. AssociateExpenseToExpense, by contrast,
            // parses its list here.
            DbCommand cmd = db.GetStoredProcCommand("spExpenseMove");

            SPAddInParameter(db, cmd, "@InClauseExpenses", sItemsInClause);
            SPAddInParameter(db, cmd, "@IDKLFolder", iIDKLFolder);
            SPAddInParameter(db, cmd, "@IDKLCase", iIDKLCase);
            SPAddInParameter(db, cmd, "@IDUser", idUser);

            SQLExecuteNonQuery(db, cmd);

        }

        /// <summary>
        /// Gets all responsible.
        /// </summary>
        /// <param name="iIDKLFolder">The I ID k l folder.</param>
        /// <param name="iIDKLCase">The I ID k l case.</param>
        /// <returns>DataSet.</returns>
        public static DataSet GetAllResponsible(int iIDKLFolder, int? iIDKLCase)
        {
            return GetAllResponsible(_dbOBROTRA, iIDKLFolder, iIDKLCase);
        }

        /// <summary>
        /// Gets all responsible.
        /// </summary>
        /// <param name="db">The database.</param>
        /// <param name="iIDKLFolder">The I ID k l folder.</param>
        /// <param name="iIDKLCase">The I ID k l case.</param>
        /// <returns>DataSet.</returns>
        public static DataSet GetAllResponsible(Database db, int iIDKLFolder, int? iIDKLCase)
        {
            // Runs the procedure through EXEC text rather than a stored procedure command, so the
            // arguments are written positionally: folder id first, then case id.
            StringBuilder sql = new StringBuilder();
            sql.Append(" EXEC spExpenseGetAllResponsible ");
            sql.Append(iIDKLFolder.ToString());
            sql.Append(", ");
            // A missing case becomes the SQL literal NULL. For example, folder 12 with no case
            // gives " EXEC spExpenseGetAllResponsible 12, NULL ", and folder 12 with case 7 gives
            // " EXEC spExpenseGetAllResponsible 12, 7".
            if (iIDKLCase.HasValue)
            {
                sql.Append(iIDKLCase.ToString());
            }
            else
            {
                sql.Append("NULL ");
            }

            return SQLExecuteDataSet(db, sql.ToString());
        }

        /// <summary>
        /// Gets the expense by ID user.
        /// </summary>
        public static DataSet GetExpenseByIDUser(int iIDUser)
        {
            return GetExpenseByIDUser(_dbOBROTRA, iIDUser);
        }
        /// <summary>
        /// Gets the expense by ID user.
        /// </summary>
        public static DataSet GetExpenseByIDUser(Database db, int iIDUser)
        {
            DbCommand cmd = db.GetStoredProcCommand("spAddintExpensesGetAllByUser");

            SPAddInParameter(db, cmd, "@IDUser", iIDUser);

            return SQLExecuteDataSet(db, cmd);

        }
        /// <summary>
        /// Counts the expense.
        /// </summary>
        public static int CountExpense()
        {
            return CountExpense(_dbOBROTRA);
        }
        /// <summary>
        /// Counts the expense.
        /// </summary>
        public static int CountExpense(Database db)
        {
            // Counts every row with a DespesaID, with no filter on folder, case or the Apagado
            // flag, and SQLExecuteScalar returns that count as an int.
            string query = "select count(DespesaID) from KL_Despesa";
            return SQLExecuteScalar(db, query);
        }
        /// <summary>
        /// Gets the expense by ID kl task.
        /// </summary>
        public static IDataReader GetExpenseByIDKLTask(int idKLTask)
        {
            return GetExpenseByIDKLTask(_dbOBROTRA, idKLTask);
        }
        /// <summary>
        /// Gets the expense by ID kl task.
        /// </summary>
        public static IDataReader GetExpenseByIDKLTask(Database db, int idKLTask)
        {

            // Returns an open reader from SQLExecuteReader, which the caller owns and should
            // dispose.
            DbCommand cmd = db.GetStoredProcCommand("spExpenseGetAllByIDKLTask");
            SPAddInParameter(db, cmd, "@IDKLTask", idKLTask);
            return SQLExecuteReader(db, cmd);
        }
        /// <summary>
        /// Gets the expense contract by ID kl case.
        /// </summary>
        public static IDataReader GetExpenseContractByIDKLCase(int idKLCase)
        {
            return GetExpenseContractByIDKLCase(_dbOBROTRA, idKLCase);
        }
        /// <summary>
        /// Gets the expense contract by ID kl case.
        /// </summary>
        public static IDataReader GetExpenseContractByIDKLCase(Database db, int idKLCase)
        {

            // The same reader pattern as GetExpenseByIDKLTask, keyed by case instead of task.
            DbCommand cmd = db.GetStoredProcCommand("spExpenseGetByIDKLCaseContract");
            SPAddInParameter(db, cmd, "@IDKLCase", idKLCase);
            return SQLExecuteReader(db, cmd);
        }
        /// <summary>
        /// Gets the expenses by ID kl folder to task.
        /// </summary>
        /// <param name="idKLFolder">The id kl folder.</param>
        /// <param name="idsToExclude">The ids to exclude.</param>
        /// <returns>DataSet.</returns>
        public static DataSet GetExpensesByIDKLFolderToTask(int idKLFolder, List<int> idsToExclude, int idTaskCategory)
        {
            return GetExpensesByIDKLFolderToTask(_dbOBROTRA, idKLFolder, idsToExclude, idTaskCategory);
        }
        /// <summary>
        /// Gets the expenses by ID kl folder to task.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="idKLFolder">The id kl folder.</param>
        /// <param name="idsToExclude">The ids to exclude.</param>
        /// <returns>DataSet.</returns>
        public static DataSet GetExpensesByIDKLFolderToTask(Database db, int idKLFolder, List<int> idsToExclude,int idTaskCategory)
        {
            DbCommand cmd = db.GetStoredProcCommand("spExpenseGetAllByIDKLFolderToTask");
            SPAddInParameter(db, cmd, "@IDKLFolder", idKLFolder);
            // DBUtils.BuildInclauseRange turns the excluded ids into one text value, so the
            // procedure receives a single string rather than a list.
            SPAddInParameter(db, cmd, "@IDsToExclude", DBUtils.BuildInclauseRange(idsToExclude));
            SPAddInParameter(db, cmd, "@IDTaskCategory", idTaskCategory);
            return SQLExecuteDataSet(db, cmd);
        }
        /// <summary>
        /// Gets the expense by folders and cases.
        /// </summary>
        /// <param name="inClauseDossierID">The in clause dossier ID.</param>
        /// <param name="idKLCase">The id KL case.</param>
        /// <returns>DataSet.</returns>
        public static DataSet GetExpensesByIDKLFolderToInvoice(string inClauseDossierID, int idKLCase)
        {
            return GetExpensesByIDKLFolderToInvoice(_dbOBROTRA, inClauseDossierID, idKLCase);
        }
        /// <summary>
        /// Gets the expense by folders and cases.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="inClauseDossierID">The in clause dossier ID.</param>
        /// <param name="idKLCase">The id KL case.</param>
        /// <returns>DataSet.</returns>
        public static DataSet GetExpensesByIDKLFolderToInvoice(Database db, string inClauseDossierID, int idKLCase)
        {
            DbCommand cmd = db.GetStoredProcCommand("spExpenseGetByFolderToInvoce");
            // The caller's text must end with one extra character to drop, typically a trailing
            // comma: "4,7," becomes "(4,7)". The last character is removed whatever it is. An
            // empty string makes Substring throw ArgumentOutOfRangeException before the command
            // runs, and a null string also throws.
            SPAddInParameter(db, cmd, "@inClauseIDKLFolder", "(" + inClauseDossierID.Substring(0, inClauseDossierID.Length - 1) + ")");
            SPAddInParameter(db, cmd, "@IDKLCase", idKLCase);
            return SQLExecuteDataSet(db, cmd);
        }

        /// <summary>
        /// Gets the all expenses uninvoiced.
        /// </summary>
        /// <param name="inClauseIDKLFolder">The in clause ID kl folder.</param>
        /// <returns>DataSet.</returns>
        public static DataSet GetAllExpensesUninvoicedToInvoicingWizard(string inClauseIDKLFolder)
        {
            return GetAllExpensesUninvoicedToInvoicingWizard(_dbOBROTRA, inClauseIDKLFolder);
        }

        /// <summary>
        /// Gets the all expenses uninvoiced.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="inClauseIDKLFolder">The in clause ID kl folder.</param>
        /// <returns>DataSet.</returns>
        public static DataSet GetAllExpensesUninvoicedToInvoicingWizard(Database db, string inClauseIDKLFolder)
        {
            DbCommand cmd = db.GetStoredProcCommand("spGetAllExpensesUninvoicedToInvoicingWizard");
            // The in-clause text is passed exactly as given, with no trimming or added
            // parentheses, unlike GetExpensesByIDKLFolderToInvoice.
            SPAddInParameter(db, cmd, "@inClauseIDKLFolder", inClauseIDKLFolder);
            return SQLExecuteDataSet(db, cmd);
        }

        /// <summary>
        /// Updates the expenses invoicing wizard.
        /// </summary>
        /// <param name="DocumentID">The document ID.</param>
        /// <param name="inClauseExpenseID">The in clause expense ID.</param>
        public static DataSet UpdateExpensesInvoicingWizard(int DocumentID, string inClauseExpenseID)
        {
            return UpdateExpensesInvoicingWizard(_dbOBROTRA, DocumentID, inClauseExpenseID);
        }
        /// <summary>
        /// Updates the expenses invoicing wizard.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="DocumentID">The document ID.</param>
        /// <param name="inClauseExpenseID">The in clause expense ID.</param>
        public static DataSet UpdateExpensesInvoicingWizard(Database db, int DocumentID, string inClauseExpenseID)
        {
            // Sends the document id and the expense in-clause text, and returns whatever result
            // sets the procedure selects as a DataSet.
            DbCommand cmd = db.GetStoredProcCommand("spUpdateExpensesInvoicingWizard");
            SPAddInParameter(db, cmd, "@DocumentID", DocumentID);
            SPAddInParameter(db, cmd, "@inClauseExpenseID", inClauseExpenseID);

            return SQLExecuteDataSet(db, cmd);

        }
        /// <summary>
        /// Gets the expense pai ID by document ID.
        /// </summary>
        public static IDataReader GetExpensePaiIDByDocumentID(int documentoID)
        {
            return GetExpensePaiIDByDocumentID(_dbOBROTRA, documentoID);
        }
        /// <summary>
        /// Gets the expense pai ID by document ID.
        /// </summary>
        public static IDataReader GetExpensePaiIDByDocumentID(Database db, int documentoID)
        {
            DbCommand cmd = db.GetStoredProcCommand("spGetExpensePaiIDByDocumentID");
            SPAddInParameter(db, cmd, "@DocumentoID", documentoID);
            return SQLExecuteReader(db, cmd);
        }
        /// <summary>
        /// Cases the total expense get.
        /// </summary>
        public static decimal CaseTotalExpenseGet(int idKLCase)
        {
            return CaseTotalExpenseGet(_dbOBROTRA, idKLCase);
        }
        /// <summary>
        /// Cases the total expense get.
        /// </summary>
        public static decimal CaseTotalExpenseGet(Database db, int idKLCase)
        {
            DbCommand cmd = db.GetStoredProcCommand("spCaseTotalExpenseGet");
            SPAddInParameter(db, cmd, "@IDKLCase", idKLCase);

            // Unlike the other scalar reads, this calls db.ExecuteScalar directly and converts the
            // object with Converter.ToDecimal. The total is therefore not narrowed to the int that
            // SQLExecuteScalar yields in InsertExpense and CountExpense.
            object result = db.ExecuteScalar(cmd);
            return Converter.ToDecimal(result);
        }
        /// <summary>
        /// Updates the expense value.
        /// </summary>
        public static void UpdateExpenseValue(int idExpense, decimal value, int idUser)
        {
            UpdateExpenseValue(_dbOBROTRA, idExpense, value, idUser);
        }
        /// <summary>
        /// Updates the expense value.
        /// </summary>
        public static void UpdateExpenseValue(Database db, int idExpense, decimal value, int idUser)
        {
            // Sends only the expense id, the new value and the user. This is a narrower path than
            // UpdateExpense, which sends every field.
            DbCommand cmd = db.GetStoredProcCommand("spExpenseValueUpdate");
            SPAddInParameter(db, cmd, "@IDExpense", idExpense);
            SPAddInParameter(db, cmd, "@Value", value);
            SPAddInParameter(db, cmd, "@IDUser", idUser);
            SQLExecuteNonQuery(db, cmd);

        }
        /// <summary>
        /// Updates the k L case incident.
        /// </summary>
        public static void UpdateKLCaseIncident(int idKLCase, int idUser)
        {
            UpdateKLCaseIncident(_dbOBROTRA, idKLCase, idUser);
        }
        /// <summary>
        /// Updates the k L case incident.
        /// </summary>
        public static void UpdateKLCaseIncident(Database db, int idKLCase, int idUser)
        {
            // Passes the case id and the user to the procedure; nothing is read back.
            DbCommand cmd = db.GetStoredProcCommand("spExpenseKLCaseIncidentUpdate");
            SPAddInParameter(db, cmd, "@IDKLCase", idKLCase);
            SPAddInParameter(db, cmd, "@IDUser", idUser);
            SQLExecuteNonQuery(db, cmd);
        }
        /// <summary>
        /// Expense the language get.
        /// </summary>
        public static DataSet ExpenseLanguageGetAll(int idExpenseParent)
        {
            return ExpenseLanguageGetAll(_dbOBROTRA, idExpenseParent);
        }
        /// <summary>
        /// Expense the language get.
        /// </summary>
        public static DataSet ExpenseLanguageGetAll(Database db, int idExpenseParent)
        {
            // The id given here is sent as @IDExpenseParent.
            DbCommand cmd = db.GetStoredProcCommand("spExpenseLanguageGetAll");
            SPAddInParameter(db, cmd, "@IDExpenseParent", idExpenseParent);
            return SQLExecuteDataSet(db, cmd);
        }
        /// <summary>
        /// Gets the expenses count and total.
        /// </summary>
        public static void ExpensesInfoGet(string inClauseDossierID, out int expensesCount, out decimal expensesTotal)
        {
            ExpensesInfoGet(_dbOBROTRA, inClauseDossierID, out expensesCount, out expensesTotal);
        }
        /// <summary>
        /// Gets the expenses count and total.
        /// </summary>
        public static void ExpensesInfoGet(Database db, string inClauseDossierID, out int expensesCount, out decimal expensesTotal)
        {
            // The procedure reports through two output parameters rather than a result set. They
            // are added as SqlParameter objects, so this works only when db produces SQL Server
            // commands.
            DbCommand cmd = db.GetStoredProcCommand("spExpensesInfoGet");
            SPAddInParameter(db, cmd, "@inClauseDossierID", inClauseDossierID);
            SqlParameter prm = new SqlParameter();
            prm.ParameterName = "@expensesCount";
            prm.SqlDbType = SqlDbType.Int;
            prm.Direction = ParameterDirection.Output;
            cmd.Parameters.Add(prm);
            prm = new SqlParameter();
            prm.ParameterName = "@expensesTotal";
            prm.SqlDbType = SqlDbType.Decimal;
            // A scale of 5 allows five decimal places in the returned total.
            prm.Scale = 5;
            prm.Direction = ParameterDirection.Output;
            cmd.Parameters.Add(prm);
            // The scalar result is discarded. The call is made only so that the procedure runs and
            // fills the output parameters.
            SQLExecuteScalarOrNull(db, cmd);

            // Output values are read by name from the command's own parameter collection, which
            // holds them only after the command above has run. Converter then turns the returned
            // objects into an int and a decimal.
            expensesCount = Converter.ToInt(cmd.Parameters["@expensesCount"].Value);
            expensesTotal = Converter.ToDecimal(cmd.Parameters["@expensesTotal"].Value);
        }


    }


}
