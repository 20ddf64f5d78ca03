/*
 * Static data-access helpers that read and write fee records in the Honorario and KL_Honorario
 * tables, along with their links to tasks, folders, control rows and invoices. Most operations
 * come as a pair. A short overload picks a database (either ConnectionManager's default instance
 * or the shared _dbOBROTRA handle) and passes a null transaction. A worker overload builds either
 * an inline T-SQL batch or a stored-procedure command and runs it through the inherited
 * BaseDataAccess helpers. Batch methods take a preformatted list of task, fee or folder IDs; the
 * inline-SQL ones append it directly after IN, so it must already be a parenthesised list such as
 * "(3,7,9)". New fee IDs come either from MAX(HonorarioID)+1 computed in SQL or from a
 * caller-supplied starting number that seeds an IDENTITY column in a table variable.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.Util;

namespace OBROTRA.DataAccess.Honorario
{
	/// <summary>
	/// Every member is static, so the class is used only through its type name. Callers choose
	/// between the Honorario tables, reached through the default database, and the KL_ tables and
	/// fee procedures, reached mostly through _dbOBROTRA.
	/// </summary>
	public class HonorarioDataAccess : BaseDataAccess
	{
        /// <summary>
        /// Resolved once, when the class is first touched, from ConnectionManager's DBKSIInstance.
        /// Most KL_ and stored-procedure convenience overloads use this shared handle. The
        /// Honorario-table overloads instead ask ConnectionManager for DBDefaultInstance on every
        /// call.
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        #region NextHonorarioID

        /// <summary>
        /// Next HonorarioID
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
		public static int NextHonorarioID(Database db) 
		{
            // ISNULL turns the empty-table case into 0+1 = 1. With existing IDs 1 to 41, it
            // returns 42. The number is only read here and nothing is reserved, so the caller
            // decides what to do with it.
            return BaseDataAccess.SQLExecuteScalar(db,
				" select ISNULL(MAX(HonorarioID),0)+1  as HonorarioID from Honorario ");
		}

        /// <summary>
        /// Computes the same next ID from the Honorario table, but without ISNULL around MAX. The
        /// empty-table case is not handled in the SQL itself and is left to the helper and the
        /// catch below.
        /// </summary>
        public static int NextHonorarioIDInKL(Database db)
        {
            // Any exception raised while running or converting the query is caught here, whatever
            // its cause.
            try
            {
                return BaseDataAccess.SQLExecuteScalar(db,
                    " select MAX(HonorarioID)+1 from Honorario ");
            }
            catch
            {
                // Every caught failure, including a lost connection, produces 1, the same value an
                // empty table would give.
                return 1;
            }
        }

        #endregion

        #region GetTarefaIDByHonorarioID

		public static int GetTarefaIDByHonorarioID(Database db, int honorarioID)
		{
			// The ID is concatenated as an integer literal. If no Honorario row has that ID, the
			// query returns no row, and the result depends on how SQLExecuteScalar handles that
			// case.
			return BaseDataAccess.SQLExecuteScalar(db,
				" select TarefaID from Honorario where HonorarioID = " + honorarioID.ToString());
		}

        #endregion

        #region Insert

		public static int Insert(int clienteID,
			int dossierID,
			int processoID,
			int tarefaID,
			decimal dTarefaValor,
			int iIvaID,
			string sDescricao,
			DateTime dtData,
			decimal dRetencaoValor,
			string sObservacoes)
		{
			// Convenience form: runs the insert on the default database with no transaction and
			// returns the new HonorarioID that the worker overload produces.
			return Insert( ConnectionManager.GetInstance().DBDefaultInstance(),
				(DbTransaction)null,
				clienteID,
				dossierID,
				processoID,
				tarefaID,
				dTarefaValor,
				iIvaID,
				sDescricao,
				dtData,
				dRetencaoValor,
				sObservacoes);
		}


		public static int Insert(Database db,
			DbTransaction trans,
			int clienteID,
			int dossierID,
			int processoID,
			int tarefaID,
			decimal dTarefaValor,
			int iIvaID,
			string sDescricao,
			DateTime dtData,
			decimal dRetencaoValor,
			string sObservacoes)
		{
			// Builds one T-SQL batch that allocates the ID, inserts the row and selects the ID
			// back. Because the ID is computed and used in the same batch, the value returned is
			// the one actually written, not a separate NextHonorarioID reading.
			StringBuilder sQuery = new StringBuilder();
			sQuery.Append(" declare @HonorarioID int ");
			// The new ID is the largest existing HonorarioID plus one. If the highest is 57, the
			// row gets 58.
			sQuery.Append(" set @HonorarioID = (select max(isnull(HonorarioID,0))+1 from Honorario) ");
			sQuery.Append(" INSERT INTO Honorario ");
			sQuery.Append(" ( clienteID, DossierID, processoID, HonorarioID, tarefaID, valor, moedaID, ");
			sQuery.Append(" iva, descricao, data, Incluir_Na_Nota, Retencao, Cambio, Apagado, Obs ) VALUES  ( ");
			// Integer arguments go in as plain literals through ToString(). Only the text fields
			// are quoted further down.
			sQuery.Append(clienteID.ToString());
			sQuery.Append(", ");
			sQuery.Append(dossierID.ToString());
			sQuery.Append(", ");
			sQuery.Append(processoID.ToString());
			sQuery.Append(", @HonorarioID, ");
			sQuery.Append(tarefaID.ToString());
			sQuery.Append(", ");
			// InvariantCulture forces a dot decimal separator, so 1234.5 becomes "1234.5". A
			// comma-separator culture would produce "1234,5", which SQL would read as two values.
			sQuery.Append(dTarefaValor.ToString(System.Globalization.CultureInfo.InvariantCulture));
			// The currency column is written as the fixed literal 2, and the IVA id follows it.
			sQuery.Append(", 2, ");
			sQuery.Append(iIvaID.ToString());
			sQuery.Append(", '");
			// Single quotes are removed from the description rather than doubled, so O'Neil is
			// stored as ONeil. Observações, below, doubles them instead.
			sQuery.Append(sDescricao.Replace("'", ""));
			sQuery.Append("', '");
			// The ISO form with the literal 'T' (for example 2020-03-05T14:30:00) is read by SQL
			// Server the same way whatever its language or date-format setting. InvariantCulture
			// keeps the digits and separators fixed.
			sQuery.Append(dtData.ToString("yyyy-MM-dd'T'HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
			// Closes the date literal and writes Incluir_Na_Nota as 0. Every row inserted here
			// starts excluded from the note.
			sQuery.Append("', 0, ");
			sQuery.Append(dRetencaoValor.ToString(System.Globalization.CultureInfo.InvariantCulture));
			// Writes Cambio 1 and Apagado 0, then opens the quoted Obs literal, which is closed
			// after the branch below.
			sQuery.Append(", 1, 0, '");
			// An empty string selects the default footnote text. A null string also passes this
			// test, and appending a null string adds nothing to a StringBuilder, so null is stored
			// as '' rather than as the default text.
			if (sObservacoes != "")
			{
				// Each quote is doubled, so d'Ana becomes d''Ana and is stored as d'Ana.
				sQuery.Append(sObservacoes == null ? null : sObservacoes.Replace("'", "''"));
			}
			else
			{
				sQuery.Append("Observações que irão ser colocadas em nota de rodapé");
			}
			sQuery.Append("' ) ");
			// This final SELECT is what SQLExecuteScalar returns, so the method's int result is
			// the new HonorarioID.
			sQuery.Append(" select @HonorarioID as HonorarioID ");

			// With a transaction, the insert runs inside it and commits or rolls back with the
			// caller's other work. Without one, it runs on its own.
			if (trans!=null)
			{
				return BaseDataAccess.SQLExecuteScalar(db, trans ,sQuery.ToString());
			}
			// nao quiseram fazer override com um parametro ttrans = null
			return BaseDataAccess.SQLExecuteScalar(db, sQuery.ToString());
		}

        #endregion

        #region Update

        public static void Update(int honorarioID, decimal dTarefaValor, int iIvaID,
            decimal dRetencaoValor, string sDescricao)
        {
            // Convenience form on the default database with no transaction. The same "zero or
            // empty means leave unchanged" rules of the worker apply.
            Update(ConnectionManager.GetInstance().DBDefaultInstance(),
                (DbTransaction)null,
                honorarioID,
                dTarefaValor,
                iIvaID,
                dRetencaoValor,
                sDescricao);
        }

        public static void Update(Database db, DbTransaction trans, int honorarioID, decimal dTarefaValor, int iIvaID,
            decimal dRetencaoValor, string sDescricao)
        {
            // Builds a partial UPDATE that sets only the columns whose argument is meaningful:
            // valor and Retencao when above 0, iva when above 0, descricao when not "". Because 0
            // means "keep", this method can never write a zero value. For example, valor 0,
            // description "x", retention 0 and iva 3 give: UPDATE Honorario Set descricao ='x',
            // iva=3 WHERE HonorarioID=7.
            StringBuilder sQuery = new StringBuilder();
            sQuery.Append(" UPDATE Honorario ");
            sQuery.Append(" Set ");
            if (dTarefaValor > 0)
            {
                // valor is written inside quotes, as a string literal that SQL Server converts,
                // while Retencao and iva are written bare.
                sQuery.Append(" valor ='");
                sQuery.Append(dTarefaValor.ToString(System.Globalization.CultureInfo.InvariantCulture));
                sQuery.Append("', ");
            }
            if (sDescricao != "")
            {
                sQuery.Append(" descricao ='");
                // The description passes through DBUtils.ReplacePlica before being quoted, unlike
                // Insert, which strips quotes itself.
                sQuery.Append(DBUtils.ReplacePlica(sDescricao));
                sQuery.Append("', ");
            }
            if (dRetencaoValor > 0)
            {
                sQuery.Append(" Retencao=");
                sQuery.Append(dRetencaoValor.ToString(System.Globalization.CultureInfo.InvariantCulture));
                sQuery.Append(", ");
            }
            if (iIvaID > 0)
            {
                sQuery.Append(" iva=");
                sQuery.Append(iIvaID.ToString());
                sQuery.Append(", ");
            }
            // Every fragment ends with ", " and the base text " Set " does not. This test is
            // therefore true exactly when at least one column was added.
            if (sQuery.ToString().EndsWith(", "))
            {
                // Drops the trailing ", " of the last fragment, so the WHERE clause follows a
                // complete SET list.
                sQuery.Remove(sQuery.Length - 2, 2);
                sQuery.Append(" WHERE HonorarioID=");
                sQuery.Append(honorarioID.ToString());
            }
            else
            {
                // No column qualified, so no statement is sent and the method returns quietly,
                // without an error.
                return;
            }

            if (trans != null)
            {
                // Inside the caller's transaction when one is given. Otherwise the statement runs
                // on its own below.
                BaseDataAccess.SQLExecuteNonQuery(db, trans, sQuery.ToString());
                return;
            }
            // nao quiseram fazer override com um parametro ttrans = null
            BaseDataAccess.SQLExecuteNonQuery(db, sQuery.ToString());
        }


        public static void Update(Database db,
            DbTransaction trans,
            string sTarefasInClause,
            int iIvaID,
            decimal dRetencaoValor)
        {
            // Recomputes valor from each task's duration and hourly rate for every Honorario row
            // whose tarefaid is in the list, and overwrites Iva and Retencao with the same two
            // arguments for all of them. The list is used twice, once to limit the derived table
            // and once for the rows updated. It must hold at least one ID, because "()" is not
            // valid T-SQL.
            StringBuilder sQuery = new StringBuilder();

            // actualiza os dados consoante os dados das tarefas
            sQuery.Append(" Update Honorario ");
            // The join to the task-derived table is a LEFT JOIN. A Honorario row whose task is
            // absent from Tarefa gets NULL in all three columns.
            sQuery.Append(" set Honorario.valor = t.TarefaValor, ");
            sQuery.Append(" Honorario.Iva = t.Iva, ");
            sQuery.Append(" Honorario.Retencao = t.Retencao ");
            sQuery.Append(" from Honorario left join ( ");
            sQuery.Append(" select TarefaID,  ");
            // A task without ValorHora, or with a TipoDuracao other than 'minutos' or 'horas', is
            // valued at 0.
            sQuery.Append(" case when ValorHora is null then 0 ");
            // Minutes are converted to hours rounded to two decimals before multiplying. For
            // example, 90 minutes at 50 gives 1.50 × 50 = 75.00, but 20 minutes at 60 gives 0.33 ×
            // 60 = 19.80, not 20.00. The decimal(8,2) casts limit results to six integer digits.
            sQuery.Append(" when TipoDuracao = 'minutos' then cast(cast(round(cast(DuracaoTempo as decimal(8,4))/60,2) as decimal(8,2)) * ValorHora as decimal(8,2)) ");
            // Hours are multiplied directly by the rate. For example, 3 hours at 45.5 gives
            // 136.50.
            sQuery.Append(" when TipoDuracao = 'horas' then cast(DuracaoTempo * ValorHora as decimal(8,2))");
            sQuery.Append(" else 0 end as TarefaValor, ");
            // The same IVA id and retention value are emitted as constant columns, so every
            // updated row receives identical Iva and Retencao.
            sQuery.Append(iIvaID.ToString());
            sQuery.Append(" as Iva, ");
            // Retention is written with InvariantCulture so its decimal separator is a dot.
            sQuery.Append(dRetencaoValor.ToString(System.Globalization.CultureInfo.InvariantCulture));
            sQuery.Append(" as retencao from Tarefa where tarefaid in ");
            sQuery.Append(sTarefasInClause);
            sQuery.Append(" ) as t on ( Honorario.tarefaid = t.tarefaid ) ");
            sQuery.Append(" where Honorario.tarefaid in ");
            sQuery.Append(sTarefasInClause);

            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, sQuery.ToString());
                return;
            }
            // nao quiseram fazer override com um parametro ttrans = null
            BaseDataAccess.SQLExecuteNonQuery(db, sQuery.ToString());
        }
        #endregion

        #region Delete

        public static void Delete(int honorarioID)
        {
            Delete(ConnectionManager.GetInstance().DBDefaultInstance(),
                (DbTransaction)null,
                honorarioID);
        }

        public static void Delete(Database db, DbTransaction trans, int honorarioID)
        {
            // Removes the single Honorario row with this ID. No other table is touched, so any
            // DossieControlaHonorarios rows that point to it stay in place.
            StringBuilder sQuery = new StringBuilder();
            sQuery.Append(" Delete Honorario ");
            sQuery.Append(" where HonorarioID = ");
            sQuery.Append(honorarioID.ToString());
            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, sQuery.ToString());
                return;
            }
            // nao quiseram fazer override com um parametro ttrans = null
            BaseDataAccess.SQLExecuteNonQuery(db, sQuery.ToString());
        }


        #endregion

        #region Insert


        /// <summary>
        /// Insert Honorarios caso nao existam dependendo de uma lista de tarefas
        /// </summary>
        /// <param name="sTarefasInClause"></param>
        /// <param name="iIvaID"></param>
        /// <param name="dRetencaoValor"></param>
        /// <param name="firstHonorarioID">Honorario ID do primeiro registo candidato a NOVO registo</param>
        public static void Insert(string sTarefasInClause, int iIvaID,
            decimal dRetencaoValor, int firstHonorarioID, decimal rounding)
        {
            // Convenience form on the default database with no transaction. firstHonorarioID must
            // be the first of a run of free IDs, for example the value from NextHonorarioID.
            Insert(ConnectionManager.GetInstance().DBDefaultInstance(),
                (DbTransaction)null,
                sTarefasInClause,
                iIvaID,
                dRetencaoValor,
                firstHonorarioID,
                rounding);
        }

        /// <summary>
        /// Insert Honorarios caso nao existam dependendo de uma lista de tarefas
        /// </summary>
        /// <param name="sTarefasInClause"></param>
        /// <param name="iIvaID"></param>
        /// <param name="dRetencaoValor"></param>
        /// <param name="firstHonorarioID">Honorario ID do primeiro registo candidato a NOVO registo</param>
        public static void Insert(Database db, DbTransaction trans, string sTarefasInClause, int iIvaID,
            decimal dRetencaoValor, int firstHonorarioID, decimal rounding)
        {
            // Runs in three steps in one batch. First it revalues existing fees for the listed
            // tasks, exactly as Update with a task list does. Then it collects listed tasks that
            // have no fee yet. Finally it inserts one fee per such task. Because the revaluation
            // runs first, the rows created here keep Valor 0 until a later recalculation.
            StringBuilder sQuery = new StringBuilder();

            // actualiza os dados consoante os dados das tarefas
            sQuery.Append(" Update Honorario ");
            sQuery.Append(" set Honorario.valor = t.TarefaValor, ");
            sQuery.Append(" Honorario.Iva = t.Iva, ");
            sQuery.Append(" Honorario.Retencao = t.Retencao ");
            sQuery.Append(" from Honorario left join ( ");
            sQuery.Append(" select TarefaID,  ");
            sQuery.Append(" case when ValorHora is null then 0 ");
            sQuery.Append(" when TipoDuracao = 'minutos' then cast(cast(round(cast(DuracaoTempo as decimal(8,4))/60,2) as decimal(8,2)) * ValorHora as decimal(8,2)) ");
            sQuery.Append(" when TipoDuracao = 'horas' then cast(DuracaoTempo * ValorHora as decimal(8,2))");
            sQuery.Append(" else 0 end as TarefaValor, ");
            sQuery.Append(iIvaID.ToString());
            sQuery.Append(" as Iva, ");
            sQuery.Append(dRetencaoValor.ToString(System.Globalization.CultureInfo.InvariantCulture));
            sQuery.Append(" as retencao from Tarefa where tarefaid in ");
            // The task list is pasted in as-is, so it must be a parenthesised ID list.
            sQuery.Append(sTarefasInClause);
            sQuery.Append(" ) as t on Honorario.tarefaid = t.tarefaid ");
            sQuery.Append(" where Honorario.tarefaid in ");
            sQuery.Append(sTarefasInClause);

            // identifica os valores em falta
            sQuery.Append(" declare @tblHonorario table (HonorarioID int IDENTITY(");
            sQuery.Append(firstHonorarioID.ToString());
            sQuery.Append(",1), TarefaID int) ");
            sQuery.Append(" insert @tblHonorario ");
            sQuery.Append(" Select TarefaID ");
            sQuery.Append(" from Tarefa where TarefaID in ");
            sQuery.Append(sTarefasInClause);
            // Tasks that already have any Honorario row are skipped, so calling this again with
            // the same list creates no duplicates.
            sQuery.Append(" and TarefaID not in (select tarefaID from Honorario) ");

            sQuery.Append(" Insert Honorario ");
            sQuery.Append(" ( ClienteID, DossierID, HonorarioID, TarefaID, ProcessoID, valor, moedaID, ");
            sQuery.Append(" iva, descricao, data, Incluir_Na_Nota, Obs, Retencao, Cambio, Apagado, Rounding) ");
            // Each new fee copies client, dossier and process from its task and takes its
            // HonorarioID from the table variable.
            sQuery.Append(" Select ta.clienteID, ta.DossierID, th.HonorarioID, ta.TarefaID, ta.ProcessoID, ");
            // New fees start at value 0 with the fixed currency literal 2.
            sQuery.Append(" 0 as Valor, 2 as MoedaID, ");
            sQuery.Append(iIvaID.ToString());
            // The description is built as "<TarefaID> - <DescricaoT>". For example, task 12
            // "Reunião" gives "12 - Reunião". A NULL DescricaoT makes the whole description NULL
            // under default concatenation rules.
            sQuery.Append(" as Iva, cast(ta.TarefaID as varchar) + ' - ' + ta.DescricaoT as Descricao, ");
            // Dated with the server clock at insert time, excluded from the note, and given the
            // default footnote text.
            sQuery.Append(" getDate() as Data, 0 as Incluir_Na_Nota, 'Observações que irão ser colocadas em nota de rodapé' as Obs, ");
            sQuery.Append(dRetencaoValor.ToString(System.Globalization.CultureInfo.InvariantCulture));
            sQuery.Append(" as Retencao, 1 as Cambio, 0 as Apagado, ");
            // Unlike the other Honorario inserts, this one also fills the Rounding column,
            // formatted with InvariantCulture.
            sQuery.Append(rounding.ToString(System.Globalization.CultureInfo.InvariantCulture));
            sQuery.Append(" as Rounding from @tblHonorario th inner join Tarefa ta on th.tarefaID = ta.tarefaID ");

            if (trans != null)
            {
                // With a transaction, all three steps commit or roll back together with the
                // caller's work.
                BaseDataAccess.SQLExecuteNonQuery(db, trans, sQuery.ToString());
                return;
            }
            // nao quiseram fazer override com um parametro ttrans = null
            BaseDataAccess.SQLExecuteNonQuery(db, sQuery.ToString());
        }
        #endregion

        #region Delete

        /// <summary>
        /// Delete na tabela Honorario cujo tarefaID esta contido na lista passada como parametro
        /// </summary>
        /// <param name="sTarefasInClause"></param>
        public static void Delete(string sTarefasInClause)
        {
            Delete(ConnectionManager.GetInstance().DBDefaultInstance(), (DbTransaction)null,
                sTarefasInClause);
        }

        /// <summary>
        /// Delete na tabela Honorario cujo tarefaID esta contido na lista passada como parametro
        /// </summary>
        /// <param name="sTarefasInClause"></param>
        public static void Delete(Database db, DbTransaction trans, string sTarefasInClause)
        {
            StringBuilder sQuery = new StringBuilder();
            // Removes every Honorario row linked to any listed task, whatever its value or invoice
            // state. The list must be parenthesised.
            sQuery.Append(" Delete From Honorario ");
            sQuery.Append(" where tarefaID in ");
            sQuery.Append(sTarefasInClause);

            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, sQuery.ToString());
                return;
            }
            // nao quiseram fazer override com um parametro ttrans = null
            BaseDataAccess.SQLExecuteNonQuery(db, sQuery.ToString());
        }
        #endregion




        #region InsertUpdateHonorariosFilhos

        public static void InsertUpdateHonorariosFilhos(string sTarefasInClause,
            int firstHonorarioID)
        {
            // Convenience form on the default database with no transaction. Fees for the listed
            // tasks are zeroed or created with zero amounts.
            InsertUpdateHonorariosFilhos(ConnectionManager.GetInstance().DBDefaultInstance(),
                (DbTransaction)null,
                sTarefasInClause,
                firstHonorarioID);
        }

        public static void InsertUpdateHonorariosFilhos(Database db,
            DbTransaction trans,
            string sTarefasInClause,
            int firstHonorarioID)
        {
            // For child tasks, every existing fee is zeroed, and tasks without a fee get a new
            // zero-valued one. The zeroing runs before the insert, and the inserted rows are
            // already zero, so all listed tasks end with IVA, Valor and Retencao of 0.
            StringBuilder sQuery = new StringBuilder();

            // actualiza os dados consoante os dados das tarefas
            sQuery.Append(" Update Honorario ");
            // This is unconditional, so rows that are already zero are rewritten too.
            // UpdateHonorariosFilhos adds a filter that skips them.
            sQuery.Append(" set IVA = 0, Valor = 0, Retencao = 0 ");
            sQuery.Append(" where TarefaID in ");
            sQuery.Append(sTarefasInClause);

            // identifica os valores em falta
            sQuery.Append(" declare @tblHonorario table (HonorarioID int IDENTITY(");
            // New IDs run upward from firstHonorarioID in steps of 1, as in Insert with a task
            // list.
            sQuery.Append(firstHonorarioID.ToString());
            sQuery.Append(",1), TarefaID int) ");
            sQuery.Append(" insert @tblHonorario ");
            sQuery.Append(" Select TarefaID ");
            sQuery.Append(" from Tarefa where TarefaID in ");
            sQuery.Append(sTarefasInClause);
            // Only tasks with no Honorario row at all are inserted, so existing fees are never
            // duplicated.
            sQuery.Append(" and TarefaID not in (select tarefaID from Honorario) ");

            sQuery.Append(" Insert Honorario ");
            sQuery.Append(" ( ClienteID, DossierID, HonorarioID, TarefaID, ProcessoID, valor, moedaID, ");
            // This column list has no Rounding, so new child fees get whatever the table provides
            // for it.
            sQuery.Append(" iva, descricao, data, Incluir_Na_Nota, Obs, Retencao, Cambio, Apagado) ");
            sQuery.Append(" Select ta.clienteID, ta.DossierID, th.HonorarioID, ta.TarefaID, ta.ProcessoID, ");
            sQuery.Append(" 0 as Valor, 2 as MoedaID, 0 as Iva, cast(ta.TarefaID as varchar) + ' - ' + ta.DescricaoT as Descricao, ");
            sQuery.Append(" getDate() as Data, 0 as Incluir_Na_Nota, 'Observações que irão ser colocadas em nota de rodapé' as Obs, ");
            // IVA and Retencao are forced to 0 here, instead of coming from arguments as in
            // Insert.
            sQuery.Append(" 0 as Retencao, 1 as Cambio, 0 as Apagado");
            sQuery.Append(" from @tblHonorario th inner join Tarefa ta on th.tarefaID = ta.tarefaID ");

            // Same transaction rule as the other writers, written as if/else instead of an early
            // return.
            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, sQuery.ToString());
            }
            else
            {
                BaseDataAccess.SQLExecuteNonQuery(db, sQuery.ToString());
            }
        }

        #endregion

        #region UpdateHonorariosFilhos
        public static void UpdateHonorariosFilhos(string sTarefasInClause)
        {
            // Convenience form on the default database with no transaction.
            UpdateHonorariosFilhos(ConnectionManager.GetInstance().DBDefaultInstance(),
                (DbTransaction)null,
                sTarefasInClause);
        }

        public static void UpdateHonorariosFilhos(Database db, DbTransaction trans, string sTarefasInClause)
        {
            // Zeroes IVA, Valor and Retencao for the listed tasks, but does not create missing
            // fees.
            StringBuilder sQuery = new StringBuilder();

            // actualiza os dados consoante os dados das tarefas
            sQuery.Append(" Update Honorario ");
            sQuery.Append(" set IVA = 0, Valor = 0, Retencao = 0 ");
            sQuery.Append(" where TarefaID in ");
            sQuery.Append(sTarefasInClause);
            // Limits the update to rows where some value is not zero, so rows already at zero are
            // not rewritten and do not count as affected.
            sQuery.Append(" and ( IVA <> 0 or Valor <> 0 or Retencao <> 0 )");

            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, sQuery.ToString());
            }
            else
            {
                BaseDataAccess.SQLExecuteNonQuery(db, sQuery.ToString());
            }
        }

        #endregion

        #region HonorarioIsFacturado

        public static bool HonorarioIsFacturado(string sHonorarioInClause)
        {
            // Convenience form on the default database.
            return HonorarioIsFacturado(ConnectionManager.GetInstance().DBDefaultInstance(),
                sHonorarioInClause);
        }

        public static bool HonorarioIsFacturado(Database db, string sHonorarioInClause)
        {
            // Counts invoice-list lines whose document type is 'Honorário' and whose id_Doc is one
            // of the given fee IDs. Any count above zero means at least one fee in the list is
            // invoiced.
            int iNumRegistos = 0;
            StringBuilder sQuery = new StringBuilder();
            // COUNT on a column counts only non-NULL FacturaLinha values, so matching rows with a
            // NULL line are not counted.
            sQuery.Append(" select COUNT(FacturaLinha) from FacturaLista ");
            sQuery.Append(" where tipodocumento= 'Honorário' ");
            sQuery.Append(" and id_Doc in ");
            // The fee list is appended after IN and must be parenthesised, for example "(4,8)".
            sQuery.Append(sHonorarioInClause);

            iNumRegistos = BaseDataAccess.SQLExecuteScalar(db, sQuery.ToString());
            // Returns true if even one of several listed fees appears, so callers cannot tell from
            // the result which fee is invoiced.
            if (iNumRegistos > 0)
            {
                return true;
            }
            return false;
        }

        #endregion


        #region GetHonorario

        public static IDataReader GetHonorario(int honorarioID)
        {
            // Convenience form on the default database.
            return GetHonorario(ConnectionManager.GetInstance().DBDefaultInstance(),
                honorarioID);
        }

        public static IDataReader GetHonorario(Database db, int honorarioID)
        {
            StringBuilder sQuery = new StringBuilder();
            // Returns every column of the one fee row. The reader is handed back open for the
            // caller to read and dispose.
            sQuery.Append(" select * from Honorario where HonorarioID=");
            sQuery.Append(honorarioID.ToString());

            return BaseDataAccess.SQLExecuteReader(db, sQuery.ToString());
        }

        #endregion


        #region DossieControlaHonorarios

        #region DossieControlaHonorarios

        #region UpdateInsertControlaHonorario

        public static void UpdateInsertControlaHonorario(int tarefaPaiID, string sTarefasInClause)
        {
            // Convenience form on the default database with no transaction.
            UpdateInsertControlaHonorario(ConnectionManager.GetInstance().DBDefaultInstance(),
                (DbTransaction)null,
                tarefaPaiID,
                sTarefasInClause);
        }

        public static void UpdateInsertControlaHonorario(Database db, DbTransaction trans,
            int tarefaPaiID, string sTarefasInClause)
        {
            // Keeps DossieControlaHonorarios in step with the fees of the listed tasks. It first
            // rewrites the HonorarioID and parent task of existing control rows, then adds control
            // rows for listed tasks that have a fee but no control row yet.
            StringBuilder sQuery = new StringBuilder();

            // actualiza os dados consoante os dados das tarefas
            sQuery.Append(" Update DossieControlaHonorarios ");
            // Both columns come from the joined Honorario side. A control row whose task has no
            // Honorario row gets NULL in both, even though the parent ID is a constant.
            sQuery.Append(" set DossieControlaHonorarios.honorarioID = h.HonorarioID, ");
            sQuery.Append(" DossieControlaHonorarios.TarefaPaiID = h.TarefaPaiID ");
            sQuery.Append(" from DossieControlaHonorarios left join ( ");
            sQuery.Append(" select HonorarioID, TarefaID, ");
            // The parent task ID is emitted as a constant column in the derived table, so every
            // matched row gets the same TarefaPaiID.
            sQuery.Append(tarefaPaiID.ToString());
            sQuery.Append(" as TarefaPaiID from Honorario ");
            sQuery.Append(" where tarefaid in ");
            sQuery.Append(sTarefasInClause);
            sQuery.Append(" ) as h on DossieControlaHonorarios.tarefaid = h.tarefaid ");
            sQuery.Append(" where DossieControlaHonorarios.tarefaid in ");
            sQuery.Append(sTarefasInClause);

            // identifica os valores em falta
            sQuery.Append(" declare @tblControla table (ControlaID int IDENTITY(1,1), TarefaID int) ");
            sQuery.Append(" declare @maxControlaID int ");
            // The current highest ControlaID, or 0 when the table is empty, is read once before
            // inserting.
            sQuery.Append(" set @maxControlaID = (select isnull(max(controlaID),0) from DossieControlaHonorarios) ");
            sQuery.Append(" insert @tblControla ");
            // Only tasks that have a Honorario row qualify, and only those not yet present in
            // DossieControlaHonorarios.
            sQuery.Append(" Select TarefaID from Honorario where TarefaID in ");
            sQuery.Append(sTarefasInClause);
            sQuery.Append(" and TarefaID not in (select tarefaID from DossieControlaHonorarios) ");

            sQuery.Append(" Insert DossieControlaHonorarios ");
            sQuery.Append(" ( ControlaID, HonorarioID, TarefaID, TarefaPaiID)");
            // New IDs are the table-variable number plus the stored maximum. With a maximum of 40
            // and two new tasks, they become 41 and 42.
            sQuery.Append(" Select tc.ControlaID + @maxControlaID, ta.HonorarioID, ta.TarefaID, ");
            sQuery.Append(tarefaPaiID.ToString());
            sQuery.Append(" from @tblControla tc inner join Honorario ta on tc.tarefaID = ta.tarefaID ");

            if (trans != null)
            {
                // With a transaction, both the update and the insert commit or roll back together.
                BaseDataAccess.SQLExecuteNonQuery(db, trans, sQuery.ToString());
                return;
            }
            // nao quiseram fazer override com um parametro ttrans = null
            BaseDataAccess.SQLExecuteNonQuery(db, sQuery.ToString());
        }
        #endregion

        /// <summary>
        /// Actualiza HonorarioID e TarefaPaiID na tabela DossieControlaHonorarios
        /// </summary>
        /// <param name="db"></param>
        /// <param name="trans"></param>
        /// <param name="tarefaPaiID"></param>
        /// <param name="sTarefasInClause"></param>
        public static void UpdateControlaHonorario(Database db, DbTransaction trans,
            int tarefaPaiID, string sTarefasInClause)
        {
            // Runs only the update half of UpdateInsertControlaHonorario. No control rows are
            // added for tasks that lack one. It has no convenience overload, so callers pass a
            // database and an optional transaction.
            StringBuilder sQuery = new StringBuilder();

            // actualiza os dados consoante os dados das tarefas
            sQuery.Append(" Update DossieControlaHonorarios ");
            sQuery.Append(" set DossieControlaHonorarios.honorarioID = h.HonorarioID, ");
            sQuery.Append(" DossieControlaHonorarios.TarefaPaiID = h.TarefaPaiID ");
            sQuery.Append(" from DossieControlaHonorarios left join ( ");
            sQuery.Append(" select HonorarioID, TarefaID, ");
            sQuery.Append(tarefaPaiID.ToString());
            sQuery.Append(" as TarefaPaiID from Honorario ");
            sQuery.Append(" where tarefaid in ");
            sQuery.Append(sTarefasInClause);
            // As in the combined method, a listed control row without a matching fee ends up with
            // NULL HonorarioID and TarefaPaiID.
            sQuery.Append(" ) as h on ( DossieControlaHonorarios.tarefaid = h.tarefaid ) ");
            sQuery.Append(" where DossieControlaHonorarios.tarefaid in ");
            sQuery.Append(sTarefasInClause);

            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, sQuery.ToString());
                return;
            }
            // nao quiseram fazer override com um parametro ttrans = null
            BaseDataAccess.SQLExecuteNonQuery(db, sQuery.ToString());
        }


        public static void UpdateInsertControlFee(int iIDKLFee,
            string sTarefasInClause, int iIDUtilizador)
        {
            // Runs on the shared _dbOBROTRA handle rather than the default database, with no
            // transaction.
            UpdateInsertControlFee(_dbOBROTRA,
                (DbTransaction)null,
                iIDKLFee,
                sTarefasInClause,
                iIDUtilizador);
        }


        public static void UpdateInsertControlFee(Database db,
            DbTransaction trans,
            int iIDKLFee,
            string sTarefasInClause,
            int iIDUtilizador)
        {
            // Delegates to the stored procedure spTaskUpdateIDFeeByClause. Here the task list is
            // sent as a string parameter value, not pasted into SQL.
            DbCommand dbCommand = db.GetStoredProcCommand("spTaskUpdateIDFeeByClause");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLFee", iIDKLFee);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@TarefasInClause", sTarefasInClause);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDUser", iIDUtilizador);

            // The transaction, which may be null, is passed to the three-argument
            // SQLExecuteNonQuery instead of being branched on here.
            BaseDataAccess.SQLExecuteNonQuery(db, dbCommand, trans);
        }

        public static void UpdateTask(DataTable dtTask, int idFee, int idUser)
        {
            // Convenience form on _dbOBROTRA with no transaction.
            UpdateTask(_dbOBROTRA,
                (DbTransaction)null,
                dtTask,
                idFee,
                idUser);
        }

        /// <summary>
        /// Calls spFeeUpdateTask once per DataTable row, linking each task to idFee with its
        /// produced and billed time. An empty table makes no calls. Rows are sent one by one, so
        /// with a null transaction an exception part-way leaves earlier rows already written.
        /// </summary>
        public static void UpdateTask(Database db, DbTransaction trans, DataTable dtTask, int idFee, int idUser)
        {
            DbCommand dbCommand;

            foreach (DataRow drTask in dtTask.Rows)
            {
                // A new command is built for each row so that each call carries only its own
                // parameter set.
                dbCommand = db.GetStoredProcCommand("spFeeUpdateTask");

                // TarefaID is parsed with no null check. A DBNull or non-integer value makes
                // int.Parse throw FormatException, which ends the loop at that row.
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDTask", int.Parse(drTask["TarefaID"].ToString()));
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDFee", idFee);
                // Nullable duration columns fall back to "" for the type and 0 for the amount. For
                // example, a row with a null DuracaoTempo is sent as 0 produced time.
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@TimeProducedType", drTask.IsNull("TipoDuracao") ? "" : drTask["TipoDuracao"].ToString());
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@TimeProduced", drTask.IsNull("DuracaoTempo") ? 0 : int.Parse(drTask["DuracaoTempo"].ToString()));
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@TimeBilledType", drTask.IsNull("TipoDuracaoF") ? "" : drTask["TipoDuracaoF"].ToString());
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@TimeBilled", drTask.IsNull("TempoF") ? 0 : int.Parse(drTask["TempoF"].ToString()));
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDUser", idUser);
                // An empty OrderOnFee becomes 0. Non-null values must be plain integers for
                // int.Parse in the current culture.
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@OrderOnFee", drTask.IsNull("OrderOnFee") ? 0 : int.Parse(drTask["OrderOnFee"].ToString()));

                BaseDataAccess.SQLExecuteNonQuery(db, dbCommand, trans);
            }
        }

        /// <summary>
        /// Actualiza HonorarioID e TarefaPaiID na tabela KL_DossieControlaHonorarios
        /// </summary>
        public static void UpdateControlFee(Database db, DbTransaction trans,
            int tarefaPaiID, string sTarefasInClause)
        {
            // Same as UpdateControlaHonorario, but against KL_DossieControlaHonorarios and
            // KL_Honorario. It rewrites HonorarioID and TarefaPaiID of existing control rows and
            // inserts nothing.
            StringBuilder sQuery = new StringBuilder();

            // actualiza os dados consoante os dados das tarefas
            sQuery.Append(" Update KL_DossieControlaHonorarios ");
            sQuery.Append(" set KL_DossieControlaHonorarios.honorarioID = h.HonorarioID, ");
            sQuery.Append(" KL_DossieControlaHonorarios.TarefaPaiID = h.TarefaPaiID ");
            sQuery.Append(" from KL_DossieControlaHonorarios left join ( ");
            sQuery.Append(" select HonorarioID, TarefaID, ");
            sQuery.Append(tarefaPaiID.ToString());
            sQuery.Append(" as TarefaPaiID from KL_Honorario ");
            sQuery.Append(" where tarefaid in ");
            sQuery.Append(sTarefasInClause);
            sQuery.Append(" ) as h on ( KL_DossieControlaHonorarios.tarefaid = h.tarefaid ) ");
            sQuery.Append(" where KL_DossieControlaHonorarios.tarefaid in ");
            sQuery.Append(sTarefasInClause);

            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, sQuery.ToString());
                return;
            }
            // nao quiseram fazer override com um parametro ttrans = null
            BaseDataAccess.SQLExecuteNonQuery(db, sQuery.ToString());
        }
        #endregion

        #region DeleteControlaHonorario
        /// <summary>
        /// Delete da tabela DossieControlaHonorarios consoante tarefas indicadas na 
        /// lista passada como parametro
        /// </summary>
        /// <param name="sTarefasInClause"></param>
        public static void DeleteControlaHonorario(string sTarefasInClause)
        {
            // Convenience form on the default database with no transaction.
            DeleteControlaHonorario(ConnectionManager.GetInstance().DBDefaultInstance(),
                (DbTransaction)null,
                sTarefasInClause);
        }

        /// <summary>
        /// Delete da tabela DossieControlaHonorarios consoante tarefas indicadas na 
        /// lista passada como parametro
        /// </summary>
        /// <param name="sTarefasInClause"></param>
        public static void DeleteControlaHonorario(Database db, DbTransaction trans,
            string sTarefasInClause)
        {
            StringBuilder sQuery = new StringBuilder();
            // Removes every control row for the listed tasks. The Honorario rows themselves are
            // left in place.
            sQuery.Append(" Delete From DossieControlaHonorarios ");
            sQuery.Append(" where tarefaid in ");
            sQuery.Append(sTarefasInClause);

            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, sQuery.ToString());
                return;
            }
            // nao quiseram fazer override com um parametro ttrans = null
            BaseDataAccess.SQLExecuteNonQuery(db, sQuery.ToString());
        }


        /// <summary>
        /// Delete na tabela DossieControlaHonorarios consoante TarefaPaiID que foi passado 
        /// como parametro
        /// </summary>
        /// <param name="tarefaPaiID"></param>
        public static void DeleteControlaHonorario(int tarefaPaiID)
        {
            // Convenience form on the default database with no transaction. Passing an int selects
            // this overload, while passing a string selects the task-list one.
            DeleteControlaHonorario(ConnectionManager.GetInstance().DBDefaultInstance(),
                (DbTransaction)null,
                tarefaPaiID);
        }

        /// <summary>
        /// Delete na tabela DossieControlaHonorarios consoante TarefaPaiID que foi passado 
        /// como parametro
        /// </summary>
        /// <param name="tarefaPaiID"></param>
        public static void DeleteControlaHonorario(Database db, DbTransaction trans, int tarefaPaiID)
        {
            // Removes every control row whose parent is this task, whichever child tasks they
            // belong to.
            StringBuilder sQuery = new StringBuilder();
            sQuery.Append(" Delete From DossieControlaHonorarios ");
            sQuery.Append(" where tarefaPaiid=");
            sQuery.Append(tarefaPaiID.ToString());

            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, sQuery.ToString());
                return;
            }
            // nao quiseram fazer override com um parametro ttrans = null
            BaseDataAccess.SQLExecuteNonQuery(db, sQuery.ToString());
        }
        #endregion

        #region GetCustomerID
        
        public static int GetCustomerID(int honorarioID)
        {
            // Convenience form on _dbOBROTRA.
            return GetCustomerID(_dbOBROTRA, honorarioID);
        }

        public static int GetCustomerID(Database db, int honorarioID)
        {
            // The client of a fee comes from spFeeGetCustomerID. The int result is whatever the
            // procedure returns as its scalar, converted by SQLExecuteScalar.
            DbCommand dbCommand = db.GetStoredProcCommand("spFeeGetCustomerID");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@honorarioID", honorarioID);
            return BaseDataAccess.SQLExecuteScalar(db, dbCommand);
        }

        #endregion
        #endregion
        public static void InsertFeeHKL(string sTarefasInClause, int iIvaID,
            decimal dRetencaoValor, int firstHonorarioID,
            int iIDUtilizador, decimal rounding, int idCurrency, decimal exchange)
        {
            // Convenience form on _dbOBROTRA with no transaction.
            InsertFeeHKL(_dbOBROTRA,
                (DbTransaction)null,
                sTarefasInClause,
                iIvaID,
                dRetencaoValor,
                firstHonorarioID,
                iIDUtilizador,
                rounding,
                idCurrency,
                exchange);
        }

        public static void InsertFeeHKL(Database db, DbTransaction trans,
            string sTarefasInClause, int iIvaID,
            decimal dRetencaoValor, int firstHonorarioID,
            int iIDUtilizador, decimal rounding, int idCurrency, decimal exchange)
        {
            // Creates fees for a list of tasks through spFeeInsertForTaskInClause. Retention,
            // currency, exchange rate, IVA, user, rounding and the task list itself travel as
            // parameters.
            DbCommand dbCommand = db.GetStoredProcCommand("spFeeInsertForTaskInClause");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@Retencao", dRetencaoValor);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@MoedaID", idCurrency);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@Cambio", exchange);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IvaID", iIvaID);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDUser", iIDUtilizador);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@TarefasInClause", sTarefasInClause);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@Rounding", rounding);

            // The transaction, possibly null, is handed straight to the helper.
            BaseDataAccess.SQLExecuteNonQuery(db, dbCommand, trans);
        }

        #region KLFeeFolder

        public static void InsertKLFeeFolder(int IDFee, int IDKLFolder, decimal Value, int IDUser, decimal CurrencyValue)
        {
            // Convenience form on _dbOBROTRA with no transaction.
            InsertKLFeeFolder(_dbOBROTRA,
                (DbTransaction)null,
                IDFee,
                IDKLFolder,
                Value,
                IDUser,
                CurrencyValue);
        }

        public static void InsertKLFeeFolder(Database db, DbTransaction trans, int IDFee,
                    int IDKLFolder, decimal Value, int IDUser, decimal CurrencyValue)
        {
            // Links a fee to a KL folder with its value and currency value through
            // spKLFeeFolderInsert. UpdateFee also calls this whenever it is given a positive
            // dossierID.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLFeeFolderInsert");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDFee", IDFee);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLFolder", IDKLFolder);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@Value", Value);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDUser", IDUser);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@CurrencyValue", CurrencyValue);

            BaseDataAccess.SQLExecuteNonQuery(db, dbCommand, trans);
        }

        #endregion

        public static void UpdateFeesAndTasksInvoicingWizard(int DocumentID, string inClauseFeeID)
        {
            // Convenience form on _dbOBROTRA with no transaction.
            UpdateFeesAndTasksInvoicingWizard(_dbOBROTRA,
                (DbTransaction)null,
                DocumentID,
                inClauseFeeID);
        }

        public static void UpdateFeesAndTasksInvoicingWizard(Database db, DbTransaction trans,
                    int DocumentID, string inClauseFeeID)
        {
            // Passes a document ID and a fee-ID list string to
            // spUpdateFeesAndTasksInvoicingWizard, which applies the invoicing-wizard changes to
            // those fees and their tasks.
            DbCommand dbCommand = db.GetStoredProcCommand("spUpdateFeesAndTasksInvoicingWizard");
            
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@DocumentID", DocumentID);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@inClauseFeeID", inClauseFeeID);

            BaseDataAccess.SQLExecuteNonQuery(db, dbCommand, trans);
        }

        public static int InsertFeeHKL(int clienteID,int processoID,int tarefaID,decimal dTarefaValor,int iIvaID,
            string sDescricao, DateTime dtData,decimal dRetencaoValor,string sObservacoes, int iIDUtilizador,
            int iMoedaID, bool bIncluirNaNota, int iNotaHonorarioID, decimal dCambio,
            bool bApagado, decimal rounding, int idOBROTRATemplateFee, decimal currencyValue, decimal currencyRounding,
            decimal capFee, DateTime intervalFrom, DateTime intervalTo)
        {
            // Unlike most KL_ convenience overloads, this one uses the default database instance,
            // not _dbOBROTRA.
            return InsertFeeHKL(ConnectionManager.GetInstance().DBDefaultInstance(), (DbTransaction)null, clienteID, processoID, tarefaID, 
                dTarefaValor, iIvaID, sDescricao, dtData, dRetencaoValor, sObservacoes, iIDUtilizador, iMoedaID, bIncluirNaNota, iNotaHonorarioID,
                dCambio, bApagado, rounding, idOBROTRATemplateFee, currencyValue, currencyRounding, capFee, intervalFrom, intervalTo);
        }

        #region InsertFeeHKL

        public static int InsertFeeHKL(Database db, DbTransaction trans, int clienteID, int processoID, int tarefaID,
            decimal dTarefaValor, int iIvaID, string sDescricao, DateTime dtData, decimal dRetencaoValor,
            string sObservacoes, int iIDUtilizador, int iMoedaID, bool bIncluirNaNota, int iNotaHonorarioID,
            decimal dCambio, bool bApagado, decimal rounding, int idOBROTRATemplateFee, decimal currencyValue, decimal currencyRounding,
            decimal capFee, DateTime intervalFrom, DateTime intervalTo)
        {
            // Inserts one fee through spFeeInsert and returns the first value of its result,
            // converted by Converter.ToInt.
            DbCommand dbCommand = db.GetStoredProcCommand("spFeeInsert");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@ClienteID", clienteID);
            // processoID is sent under the name @IDKLCase.
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLCase", processoID);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@TarefaID", tarefaID);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@Descricao", sDescricao);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@Data", dtData);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@Retencao", dRetencaoValor);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@TarefaValor", dTarefaValor);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@MoedaID", iMoedaID);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IvaID", iIvaID);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@Observacoes", sObservacoes);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDUser", iIDUtilizador);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IncluirNaNota", bIncluirNaNota);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@NotaHonorarioID", iNotaHonorarioID);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@Cambio", dCambio);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@Apagado", bApagado);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@Rounding", rounding);
            // The template fee ID is sent as @IDKSITemplateFee.
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKSITemplateFee", idOBROTRATemplateFee);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@CurrencyValue", currencyValue);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@CurrencyRounding", currencyRounding);
            // The cap-fee amount and its date interval are sent as three separate parameters.
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@CapFeeValueBefore", capFee);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@CapFeeIntervalFrom", intervalFrom);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@CapFeeIntervalTo", intervalTo);

            // This method calls Database.ExecuteScalar directly rather than a BaseDataAccess
            // helper, choosing the transactional overload only when a transaction exists.
            if (trans != null)
            {
                return Converter.ToInt(db.ExecuteScalar(dbCommand, trans));
            }
            // nao quiseram fazer override com um parametro ttrans = null

            return Converter.ToInt(db.ExecuteScalar(dbCommand));
        }
        #endregion

        #region UpdateFee

        public static void UpdateFee(int honorarioID, int tarefaID, decimal dTarefaValor, int iIvaID, decimal dRetencaoValor,
            string sDescricao, int iIDUtilizador, decimal rounding, int idCurrency, decimal exchange, decimal currencyValue, decimal currencyRounding,
            decimal capFee, DateTime intervalFrom, DateTime intervalTo)
        {
            // Forwards with dossierID -1, no modified date and no concurrency check. As a result,
            // no folder link is inserted and the string the worker returns is discarded.
            UpdateFee(_dbOBROTRA,
                (DbTransaction)null,
                honorarioID,
                tarefaID,
                dTarefaValor,
                iIvaID,
                dRetencaoValor,
                sDescricao,
                iIDUtilizador,
                rounding,
                idCurrency,
                exchange,
                currencyValue,
                currencyRounding,
                -1,
                null,
                false,
                capFee,
                intervalFrom,
                intervalTo);
        }

        public static string UpdateFee(int honorarioID, int tarefaID, decimal dTarefaValor, int iIvaID, decimal dRetencaoValor,
            string sDescricao, int iIDUtilizador, decimal rounding, int idCurrency, decimal exchange, decimal currencyValue,
            decimal currencyRounding, int dossierID, DateTime? modifiedDate, bool bConcurrencyCheck,
            decimal capFee, DateTime intervalFrom, DateTime intervalTo)
        {
            // Convenience form on _dbOBROTRA with no transaction. It returns the worker's message,
            // which is empty on success.
            return UpdateFee(_dbOBROTRA,
                (DbTransaction)null,
                honorarioID,
                tarefaID,
                dTarefaValor,
                iIvaID,
                dRetencaoValor,
                sDescricao,
                iIDUtilizador,
                rounding,
                idCurrency,
                exchange,
                currencyValue,
                currencyRounding,
                dossierID,
                modifiedDate,
                bConcurrencyCheck,
                capFee,
                intervalFrom,
                intervalTo);
        }

        public static string UpdateFee(Database db, DbTransaction trans, int honorarioID, int tarefaID, decimal dTarefaValor,
            int iIvaID, decimal dRetencaoValor, string sDescricao, int iIDUtilizador, decimal rounding, int idCurrency, decimal exchange,
            decimal currencyValue, decimal currencyRounding, int dossierID, DateTime? modifiedDate, bool bConcurrencyCheck,
            decimal capFee, DateTime intervalFrom, DateTime intervalTo)
        {
            // An empty string means "proceed and succeeded". Any other value is a message from the
            // concurrency check, and in that case nothing is written.
            string sReturn = string.Empty;

            if (bConcurrencyCheck)
            {
                // Compares the KL_Honorario row's stored modification against modifiedDate through
                // the inherited SQLConcurrencyCheck. A non-empty result stops the update.
                sReturn = SQLConcurrencyCheck(db, "KL_Honorario", "HonorarioID", honorarioID, modifiedDate);
            }

            if (sReturn == string.Empty)
            {
                // Writes the fee through spFeeUpdateFromWizard. Unlike the partial inline Update,
                // every value here is sent whether zero or not.
                DbCommand dbCommand = db.GetStoredProcCommand("spFeeUpdateFromWizard");

                BaseDataAccess.SPAddInParameter(db, dbCommand, "@HonorarioID", honorarioID);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@Valor", dTarefaValor);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@Descricao", sDescricao);
                // A retention of -1 or less is not sent at all, leaving @Retencao to the
                // procedure's own handling. For example, 0 is sent as 0, but -1 is omitted.
                if (dRetencaoValor > -1)
                {
                    BaseDataAccess.SPAddInParameter(db, dbCommand, "@Retencao", dRetencaoValor);
                }
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@Iva", iIvaID);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDuser", iIDUtilizador);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@Rounding", rounding);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDCurrency", idCurrency);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@Exchange", exchange);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@CurrencyValue", currencyValue);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@CurrencyRounding", currencyRounding);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@CapFeeValueBefore", capFee);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@CapFeeIntervalFrom", intervalFrom);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@CapFeeIntervalTo", intervalTo);

                BaseDataAccess.SQLExecuteNonQuery(db, dbCommand, trans);

                // A positive dossierID also records the fee-to-folder link with the new value and
                // currency value. Otherwise, for example with -1 from the void overload, no link
                // is written.
                if (dossierID > 0)
                {
                    InsertKLFeeFolder(db, (DbTransaction)null, honorarioID, dossierID, dTarefaValor, iIDUtilizador, currencyValue);
                }
            }

            return sReturn;
        }

        #endregion

        public static void UpdateFee(Database db,
            DbTransaction trans,
            string sTarefasInClause,
            int iIvaID,
            decimal dRetencaoValor)
        {
            // Same revaluation as the Honorario task-list Update, but against KL_Honorario and
            // KL_Tarefa. For example, 90 minutes at 50 gives 1.50 × 50 = 75.00. Tasks with no rate
            // or an unknown duration type give 0, and fees whose task is missing from KL_Tarefa
            // get NULL.
            StringBuilder sQuery = new StringBuilder();

            // actualiza os dados consoante os dados das tarefas
            sQuery.Append(" Update KL_Honorario ");
            sQuery.Append(" set KL_Honorario.valor = t.TarefaValor, ");
            sQuery.Append(" KL_Honorario.Iva = t.Iva, ");
            sQuery.Append(" KL_Honorario.Retencao = t.Retencao ");
            sQuery.Append(" from KL_Honorario left join ( ");
            sQuery.Append(" select TarefaID,  ");
            sQuery.Append(" case when ValorHora is null then 0 ");
            // Minutes are converted to hours rounded to two decimals first. For example, 20
            // minutes at 60 gives 0.33 × 60 = 19.80.
            sQuery.Append(" when TipoDuracao = 'minutos' then cast(cast(round(cast(DuracaoTempo as decimal(8,4))/60,2) as decimal(8,2)) * ValorHora as decimal(8,2)) ");
            sQuery.Append(" when TipoDuracao = 'horas' then cast(DuracaoTempo * ValorHora as decimal(8,2))");
            sQuery.Append(" else 0 end as TarefaValor, ");
            sQuery.Append(iIvaID.ToString());
            sQuery.Append(" as Iva, ");
            sQuery.Append(dRetencaoValor.ToString(System.Globalization.CultureInfo.InvariantCulture));
            sQuery.Append(" as retencao from KL_Tarefa where tarefaid in ");
            sQuery.Append(sTarefasInClause);
            sQuery.Append(" ) as t on ( KL_Honorario.tarefaid = t.tarefaid ) ");
            sQuery.Append(" where KL_Honorario.tarefaid in ");
            sQuery.Append(sTarefasInClause);

            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, sQuery.ToString());
                return;
            }
            // nao quiseram fazer override com um parametro ttrans = null
            BaseDataAccess.SQLExecuteNonQuery(db, sQuery.ToString());
        }

        #region DeleteKLFeeFolder

        public static void DeleteKLFeeFolder(int honorarioID, int IDKLFolder)
        {
            // Convenience form on _dbOBROTRA with no transaction.
            DeleteKLFeeFolder(_dbOBROTRA,
                (DbTransaction)null,
                honorarioID,
                IDKLFolder);
        }

        public static void DeleteKLFeeFolder(Database db, DbTransaction trans,
                    int honorarioID, int IDKLFolder)
        {
            // Removes the link between one fee and one KL folder through spKLFeeFolderDelete. The
            // fee ID is sent as @IDFee.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLFeeFolderDelete");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDFee", honorarioID);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLFolder", IDKLFolder);

            BaseDataAccess.SQLExecuteNonQuery(db, dbCommand, trans);
        }

        #endregion

        public static void UpdateFeeChildren(string sTarefasInClause)
        {
            // Convenience form on _dbOBROTRA with no transaction.
            UpdateFeeChildren(_dbOBROTRA,
                (DbTransaction)null,
                sTarefasInClause);
        }

        public static void UpdateFeeChildren(Database db, DbTransaction trans, string sTarefasInClause)
        {
            // Zeroes IVA, Valor and Retencao of KL_Honorario rows for the listed tasks, skipping
            // rows already at zero, as UpdateHonorariosFilhos does for Honorario.
            StringBuilder sQuery = new StringBuilder();

            // actualiza os dados consoante os dados das tarefas
            sQuery.Append(" Update KL_Honorario ");
            sQuery.Append(" set IVA = 0, Valor = 0, Retencao = 0 ");
            sQuery.Append(" where TarefaID in ");
            sQuery.Append(sTarefasInClause);
            sQuery.Append(" and ( IVA <> 0 or Valor <> 0 or Retencao <> 0 )");

            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, sQuery.ToString());
            }
            else
            {
                BaseDataAccess.SQLExecuteNonQuery(db, sQuery.ToString());
            }
        }

        public static void InsertUpdateFeeChildren(string sTarefasInClause,
            int firstHonorarioID)
        {
            // Convenience form on _dbOBROTRA with no transaction.
            InsertUpdateFeeChildren(_dbOBROTRA,
                (DbTransaction)null,
                sTarefasInClause,
                firstHonorarioID);
        }

        public static void InsertUpdateFeeChildren(Database db,
            DbTransaction trans,
            string sTarefasInClause,
            int firstHonorarioID)
        {
            // Only creates the missing zero-valued KL_Honorario rows for the listed tasks. Unlike
            // InsertUpdateHonorariosFilhos, it does not zero fees that already exist, so
            // UpdateFeeChildren is the call that does that.
            StringBuilder sQuery = new StringBuilder();

            // identifica os valores em falta
            sQuery.Append(" declare @tblHonorario table (HonorarioID int IDENTITY(");
            // IDs run upward from firstHonorarioID. For example, a seed of 200 and two new tasks
            // give 200 and 201.
            sQuery.Append(firstHonorarioID.ToString());
            sQuery.Append(",1), TarefaID int) ");
            sQuery.Append(" insert @tblHonorario ");
            sQuery.Append(" Select TarefaID ");
            sQuery.Append(" from KL_Tarefa where TarefaID in ");
            sQuery.Append(sTarefasInClause);
            // The IS NOT NULL filter matters because NOT IN against a subquery that yields any
            // NULL matches no rows at all.
            sQuery.Append(" and TarefaID not in (select tarefaID from KL_Honorario where tarefaid is not null) ");

            sQuery.Append(" Insert KL_Honorario ");
            sQuery.Append(" ( ClienteID, DossierID, IDKLFolder, HonorarioID, TarefaID, ProcessoID, valor, moedaID, ");
            sQuery.Append(" iva, descricao, data, Incluir_Na_Nota, Obs, Retencao, Cambio, Apagado) ");
            // Unlike the Honorario version, each new fee also copies IDKLFolder from its task.
            sQuery.Append(" Select ta.clienteID, ta.DossierID, ta.IDKLFolder, th.HonorarioID, ta.TarefaID, ta.ProcessoID, ");
            sQuery.Append(" 0 as Valor, 2 as MoedaID, 0 as Iva, cast(ta.TarefaID as varchar) + ' - ' + ta.DescricaoT as Descricao, ");
            sQuery.Append(" getDate() as Data, 0 as Incluir_Na_Nota, 'Observações que irão ser colocadas em nota de rodapé' as Obs, ");
            sQuery.Append(" 0 as Retencao, 1 as Cambio, 0 as Apagado");
            sQuery.Append(" from @tblHonorario th inner join KL_Tarefa ta on th.tarefaID = ta.tarefaID ");

            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, sQuery.ToString());
            }
            else
            {
                BaseDataAccess.SQLExecuteNonQuery(db, sQuery.ToString());
            }
        }

        public static int NextFeeID()
        {
            // Convenience form on _dbOBROTRA.
            return NextFeeID(_dbOBROTRA);
        }

        public static int NextFeeID(Database db)
        {
            // Same MAX+1 rule as NextHonorarioID, but over KL_Honorario. An empty table gives 1.
            return BaseDataAccess.SQLExecuteScalar(db,
                " select ISNULL(MAX(HonorarioID),0)+1  as HonorarioID from KL_Honorario ");
        }

        public static int GetTaskIDByFeeID(int honorarioID)
        {
            // Convenience form on _dbOBROTRA.
            return GetTaskIDByFeeID(_dbOBROTRA, honorarioID);
        }

        public static int GetTaskIDByFeeID(Database db, int honorarioID)
        {
            // A fee that exists but has no task returns -1 through IsNull.
            return BaseDataAccess.SQLExecuteScalar(db,
                " select IsNull(TarefaID,-1) from KL_Honorario where HonorarioID = " + honorarioID.ToString());
        }

        public static int GetTaskParentIDByFeeID(int honorarioID)
        {
            // Convenience form on _dbOBROTRA.
            return GetTaskParentIDByFeeID(_dbOBROTRA, honorarioID);
        }

        public static int GetTaskParentIDByFeeID(Database db, int honorarioID)
        {
            // Finds the fee's task, then that task's control row, and returns its TarefaPaiID.
            // IsNull wraps the whole scalar subquery, so a missing fee, a fee without a task, or a
            // task without a control row all give -1. More than one control row for the task makes
            // the subquery raise an error.
            StringBuilder sQuery = new StringBuilder();
            sQuery.Append(" select IsNull((select TarefaPaiID from KL_DossieControlaHonorarios where tarefaID = ");
            sQuery.Append(" ( select TarefaID from KL_Honorario where HonorarioID = ");
            sQuery.Append(honorarioID.ToString());
            sQuery.Append(" )) ,-1)");

            return BaseDataAccess.SQLExecuteScalar(db, sQuery.ToString());
        }

        #region GetFeeByIDKLFolder
        
        public static DataSet GetFeeByIDKLFolder(int iIDKLFolder, string sCultureKey)
        {
            // Convenience form on _dbOBROTRA.
            return GetFeeByIDKLFolder(_dbOBROTRA, iIDKLFolder, sCultureKey);
        }

        public static DataSet GetFeeByIDKLFolder(Database db, int iIDKLFolder, string sCultureKey)
        {
            // Lists the fees of a KL folder through spFeeGetByIDKLFolder. The culture key is
            // passed so the procedure can return text in that language.
            DbCommand dbCommand = db.GetStoredProcCommand("spFeeGetByIDKLFolder");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLFolder", iIDKLFolder);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@CultureKey", sCultureKey);

            return BaseDataAccess.SQLExecuteDataSet(db, dbCommand);
        }

        #endregion

        #region GetFeeByID
        
        public static IDataReader GetFeeByID(int iIDFee, int iIDKLFolder, string sCultureKey)
        {
            // Convenience form on _dbOBROTRA.
            return GetFeeByID(_dbOBROTRA, iIDFee, iIDKLFolder, sCultureKey);
        }

        public static IDataReader GetFeeByID(Database db, int iIDFee, int iIDKLFolder, string sCultureKey)
        {
            // Returns a reader over spFeeGetByID for one fee within a folder. The caller reads and
            // disposes it.
            DbCommand dbCommand = db.GetStoredProcCommand("spFeeGetByID");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDFee", iIDFee);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLFolder", iIDKLFolder);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@CultureKey", sCultureKey);

            return BaseDataAccess.SQLExecuteReader(db, dbCommand);
        }

        #endregion

        public static bool DeleteFee(int iIDFee, int IDUser)
        {
            // Convenience form on _dbOBROTRA. It returns true when the fee was deleted and false
            // when it is tied to a document.
            return DeleteFee(_dbOBROTRA, iIDFee, IDUser);
        }

        public static bool DeleteFee(Database db, int iIDFee, int IDUser)
        {
            // One batch wrapped in its own BEGIN/COMMIT TRANSACTION. A fee with a non-null DocID
            // is left untouched and the batch returns 0. Otherwise, tasks are detached, folder
            // links removed and the fee deleted, returning 1. An ID with no fee row also passes
            // the NOT EXISTS test and returns true, although nothing is deleted.
            StringBuilder sQuery = new StringBuilder();

            sQuery.AppendLine(" begin transaction ");
            sQuery.Append(" IF NOT EXISTS(SELECT * FROM KL_Honorario WHERE DocID IS NOT NULL AND  HonorarioID = ");
            sQuery.Append(iIDFee.ToString());
            sQuery.AppendLine(" ) ");
            sQuery.AppendLine(" BEGIN ");
            // Tasks pointing to the fee are cleared first and stamped with the user and current
            // time, so no task keeps a reference to the deleted fee.
            sQuery.AppendLine(" UPDATE KL_Tarefa ");
            sQuery.AppendLine(" SET IDKLFee = null ");
            sQuery.Append(", ModifiedByUser = ");
            sQuery.AppendLine(IDUser.ToString());
            sQuery.AppendLine(", ModifyDate = GETDATE()");
            sQuery.Append(" WHERE IDKLFee = ");
            sQuery.AppendLine(iIDFee.ToString());
            // Folder links are removed before the fee row itself, so nothing in KLFeeFolder still
            // refers to it when it is deleted.
            sQuery.AppendLine(" DELETE FROM KLFeeFolder ");
            sQuery.Append(" WHERE IDFee = ");
            sQuery.AppendLine(iIDFee.ToString());
            sQuery.AppendLine(" DELETE FROM KL_Honorario ");
            sQuery.Append(" WHERE HonorarioID = ");
            sQuery.AppendLine(iIDFee.ToString());
            sQuery.AppendLine(" SELECT CAST(1 as bit) ");
            sQuery.AppendLine(" END ");
            sQuery.AppendLine(" ELSE ");
            sQuery.AppendLine(" BEGIN ");
            sQuery.AppendLine(" SELECT CAST(0 as bit) ");
            sQuery.AppendLine(" END ");
            sQuery.AppendLine(" commit transaction ");

            // The bit selected in whichever branch ran becomes the boolean result.
            return BaseDataAccess.SQLExecuteBoolean(db, sQuery.ToString());
        }

        public static int InsertFee(int clienteID, int DossierID, int tarefaID, int processoID, decimal valor,
            int moedaID, int iva, string descricao, DateTime data, bool incluir_na_nota, string obs,
            int NotaHonorarioID, decimal retencao, decimal cambio, bool Apagado, int TempoHonorario,
            string TipoDuracao, int DocID, int IDUser, decimal rounding, int idOBROTRATemplateFee, decimal currencyValue, decimal currencyRounding,
            decimal capFee, DateTime intervalFrom, DateTime intervalTo)
        {
            // Forwards to InsertFeeHKL on _dbOBROTRA with no transaction. valor becomes the task
            // value, iva the IVA id, obs the observations and processoID the case ID. The return
            // value is the one spFeeInsert produces.
            return InsertFeeHKL(_dbOBROTRA, (DbTransaction)null, clienteID, processoID, tarefaID,
            valor, iva, descricao, data, retencao, obs, IDUser, moedaID, incluir_na_nota, NotaHonorarioID,
            cambio, Apagado, rounding, idOBROTRATemplateFee, currencyValue, currencyRounding, capFee, intervalFrom, intervalTo);
        }

        #region CalcHoursByCustomer
        
        public static int CalcHoursByCustomer(string sUser, int iIDUser, int iIDKLFee, bool detalhes, bool horas)
        {
            // Convenience form on _dbOBROTRA.
            return CalcHoursByCustomer(_dbOBROTRA, sUser, iIDUser, iIDKLFee, detalhes, horas);
        }

        public static int CalcHoursByCustomer(Database db, string sUser, int iIDUser, int iIDKLFee, bool detalhes, bool horas)
        {
            // Rebuilds a per-user report table, KL_TEMPLISTSPLITS_<iIDUser>, from the tasks of one
            // fee, then returns how many rows it received. Giving each user ID its own table keeps
            // one user's run from replacing another's.
            StringBuilder sQuery = new StringBuilder();

            // Drops the user's previous table if it exists, because SELECT INTO below fails when
            // the target table is already there.
            sQuery.AppendLine("IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[KL_TEMPLISTSPLITS_" + iIDUser.ToString() + "]') AND type in (N'U')) ");
            sQuery.AppendLine("BEGIN DROP TABLE KL_TEMPLISTSPLITS_" + iIDUser.ToString() + " END ");

            sQuery.AppendLine("SELECT ProcessoID, DossierID, EfectuarEm, DescricaoT, ClienteID, CAST(ClienteID as nvarchar) + ' - ' + Cliente as Cliente, Responsavel, ref, EfectuarAteEm, Limite, CAST(Observacoes as nvarchar(4000)) as Observacoes, TarefaID, ");
            // Joins an hours part and a minutes part, left-padding the minutes text to three
            // characters. For an integer 135 minutes, this gives "2h" and "15m", so "2h 15m". For
            // 5 minutes, it gives "0h" and "5m", padded to "0h 05m". A 'horas' task, such as 3,
            // gives "3h 00m".
            sQuery.AppendLine("HorasProduzidasH + ' ' + REPLICATE('0', 3 - LEN(HorasProduzidasM)) + HorasProduzidasM AS Duracao, ConcluidaA, TipoDuracao, DuracaoTempo, TempoF, ");
            sQuery.AppendLine("HorasFacturadasH + ' ' + REPLICATE('0', 3 - LEN(HorasFacturadasM)) + HorasFacturadasM AS HorasF, TipoDuracaoF, Facturado, DescProcesso, Avencas, Utilizador, ");
            sQuery.AppendLine("ControlImpressao, ValorHora, AdvogadoGestor, CAST(ValorTotalLinha AS varchar) AS ValorTotalLinha, HorasProduzidasH + ' ' + REPLICATE('0', ");
            sQuery.AppendLine("3 - LEN(HorasProduzidasM)) + HorasProduzidasM AS HorasProduzidas, HorasFacturadasH + ' ' + REPLICATE('0', 3 - LEN(HorasFacturadasM)) ");
            sQuery.AppendLine("+ HorasFacturadasM AS HorasFacturadas, CAST(0.00 AS decimal) AS TotalValor ");

            // The two flags become text columns holding 'TRUE' or 'FALSE', so the same value is
            // repeated on every row of the table.
            if (detalhes)
            {
                sQuery.AppendLine(",'TRUE' as incluirDetalhesFacturacao ");
            }
            else
            {
                sQuery.AppendLine(",'FALSE' as incluirDetalhesFacturacao ");
            }
            if (horas)
            {
                sQuery.AppendLine(",'TRUE' as incluirHorasProduzidas ");
            }
            else
            {
                sQuery.AppendLine(",'FALSE' as incluirHorasProduzidas ");
            }

            sQuery.AppendLine(" INTO KL_TEMPLISTSPLITS_" + iIDUser.ToString() + " ");

            // The inner query reads KL_Tarefa with left joins to folder, client, case and managing
            // lawyer. Tasks still appear when those related rows are missing, with NULL in their
            // columns.
            sQuery.AppendLine("FROM         (SELECT     Tarefa.ProcessoID, Tarefa.DossierID, Tarefa.EfectuarEm, Tarefa.DescricaoT , Cliente.ClienteID, Cliente.Nome AS Cliente, Tarefa.Responsavel, ");
            sQuery.AppendLine("Dossier.[Referencia Interna] AS ref, Tarefa.EfectuarAteEm, Tarefa.Limite, Tarefa.Observacoes, Tarefa.TarefaID, CAST(Tarefa.DuracaoTempo AS nvarchar) ");
            sQuery.AppendLine("+ ' ' + Tarefa.TipoDuracao AS Duracao, Tarefa.ConcluidaA, Tarefa.TipoDuracao, Tarefa.DuracaoTempo, CAST(Tarefa.TempoF AS nvarchar) ");
            sQuery.AppendLine("+ ' ' + Tarefa.TipoDuracaoF AS HorasF, Tarefa.TempoF, Tarefa.TipoDuracaoF, Tarefa.Facturada AS Facturado, ");
            sQuery.AppendLine("'[ ' + isnull(Processo.ReferenciaInterna,'') + ' ] ' + isnull(Processo.Descricao,'') AS DescProcesso, 0 AS Avencas, '" + iIDUser.ToString() + "' AS Utilizador, Tarefa.ControlImpressao, ");
            // The line amount uses billed time. For example, 90 billed minutes at 40 gives 90 × 40
            // / 60 = 60.00, and 2 billed hours at 40 gives 80.00. Any other duration type leaves
            // it NULL.
            sQuery.AppendLine("Tarefa.ValorHora, Advogado.Nome AS AdvogadoGestor, CASE WHEN TipoDuracaoF = 'minutos' THEN CAST((CAST(TempoF AS float) * Tarefa.ValorHora / 60) ");
            sQuery.AppendLine("AS Decimal(18, 2)) WHEN TipoDuracaoF = 'horas' THEN CAST((CAST(TempoF AS float) * Tarefa.ValorHora) AS decimal(18, 2)) END AS ValorTotalLinha, ");
            sQuery.AppendLine("CASE WHEN Tarefa.TipoDuracao = 'minutos' THEN (CAST(DuracaoTempo / 60 AS varchar) + 'h') ");
            sQuery.AppendLine("WHEN Tarefa.TipoDuracao = 'horas' THEN (CAST(DuracaoTempo AS varchar) + 'h') END AS HorasProduzidasH, ");
            // For minutes, % 60 gives the remainder shown as the minutes part. Hours always show
            // "00m".
            sQuery.AppendLine("CASE WHEN Tarefa.TipoDuracao = 'minutos' THEN CAST(DuracaoTempo % 60 AS varchar) ");
            sQuery.AppendLine("+ 'm' WHEN Tarefa.TipoDuracao = 'horas' THEN '00m' END AS HorasProduzidasM, ");
            sQuery.AppendLine("CASE WHEN Tarefa.TipoDuracaoF = 'minutos' THEN (CAST(TempoF / 60 AS varchar) + 'h') ");
            sQuery.AppendLine("WHEN Tarefa.TipoDuracaoF = 'horas' THEN (CAST(TempoF AS varchar) + 'h') END AS HorasFacturadasH, ");
            sQuery.AppendLine("CASE WHEN Tarefa.TipoDuracaoF = 'minutos' THEN CAST(TempoF % 60 AS varchar) ");
            sQuery.AppendLine("+ 'm' WHEN Tarefa.TipoDuracaoF = 'horas' THEN '00m' END AS HorasFacturadasM, '1h 00m' AS TotalTempo, '2h 00m' AS TotalValor ");
            sQuery.AppendLine("FROM dbo.KL_Tarefa AS Tarefa ");
            sQuery.AppendLine("left JOIN dbo.KL_Dossier AS Dossier ON Tarefa.IDKLFolder = Dossier.IDKLFolder ");
            sQuery.AppendLine("left JOIN dbo.KL_Cliente AS Cliente ON Dossier.ClienteID = Cliente.ClienteID ");
            sQuery.AppendLine("left JOIN dbo.KL_Processo AS Processo ON Processo.IDKLCase = Tarefa.IDKLCase ");
            sQuery.AppendLine("LEFT JOIN dbo.KL_advogados AS Advogado ON Advogado.AdvogadoID = Cliente.Gestor ");
            // Only tasks that are not deleted, are marked for printing, belong to this fee, and
            // are not assigned to 'Admin' or 'escritorio' are copied.
            sQuery.AppendLine("WHERE (Tarefa.Apagado = 'False') AND ");
            sQuery.AppendLine("(Tarefa.ControlImpressao = 'true') AND (Tarefa.IDKLFee = " + iIDKLFee);
            sQuery.AppendLine(") AND (Tarefa.Responsavel <> 'Admin') AND (Tarefa.Responsavel <> 'escritorio')) AS xView ");
            sQuery.AppendLine("ORDER BY EfectuarEm ");

            // Right after SELECT INTO, @@ROWCOUNT is the number of rows copied, and it becomes the
            // method's result. A fee with no qualifying tasks still creates an empty table and
            // returns 0.
            sQuery.AppendLine("select @@ROWCOUNT");

            return BaseDataAccess.SQLExecuteScalar(db, sQuery.ToString());
        }
        #endregion

        #region CalcHoursByLawyer

        public static int CalcHoursByLawyer(string sUser, int iIDUser, int iIDKLFee)
        {
            // Convenience form on _dbOBROTRA.
            return CalcHoursByLawyer(_dbOBROTRA, sUser, iIDUser, iIDKLFee);
        }

        public static int CalcHoursByLawyer(Database db, string sUser, int iIDUser, int iIDKLFee)
        {
            // Rebuilds the per-user table KL_TemposTotaisAdvReport_<iIDUser> with billed time and
            // amount summed per responsible person, client, folder reference and hourly rate for
            // one fee. It returns the number of grouped rows written.
            StringBuilder sQuery = new StringBuilder();

            sQuery.AppendLine("IF EXISTS ( ");
            sQuery.Append("SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[KL_TemposTotaisAdvReport_");
            sQuery.Append(iIDUser.ToString());
            sQuery.AppendLine("]') AND type in (N'U'))   ");
            sQuery.AppendLine("BEGIN   ");
            sQuery.Append("DROP TABLE KL_TemposTotaisAdvReport_");
            sQuery.AppendLine(iIDUser.ToString());
            sQuery.AppendLine(" END   ");
            sQuery.AppendLine("SELECT  ");
            sQuery.AppendLine("x.AdvogadoExecutante as Advogado,   ");
            // Total minutes are split into hours and two-digit minutes. For example, 135 becomes
            // "2h 15m" and 5 becomes "0h 05m".
            sQuery.AppendLine("cast(x.TempoMinutos/60 as nvarchar) +'h '+ REPLICATE('0', 2 - LEN(x.TempoMinutos%60)) + cast(x.TempoMinutos%60 as nvarchar) +'m' as Tempo,  ");
            sQuery.AppendLine("cast(x.ValorAdvExecutante as nvarchar) + ' €' as ValorHora,   ");
            // The summed amount is cast to two decimals and shown with a euro sign, as text.
            sQuery.AppendLine("cast(cast(x.ValorTotalLinha as decimal(10,2)) as nvarchar) + ' €' as Quantia,   ");
            sQuery.AppendLine("x.Cliente as Cliente,   ");
            sQuery.Append("cast(x.ClienteID as nvarchar) + ' - ' + Assunto as Dossier,  '");
            sQuery.Append(iIDUser.ToString());
            sQuery.AppendLine("' as Utilizador  ");
            sQuery.Append("INTO KL_TemposTotaisAdvReport_");
            sQuery.AppendLine(iIDUser.ToString());
            sQuery.AppendLine("FROM(  ");
            sQuery.AppendLine("SELECT  ");
            sQuery.AppendLine("Tarefa.Responsavel as AdvogadoExecutante, ");
            sQuery.AppendLine("Cliente.Nome AS Cliente,  ");
            sQuery.AppendLine("Dossier.[Referencia Interna] As Assunto, ");
            sQuery.AppendLine("Cliente.ClienteID as ClienteID, ");
            sQuery.AppendLine("Tarefa.ValorHora as ValorAdvExecutante,   ");
            sQuery.AppendLine("SUM( ");
            sQuery.AppendLine("CASE Tarefa.TipoDuracaoF  ");
            // Billed time is normalised to minutes, so 2 hours count as 120. Any other duration
            // type yields NULL, which SUM ignores.
            sQuery.AppendLine("WHEN 'minutos' THEN Tarefa.TempoF  ");
            sQuery.AppendLine("WHEN 'horas' THEN Tarefa.TempoF*60  ");
            sQuery.AppendLine("END ");
            sQuery.AppendLine(") as TempoMinutos,  ");
            sQuery.AppendLine("SUM( ");
            sQuery.AppendLine("CASE Tarefa.TipoDuracaoF  ");
            // Dividing by 60.0 keeps the hours fractional. For example, 90 minutes at 80 gives 1.5
            // × 80 = 120.00. A division by 60 would truncate to 1 hour and give 80.
            sQuery.AppendLine("WHEN 'minutos' THEN Tarefa.TempoF/60.0  ");
            sQuery.AppendLine("WHEN 'horas' THEN Tarefa.TempoF  ");
            sQuery.AppendLine("END * Tarefa.ValorHora  ");
            sQuery.AppendLine(") as ValorTotalLinha ");
            sQuery.AppendLine("FROM dbo.KL_Tarefa AS Tarefa  ");
            sQuery.AppendLine("left JOIN dbo.KL_Cliente AS Cliente ON Tarefa.ClienteID = Cliente.ClienteID  ");
            sQuery.AppendLine("left JOIN dbo.KL_Dossier AS Dossier ON Tarefa.IDKLFolder = Dossier.IDKLFolder  ");
            sQuery.AppendLine("left JOIN dbo.KL_Processo AS Processo ON Processo.IDKLCase = Tarefa.IDKLCase  ");
            sQuery.AppendLine("LEFT JOIN dbo.KL_advogados AS Advogado ON Advogado.AdvogadoID = Cliente.Gestor  ");
            // Uses the same task filter as CalcHoursByCustomer: not deleted, printable, this fee,
            // and not 'Admin' or 'escritorio'.
            sQuery.AppendLine(" where ((Tarefa.Apagado = 'false')) AND   ");
            sQuery.AppendLine("(ControlImpressao = 'true') AND   ");
            sQuery.AppendLine("(Tarefa.IDKLFee = " + iIDKLFee + ") AND ");
            sQuery.AppendLine("(Tarefa.Responsavel <> 'Admin') AND   ");
            sQuery.AppendLine("(Tarefa.Responsavel <> 'escritorio')  ");
            sQuery.AppendLine("GROUP BY  ");
            sQuery.AppendLine("Cliente.Gestor, ");
            sQuery.AppendLine("Tarefa.Responsavel, ");
            sQuery.AppendLine("Cliente.Nome, ");
            sQuery.AppendLine("Dossier.[Referencia Interna], ");
            sQuery.AppendLine("Cliente.ClienteID, ");
            sQuery.AppendLine("Tarefa.ValorHora ");
            sQuery.AppendLine(")as x  ");

            // @@ROWCOUNT here counts the grouped rows inserted by SELECT INTO, not the underlying
            // tasks.
            sQuery.AppendLine("select @@ROWCOUNT ");

            return BaseDataAccess.SQLExecuteScalar(db, sQuery.ToString());
        }

        #endregion

        #region GetFeeHistoricByID

        public static DataSet GetFeeHistoricByID(int iIDFee)
        {
            // Convenience form on _dbOBROTRA.
            return GetFeeHistoricByID(_dbOBROTRA, iIDFee);
        }

        public static DataSet GetFeeHistoricByID(Database db, int iIDFee)
        {
            StringBuilder sQuery = new StringBuilder();

            // Returns the fee's history entries, newest first, with each action's name and the
            // user's name. Left joins keep entries whose user or action type is not found, with
            // NULL names.
            sQuery.AppendLine("SELECT Date, a.Action, u.Name  ");
            sQuery.AppendLine("FROM KL_HonorarioHist hh ");
            // User names come from a user table in a separate database, matched on the user ID.
            sQuery.AppendLine("LEFT JOIN FensatiaSI.dbo.OBROTRAUser u ON hh.IDUser = u.IDKSIUser ");
            sQuery.AppendLine("LEFT JOIN ActionType a ON hh.Action = a.IDActionType ");
            sQuery.AppendLine("WHERE hh.HonorarioID = " + iIDFee);
            sQuery.AppendLine("ORDER BY Date Desc");

            return BaseDataAccess.SQLExecuteDataSet(db, sQuery.ToString());
        }
        #endregion


        public static void AssociateTasksToFee(int iIDKLFee, string sTaskInclause, int IDUser, decimal cambio)
        {
            // Convenience form on _dbOBROTRA.
            AssociateTasksToFee(_dbOBROTRA, iIDKLFee, sTaskInclause, IDUser, cambio);
        }

        public static void AssociateTasksToFee(Database db, int iIDKLFee, string sTaskInclause, int IDUser, decimal cambio)
        {
            // Attaches the listed tasks to a fee through spFeeAssociateTasks, passing the
            // modifying user and exchange rate. The task list travels as a parameter value.
            DbCommand dbCommand = db.GetStoredProcCommand("spFeeAssociateTasks");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLFee", iIDKLFee);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@ModifyByUser", IDUser);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@ExchangeRate", cambio);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@InClauseTaskID", sTaskInclause);

            // This method takes no transaction and always runs the procedure on its own.
            BaseDataAccess.SQLExecuteNonQuery(db, dbCommand);
        }

        public static decimal GetFeeValue(int iIDKLFee)
        {
            // Convenience form on _dbOBROTRA.
            return GetFeeValue(_dbOBROTRA, iIDKLFee);
        }

        public static decimal GetFeeValue(Database db, int iIDKLFee)
        {
            // The fee's value comes back as a decimal from spFeeGetValue through
            // SQLExecuteDecimal.
            DbCommand dbCommand = db.GetStoredProcCommand("spFeeGetValue");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLFee", iIDKLFee);

            return BaseDataAccess.SQLExecuteDecimal(db, dbCommand);
        }

        public static int CountFee()
        {
            // Convenience form on _dbOBROTRA.
            return CountFee(_dbOBROTRA);
        }

        public static int CountFee(Database db)
        {
            // COUNT over HonorarioID counts KL_Honorario rows with a non-null ID. An empty table
            // gives 0.
            string cmd = "select count(HonorarioID) from KL_Honorario";

            return BaseDataAccess.SQLExecuteScalar(db, cmd);
        }


        #region GetCustomerHours
        
        public static DataSet GetCustomerHours(int iIDKLFee, bool bIncluedInvoiceDetail, bool bIncluedProducedHours, string sUserName)
        {
            // Convenience form on _dbOBROTRA.
            return GetCustomerHours(_dbOBROTRA, iIDKLFee, bIncluedInvoiceDetail, bIncluedProducedHours, sUserName);
        }

        public static DataSet GetCustomerHours(Database db, int iIDKLFee, bool bIncluedInvoiceDetail, bool bIncluedProducedHours, string sUserName)
        {
            // Reads customer-hours report data for one fee directly from spReportFeeCustomerHours,
            // instead of building a per-user table as CalcHoursByCustomer does. The parameter
            // names spelled "Inclued" must match the procedure exactly.
            DbCommand dbCommand = db.GetStoredProcCommand("spReportFeeCustomerHours");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLFee", iIDKLFee);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IncluedInvoiceDetail", bIncluedInvoiceDetail);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IncluedProducedHours", bIncluedProducedHours);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@UserName", sUserName);

            return BaseDataAccess.SQLExecuteDataSet(db, dbCommand);
        }

        #endregion

        #region GetFeeIDByDocumentID
        
        public static IDataReader GetFeeIDByDocumentID(int documentoID)
        {
            // Convenience form on _dbOBROTRA.
            return GetFeeIDByDocumentID(_dbOBROTRA, documentoID);
        }

        public static IDataReader GetFeeIDByDocumentID(Database db, int documentoID)
        {
            // Returns a reader over the fee IDs tied to one document. The caller reads and
            // disposes it.
            DbCommand dbCommand = db.GetStoredProcCommand("spFeeIDGetByDocumentID");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@DocumentoID", documentoID);

            return BaseDataAccess.SQLExecuteReader(db, dbCommand);
        }

        #endregion

        public static DataSet GetAllFeesUninvoicedToInvoicingWizard(string inClauseIDKLFolder)
        {
            // Convenience form on _dbOBROTRA.
            return GetAllFeesUninvoicedToInvoicingWizard(_dbOBROTRA, inClauseIDKLFolder);
        }

        public static DataSet GetAllFeesUninvoicedToInvoicingWizard(Database db, string inClauseIDKLFolder)
        {
            // Lists the fees not yet invoiced for the given folder list, which is sent to the
            // procedure as a string.
            DbCommand dbCommand = db.GetStoredProcCommand("spGetAllFeesUninvoicedToInvoicingWizard");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@inClauseIDKLFolder", inClauseIDKLFolder);

            return BaseDataAccess.SQLExecuteDataSet(db, dbCommand);
        }


        #region CheckTasksShowInReportCustomerHours

        public static int CheckTasksShowInReportCustomerHours(int IDKLFee)
        {
            // Convenience form on _dbOBROTRA.
            return CheckTasksShowInReportCustomerHours(_dbOBROTRA, IDKLFee);
        }

        public static int CheckTasksShowInReportCustomerHours(Database db, int IDKLFee)
        {
            // Returns the procedure's count for the fee's tasks that qualify for the
            // customer-hours report, converted to int.
            DbCommand dbCommand = db.GetStoredProcCommand("spCheckTasksShowInReportCustomerHours");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLFee", IDKLFee);

            return BaseDataAccess.SQLExecuteScalar(db, dbCommand);
        }

        #endregion

        #region TaskLanguageGetAll

        public static DataSet TaskLanguageGetAll(int IDKLFee)
        {
            // Convenience form on _dbOBROTRA.
            return TaskLanguageGetAll(_dbOBROTRA, IDKLFee);
        }

        public static DataSet TaskLanguageGetAll(Database db, int IDKLFee)
        {
            // Returns the task language rows for one fee from spTaskLanguageGetAll.
            DbCommand dbCommand = db.GetStoredProcCommand("spTaskLanguageGetAll");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLFee", IDKLFee);

            return BaseDataAccess.SQLExecuteDataSet(db, dbCommand);
        }

        #endregion

        public static void UpdateFeeValue(int idKLFee, int idKLFolder, decimal value, int idUser)
        {
            // Convenience form on _dbOBROTRA.
            UpdateFeeValue(_dbOBROTRA,
                idKLFee,
                idKLFolder,
                value,
                idUser);
        }

        public static void UpdateFeeValue(Database db, int idKLFee, int idKLFolder, decimal value, int idUser)
        {
            // Sets a fee's value for one folder through spFeeValueUpdate, with no transaction.
            DbCommand dbCommand = db.GetStoredProcCommand("spFeeValueUpdate");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLFee", idKLFee);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLFolder", idKLFolder);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@Value", value);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDUser", idUser);

            BaseDataAccess.SQLExecuteNonQuery(db, dbCommand);
        }

        public static void TasksFeesInfoGet(string inClauseDossierID, 
            out int tasksCount,
            out string tasksTimeTotal,
            out int feesCount,
            out decimal feesTotal)
        {
            // Convenience form on _dbOBROTRA. All four results come back through out parameters.
            TasksFeesInfoGet(_dbOBROTRA,
                inClauseDossierID,
                out tasksCount,
                out tasksTimeTotal,
                out feesCount,
                out feesTotal);
        }

        public static void TasksFeesInfoGet(Database db,
            string inClauseDossierID,
            out int tasksCount,
            out string tasksTimeTotal,
            out int feesCount,
            out decimal feesTotal)
        {
            // Gets task and fee totals for a list of dossiers through output parameters of
            // spTasksFeesInfoGet. The parameters are SqlParameter objects, so this works only when
            // db produces SQL Server commands.
            DbCommand dbCommand = db.GetStoredProcCommand("spTasksFeesInfoGet");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@inClauseDossierID", inClauseDossierID);

            SqlParameter param;

            param = new SqlParameter();
            param.ParameterName = "@tasksCount";
            param.SqlDbType = SqlDbType.Int;
            param.Direction = ParameterDirection.Output;
            dbCommand.Parameters.Add(param);

            param = new SqlParameter();
            param.ParameterName = "@tasksTimeTotal";
            param.SqlDbType = SqlDbType.NVarChar;
            // A string output parameter needs a size. The procedure's time total is returned in at
            // most 20 characters.
            param.Size = 20;
            param.Direction = ParameterDirection.Output;
            dbCommand.Parameters.Add(param);

            param = new SqlParameter();
            param.ParameterName = "@feesCount";
            param.SqlDbType = SqlDbType.Int;
            param.Direction = ParameterDirection.Output;
            dbCommand.Parameters.Add(param);

            param = new SqlParameter();
            param.ParameterName = "@feesTotal";
            param.SqlDbType = SqlDbType.Decimal;
            // The fee total is read with scale 5, so up to five decimal places survive the round
            // trip.
            param.Scale = 5;
            param.Direction = ParameterDirection.Output;
            dbCommand.Parameters.Add(param);

            // The scalar result is ignored. Output values are only available after the command has
            // run, which is why they are read afterwards.
            BaseDataAccess.SQLExecuteScalarOrNull(db, dbCommand);

            // Each output is passed through Converter, so a DBNull left by the procedure becomes
            // whatever Converter returns for null.
            tasksCount = Converter.ToInt(dbCommand.Parameters["@tasksCount"].Value);
            tasksTimeTotal = Converter.ToStr(dbCommand.Parameters["@tasksTimeTotal"].Value);
            feesCount = Converter.ToInt(dbCommand.Parameters["@feesCount"].Value);
            feesTotal = Converter.ToDecimal(dbCommand.Parameters["@feesTotal"].Value);
        }

        public static void GetFeeIDCurrency(int honorarioID,
            out int FeeIDCurrency, out decimal FeeCurrencyExchangeRate)
        {
            // Convenience form on _dbOBROTRA.
            GetFeeIDCurrency(_dbOBROTRA,
                honorarioID,
                out FeeIDCurrency,
                out FeeCurrencyExchangeRate);
        }

        public static void GetFeeIDCurrency(Database db, int honorarioID,
            out int FeeIDCurrency, out decimal FeeCurrencyExchangeRate)
        {
            // Reads a fee's currency ID and exchange rate as output parameters of
            // spFeeGetIDCurrency, using SqlParameter as TasksFeesInfoGet does.
            DbCommand dbCommand = db.GetStoredProcCommand("spFeeGetIDCurrency");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@FeeID", honorarioID);

            SqlParameter param;

            param = new SqlParameter();
            param.ParameterName = "@FeeIDCurrency";
            param.SqlDbType = SqlDbType.Int;
            param.Direction = ParameterDirection.Output;
            dbCommand.Parameters.Add(param);

            param = new SqlParameter();
            param.ParameterName = "@FeeCurrencyExchangeRate";
            param.SqlDbType = SqlDbType.Decimal;
            // Scale 5 keeps exchange rates such as 1.08542 intact.
            param.Scale = 5;
            param.Direction = ParameterDirection.Output;
            dbCommand.Parameters.Add(param);

            // Run as a non-query, since only the output parameters matter.
            BaseDataAccess.SQLExecuteNonQuery(db, dbCommand);

            FeeIDCurrency = Converter.ToInt(dbCommand.Parameters["@FeeIDCurrency"].Value);
            FeeCurrencyExchangeRate = Converter.ToDecimal(dbCommand.Parameters["@FeeCurrencyExchangeRate"].Value);
        }

        #region GetFeeFolderByIDFee

        public static IDataReader GetFeeFolderByIDFee(int honorarioID)
        {
            // The only public route to the private worker below, which uses _dbOBROTRA.
            return GetFeeFolderByIDFee(_dbOBROTRA, honorarioID);
        }

        private static IDataReader GetFeeFolderByIDFee(Database db, int honorarioID)
        {
            // Returns every KLFeeFolder link row of the fee. The ID is turned into text through
            // Converter.ToStr and appended to the SQL.
            DbCommand dbCommand = db.GetSqlStringCommand("SELECT * FROM [dbo].[KLFeeFolder] where [IDFee] = " + Converter.ToStr(honorarioID));

            return BaseDataAccess.SQLExecuteReader(db, dbCommand);
        }

        #endregion

        #region DeleteFeeFolder

        public static void DeleteFeeFolder(int honorarioID, string sFolderNotInClause)
        {
            // Convenience form on _dbOBROTRA with no transaction.
            DeleteFeeFolder(_dbOBROTRA,
                (DbTransaction)null,
                honorarioID,
                sFolderNotInClause);
        }

        public static void DeleteFeeFolder(Database db, DbTransaction trans, int honorarioID, string sFolderNotInClause)
        {
            // Passes the fee ID and a folder list string to spKLFeeFolderDeleteByFolder, which
            // removes the fee's folder links according to that list.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLFeeFolderDeleteByFolder");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDFee", honorarioID);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@FolderNotInClause", sFolderNotInClause);

            BaseDataAccess.SQLExecuteNonQuery(db, dbCommand, trans);
        }

        #endregion

        #region FeeHaveTasks

        public static int FeeHaveTasks(int idFee)
        {
            // Convenience form on _dbOBROTRA.
            return FeeHaveTasks(_dbOBROTRA, idFee);
        }

        public static int FeeHaveTasks(Database db, int idFee)
        {
            // Returns spFeeHaveTasks's scalar for the fee as an int. The outer Converter.ToInt
            // leaves an int value unchanged.
            DbCommand dbCommand = db.GetStoredProcCommand("spFeeHaveTasks");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDFee", idFee);

            return Converter.ToInt(BaseDataAccess.SQLExecuteScalar(db, dbCommand));
        }

        #endregion
    }
}
