/*
 * Reads and writes task records and the fee, expense and lawyer data around them, through the
 * Enterprise Library Database abstraction and the helpers inherited from BaseDataAccess. The
 * methods form two groups. The first works on the Tarefa and Honorario tables through
 * ConnectionManager's DBInstance. The second, in the HKL region, works on KL_ tables and stored
 * procedures through the _dbOBROTRA property. Nearly every operation comes as a pair: the short
 * overload picks the connection, passes a null transaction where one applies, and forwards to the
 * overload that takes a Database. SQL is built with StringBuilder, mixing inlined integers,
 * invariant-culture dates and decimals with named string parameters. The class keeps no state of
 * its own between calls.
 */
#region " Librarys "
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.WorkFlow;
using System.Text;
using System.Globalization;
using OBROTRA.Util;

#endregion

namespace OBROTRA.DataAccess.Tarefa
{
	/// <summary>
	/// Summary description for TarefaDataAccess
	/// </summary>
	public class TarefaDataAccess : BaseDataAccess
	{
		#region "Public Methods"

		/// <summary>
		/// Proposes the next TarefaID by reading the current maximum of the Tarefa table and adding
		/// one; for example, a maximum of 41 yields 42.
		/// </summary>
		public static int NextTarefaIDInKL(Database db)
		{
			// Any exception thrown by the lookup, including one raised while converting its
			// result, is swallowed and turned into 1.
			try
			{
				// The scalar helper runs the text on the given Database without a transaction, so
				// the value is read outside any transaction the caller may hold.
				return SQLExecuteScalar(db, " select MAX(tarefaid)+1 from Tarefa ");
			}
			catch { return 1; }
		}

		/// <summary>
		/// Convenience overload that uses the default connection from ConnectionManager and no
		/// transaction; the caller still supplies the TarefaID to store.
		/// </summary>
		public static int Insert(int clienteID,
			int dossierID,
			int processoID,
            int tarefaID,
			string sDescricao,
			DateTime dtEfectuarEm,
			string sEfectuarEmHora,
			DateTime dtEfectuarEmAte,
			string sEfectuarEmAteHora,
			DateTime dtLimite,
			string sLimiteHora,
			string sAvisa,
			int iDuracaoTempo,
			string sDuracaoTipo,
			int iDuracaoTempoF,
			string sDuracaoTipoF,
			string sResponsavel,
			string sSituacao,
			string sObservacoes,
			decimal dValorHora,
            DateTime dtConcluidaA
            )
		{
            // The null argument is the transaction, so the insert and the ID lookup run through
            // SQLExecuteScalar on their own.
            return Insert(
                ConnectionManager.GetInstance().DBInstance(),
                null,
                clienteID,
                dossierID,
                processoID,
                tarefaID,
                sDescricao,
                dtEfectuarEm,
                sEfectuarEmHora,
                dtEfectuarEmAte,
                sEfectuarEmAteHora,
                dtLimite,
                sLimiteHora,
                sAvisa,
                iDuracaoTempo,
                sDuracaoTipo,
                iDuracaoTempoF,
                sDuracaoTipoF,
                sResponsavel,
                sSituacao,
                sObservacoes,
                dValorHora,
                dtConcluidaA
            );
		}

		/// <summary>
		/// Sends one batch that works out the Avenca flag, inserts the Tarefa row with the caller's
		/// tarefaID and then returns the highest TarefaID in the table. The result equals the new
		/// row's ID only when the supplied tarefaID is the largest. For example, with an existing
		/// maximum of 41 and tarefaID 42 it returns 42, but with tarefaID 10 it still returns 41.
		/// </summary>
		public static int Insert(Database db,
            DbTransaction trans,
			int clienteID,
			int dossierID,
			int processoID,
            int tarefaID,
			string sDescricao,
			DateTime dtEfectuarEm,
			string sEfectuarEmHora,
			DateTime dtEfectuarEmAte,
			string sEfectuarEmAteHora,
			DateTime dtLimite,
			string sLimiteHora,
			string sAvisa,
			int iDuracaoTempo,
			string sDuracaoTipo,
			int iDuracaoTempoF,
			string sDuracaoTipoF,
			string sResponsavel,
			string sSituacao,
			string sObservacoes,
			decimal dValorHora,
            DateTime dtConcluidaA)
		{
			// The batch text is built in order, and every piece must keep its leading and trailing
			// spaces so that adjacent tokens do not run together.
			StringBuilder sql = new StringBuilder();

            // @avenca starts at 0 and stays 0 unless the dossier lookup below finds a match.
            sql.Append(" declare @avenca bit set @avenca = 0 ");
            // The flag becomes 1 when at least one service row exists for this client and dossier
            // pair; only existence matters, not how many services there are.
            sql.Append(" if exists (SELECT DossierAssociaServicos.ServicoID FROM DossierAssociaServicos ");
            sql.Append(" WHERE DossierAssociaServicos.ClienteID=");
            // Client and dossier IDs are integers, so they are written straight into the text
            // rather than passed as parameters.
            sql.Append(clienteID.ToString());
            sql.Append(" AND DossierAssociaServicos.DossierID=");
            sql.Append(dossierID.ToString());
            sql.Append(" ) set @avenca = 1 ");

            // The column order here must match the VALUES list item for item, since the statement
            // relies on position and not on names.
            sql.Append(" INSERT INTO Tarefa ");
            sql.Append(" ( ClienteID, DossierID, ProcessoID, TarefaID, DescricaoT, EfectuarEm, EfectuarHora, ");
            sql.Append(" EfectuarAteEm, EfectuarAteHora, Limite, LimiteHora, Avisa, DuracaoTempo, TipoDuracao, TempoF, ");
            // IncluiFactura, Apagado, ControlImpressao and Facturada have no matching method
            // arguments; the VALUES list fills each of them with a literal 0.
            sql.Append(" TipoDuracaoF, Responsavel, IncluiFactura, Situacao, Observacoes, ValorHora, Avenca, ConcluidaA, ");
			sql.Append(" Apagado, ControlImpressao, Facturada ) ");
			sql.Append(" VALUES ");
			sql.Append(" ( ");
            // The four key values are appended in the same order as the first four columns:
            // client, dossier, process, task.
            sql.Append(clienteID.ToString()); 
			sql.Append(" ,");
			sql.Append(dossierID.ToString());
			sql.Append(" ,");
            sql.Append(processoID.ToString()); 
			sql.Append(" ,");
            sql.Append(tarefaID.ToString()); 
			sql.Append(",'");
			// The description goes through DBUtils.ReplacePlica and is then wrapped in single
			// quotes by the surrounding appends.
			sql.Append(DBUtils.ReplacePlica(sDescricao));
			sql.Append("' , '");
			// Dates use the yyyy-MM-ddTHH:mm:ss pattern with the invariant culture, so the text
			// does not depend on the thread's culture and SQL Server reads it the same way under
			// any language setting.
			sql.Append(dtEfectuarEm.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
			// The hour strings, unlike the dates, are bound as parameters, so the text only holds
			// their placeholders.
			sql.Append("' , @EfectuarHora, '");
			sql.Append(dtEfectuarEmAte.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
			sql.Append("' , @EfectuarAteHora, '");
			// Limite is always written, even when the caller passes DateTime.MinValue; only
			// ConcluidaA maps that value to NULL.
			sql.Append(dtLimite.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
			sql.Append("' , @LimiteHora , @Avisa , ");
			// Both durations are inlined as integers; a zero or negative value is stored as given.
			sql.Append(iDuracaoTempo.ToString());
			sql.Append(" , @TipoDuracao ,");
			sql.Append(iDuracaoTempoF.ToString());
			// The literal 0 after @Responsavel fills the IncluiFactura column.
			sql.Append(" , @TipoDuracaoF , @Responsavel , 0, @Situacao ,'");
			// Observacoes goes through the same ReplacePlica treatment and quoting as the
			// description.
			sql.Append(DBUtils.ReplacePlica(sObservacoes));
			sql.Append("' ,");
			// The invariant culture keeps a dot as the decimal separator, so 12.5 is written as
			// 12.5 and not as 12,5 under a Portuguese culture.
			sql.Append(dValorHora.ToString(CultureInfo.InvariantCulture));
            // The @avenca value worked out at the top of the batch is reused here.
            sql.Append(" , @avenca , ");
            // DateTime.MinValue stands for no completion date and becomes SQL NULL; any later
            // value is written in the same ISO pattern as the other dates.
            if (dtConcluidaA > DateTime.MinValue)
            {
                sql.Append(" '");
                sql.Append(dtConcluidaA.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
                sql.Append("' ");
            }
            else
            {
                sql.Append(" null ");
            }
			// These three zeros fill Apagado, ControlImpressao and Facturada, so every new task
			// starts in that state.
			sql.Append(", 0, 0, 0 ) ");
            // The trailing SELECT supplies the scalar that the method returns; isnull inside MAX
            // means rows with a NULL TarefaID count as 0.
            sql.Append(" select max(isnull(tarefaid,0)) as TarefaID from Tarefa");
			// The parameters are added after the text is complete; each @ name must match a
			// placeholder written above.
			DbCommand cmd = db.GetSqlStringCommand(sql.ToString());
			// A null string is replaced by an empty one, so these columns receive an empty string
			// instead of NULL.
			db.AddInParameter(cmd, "@EfectuarHora", DbType.String, sEfectuarEmHora ?? string.Empty);
			db.AddInParameter(cmd, "@EfectuarAteHora", DbType.String, sEfectuarEmAteHora ?? string.Empty);
			db.AddInParameter(cmd, "@LimiteHora", DbType.String, sLimiteHora ?? string.Empty);
			// Avisa gets special handling: an empty string becomes "N", null becomes an empty
			// string (null is not equal to the empty string, and ?? then replaces it), and any
			// other value, such as "S", is kept.
			db.AddInParameter(cmd, "@Avisa", DbType.String, sAvisa != string.Empty ? sAvisa ?? string.Empty : "N");
			db.AddInParameter(cmd, "@TipoDuracao", DbType.String, sDuracaoTipo ?? string.Empty);
			db.AddInParameter(cmd, "@TipoDuracaoF", DbType.String, sDuracaoTipoF ?? string.Empty);
			db.AddInParameter(cmd, "@Responsavel", DbType.String, sResponsavel ?? string.Empty);
			db.AddInParameter(cmd, "@Situacao", DbType.String, sSituacao ?? string.Empty);
			// With a transaction the command runs through the Database's ExecuteScalar overload
			// and the result is converted with Convert.ToInt32; without one it goes through the
			// class helper.
			if (trans != null)
				return Convert.ToInt32(db.ExecuteScalar(cmd, trans));
			else
				return SQLExecuteScalar(db, cmd);
		}

        /// <summary>
        /// Inserts a row into the Tarefa table using the caller's tarefaID. Unlike Insert, it does
        /// not look up dossier services and does not return an ID. The values and parameters follow
        /// the same rules as Insert.
        /// </summary>
        public static void InsertInKL(Database db, DbTransaction trans, int clienteID, int dossierID, int processoID, int tarefaID, string sDescricao,
            DateTime dtEfectuarEm, string sEfectuarEmHora, DateTime dtEfectuarEmAte, string sEfectuarEmAteHora, DateTime dtLimite, string sLimiteHora, 
            string sAvisa, int iDuracaoTempo, string sDuracaoTipo, int iDuracaoTempoF, string sDuracaoTipoF, string sResponsavel, string sSituacao, 
            string sObservacoes, decimal dValorHora, DateTime dtConcluidaA)
        {
            // The text matches Insert from the column list onward, except for the Avenca value and
            // the missing trailing SELECT.
            StringBuilder sql = new StringBuilder();
            sql.Append(" INSERT INTO Tarefa ");
            sql.Append(" ( ClienteID, DossierID, ProcessoID, TarefaID, DescricaoT, EfectuarEm, EfectuarHora, ");
            sql.Append(" EfectuarAteEm, EfectuarAteHora, Limite, LimiteHora, Avisa, DuracaoTempo, TipoDuracao, TempoF, ");
            sql.Append(" TipoDuracaoF, Responsavel, IncluiFactura, Situacao, Observacoes, ValorHora, Avenca, ConcluidaA, ");
            sql.Append(" Apagado, ControlImpressao, Facturada ) ");
            sql.Append(" VALUES ");
            sql.Append(" ( ");
            sql.Append(clienteID.ToString());
            sql.Append(" ,");
            sql.Append(dossierID.ToString());
            sql.Append(" ,");
            sql.Append(processoID.ToString());
            sql.Append(" ,");
            sql.Append(tarefaID.ToString());
            sql.Append(",'");
            sql.Append(DBUtils.ReplacePlica(sDescricao));
            sql.Append("' , '");
            sql.Append(dtEfectuarEm.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
            sql.Append("' , @EfectuarHora, '");
            sql.Append(dtEfectuarEmAte.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
            sql.Append("' , @EfectuarAteHora, '");
            sql.Append(dtLimite.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
            sql.Append("' , @LimiteHora , @Avisa , ");
            sql.Append(iDuracaoTempo.ToString());
            sql.Append(" , @TipoDuracao ,");
            sql.Append(iDuracaoTempoF.ToString());
            sql.Append(" , @TipoDuracaoF , @Responsavel , 0, @Situacao ,'");
            sql.Append(DBUtils.ReplacePlica(sObservacoes));
            sql.Append("' ,");
            sql.Append(dValorHora.ToString(CultureInfo.InvariantCulture));
            // Avenca is the literal 0 here, whatever services the dossier has.
            sql.Append(" , 0, ");
            // DateTime.MinValue again stands for no completion date and produces SQL NULL.
            if (dtConcluidaA > DateTime.MinValue)
            {
                sql.Append(" '");
                sql.Append(dtConcluidaA.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
                sql.Append("' ");
            }
            else
            {
                sql.Append(" null ");
            }
            // Apagado, ControlImpressao and Facturada all start at 0.
            sql.Append(", 0, 0, 0 ) ");
            DbCommand cmd = db.GetSqlStringCommand(sql.ToString());
            db.AddInParameter(cmd, "@EfectuarHora", DbType.String, sEfectuarEmHora ?? string.Empty);
            db.AddInParameter(cmd, "@EfectuarAteHora", DbType.String, sEfectuarEmAteHora ?? string.Empty);
            db.AddInParameter(cmd, "@LimiteHora", DbType.String, sLimiteHora ?? string.Empty);
            // The same rule as in Insert: an empty Avisa becomes "N" and a null one becomes an
            // empty string.
            db.AddInParameter(cmd, "@Avisa", DbType.String, sAvisa != string.Empty ? sAvisa ?? string.Empty : "N");
            db.AddInParameter(cmd, "@TipoDuracao", DbType.String, sDuracaoTipo ?? string.Empty);
            db.AddInParameter(cmd, "@TipoDuracaoF", DbType.String, sDuracaoTipoF ?? string.Empty);
            db.AddInParameter(cmd, "@Responsavel", DbType.String, sResponsavel ?? string.Empty);
            db.AddInParameter(cmd, "@Situacao", DbType.String, sSituacao ?? string.Empty);
            // The transaction argument is handed straight to the helper.
            SQLExecuteNonQuery(db, cmd, trans);
        }

		/// <summary>
		/// Convenience overload for the partial update: default connection, no transaction.
		/// </summary>
		public static void Update(
			int tarefaID,
			DateTime dtEfectuarEm,
			string sEfectuarEmHora,
			DateTime dtEfectuarEmAte,
			string sEfectuarEmAteHora,
			DateTime dtLimite,
			string sLimiteHora,
			DateTime dtConcluidaA,
			int iDuracaoTempo,
			string sDuracaoTipo,
			int iDuracaoTempoF,
			string sDuracaoTipoF,
			string sResponsavel,
			string sSituacao,
			string sObservacoes,
			decimal dValorHora,
			DateTime dtDataFacturada,
			int incluidaNaFactura)
		{
			// Forwards every argument unchanged, with a null transaction in second position.
			Update(
				ConnectionManager.GetInstance().DBInstance(),
				null,
				tarefaID,
				dtEfectuarEm,
				sEfectuarEmHora,
				dtEfectuarEmAte,
				sEfectuarEmAteHora,
				dtLimite,
				sLimiteHora,
				dtConcluidaA,
				iDuracaoTempo,
				sDuracaoTipo,
				iDuracaoTempoF,
				sDuracaoTipoF,
				sResponsavel,
				sSituacao,
				sObservacoes,
				dValorHora,
				dtDataFacturada,
				incluidaNaFactura);
		}

		/// <summary>
		/// Builds an UPDATE that sets only the columns whose arguments carry a value.
		/// DateTime.MinValue, an empty string, or zero or less for numbers all mean "leave
		/// unchanged". A column therefore cannot be cleared or set to zero through this method. The
		/// string arguments must not be null, because their Length is read.
		/// </summary>
		public static void Update(
			Database db,
			DbTransaction trans,
			int tarefaID,
			DateTime dtEfectuarEm,
			string sEfectuarEmHora,
			DateTime dtEfectuarEmAte,
			string sEfectuarEmAteHora,
			DateTime dtLimite,
			string sLimiteHora,
			DateTime dtConcluidaA,
			int iDuracaoTempo,
			string sDuracaoTipo,
			int iDuracaoTempoF,
			string sDuracaoTipoF,
			string sResponsavel,
			string sSituacao,
			string sObservacoes,
			decimal dValorHora,
			DateTime dtDataFacturada,
			int incluidaNaFactura)
		{
			// The text grows one "column=value , " fragment at a time, so every fragment ends with
			// ", " and the last one is trimmed below.
			StringBuilder sql = new StringBuilder();

			sql.Append(" Update Tarefa Set ");
			// Dates are inlined in the ISO pattern only when later than DateTime.MinValue.
			if (dtEfectuarEm > DateTime.MinValue)
			{
				sql.Append(" EfectuarEm='");
				sql.Append(dtEfectuarEm.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
				sql.Append("' , ");
			}
			// A null sEfectuarEmHora throws here; an empty one just leaves the column out.
			if (sEfectuarEmHora.Length > 0)
			{
				// The placeholder is named @EfectuarEmHora, unlike @EfectuarHora in the inserts;
				// the parameter added below uses the same name.
				sql.Append(" EfectuarHora=@EfectuarEmHora , ");
			}
			if (dtEfectuarEmAte > DateTime.MinValue)
			{
				sql.Append(" EfectuarAteEm='");
				sql.Append(dtEfectuarEmAte.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
				sql.Append("' , ");
			}
			if (sEfectuarEmAteHora.Length > 0)
			{
				sql.Append(" EfectuarAteHora=@EfectuarEmAteHora , ");
			}
			if (dtLimite > DateTime.MinValue)
			{
				sql.Append(" Limite='");
				sql.Append(dtLimite.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
				sql.Append("' , ");
			}
			if (sLimiteHora.Length > 0)
			{
				sql.Append(" LimiteHora=@LimiteHora , ");
			}
			// ConcluidaA can be set but never cleared here, since DateTime.MinValue skips it
			// instead of writing NULL.
			if (dtConcluidaA > DateTime.MinValue)
			{
				sql.Append(" ConcluidaA='");
				sql.Append(dtConcluidaA.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
				sql.Append("' , ");
			}
			if (sDuracaoTipo.Length > 0)
			{
				sql.Append(" TipoDuracao=@TipoDuracao , ");
			}
			// Durations are written only when positive; passing 0 leaves the stored value as it
			// is.
			if (iDuracaoTempo > 0)
			{
				sql.Append(" DuracaoTempo=");
				sql.Append(iDuracaoTempo.ToString());
				sql.Append(" , ");
			}
			if (iDuracaoTempoF > 0)
			{
				sql.Append(" TempoF=");
				sql.Append(iDuracaoTempoF.ToString());
				sql.Append(" , ");
			}
			if (sDuracaoTipoF.Length > 0)
			{
				sql.Append(" TipoDuracaoF=@TipoDuracaoF , ");
			}

			if (sResponsavel.Length > 0)
			{
				sql.Append(" Responsavel=@Responsavel , ");
			}
			if (sSituacao.Length > 0)
			{
				sql.Append(" Situacao=@Situacao , ");
			}
			// Observacoes is inlined through ReplacePlica like the inserts, instead of being bound
			// as a parameter.
			if (sObservacoes.Length > 0)
			{
				sql.Append(" Observacoes='");
				sql.Append(DBUtils.ReplacePlica(sObservacoes));
				sql.Append("' , ");
			}
			// A rate of zero or less is ignored, so the hourly rate cannot be reset to 0 through
			// this method.
			if (dValorHora > 0)
			{
				sql.Append(" ValorHora=");
				sql.Append(dValorHora.ToString(CultureInfo.InvariantCulture));
				sql.Append(" , ");
			}
			// The invoice number and the invoice date are written together, and only when both are
			// present; if either is missing, neither column changes.
			if (dtDataFacturada > DateTime.MinValue && incluidaNaFactura > 0)
			{
				sql.Append(" IncluidaNaFactura=");
				sql.Append(incluidaNaFactura.ToString());
				sql.Append(" , DataFacturada='");
				sql.Append(dtDataFacturada.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
				sql.Append("' , ");
			}

			// A trailing ", " means at least one column was added, so the last two characters are
			// cut. Otherwise the text still ends with "Set " and the method returns without
			// touching the database. For example, only sSituacao = "X" gives "Update Tarefa Set
			// Situacao=@Situacao" before the WHERE.
			if (sql.ToString().EndsWith(", "))
				sql.Remove(sql.Length - 2, 2);
			else
				return;

			// The row is chosen by TarefaID alone.
			sql.Append(" where TarefaID=");
			sql.Append(tarefaID.ToString());

			// All seven string parameters are added whether or not their placeholders made it into
			// the text, and they are not null-coalesced as in the inserts.
			DbCommand cmd = db.GetSqlStringCommand(sql.ToString());
			db.AddInParameter(cmd, "@EfectuarEmHora", DbType.String, sEfectuarEmHora);
			db.AddInParameter(cmd, "@EfectuarEmAteHora", DbType.String, sEfectuarEmAteHora);
			db.AddInParameter(cmd, "@LimiteHora", DbType.String, sLimiteHora);
			db.AddInParameter(cmd, "@TipoDuracao", DbType.String, sDuracaoTipo);
			db.AddInParameter(cmd, "@TipoDuracaoF", DbType.String, sDuracaoTipoF);
			db.AddInParameter(cmd, "@Responsavel", DbType.String, sResponsavel);
			db.AddInParameter(cmd, "@Situacao", DbType.String, sSituacao);

			// Runs as a non-query under the caller's transaction, or none when the convenience
			// overload was used.
			SQLExecuteNonQuery(db, cmd, trans);
		}

		/// <summary>
		/// Selects the tasks filtered by client, dossier and process.
		/// </summary>
		public static DataSet SelectByContext(int clienteID, int dossierID, int processoID)
		{
			// Uses the default connection from ConnectionManager.
			return SelectByContext(ConnectionManager.GetInstance().DBInstance(), clienteID, dossierID, processoID);
		}

		/// <summary>
		/// Each ID filter is added only when it is positive, so passing 0 for all three returns
		/// every Tarefa row. For example, clienteID 5 with the others 0 yields "where  clienteID =
		/// 5 " after trimming.
		/// </summary>
		public static DataSet SelectByContext(Database db, int clienteID, int dossierID, int processoID)
		{
			StringBuilder sql = new StringBuilder();

			sql.Append("SELECT ClienteID, DossierID, ProcessoID, TarefaID, ");
			sql.Append("DescricaoT, EfectuarEm, DuracaoTempo, TipoDuracao, Responsavel, Situacao, ");
			sql.Append("TempoF, TipoDuracaoF, Categoria, IncluidaNaFactura ");
			sql.Append("FROM Tarefa ");
			sql.Append("where ");

			// Every filter appends a trailing "and " so that the next filter can follow directly.
			if (clienteID > 0)
			{
				sql.Append(" clienteID = ");
				sql.Append(clienteID.ToString());
				sql.Append(" and ");
			}

			if (dossierID > 0)
			{
				sql.Append(" dossierID = ");
				sql.Append(dossierID.ToString());
				sql.Append(" and ");
			}

			if (processoID > 0)
			{
				sql.Append(" processoID = ");
				sql.Append(processoID.ToString());
				sql.Append(" and ");
			}

			// Removes the dangling "and " left by the last filter that was added.
			if (sql.ToString().EndsWith("and "))
				sql.Remove(sql.Length - 4, 4);

			// When no filter was added, the bare "where " is removed as well, so the query has no
			// WHERE clause.
			if (sql.ToString().EndsWith("where "))
				sql.Remove(sql.Length - 6, 6);

			// The result is a fresh DataSet built by the helper from the final text.
			return SQLExecuteDataSet(db, sql.ToString());
		}

		/// <summary>
		/// Uses the default connection and returns the reader from the Database overload.
		/// </summary>
		public static IDataReader Get(int tarefaID)
		{
			return Get(ConnectionManager.GetInstance().DBInstance(), tarefaID);
		}

		/// <summary>
		/// Returns the row for one TarefaID as a data reader. The column list adds DataFacturada to
		/// the columns returned by SelectByContext.
		/// </summary>
		public static IDataReader Get(Database db, int tarefaID)
		{
			StringBuilder sql = new StringBuilder();

			sql.Append("SELECT ClienteID, DossierID, ProcessoID, TarefaID, ");
			sql.Append("DescricaoT, EfectuarEm, DuracaoTempo, TipoDuracao, Responsavel, Situacao, ");
			sql.Append("TempoF, TipoDuracaoF, Categoria, DataFacturada, IncluidaNaFactura ");
			sql.Append("FROM Tarefa ");
			sql.Append("where tarefaID = ");
			// The ID is inlined as an integer; a missing ID yields a reader with no rows.
			sql.Append(tarefaID.ToString());

			return SQLExecuteReader(db, sql.ToString());
		}

		/// <summary>
		/// Uses the default connection.
		/// </summary>
		public static IDataReader GetFacturacao(int tarefaID)
		{
			return GetFacturacao(ConnectionManager.GetInstance().DBInstance(), tarefaID);
		}

		/// <summary>
		/// Reads only the keys and the two invoicing columns of one task, for callers that need the
		/// invoicing state without the rest of the row.
		/// </summary>
		public static IDataReader GetFacturacao(Database db, int tarefaID)
		{
			StringBuilder sql = new StringBuilder();

			sql.Append("SELECT ClienteID, DossierID, ProcessoID, TarefaID, ");
			sql.Append("DataFacturada, IncluidaNaFactura ");
			sql.Append("FROM Tarefa ");
			sql.Append("where tarefaID = ");
			sql.Append(tarefaID.ToString());

			return SQLExecuteReader(db, sql.ToString());
		}

		/// <summary>
		/// Uses the default connection with no transaction.
		/// </summary>
		public static void RemoveTarefaHonorario(string sTarefasInClause)
		{
            RemoveTarefaHonorario(ConnectionManager.GetInstance().DBInstance(), null, sTarefasInClause);
		}

        /// <summary>
        /// Undoes fee processing for a set of tasks in one batch. It resets the task's invoicing
        /// columns and then deletes the matching Honorario and DossieControlaHonorarios rows.
        /// sTarefasInClause is placed right after IN, so it must include its parentheses, for
        /// example "(12,15)".
        /// </summary>
        public static void RemoveTarefaHonorario(Database db, DbTransaction trans, string sTarefasInClause)
		{
			StringBuilder sql = new StringBuilder();
            // Facturada goes back to 0 and the invoice number and date to NULL before the linked
            // rows are deleted.
            sql.Append(" UPDATE Tarefa SET Facturada = 0 , IncluidaNaFactura = null, ");
            sql.Append(" DataFacturada = null WHERE TarefaID in " );
            sql.Append(sTarefasInClause);
            // The same list is reused for both deletes, so all three statements act on the same
            // tasks.
            sql.Append(" Delete Honorario WHERE TarefaID in ");
            sql.Append(sTarefasInClause);
            sql.Append(" Delete DossieControlaHonorarios WHERE TarefaID in ");
            sql.Append(sTarefasInClause);

            // The helper overload with a transaction takes it before the SQL text, while the one
            // without it takes only the text.
            if (trans != null)
                SQLExecuteNonQuery(db, trans, sql.ToString());
            else
                SQLExecuteNonQuery(db, sql.ToString());
		}
        
        /// <summary>
        /// Uses the default connection with no transaction.
        /// </summary>
        public static void ResetTarefaHonorario(string sTarefasInClause)
        {
            ResetTarefaHonorario(ConnectionManager.GetInstance().DBInstance(), null, sTarefasInClause);
        }

        /// <summary>
        /// Runs only the invoicing reset from RemoveTarefaHonorario; the Honorario and
        /// DossieControlaHonorarios rows for the tasks are kept.
        /// </summary>
        public static void ResetTarefaHonorario(Database db, DbTransaction trans, string sTarefasInClause)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(" UPDATE Tarefa SET Facturada = 0 , IncluidaNaFactura = null, ");
            sql.Append(" DataFacturada = null WHERE TarefaID in ");
            // The list must again be a parenthesised SQL list, as with RemoveTarefaHonorario.
            sql.Append(sTarefasInClause);
            
            if (trans != null)
                SQLExecuteNonQuery(db, trans, sql.ToString());
            else
                SQLExecuteNonQuery(db, sql.ToString());
        }

        /// <summary>
        /// Uses the default connection and loads the result into the caller's DataSet under the
        /// given table name.
        /// </summary>
        public static void SelectByContext(DataSet ds, string sTableName, int clienteID, string inClauseDossierID, int processoID, int honorarioID)
        {
            SelectByContext(ConnectionManager.GetInstance().DBInstance(), ds, sTableName, clienteID, inClauseDossierID, processoID, honorarioID);
        }
		/// <summary>
		/// Loads the tasks that can still be attached to a fee into ds.sTableName, with hours and
		/// amounts computed in SQL. The batch first runs two DELETE statements, so calling this
		/// read also changes the Honorario and DossieControlaHonorarios tables.
		/// </summary>
		public static void SelectByContext(Database db, DataSet ds, string sTableName, int clienteID, string inClauseDossierID, int processoID, int honorarioID)
		{
			StringBuilder sql = new StringBuilder();

            // Honorario rows flagged Apagado = 1 are purged first.
            sql.Append(" Delete Honorario where Apagado = 1 ");

            // Then control rows whose Honorario no longer exists are removed. Running this after
            // the first delete also catches control rows orphaned by it.
            sql.Append(" Delete dossiecontrolahonorarios where controlaid in (  ");
            sql.Append(" select controlaid from dossiecontrolahonorarios as dch ");
            sql.Append(" left join honorario as h on h.honorarioID = dch.honorarioid ");
            sql.Append(" where h.honorarioID is null) ");

            sql.Append(" SELECT ta.TarefaID, ta.ClienteID, ta.DossierID, ta.ProcessoID, ");
            sql.Append("ta.DescricaoT, ta.EfectuarEm, ta.DuracaoTempo, ta.TipoDuracao, ta.Responsavel, ta.Situacao, ");
            // Missing TempoF reads as 0, a missing TipoDuracaoF as 'minutos', and a missing
            // ValorHora as 0 in the output columns.
            sql.Append(" isnull(ta.TempoF,0) as TempoF, isnull(ta.TipoDuracaoF,'minutos') as TipoDuracaoF, ta.Categoria, ta.IncluidaNaFactura, IsNull(ta.ValorHora,0) as ValorHora, ");
            // TempoHoras turns the billable time into hours: 'minutos' divides by 60 (90 becomes
            // 1.500000), 'horas' passes through, and any other unit gives 0. The CASE tests the
            // raw column, so a NULL unit falls to 0 even though it is shown as 'minutos'.
            sql.Append(" case when ta.TipoDuracaoF = 'minutos' then cast(cast(ta.TempoF as decimal(8,4))/60 as decimal(8,6)) ");
            sql.Append(" when ta.TipoDuracaoF = 'horas' then ta.TempoF ");
            sql.Append(" else 0 end as TempoHoras, ");
            // Total is TempoHoras times ValorHora rounded to two decimals; for example, 90 minutes
            // at 40 gives 1.5 × 40 = 60.00. A NULL rate gives 0.
            sql.Append(" case when ta.ValorHora is null then 0 ");
            sql.Append(" when ta.TipoDuracaoF = 'minutos' then cast(cast(cast(ta.TempoF as decimal(8,4))/60 as decimal(8,6)) * ta.ValorHora as decimal(8,2)) ");
            sql.Append(" when ta.TipoDuracaoF = 'horas' then cast(ta.TempoF * ta.ValorHora as decimal(8,2))");
            sql.Append(" else 0 end as Total, ");
            // DuracaoHoras and ValorTarefa below repeat the same conversion for DuracaoTempo and
            // TipoDuracao.
            sql.Append(" case when ta.TipoDuracao = 'minutos' then cast(cast(ta.DuracaoTempo as decimal(8,4))/60 as decimal(8,6)) ");
            sql.Append(" when ta.TipoDuracao = 'horas' then ta.DuracaoTempo ");
            sql.Append(" else 0 end as DuracaoHoras, ");
            sql.Append(" case when ta.ValorHora is null then 0 ");
            sql.Append(" when ta.TipoDuracao = 'minutos' then cast(cast(cast(ta.DuracaoTempo as decimal(8,4))/60 as decimal(8,6)) * ta.ValorHora as decimal(8,2)) ");
            sql.Append(" when ta.TipoDuracao = 'horas' then cast(ta.DuracaoTempo * ta.ValorHora as decimal(8,2))");
            sql.Append(" else 0 end as ValorTarefa, ");
            // Builds a display label such as "42 - description" from the ID and the description.
            sql.Append("cast(ta.TarefaID as varchar) + ' - ' + ta.DescricaoT as Descricao, ");
            sql.Append("dch.HonorarioID ");
			sql.Append("FROM Tarefa ta ");
            // Both joins are LEFT joins, so a task linked to several control or fee rows appears
            // once per matching combination.
            sql.Append("Left Join DossieControlaHonorarios dch ON dch.TarefaID = ta.TarefaID ");
            sql.Append("Left Join Honorario h ON h.TarefaID = ta.TarefaID ");
			// Only non-deleted tasks with a positive billable time are candidates.
			sql.Append("where ta.Apagado = 0 and ta.TempoF > 0 and ");
            // A task qualifies when it has no control row and no Honorario row, that is, it is not
            // yet tied to any fee.
            sql.Append(" ( ( dch.HonorarioID is null and ( h.HonorarioID is null ");
            sql.Append(" ) )  ");
            // With a positive honorarioID, tasks whose control row points (through TarefaPaiID) at
            // that fee's own task are also accepted, so editing a fee still lists its current
            // tasks.
            if (honorarioID > 0)
            {
                // The subquery must yield at most one TarefaID for the given honorarioID.
                sql.Append(" or ( dch.TarefaPaiID = (Select TarefaID from honorario where honorarioid =" );
                sql.Append( honorarioID.ToString() );
                sql.Append(" ) ) ");
            }
            // Closes the eligibility group and always adds "and ", so the trailing-"and" trim
            // below always runs at least once.
            sql.Append(" ) and ");
			if (clienteID > 0)
			{
				sql.Append(" ta.clienteID = ");
				sql.Append(clienteID.ToString());
				sql.Append(" and ");
			}

            // The dossier list is expected to end with a comma, for example "3,7,", which the
            // Substring trims to give "IN(3,7)". A null list passes this test and then fails on
            // Substring.
            if (inClauseDossierID != "")
            {
                sql.Append(" ta.dossierID IN(");
                sql.Append(inClauseDossierID.Substring(0, inClauseDossierID.Length - 1));
                sql.Append(") ");
                sql.Append(" and ");
            }

			if (processoID > 0)
			{
				sql.Append(" ta.processoID = ");
				sql.Append(processoID.ToString());
				sql.Append(" and ");
			}
            
            // Removes the last "and "; because the eligibility group always adds one, there is no
            // "where"-only case to handle here.
            if (sql.ToString().EndsWith("and "))
            {
                  sql.Remove(sql.Length - 4, 4);
            }

            //FAZ O load do dataSet

            SQLLoadDataSet(db, sql.ToString(), ds, sTableName);
		}
    
		/// <summary>
		/// Uses the default connection and loads into the caller's DataSet.
		/// </summary>
		public static void SelectValorHoraDossierAdvogado(DataSet ds, string sTableName, string sTarefasInClause, bool bValorHoraAdvogado)
		{
			SelectValorHoraDossierAdvogado(ConnectionManager.GetInstance().DBInstance(), ds, sTableName, sTarefasInClause, bValorHoraAdvogado);
		}
		/// <summary>
		/// Returns one row for each client, dossier and lawyer among the given tasks, with the
		/// hourly rate to use and whether a dossier-specific rate exists. sTarefasInClause must be
		/// a parenthesised list. Tasks are matched to lawyers by the Responsavel text equal to the
		/// lawyer's Nome.
		/// </summary>
		public static void SelectValorHoraDossierAdvogado(Database db, DataSet ds, string sTableName, string sTarefasInClause, bool bValorHoraAdvogado)
		{
			StringBuilder sql = new StringBuilder();

            sql.Append(" select distinct ta.ClienteID, ta.DossierID, ad.AdvogadoID, ad.Sigla, ad.Nome as Advogado, ");

            // The flag sets the order of preference. True takes the lawyer's own rate before the
            // dossier-specific one; false takes the dossier-specific rate first.
            if (bValorHoraAdvogado)
            {
                // The lawyer's rate is text that may use a comma as its decimal separator;
                // replacing it with a dot lets '35,50' cast to 35.50.
                sql.Append(" case when ad.ValorHora is not null then cast(replace(ad.ValorHora,',','.') as decimal(8,2)) ");
                sql.Append(" when dva.ValorHora is not null then cast(dva.ValorHora as decimal(8,2)) ");
            }
            else
            {
                sql.Append(" case when dva.ValorHora is not null then cast(dva.ValorHora as decimal(8,2)) ");
                sql.Append(" when ad.ValorHora is not null then cast(replace(ad.ValorHora,',','.') as decimal(8,2)) ");
            }

            // When neither rate exists, the rate is 0.00 instead of NULL.
            sql.Append(" else cast(0 as decimal(8,2)) end as ValorHora, ");

            // DossierAdvogadoExiste is 1 only when a row in DossierValorHoraAdvogados matched,
            // whichever rate was chosen.
            sql.Append(" case when dva.ValorHora is not null then cast(1 as bit) ");
            sql.Append(" else cast(0 as bit) end as DossierAdvogadoExiste ");
            // The inner DISTINCT reduces the tasks to distinct client, dossier and responsible
            // triples before joining, so many tasks by the same person give one row.
            sql.Append(" from (select distinct ClienteID, DossierID, Responsavel from tarefa where tarefaid in ");
            sql.Append(sTarefasInClause);
            sql.Append(") as ta ");
            sql.Append(" left join Advogados ad on ta.responsavel = ad.nome ");
            sql.Append(" left join DossierValorHoraAdvogados dva ");
            sql.Append(" on ta.ClienteID = dva.ClienteID and ta.DossierID = dva.DossierID ");
            sql.Append(" and ad.AdvogadoID = dva.AdvogadoID ");
            // Responsible names that match no lawyer are dropped by this filter, and the rows are
            // sorted by lawyer name.
            sql.Append(" where ad.AdvogadoID is not null order by ad.Nome ");

			SQLLoadDataSet(db, sql.ToString(), ds, sTableName);
		}

        /// <summary>
        /// Uses the default connection.
        /// </summary>
        public static int GetCategoriaIDByDescricao(string descricao)
        {
            return GetCategoriaIDByDescricao(ConnectionManager.GetInstance().DBInstance(), descricao);
        }
        
        /// <summary>
        /// Looks up a category ID by exact description, with the description bound as a parameter;
        /// null is sent as an empty string.
        /// </summary>
        public static int GetCategoriaIDByDescricao(Database db, string descricao)
        {
                DbCommand cmd = db.GetSqlStringCommand("Select top 1 CategoriaID from TarefasCategoria where Descricao = @Descricao");
                db.AddInParameter(cmd, "@Descricao", DbType.String, descricao ?? string.Empty);
                return SQLExecuteScalar(db, cmd);
        }

        #region "HKL"

        /// <summary>
        /// Resolves the connection for the HKL methods from ConnectionManager's DBKSIInstance on
        /// every access instead of caching it; every HKL convenience overload reads it.
        /// </summary>
        private static Database _dbOBROTRA
        {
            get
            {
                return ConnectionManager.GetInstance().DBKSIInstance();
            }
        }

        #region "spFeeGetDataByIDKLFee"

        /// <summary>
        /// Runs against the HKL connection.
        /// </summary>
        public static IDataReader GetInvoicing(int iIDKLFee)
        {
            return GetInvoicing(_dbOBROTRA, iIDKLFee);
        }

        /// <summary>
        /// Returns invoicing data for the first task attached to the given fee that has a document.
        /// IncluidaNaFactura is 1 when the document row is found in the document table of another
        /// database, and 0 when that row is missing. DataFacturada is that document's emission
        /// date.
        /// </summary>
        public static IDataReader GetInvoicing(Database db, int iIDKLFee)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("SELECT TOP 1 t.ClienteID, t.DossierID, t.IDKLFolder, t.ProcessoID, t.TarefaID, ");
            sql.Append("do.DataEmissao as DataFacturada, case when do.DocumentoID  is not null then 1 else 0 end IncluidaNaFactura ");
            sql.Append("FROM KL_Tarefa t ");
            sql.Append("LEFT JOIN fensatiaGest002.dbo.Doc_documento do on do.DocumentoID = t.IDDocumento ");
            // Tasks without IDDocumento are filtered out, so a fee whose tasks have no document
            // returns an empty reader.
            sql.Append("WHERE t.IDDocumento is not null and t.IDKLFee = ");
            sql.Append(iIDKLFee.ToString());

            return SQLExecuteReader(db, sql.ToString());
        }

        #endregion "spFeeGetDataByIDKLFee"

        #region "spTaskGetAllAvailableToFee"

        /// <summary>
        /// Uses the HKL connection and loads into the caller's DataSet.
        /// </summary>
        public static void SelectValorHoraDossierAdvogadoHKL(DataSet ds, string sTableName, string sTarefasInClause, bool bValorHoraAdvogado)
        {
            SelectValorHoraDossierAdvogadoHKL(_dbOBROTRA, ds, sTableName, sTarefasInClause, bValorHoraAdvogado);
        }
        /// <summary>
        /// Calls spFolderTeamGetCostByTaskInClause through SQL text: the task list is bound as a
        /// parameter and the flag is written as the literal 1 or 0. The result is loaded directly
        /// with the Database's LoadDataSet instead of the class helper.
        /// </summary>
        public static void SelectValorHoraDossierAdvogadoHKL(Database db, DataSet ds, string sTableName, string sTarefasInClause, bool bValorHoraAdvogado)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("execute spFolderTeamGetCostByTaskInClause @TarefasInClause, ");
            // The boolean is written into the text as a bit literal, since the rest of the call is
            // plain text.
            if (bValorHoraAdvogado)
            {
                sql.Append("1");
            }
            else
            {
                sql.Append("0");
            }

            DbCommand cmd = db.GetSqlStringCommand(sql.ToString());
            db.AddInParameter(cmd, "@TarefasInClause", DbType.String, sTarefasInClause ?? string.Empty);
            db.LoadDataSet(cmd, ds, sTableName);

        }

        #endregion "spTaskGetAllAvailableToFee"

        #region "spTaskDetailsGetAllByFolder"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static DataSet GetTasksDetailByIDKLFolder(int iIDKLFolder, string cultureKey)
        {
            return GetTasksDetailByIDKLFolder(_dbOBROTRA, iIDKLFolder, cultureKey);
        }

        /// <summary>
        /// Calls spTaskDetailsGetAllByFolder with the folder ID and the culture key and returns
        /// whatever result sets it produces.
        /// </summary>
        public static DataSet GetTasksDetailByIDKLFolder(Database db, int iIDKLFolder, string cultureKey)
        {
            DbCommand cmd = db.GetStoredProcCommand("spTaskDetailsGetAllByFolder");
            SPAddInParameter(db, cmd, "@IDKLFolder", iIDKLFolder);
            SPAddInParameter(db, cmd, "@CultureKey", cultureKey);

            return db.ExecuteDataSet(cmd);
        }

        #endregion "spTaskDetailsGetAllByFolder"

        #region "spTaskGetAllByFolder"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static DataSet GetTasksLaunchByIDKLFolder(int iIDKLFolder, int iDEntityLawyer, string sCultureKey)
        {
            return GetTasksLaunchByIDKLFolder(_dbOBROTRA, iIDKLFolder, iDEntityLawyer, sCultureKey);
        }

        /// <summary>
        /// Calls spTaskGetAllByFolder with the folder, the lawyer entity and the culture key.
        /// </summary>
        public static DataSet GetTasksLaunchByIDKLFolder(Database db, int iIDKLFolder, int iDEntityLawyer, string sCultureKey)
        {
            DbCommand cmd = db.GetStoredProcCommand("spTaskGetAllByFolder");
            SPAddInParameter(db, cmd, "@IDKLFolder", iIDKLFolder);
            SPAddInParameter(db, cmd, "@IDEntityLawyer", iDEntityLawyer);
            SPAddInParameter(db, cmd, "@CultureKey", sCultureKey);

            return db.ExecuteDataSet(cmd);
        }

        #endregion "spTaskGetAllByFolder"

        #region "spTaskGeAllByFolderGroupedByCase"

        /// <summary>
        /// Loads the tasks grouped by case and links the first two result tables with a
        /// DataRelation named DR_Task on IDKLCase. The procedure must return at least two tables
        /// that both have that column. The relation is created with its default constraints, so
        /// IDKLCase must be unique in the first table and each value in the second must exist in
        /// the first, or adding it throws.
        /// </summary>
        public static DataSet GetTasksLaunchByIDKLFolderGroupedByCase(int idKLFolder, string currentCultureKey)
        {
            DataSet ds = GetTasksLaunchByIDKLFolderGroupedByCase(_dbOBROTRA, idKLFolder, currentCultureKey);

            DataRelation dataRelation = new DataRelation("DR_Task", ds.Tables[0].Columns["IDKLCase"], ds.Tables[1].Columns["IDKLCase"]);
            ds.Relations.Add(dataRelation);

            return ds;
        }

        /// <summary>
        /// Returns the raw DataSet from spTaskGetAllByFolderGroupedByCase without the relation;
        /// only the convenience overload adds it.
        /// </summary>
        public static DataSet GetTasksLaunchByIDKLFolderGroupedByCase(Database db, int idKLFolder, string currentCultureKey)
        {
            DbCommand cmd = db.GetStoredProcCommand("spTaskGetAllByFolderGroupedByCase");
            SPAddInParameter(db, cmd, "@IDKLFolder", idKLFolder);
            SPAddInParameter(db, cmd, "@CultureKey", currentCultureKey);

            return db.ExecuteDataSet(cmd);
        }

        /// <summary>
        /// Same as the grouped-by-case variant, but the two tables are related on IDEntity, with
        /// the same uniqueness and presence requirements.
        /// </summary>
        public static DataSet GetTasksLaunchByIDKLFolderGroupedByCaseVersus(int idKLFolder, string currentCultureKey)
        {
            DataSet ds = GetTasksLaunchByIDKLFolderGroupedByCaseVersus(_dbOBROTRA, idKLFolder, currentCultureKey);

            DataRelation dataRelation = new DataRelation("DR_Task", ds.Tables[0].Columns["IDEntity"], ds.Tables[1].Columns["IDEntity"]);
            ds.Relations.Add(dataRelation);

            return ds;
        }

        /// <summary>
        /// Returns the raw DataSet from spTaskGetAllByFolderGroupedByCaseVersus without the
        /// relation.
        /// </summary>
        public static DataSet GetTasksLaunchByIDKLFolderGroupedByCaseVersus(Database db, int idKLFolder, string currentCultureKey)
        {
            DbCommand cmd = db.GetStoredProcCommand("spTaskGetAllByFolderGroupedByCaseVersus");
            SPAddInParameter(db, cmd, "@IDKLFolder", idKLFolder);
            SPAddInParameter(db, cmd, "@CultureKey", currentCultureKey);

            return db.ExecuteDataSet(cmd);
        }

        #endregion "spTaskGeAllByFolderGroupedByCase"

        #region "spTaskGetAllByCase"
        /// <summary>
        /// Uses the HKL connection; the culture key is typed as object and passed on as given.
        /// </summary>
        public static DataSet GetTasksLaunchByIDKLCase(int iIDKLCase, object currentCultureKey)
        {
            return GetTasksLaunchByIDKLCase(_dbOBROTRA, iIDKLCase, currentCultureKey);
        }

        /// <summary>
        /// Calls spTaskGetAllByCase with the case ID and the culture key.
        /// </summary>
        public static DataSet GetTasksLaunchByIDKLCase(Database db, int iIDKLCase, object currentCultureKey)
        {
            DbCommand cmd = db.GetStoredProcCommand("spTaskGetAllByCase");
            SPAddInParameter(db, cmd, "@IDKLCase", iIDKLCase);
            SPAddInParameter(db, cmd, "@CultureKey", currentCultureKey);

            return db.ExecuteDataSet(cmd);
        }

        #endregion "spTaskGetAllByCase"

        #region "spTaskGetByIDKLFolderToExpense"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static DataSet GetTasksByIDKLFolderToExpense(int iIDKLFolder, int iIDKLExpense, int idExpenseCategorySetup)
        {
            return GetTasksByIDKLFolderToExpense(_dbOBROTRA, iIDKLFolder, iIDKLExpense, idExpenseCategorySetup);
        }

        public static DataSet GetTasksByIDKLFolderToExpense(Database db, int iIDKLFolder, int iIDKLExpense,int idExpenseCategorySetup)
        {
            DbCommand cmd = db.GetStoredProcCommand("spTaskGetByIDKLFolderToExpense");
            SPAddInParameter(db, cmd, "@IDKLFolder", iIDKLFolder);
            SPAddInParameter(db, cmd, "@IDExpense", iIDKLExpense);
            SPAddInParameter(db, cmd, "@IDKLCategory", idExpenseCategorySetup);

            return db.ExecuteDataSet(cmd);
        }

        #endregion "spTaskGetByIDKLFolderToExpense"

        #region "spTaskGetByIDKLFolderToFee"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static DataSet GetTasksByIDKLFolderToFee(int iIDKLFolder, int iIDKLFee)
        {
            return GetTasksByIDKLFolderToFee(_dbOBROTRA, iIDKLFolder, iIDKLFee);
        }

        /// <summary>
        /// Runs spTaskGetByIDKLFolderToFee through SQL text, with the folder ID inlined as its only
        /// argument; iIDKLFee is not part of the text.
        /// </summary>
        public static DataSet GetTasksByIDKLFolderToFee(Database db, int iIDKLFolder, int iIDKLFee)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("EXECUTE spTaskGetByIDKLFolderToFee ");
            sql.Append(iIDKLFolder.ToString());

            return SQLExecuteDataSet(db, sql.ToString());
        }

        #endregion "spTaskGetByIDKLFolderToFee"

        #region "spTaskGetByID"
        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static IDataReader GetTaskByID(int iIDTask, int iIDUser, string sCultureKey)
        {
            return GetTaskByID(_dbOBROTRA, iIDTask, iIDUser, sCultureKey);
        }

        /// <summary>
        /// Calls spTaskGetByID with the task, the user and the culture key, and returns the result
        /// as a data reader.
        /// </summary>
        public static IDataReader GetTaskByID(Database db, int iIDTask, int iIDUser, string sCultureKey)
        {
            DbCommand cmd = db.GetStoredProcCommand("spTaskGetByID");
            SPAddInParameter(db, cmd, "@iIDTask", iIDTask);
            SPAddInParameter(db, cmd, "@iIDUser", iIDUser);
            SPAddInParameter(db, cmd, "@CultureKey", sCultureKey);

            return SQLExecuteReader(db, cmd) ;
        }
        
        #endregion "spTaskGetByID"

        #region "spTaskInsert"

        /// <summary>
        /// Convenience overload without a comment: it uses the HKL connection and passes null for
        /// the Comment argument of the full overload.
        /// </summary>
        public static int InsertTarefa(int ClienteID, int DossierID, int IDKLFolder, int ProcessoID, int IDKLCase, string DescricaoT, DateTime EfectuarEm,
                                       string EfectuarHora, DateTime EfectuarAteEm, string EfectuarAteHora, DateTime Limite, string LimiteHora, DateTime Aviso, string AvisoHora,
                                       string Avisa, string Documento, int DuracaoTempo, string TipoDuracao, string Responsavel, int ResponsavelID, bool IncluiFactura, string Observacoes, 
                                       string Situacao, DateTime? ConcluidaA, bool Apagado, int TipoAviso, string caminho_doc, int PrazoJudicial, string RefInterna, 
                                       bool ControlImpressao, string OutlID, int tempoF, string TipoDuracaoF, bool Facturada, string Local, decimal ValorHora, string Categoria, 
                                       int EntradaID, DateTime DataFacturada, int IncluidaNaFactura, bool Avenca, decimal Cobrado, int DocumentoID, int IDUser, int IDSituacao, 
                                       DateTime? ExpectedExecuteDate,int PrecarioID, bool GenerateFee, string expenses, string StartTime, string FinishTime, bool chargeTheClient, 
                                       string expensesToMarkAsBilled, OBROTRA.BusinessObjects.WorkFlow.objWObjectStatus oCaseState, int iRecordEntry, int IDDepartment, 
                                       int IDLanguage, string TitleTranslated, string NotesTranslated, int idKLTaskDiscountType, decimal writeDown, int IDCurrency, 
                                       decimal CurrencyExchangeRate, decimal CurrencyHourValue)
        {
            // The null among the arguments fills the Comment position, between oCaseState and
            // iRecordEntry.
            return InsertTarefa(_dbOBROTRA, ClienteID, DossierID, IDKLFolder, ProcessoID, IDKLCase, DescricaoT, EfectuarEm, EfectuarHora, EfectuarAteEm, EfectuarAteHora, Limite, LimiteHora, 
                                Aviso, AvisoHora, Avisa, Documento, DuracaoTempo, TipoDuracao, Responsavel, ResponsavelID, IncluiFactura, Observacoes, Situacao, ConcluidaA, Apagado, TipoAviso, 
                                caminho_doc, PrazoJudicial, RefInterna, ControlImpressao, OutlID, tempoF, TipoDuracaoF, Facturada, Local, ValorHora, Categoria, EntradaID, DataFacturada, IncluidaNaFactura,
                                Avenca, Cobrado, DocumentoID, IDUser, IDSituacao, ExpectedExecuteDate, PrecarioID, GenerateFee, expenses, StartTime, FinishTime, chargeTheClient, expensesToMarkAsBilled, oCaseState, null, iRecordEntry,
                                IDDepartment, IDLanguage, TitleTranslated, NotesTranslated, idKLTaskDiscountType, writeDown, IDCurrency, CurrencyExchangeRate, CurrencyHourValue);

        }

        /// <summary>
        /// Same as the previous overload but forwards the caller's comment.
        /// </summary>
        public static int InsertTarefa(int ClienteID, int DossierID, int IDKLFolder, int ProcessoID, int IDKLCase, string DescricaoT, DateTime EfectuarEm,
        string EfectuarHora, DateTime EfectuarAteEm, string EfectuarAteHora, DateTime Limite, string LimiteHora, DateTime Aviso, string AvisoHora,
        string Avisa, string Documento, int DuracaoTempo, string TipoDuracao, string Responsavel, int ResponsavelID, bool IncluiFactura, string Observacoes,
        string Situacao, DateTime? ConcluidaA, bool Apagado, int TipoAviso, string caminho_doc, int PrazoJudicial, string RefInterna,
        bool ControlImpressao, string OutlID, int tempoF, string TipoDuracaoF, bool Facturada, string Local, decimal ValorHora, string Categoria,
        int EntradaID, DateTime DataFacturada, int IncluidaNaFactura, bool Avenca, decimal Cobrado, int DocumentoID, int IDUser, int IDSituacao,
        DateTime? ExpectedExecuteDate, int PrecarioID, bool GenerateFee, string expenses, string StartTime, string FinishTime, bool chargeTheClient,
        string expensesToMarkAsBilled, OBROTRA.BusinessObjects.WorkFlow.objWObjectStatus oCaseState, string Coment, int iRecordEntry, int IDDepartment, int IDLanguage,
        string TitleTranslated, string NotesTranslated, int idKLTaskDiscountType, decimal writeDown, int IDCurrency, decimal CurrencyExchangeRate, decimal CurrencyHourValue)
        {
            return InsertTarefa(_dbOBROTRA, ClienteID, DossierID, IDKLFolder, ProcessoID, IDKLCase, DescricaoT, EfectuarEm, EfectuarHora, EfectuarAteEm, EfectuarAteHora, Limite, LimiteHora,
                                Aviso, AvisoHora, Avisa, Documento, DuracaoTempo, TipoDuracao, Responsavel, ResponsavelID, IncluiFactura, Observacoes, Situacao, ConcluidaA, Apagado, TipoAviso,
                                caminho_doc, PrazoJudicial, RefInterna, ControlImpressao, OutlID, tempoF, TipoDuracaoF, Facturada, Local, ValorHora, Categoria, EntradaID, DataFacturada, IncluidaNaFactura,
                                Avenca, Cobrado, DocumentoID, IDUser, IDSituacao, ExpectedExecuteDate, PrecarioID, GenerateFee, expenses, StartTime, FinishTime, chargeTheClient, expensesToMarkAsBilled, oCaseState, 
                                Coment, iRecordEntry, IDDepartment, IDLanguage, TitleTranslated, NotesTranslated, idKLTaskDiscountType, writeDown, IDCurrency, CurrencyExchangeRate, CurrencyHourValue);

        }

        /// <summary>
        /// Inserts a task through spTaskInsertWin32 and returns the scalar that the procedure
        /// selects, converted by SQLExecuteScalar. Each argument maps to one procedure parameter,
        /// except the conditional ones noted below. Argument order matters: the overloads above
        /// pass everything positionally.
        /// </summary>
        public static int InsertTarefa(Database db, int ClienteID, int DossierID, int IDKLFolder, int ProcessoID, int IDKLCase, string DescricaoT, DateTime EfectuarEm,
                                       string EfectuarHora, DateTime EfectuarAteEm, string EfectuarAteHora, DateTime Limite, string LimiteHora, DateTime Aviso, string AvisoHora,
                                       string Avisa, string Documento, int DuracaoTempo, string TipoDuracao, string Responsavel, int ResponsavelID, bool IncluiFactura, string Observacoes, 
                                       string Situacao, DateTime? ConcluidaA, bool Apagado, int TipoAviso, string caminho_doc, int PrazoJudicial, string RefInterna, 
                                       bool ControlImpressao, string OutlID, int tempoF, string TipoDuracaoF, bool Facturada, string Local, decimal ValorHora, string Categoria, 
                                       int EntradaID, DateTime DataFacturada, int IncluidaNaFactura, bool Avenca, decimal Cobrado, int DocumentoID, int IDUser, int IDSituacao, 
                                       DateTime? ExpectedExecuteDate, int PrecarioID, bool GenereateFee, string expenses, string StartTime, string FinishTime, bool chargeTheClient, 
                                       string expensesToMarkAsBilled, OBROTRA.BusinessObjects.WorkFlow.objWObjectStatus oCaseState, string Comment, int iRecordEntry, int IDDepartment, int IDLanguage, 
                                       string TitleTranslated, string NotesTranslated, int idKLTaskDiscountType, decimal writeDown, int IDCurrency, decimal CurrencyExchangeRate, decimal CurrencyHourValue)
        {
            // GetStoredProcCommand makes the parameters go by name, so the order in which they are
            // added does not matter to the procedure.
            DbCommand cmd = db.GetStoredProcCommand("spTaskInsertWin32");

            SPAddInParameter(db, cmd, "@ClienteID", ClienteID);
            SPAddInParameter(db, cmd, "@DossierID", DossierID);
            SPAddInParameter(db, cmd, "@ProcessoID", ProcessoID);
            SPAddInParameter(db, cmd, "@DescricaoT", DescricaoT);
            SPAddInParameter(db, cmd, "@EfectuarEm", EfectuarEm);
            SPAddInParameter(db, cmd, "@EfectuarHora", EfectuarHora);
            SPAddInParameter(db, cmd, "@EfectuarAteEm", EfectuarAteEm);
            SPAddInParameter(db, cmd, "@EfectuarAteHora", EfectuarAteHora);
            SPAddInParameter(db, cmd, "@Limite", Limite);
            SPAddInParameter(db, cmd, "@LimiteHora", LimiteHora);
            SPAddInParameter(db, cmd, "@Aviso", Aviso);
            SPAddInParameter(db, cmd, "@AvisoHora", AvisoHora);
            SPAddInParameter(db, cmd, "@Avisa", Avisa);
            SPAddInParameter(db, cmd, "@Documento", Documento);
            // A negative DuracaoTempo leaves the parameter out entirely, so the procedure's own
            // handling of a missing argument applies; zero and above are sent as Int32.
            if (DuracaoTempo >= 0)
            {
                db.AddInParameter(cmd, "@DuracaoTempo", DbType.Int32, DuracaoTempo);
            }
            SPAddInParameter(db, cmd, "@TipoDuracao", TipoDuracao);
            SPAddInParameter(db, cmd, "@Responsavel", Responsavel);
            SPAddInParameter(db, cmd, "@IncluiFactura", IncluiFactura);
            SPAddInParameter(db, cmd, "@Observacoes", Observacoes);            
            SPAddInParameter(db, cmd, "@ConcluidaA", ConcluidaA);
            SPAddInParameter(db, cmd, "@Apagado", Apagado);            
            SPAddInParameter(db, cmd, "@TipoAviso", TipoAviso);            
            // TempoF follows the same rule: negative means not sent.
            if (tempoF >= 0)
            {
                db.AddInParameter(cmd, "@TempoF", DbType.Int32, tempoF);
            }            
            SPAddInParameter(db, cmd, "@TipoDuracaoF", TipoDuracaoF);            
            // DataFacturada is sent as given, including DateTime.MinValue; how that is mapped
            // depends on SPAddInParameter.
            SPAddInParameter(db, cmd, "@DataFacturada", DataFacturada);
            SPAddInParameter(db, cmd, "@IncluidaNaFactura", IncluidaNaFactura);            
            SPAddInParameter(db, cmd, "@RefInterna", RefInterna);            
            SPAddInParameter(db, cmd, "@ControlImpressao", ControlImpressao);            
            SPAddInParameter(db, cmd, "@Facturada", Facturada);            
            SPAddInParameter(db, cmd, "@Local", Local);            
            SPAddInParameter(db, cmd, "@ValorHora", ValorHora);            
            SPAddInParameter(db, cmd, "@Categoria", Categoria);            
            SPAddInParameter(db, cmd, "@EntradaID", EntradaID);            
            SPAddInParameter(db, cmd, "@OutlID", OutlID);            
            SPAddInParameter(db, cmd, "@PrazoJudicial", PrazoJudicial);
            SPAddInParameter(db, cmd, "@caminho_doc", caminho_doc);
            SPAddInParameter(db, cmd, "@Avenca", Avenca);
            SPAddInParameter(db, cmd, "@Cobrado", Cobrado);
            SPAddInParameter(db, cmd, "@IDDocumento", DocumentoID);
            SPAddInParameter(db, cmd, "@IDKLFolder", IDKLFolder);
            SPAddInParameter(db, cmd, "@IDKLCase", IDKLCase);
            // The responsible lawyer's ID is sent under the name @AdvogadoID, while the name text
            // goes as @Responsavel.
            SPAddInParameter(db, cmd, "@AdvogadoID", ResponsavelID);            
            SPAddInParameter(db, cmd, "@IDUser", IDUser);
            // The same user ID fills both @IDUser and @CreatedByUser.
            SPAddInParameter(db, cmd, "@CreatedByUser", IDUser);
            SPAddInParameter(db, cmd, "@IDSituacao", IDSituacao);
            SPAddInParameter(db, cmd, "@ExpectedExecutionDate", ExpectedExecuteDate);
            SPAddInParameter(db, cmd, "@Situacao", Situacao);
            SPAddInParameter(db, cmd, "@PrecarioID", PrecarioID);
            // The argument spelled GenereateFee feeds the procedure's @GenerateFee parameter.
            SPAddInParameter(db, cmd, "@GenerateFee", GenereateFee);
            SPAddInParameter(db, cmd, "@InClauseExpenses", expenses);
            SPAddInParameter(db, cmd, "@StartTime", StartTime);
            SPAddInParameter(db, cmd, "@FinishTime", FinishTime);
            SPAddInParameter(db, cmd, "@ChargeTheClient", chargeTheClient);
            SPAddInParameter(db, cmd, "@expensesToMarkAsBilled", expensesToMarkAsBilled);
            // Case status, reason and status date are sent only when a status object is given;
            // otherwise none of the three parameters exists on the command.
            if (oCaseState != null)
            {
                SPAddInParameter(db, cmd, "@IDWCaseStatus", oCaseState.IDWObjectStatusType);
                SPAddInParameter(db, cmd, "@Reason", oCaseState.Reason);
                SPAddInParameter(db, cmd, "@StatusDate", oCaseState.StatusDate);
            }
            SPAddInParameter(db, cmd, "@Comment", Comment);
            SPAddInParameter(db, cmd, "@IDRecordEntry", iRecordEntry);
            SPAddInParameter(db, cmd, "@IDDepartment", IDDepartment);
            SPAddInParameter(db, cmd, "@IDLanguage", IDLanguage);
            SPAddInParameter(db, cmd, "@TitleTranslated", TitleTranslated);
            SPAddInParameter(db, cmd, "@NotesTranslated", NotesTranslated);
            SPAddInParameter(db, cmd, "@IDKLTaskDiscountType", idKLTaskDiscountType);
            SPAddInParameter(db, cmd, "@WriteDown", writeDown);
            SPAddInParameter(db, cmd, "@IDCurrency", IDCurrency);
            SPAddInParameter(db, cmd, "@CurrencyExchangeRate", CurrencyExchangeRate);
            SPAddInParameter(db, cmd, "@CurrencyHourValue", CurrencyHourValue);

            // The insert runs without a transaction, on the connection passed in.
            return SQLExecuteScalar(db, cmd);
        }

        #endregion "spTaskInsert"

        #region "spTaskUpdate"

        /// <summary>
        /// Convenience overload that uses the HKL connection and forwards every argument
        /// positionally.
        /// </summary>
        public static void UpdateTarefa(int tarefaID, int ClienteID, int DossierID, int IDKLFolder, int ProcessoID, int IDKLCase, string DescricaoT, 
                                       DateTime EfectuarEm, string EfectuarHora, DateTime EfectuarAteEm, string EfectuarAteHora, DateTime Limite, string LimiteHora, 
                                       DateTime Aviso, string AvisoHora, string Avisa, string Documento, int DuracaoTempo, string TipoDuracao, 
                                       string Responsavel, int ResponsavelID, bool IncluiFactura, string Observacoes, string Situacao, DateTime? ConcluidaA, 
                                       bool Apagado, int TipoAviso, string caminho_doc, int PrazoJudicial, string RefInterna, bool ControlImpressao, 
                                       string OutlID, int tempoF, string TipoDuracaoF, bool Facturada, string Local, decimal ValorHora, string Categoria, 
                                       int EntradaID, DateTime DataFacturada, int IncluidaNaFactura, bool Avenca, decimal Cobrado, int DocumentoID, int IDUser, 
                                       int IDSituacao, DateTime? ExpectedExecuteDate, string expenses, string StartTime, string FinishTime, bool chargeTheClient,
                                       string expensesToMarkAsBilled, int precarioID, string comment, int IDDepartment, int IDLanguage, string TitleTranslated, 
                                       string NotesTranslated, int idKLTaskDiscountType, decimal writeDown, int IDCurrency, decimal CurrencyExchangeRate, decimal CurrencyHourValue)
        {
            UpdateTarefa(_dbOBROTRA, tarefaID, ClienteID, DossierID, IDKLFolder, ProcessoID, IDKLCase, DescricaoT, EfectuarEm, EfectuarHora, EfectuarAteEm, EfectuarAteHora, Limite, LimiteHora,
                Aviso, AvisoHora, Avisa, Documento, DuracaoTempo, TipoDuracao, Responsavel, ResponsavelID, IncluiFactura, Observacoes, Situacao, ConcluidaA, Apagado, TipoAviso, caminho_doc, PrazoJudicial,
                RefInterna, ControlImpressao, OutlID, tempoF, TipoDuracaoF, Facturada, Local, ValorHora, Categoria, EntradaID, DataFacturada, IncluidaNaFactura,
                Avenca, Cobrado, DocumentoID, IDUser, IDSituacao, ExpectedExecuteDate, expenses, StartTime, FinishTime, chargeTheClient, expensesToMarkAsBilled, precarioID, comment, 
                IDDepartment, IDLanguage, TitleTranslated, NotesTranslated, idKLTaskDiscountType, writeDown, IDCurrency, CurrencyExchangeRate, CurrencyHourValue);
        }

        /// <summary>
        /// Updates a task through spTaskUpdateWin32 and returns nothing. Most arguments map one to
        /// one to procedure parameters, as in the insert. Unlike the insert, both durations are
        /// always sent, and the case status and record entry are not sent.
        /// </summary>
        public static void UpdateTarefa(Database db, int tarefaID, int ClienteID, int DossierID, int IDKLFolder, int ProcessoID, int IDKLCase, string DescricaoT, 
                                       DateTime EfectuarEm, string EfectuarHora, DateTime EfectuarAteEm, string EfectuarAteHora, DateTime Limite, string LimiteHora, 
                                       DateTime Aviso, string AvisoHora, string Avisa, string Documento, int DuracaoTempo, string TipoDuracao, 
                                       string Responsavel, int ResponsavelID, bool IncluiFactura, string Observacoes, string Situacao, DateTime? ConcluidaA, 
                                       bool Apagado, int TipoAviso, string caminho_doc, int PrazoJudicial, string RefInterna, bool ControlImpressao, 
                                       string OutlID, int tempoF, string TipoDuracaoF, bool Facturada, string Local, decimal ValorHora, string Categoria, 
                                       int EntradaID, DateTime DataFacturada, int IncluidaNaFactura, bool Avenca, decimal Cobrado, int DocumentoID, int IDUser, 
                                       int IDSituacao, DateTime? ExpectedExecuteDate, string expenses, string StartTime, string FinishTime, bool chargeTheClient,
                                       string expensesToMarkAsBilled, int precarioID, string Comment, int IDDepartment, int IDLanguage, string TitleTranslated, 
                                       string NotesTranslated, int idKLTaskDiscountType, decimal writeDown, int IDCurrency, decimal CurrencyExchangeRate, decimal CurrencyHourValue)
        {
            // Parameters are bound by name to the stored procedure.
            DbCommand cmd = db.GetStoredProcCommand("spTaskUpdateWin32");

            SPAddInParameter(db, cmd, "@tarefaID", tarefaID);
            SPAddInParameter(db, cmd, "@ClienteID", ClienteID);
            // @DossierID receives IDKLFolder and @ProcessoID receives IDKLCase; the DossierID and
            // ProcessoID arguments are not sent.
            SPAddInParameter(db, cmd, "@DossierID", IDKLFolder);
            SPAddInParameter(db, cmd, "@ProcessoID", IDKLCase);
            SPAddInParameter(db, cmd, "@DescricaoT", DescricaoT);
            SPAddInParameter(db, cmd, "@EfectuarEm", EfectuarEm);
            SPAddInParameter(db, cmd, "@EfectuarHora", EfectuarHora);
            SPAddInParameter(db, cmd, "@EfectuarAteEm", EfectuarAteEm);
            SPAddInParameter(db, cmd, "@EfectuarAteHora", EfectuarAteHora);
            SPAddInParameter(db, cmd, "@Limite", Limite);
            SPAddInParameter(db, cmd, "@LimiteHora", LimiteHora);
            SPAddInParameter(db, cmd, "@Aviso", Aviso);
            SPAddInParameter(db, cmd, "@AvisoHora", AvisoHora);
            SPAddInParameter(db, cmd, "@Avisa", Avisa);
            SPAddInParameter(db, cmd, "@Documento", Documento);
            // DuracaoTempo and TempoF go through SPAddInParameterIntAllowNull instead of being
            // left out when negative as in the insert.
            SPAddInParameterIntAllowNull(db, cmd, "@DuracaoTempo", DuracaoTempo);
            SPAddInParameter(db, cmd, "@TipoDuracao", TipoDuracao);
            SPAddInParameter(db, cmd, "@Responsavel", Responsavel);
            SPAddInParameter(db, cmd, "@IncluiFactura", IncluiFactura);
            SPAddInParameter(db, cmd, "@Observacoes", Observacoes);
            SPAddInParameter(db, cmd, "@Situacao", Situacao);
            SPAddInParameter(db, cmd, "@ConcluidaA", ConcluidaA);
            SPAddInParameter(db, cmd, "@Apagado", Apagado);
            SPAddInParameter(db, cmd, "@TipoAviso", TipoAviso);
            SPAddInParameterIntAllowNull(db, cmd, "@TempoF", tempoF);
            SPAddInParameter(db, cmd, "@TipoDuracaoF", TipoDuracaoF);
            SPAddInParameter(db, cmd, "@DataFacturada", DataFacturada);
            SPAddInParameter(db, cmd, "@IncluidaNaFactura", IncluidaNaFactura);
            SPAddInParameter(db, cmd, "@RefInterna", RefInterna);
            SPAddInParameter(db, cmd, "@ControlImpressao", ControlImpressao);
            SPAddInParameter(db, cmd, "@Facturada", Facturada);
            SPAddInParameter(db, cmd, "@Local", Local);
            SPAddInParameter(db, cmd, "@ValorHora", ValorHora);
            SPAddInParameter(db, cmd, "@Categoria", Categoria);
            SPAddInParameter(db, cmd, "@EntradaID", EntradaID);
            SPAddInParameter(db, cmd, "@OutlID", OutlID);
            SPAddInParameter(db, cmd, "@PrazoJudicial", PrazoJudicial);
            SPAddInParameter(db, cmd, "@caminho_doc", caminho_doc);
            SPAddInParameter(db, cmd, "@Avenca", Avenca);
            SPAddInParameter(db, cmd, "@IDKLFolder", IDKLFolder);
            SPAddInParameter(db, cmd, "@IDKLCase", IDKLCase);
            SPAddInParameter(db, cmd, "@AdvogadoID", ResponsavelID);
            SPAddInParameter(db, cmd, "@IDUser", IDUser);
            // The same user ID fills both @IDUser and @ModifiedByUser.
            SPAddInParameter(db, cmd, "@ModifiedByUser", IDUser);
            SPAddInParameter(db, cmd, "@IDSituacao", IDSituacao);
            SPAddInParameter(db, cmd, "@ExpectedExecutionDate", ExpectedExecuteDate);
            SPAddInParameter(db, cmd, "@InClauseExpenses", expenses);
            SPAddInParameter(db, cmd, "@StartTime", StartTime);
            SPAddInParameter(db, cmd, "@FinishTime", FinishTime);
            SPAddInParameter(db, cmd, "@ChargeTheClient", chargeTheClient);
            SPAddInParameter(db, cmd, "@expensesToMarkAsBilled", expensesToMarkAsBilled);
            SPAddInParameter(db, cmd, "@PrecarioID", precarioID);
            SPAddInParameter(db, cmd, "@Comment", Comment);
            SPAddInParameter(db, cmd, "@IDDepartment", IDDepartment);
            SPAddInParameter(db, cmd, "@IDLanguage", IDLanguage);
            SPAddInParameter(db, cmd, "@TitleTranslated", TitleTranslated);
            SPAddInParameter(db, cmd, "@NotesTranslated", NotesTranslated);
            SPAddInParameter(db, cmd, "@IDKLTaskDiscountType", idKLTaskDiscountType);
            SPAddInParameter(db, cmd, "@WriteDown", writeDown);
            SPAddInParameter(db, cmd, "@IDCurrency", IDCurrency);
            SPAddInParameter(db, cmd, "@CurrencyExchangeRate", CurrencyExchangeRate);
            SPAddInParameter(db, cmd, "@CurrencyHourValue", CurrencyHourValue);                        
            // The update runs without a transaction.
            SQLExecuteNonQuery(db, cmd);
        }

        #endregion "spTaskUpdateWin32"

        #region "spTaskUpdateInvoicing"

        /// <summary>
        /// Convenience overload that uses the HKL connection and a null transaction.
        /// </summary>
        public static void UpdateTaskInvoicing(int tarefaID, int iDuracaoTempoF, string sDuracaoTipoF, decimal dValorHora, int iIDDocumento, int orderOnFee, int idKLTaskDiscountType, decimal writeDown, bool chargeTheClient, int iIDUtilizador, int idCurrency, decimal currencyHourValue, decimal currencyExchangeRate)
        {
            UpdateTaskInvoicing(_dbOBROTRA, null, tarefaID, iDuracaoTempoF, sDuracaoTipoF, dValorHora, iIDDocumento, orderOnFee, idKLTaskDiscountType, writeDown, chargeTheClient, iIDUtilizador, idCurrency, currencyHourValue, currencyExchangeRate);
        }

        /// <summary>
        /// Updates a task's billing fields through spTaskUpdateInvoicing under the caller's
        /// transaction. These include billable time and unit, rate, document, order on the fee,
        /// discount, write-down, charge flag and currency values.
        /// </summary>
        public static void UpdateTaskInvoicing(Database db, DbTransaction trans, int tarefaID, int iDuracaoTempoF, string sDuracaoTipoF, decimal dValorHora, int iIDDocumento, int orderOnFee, int idKLTaskDiscountType, decimal writeDown, bool chargeTheClient, int iIDUtilizador, int idCurrency, decimal currencyHourValue, decimal currencyExchangeRate)
        {
            DbCommand cmd = db.GetStoredProcCommand("spTaskUpdateInvoicing");

            SPAddInParameter(db, cmd, "@TarefaID", tarefaID);
            // TempoF and IDDocumento use the allow-null helper, while the other values go through
            // SPAddInParameter.
            SPAddInParameterIntAllowNull(db, cmd, "@TempoF", iDuracaoTempoF);
            SPAddInParameter(db, cmd, "@TipoDuracaoF", sDuracaoTipoF);
            SPAddInParameter(db, cmd, "@ValorHora", dValorHora);
            SPAddInParameterIntAllowNull(db, cmd, "@IDDocumento", iIDDocumento);
            SPAddInParameter(db, cmd, "@OrderOnFee", orderOnFee);
            SPAddInParameter(db, cmd, "@IDKLTaskDiscountType", idKLTaskDiscountType);
            SPAddInParameter(db, cmd, "@WriteDown", writeDown);
            SPAddInParameter(db, cmd, "@IDUser", iIDUtilizador);
            SPAddInParameter(db, cmd, "@ChargeTheClient", chargeTheClient);
            SPAddInParameter(db, cmd, "@IDCurrency", idCurrency);
            SPAddInParameter(db, cmd, "@CurrencyHourValue", currencyHourValue);
            SPAddInParameter(db, cmd, "@CurrencyExchangeRate", currencyExchangeRate);

            // The transaction is handed to the helper, so this call can take part in a larger unit
            // of work.
            SQLExecuteNonQuery(db, cmd, trans);

        }

        #endregion "spTaskUpdateInvoicing"

        #region "spTaskDeleteBy..."

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static bool DeleteTaskByID(int iIDKLTask, int IDUser)
        {
            return DeleteTaskByID(_dbOBROTRA, iIDKLTask, IDUser);
        }

        /// <summary>
        /// Deletes a task and records the deletion in KL_TarefaHist, all in one batch inside an
        /// explicit transaction. It returns true when the task was deleted and false when it is
        /// attached to a fee. A task ID that does not exist also gives true, since the guard only
        /// looks for a fee.
        /// </summary>
        public static bool DeleteTaskByID(Database db, int iIDKLTask, int IDUser)
        {
            StringBuilder sql = new StringBuilder();
            // The batch opens its own transaction in the SQL text and commits at its end,
            // independently of any transaction in the calling code.
            sql.AppendLine(" begin transaction ");

            // The guard only blocks deletion when a row with this TarefaID has a non-null IDKLFee.
            sql.Append(" IF NOT EXISTS(SELECT * FROM KL_Tarefa WHERE IDKLFee IS NOT NULL AND TarefaID = ");
            sql.Append(iIDKLTask.ToString());
            sql.AppendLine(" ) ");
            sql.AppendLine(" BEGIN ");

            // Every KL_Tarefa row with the ID is deleted.
            sql.AppendLine("DELETE FROM KL_Tarefa ");
            sql.AppendLine(" WHERE TarefaID = " + iIDKLTask);

            // A history row with the user, the server time and action code 2 is written in the
            // same branch, so it exists only when the delete ran.
            sql.AppendLine(" INSERT INTO KL_TarefaHist (TarefaID, IDUser, Date, Action)");
            sql.Append(" VALUES (");
            sql.Append(iIDKLTask);
            sql.Append(", ");
            sql.Append(IDUser.ToString());
            sql.AppendLine(", GETDATE(), 2) ");
            // The selected bit is the method's result: 1 in the delete branch.
            sql.AppendLine(" SELECT CAST(1 as bit) ");

            sql.AppendLine(" END ");
            sql.AppendLine(" ELSE ");
            sql.AppendLine(" BEGIN ");
            // 0 in the blocked branch, where nothing is changed.
            sql.AppendLine(" SELECT CAST(0 as bit) ");
            sql.AppendLine(" END ");

            // Both branches reach this commit.
            sql.AppendLine(" commit transaction ");
            // SQLExecuteBoolean turns the selected bit into the returned bool.
            return SQLExecuteBoolean(db, sql.ToString());
        }

        #endregion "spTaskDeleteBy..."

        #region "spTaskGetAllCategories"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static DataSet GetAllTaskCategories(bool withSetup)
        {
            return GetAllTaskCategories(_dbOBROTRA, withSetup);
        }

        public static DataSet GetAllTaskCategories(Database db, bool withSetup)
        {
            DbCommand cmd = db.GetStoredProcCommand("spTaskCategoriesGetAll");
            db.AddInParameter(cmd, "@WithSetup", DbType.Int32, withSetup);
            return db.ExecuteDataSet(cmd);
        }

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static int GetCategoryIDByDescriptionHKL(string sDescription)
        {
            return GetCategoryIDByDescriptionHKL(_dbOBROTRA, sDescription);
        }
        /// <summary>
        /// Runs spTarefasCategoriaGetByDescription through SQL text with the description bound as a
        /// parameter; null is sent as an empty string.
        /// </summary>
        public static int GetCategoryIDByDescriptionHKL(Database db, string sDescription)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append(" EXEC spTarefasCategoriaGetByDescription ");
            sql.Append("@Description") ;

            DbCommand cmd = db.GetSqlStringCommand(sql.ToString());
            db.AddInParameter(cmd, "@Description", DbType.String, sDescription ?? string.Empty);
            return SQLExecuteScalar(db, cmd);
        }

        #endregion "spTarefaAdvogadosGetAll"

        #region "spTarefaAdvogadosGetAll"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static DataSet GetAllLawyers()
        {
            return GetAllLawyers(_dbOBROTRA);
        }

        /// <summary>
        /// Lists every lawyer's ID and name from KL_advogados, sorted by name.
        /// </summary>
        public static DataSet GetAllLawyers(Database db)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("SELECT AdvogadoID, Nome ");
            sql.Append("FROM KL_advogados ");
            sql.Append("ORDER BY Nome ");

            return SQLExecuteDataSet(db, sql.ToString());
        }

        #endregion "spTarefaAdvogadosGetAll"

        #region "spTarefaSituacaoGetAll"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static DataSet GetAllTaskStatus()
        {
            return GetAllTaskStatus(_dbOBROTRA);
        }

        /// <summary>
        /// Returns every column of every row in KL_SituacaoTarefa, with no filter or order.
        /// </summary>
        public static DataSet GetAllTaskStatus(Database db)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("SELECT * ");
            sql.Append("FROM KL_SituacaoTarefa ");

            return SQLExecuteDataSet(db, sql.ToString());
        }

        #endregion "spTarefaSituacaoGetAll"

        #region "spPrecariosTarefasGetAll"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static DataSet GetAllTemplateTask(string sActiveFilter)
        {
            return GetAllTemplateTask(_dbOBROTRA, sActiveFilter);
        }

        /// <summary>
        /// Lists template tasks, optionally only those whose IsActive equals sActiveFilter. A null
        /// or empty filter returns all rows.
        /// </summary>
        public static DataSet GetAllTemplateTask(Database db, string sActiveFilter)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("Select Title, GenerateFee, IDKSITemplateTask, IDCategory, InternalReference, IDKLCaseQuality from OBROTRATemplateTask");
            // The same test guards both the WHERE text and the parameter, so @IsActive is added
            // exactly when the text refers to it.
            if (!string.IsNullOrEmpty(sActiveFilter))
            {
                sql.Append(" where [IsActive] = @IsActive");
            }

            DbCommand cmd = db.GetSqlStringCommand(sql.ToString());
            if (!string.IsNullOrEmpty(sActiveFilter))
            {
                db.AddInParameter(cmd, "@IsActive", DbType.String, sActiveFilter);
            }

            return SQLExecuteDataSet(db, cmd);
        }

        #endregion "spPrecariosTarefasGetAll"

        #region "spTaskGetAllByWCase"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static DataSet GetTasksByFee(int iIDKLFee)
        {
            return GetTasksByFee(_dbOBROTRA, iIDKLFee);
        }
        
        /// <summary>
        /// Lists the tasks attached to a fee with a Tempo text made of TempoF and its unit; for
        /// example, 90 with 'minutos' gives "90 minutos". Every CASE branch returns TempoF
        /// unchanged, so no conversion happens. A NULL unit makes the concatenated Tempo NULL under
        /// SQL Server's default null concatenation.
        /// </summary>
        public static DataSet GetTasksByFee(Database db, int iIDKLFee)
        {
            string sQuery = "SELECT tarefaID, ConcluidaA, DescricaoT, Responsavel, ValorHora, cast(case "+
                                   "when TipoDuracaoF = 'minutos' "+
                                       "then TempoF "+
                                   "when TipoDuracaoF = 'horas' "+
                                       "then TempoF " + 
                                   "else TempoF end as nvarchar(50)) + ' ' + TipoDuracaoF as Tempo "+    
                                    "FROM KL_Tarefa "+
                                    "WHERE IDKLFee = " + iIDKLFee.ToString() ;

            // The fee ID is inlined as an integer.
            return SQLExecuteDataSet(db, sQuery);
        }

        #endregion "spTaskGetAllByWCase"

        #region "spPrecarioTarefaGetByID"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static IDataReader GetTaskTemplateByID(int iIDPrecario)
        {
            return GetTaskTemplateByID(_dbOBROTRA, iIDPrecario);
        }

        /// <summary>
        /// Returns every column of the KL_Precario row with the given ID, as a data reader.
        /// </summary>
        public static IDataReader GetTaskTemplateByID(Database db, int iIDPrecario)
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendLine("SELECT * ");
            sql.AppendLine("FROM KL_Precario ");
            sql.Append("WHERE PrecarioID = ");
            sql.AppendLine(iIDPrecario.ToString());

            return SQLExecuteReader(db, sql.ToString());
        }

        #endregion "spPrecarioTarefaGetByID"

        #region "spTaskGetAllAvailableToFee"

        /// <summary>
        /// Uses the HKL connection and loads into the caller's DataSet.
        /// </summary>
        public static void SelectByContextHKL(DataSet ds, string sTableName, int clienteID, string inClauseDossierID, int processoID, int honorarioID)
        {
            SelectByContextHKL(_dbOBROTRA, ds, sTableName, clienteID, inClauseDossierID, processoID, honorarioID);
        }
        /// <summary>
        /// Calls spTaskGetAllAvailableToFee with named arguments, sending NULL for each filter that
        /// is not given. The folder list arrives comma-terminated, for example "3,7,", and is sent
        /// as the quoted string '(3,7)'. ClienteID is sent only when no folder list is given, so
        /// folders take precedence over the client.
        /// </summary>
        public static void SelectByContextHKL(Database db, DataSet ds, string sTableName, int clienteID, string inClauseDossierID, int processoID, int honorarioID)
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendLine(" EXEC spTaskGetAllAvailableToFee ");
            sql.Append(" @IDKLFee = ");
            // The fee ID is sent only when positive; zero or less becomes NULL.
            if (honorarioID > 0)
            {
                sql.AppendLine(honorarioID.ToString());
            }
            else
            {
                sql.AppendLine(" NULL ");
            }

            sql.Append(" ,@inClauseIDKLFolder = ");
            // A null folder list passes this test and then fails on Substring, so callers must
            // pass an empty string for no folders.
            if (inClauseDossierID != "")
            {
                sql.AppendLine("'(" + inClauseDossierID.Substring(0, inClauseDossierID.Length - 1) + ")'");
            }
            else
            {
                sql.AppendLine(" NULL ");
            }

            sql.Append(" ,@IDKLCase = ");
            if (processoID > 0)
            {
                sql.AppendLine(processoID.ToString());
            }
            else
            {
                sql.AppendLine(" NULL ");
            }

            sql.Append(" ,@ClienteID = ");
            // With a folder list present, the client filter is sent as NULL even when clienteID is
            // positive.
            if (clienteID > 0 && inClauseDossierID == "")
            {
                sql.AppendLine(clienteID.ToString());
            }
            else
            {
                sql.AppendLine(" NULL ");
            }

            // The result goes into ds under sTableName.
            SQLLoadDataSet(db, sql.ToString(), ds, sTableName);

        }

        #endregion "spTaskGetAllAvailableToFee"

        #region "spTaskRemoveFeeByClause"

        /// <summary>
        /// Uses the HKL connection and no transaction.
        /// </summary>
        public static void RemoveTaskFee(string sTarefasInClause, int iIDUtilizador)
		{
            RemoveTaskFee(_dbOBROTRA, null, sTarefasInClause, iIDUtilizador);
		}

        /// <summary>
        /// Calls spTaskRemoveFeeByClause with the task list and the user under the caller's
        /// transaction.
        /// </summary>
        public static void RemoveTaskFee(Database db, DbTransaction trans, string sTarefasInClause, int iIDUtilizador)
		{

            DbCommand cmd = db.GetStoredProcCommand("spTaskRemoveFeeByClause");

            SPAddInParameter(db, cmd, "@TarefasInClause", sTarefasInClause);
            SPAddInParameter(db, cmd, "@IDUser", iIDUtilizador);
            SQLExecuteNonQuery(db, cmd, trans);
		}

        #endregion "spTaskRemoveFeeByClause"

        #region "spTaskInsert"

        /// <summary>
        /// Convenience overload that uses the HKL connection and no transaction.
        /// </summary>
        public static int InsertTask(int clienteID, int dossierID, int processoID, string sDescricao,
            DateTime dtEfectuarEm, string sEfectuarEmHora, DateTime dtEfectuarEmAte,
            string sEfectuarEmAteHora, DateTime dtLimite, string sLimiteHora, string sAvisa, int iDuracaoTempo,
            string sDuracaoTipo, int iDuracaoTempoF, string sDuracaoTipoF, string sResponsavel, string sSituacao,
            string sObservacoes, decimal dValorHora, DateTime dtConcluidaA, int iIDKLFee)
        {
            return InsertTask(_dbOBROTRA, null, clienteID, dossierID, processoID, sDescricao, dtEfectuarEm, sEfectuarEmHora, dtEfectuarEmAte,
                                   sEfectuarEmAteHora, dtLimite, sLimiteHora, sAvisa, iDuracaoTempo, sDuracaoTipo, iDuracaoTempoF, sDuracaoTipoF, 
                                   sResponsavel, sSituacao, sObservacoes, dValorHora, dtConcluidaA, iIDKLFee);
        }

        /// <summary>
        /// Inserts a KL_Tarefa row and returns the ID that the batch generates. The ID is the
        /// current maximum plus one; for example, a maximum of 120 gives 121. Avenca is derived
        /// from KL_DossierAssociaServicos as in Insert, and the row is tied to the given fee. The
        /// other values follow the same formatting and null rules as Insert.
        /// </summary>
        public static int InsertTask(Database db, DbTransaction trans, int clienteID, int dossierID, int processoID, string sDescricao,
            DateTime dtEfectuarEm, string sEfectuarEmHora, DateTime dtEfectuarEmAte,
            string sEfectuarEmAteHora, DateTime dtLimite, string sLimiteHora, string sAvisa, int iDuracaoTempo,
            string sDuracaoTipo, int iDuracaoTempoF, string sDuracaoTipoF, string sResponsavel, string sSituacao,
            string sObservacoes, decimal dValorHora, DateTime dtConcluidaA, int iIDKLFee)
        {
            StringBuilder sql = new StringBuilder();

            // @tarefaID is computed inside the batch, so the value returned is the same value
            // inserted.
            sql.Append(" declare @tarefaID int ");

            sql.Append(" declare @avenca bit set @avenca = 0 ");
            sql.Append(" set @tarefaID = (select max(isnull(tarefaid,0))+1 from KL_Tarefa) ");
            // The service check matches on ClienteID and on IDKLFolder, using dossierID for the
            // folder.
            sql.Append(" if exists (SELECT KL_DossierAssociaServicos.ServicoID FROM KL_DossierAssociaServicos ");
            sql.Append(" WHERE KL_DossierAssociaServicos.ClienteID=");
            sql.Append(clienteID.ToString());
            sql.Append(" AND KL_DossierAssociaServicos.IDKLFolder=");
            sql.Append(dossierID.ToString());
            sql.Append(" ) set @avenca = 1 ");

            sql.Append(" INSERT INTO KL_Tarefa ");
            sql.Append(" ( ClienteID, DossierID, IDKLFolder, ProcessoID, TarefaID, DescricaoT, EfectuarEm, EfectuarHora, ");
            sql.Append(" EfectuarAteEm, EfectuarAteHora, Limite, LimiteHora, Avisa, DuracaoTempo, TipoDuracao, TempoF, ");
            sql.Append(" TipoDuracaoF, Responsavel, IncluiFactura, Situacao, Observacoes, ValorHora, Avenca, ConcluidaA, ");
            sql.Append(" Apagado, ControlImpressao, Facturada, IDKLFee ) ");
            sql.Append(" VALUES ");
            sql.Append(" ( ");
            sql.Append(clienteID.ToString());
            sql.Append(" ,");
            // dossierID is written twice, filling both DossierID and IDKLFolder.
            sql.Append(dossierID.ToString());
            sql.Append(" ,");
            sql.Append(dossierID.ToString());
            sql.Append(" ,");
            sql.Append(processoID.ToString());
            // The generated @tarefaID fills the TarefaID column.
            sql.Append(" , @tarefaID, '");
            sql.Append(DBUtils.ReplacePlica(sDescricao));
            sql.Append("' , '");
            sql.Append(dtEfectuarEm.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
            sql.Append("' , @EfectuarHora, '");
            sql.Append(dtEfectuarEmAte.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
            sql.Append("' , @EfectuarAteHora, '");
            sql.Append(dtLimite.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
            sql.Append("' , @LimiteHora , @Avisa , ");
            sql.Append(iDuracaoTempo.ToString());
            sql.Append(" , @TipoDuracao ,");
            sql.Append(iDuracaoTempoF.ToString());
            sql.Append(" , @TipoDuracaoF , @Responsavel , 0, @Situacao ,'");
            sql.Append(DBUtils.ReplacePlica(sObservacoes));
            sql.Append("' ,");
            sql.Append(dValorHora.ToString(CultureInfo.InvariantCulture));
            sql.Append(" , @avenca , ");
            // DateTime.MinValue for the completion date becomes SQL NULL.
            if (dtConcluidaA > DateTime.MinValue)
            {
                sql.Append(" '");
                sql.Append(dtConcluidaA.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
                sql.Append("' ");
            }
            else
            {
                sql.Append(" null ");
            }
            // After the three zero flags, the fee ID is inlined; passing 0 stores 0, not NULL.
            sql.Append(", 0, 0, 0,  ");
            sql.Append(iIDKLFee.ToString());
            sql.Append(" ) ");

            // The trailing SELECT returns the generated ID as the method's result.
            sql.Append(" select @tarefaID ");
            DbCommand cmd = db.GetSqlStringCommand(sql.ToString());
            db.AddInParameter(cmd, "@EfectuarHora", DbType.String, sEfectuarEmHora ?? string.Empty);
            db.AddInParameter(cmd, "@EfectuarAteHora", DbType.String, sEfectuarEmAteHora ?? string.Empty);
            db.AddInParameter(cmd, "@LimiteHora", DbType.String, sLimiteHora ?? string.Empty);
            // Same Avisa rule as in Insert: an empty string becomes "N" and null becomes an empty
            // string.
            db.AddInParameter(cmd, "@Avisa", DbType.String, sAvisa != string.Empty ? sAvisa ?? string.Empty : "N");
            db.AddInParameter(cmd, "@TipoDuracao", DbType.String, sDuracaoTipo ?? string.Empty);
            db.AddInParameter(cmd, "@TipoDuracaoF", DbType.String, sDuracaoTipoF ?? string.Empty);
            db.AddInParameter(cmd, "@Responsavel", DbType.String, sResponsavel ?? string.Empty);
            db.AddInParameter(cmd, "@Situacao", DbType.String, sSituacao ?? string.Empty);
            // With a transaction the scalar comes from the Database's ExecuteScalar and is
            // converted with Convert.ToInt32; otherwise the helper runs it.
            if (trans != null)
                return Convert.ToInt32(db.ExecuteScalar(cmd, trans));
            else
                return SQLExecuteScalar(db, cmd);
        }

        #endregion "spTaskInsert"

        #region "spTaskByExpenseID"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static DataSet GetTasksByExpenseID(int iIDExpense)
        {
            return GetTasksByExpenseID(_dbOBROTRA, iIDExpense);
        }

        /// <summary>
        /// Lists the tasks linked to one expense through KL_DespesasETarefas, with Portuguese
        /// display aliases for the columns. Because the WHERE tests a column from the last joined
        /// table, only tasks actually linked to that expense are returned.
        /// </summary>
        public static DataSet GetTasksByExpenseID(Database db, int iIDExpense)
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendLine("SELECT t.TarefaID as [Nº Tarefa], t.DescricaoT as Descrição, t.Responsavel as Responsável, t.ConcluidaA as [Data]");
            sql.AppendLine("FROM KL_Tarefa t  ");
            sql.AppendLine("LEFT JOIN KL_DespesasETarefas dt ON  t.tarefaid = dt.EntradaTarefaID ");
            sql.AppendLine("LEFT JOIN KL_Despesa d ON d.despesaID = dt.DespesaEntradaID ");
            sql.AppendLine("WHERE d.despesaid = " + iIDExpense);

            return SQLExecuteDataSet(db, sql.ToString());
        }

        #endregion "spTaskByExpenseID"

        #region "spTasksAssociateExpense"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static void AssociateTasksToExpense(int iIDExpense, string sEntityInclause)
        {
            AssociateTasksToExpense(_dbOBROTRA, iIDExpense, sEntityInclause);
        }

        /// <summary>
        /// Adds one link row to KL_DespesasETarefas for each task in the list, pairing it with the
        /// expense ID. sEntityInclause must be a parenthesised list. Existing links are not
        /// checked, so calling it twice for the same pair inserts two rows.
        /// </summary>
        public static void AssociateTasksToExpense(Database db, int iIDExpense, string sEntityInclause)
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendLine(" INSERT INTO [KL_DespesasETarefas] (EntradaTarefaID, DespesaEntradaID) ");
            sql.AppendLine(" SELECT TarefaID, " + iIDExpense + " AS Despesa ");
            sql.AppendLine(" FROM KL_Tarefa where tarefaid in " + sEntityInclause);

            SQLExecuteNonQuery(db, sql.ToString());
        }

        #endregion "spTasksAssociateExpense"

        #region "spTasksDisassociateExpense"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static void DisassociateTasksFromExpense(int iIDExpense, int iIDTask)
        {
            DisassociateTasksFromExpense(_dbOBROTRA, iIDExpense, iIDTask);
        }

        /// <summary>
        /// Removes the link rows between the given task and expense; other links of either are
        /// kept.
        /// </summary>
        public static void DisassociateTasksFromExpense(Database db, int iIDExpense, int iIDTask)
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendLine(" DELETE FROM KL_DespesasETarefas ");
            sql.AppendLine(" WHERE EntradaTarefaID = " + iIDTask + " AND DespesaEntradaID = " + iIDExpense);

            SQLExecuteNonQuery(db, sql.ToString());
        }
        #endregion "spTasksDisassociateExpense"

        #region "spTasksGetHistoricByID"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static DataSet GetTaskHistoricByID(int iIDTask)
        {
            return GetTaskHistoricByID(_dbOBROTRA, iIDTask);
        }

        /// <summary>
        /// Lists a task's history entries newest first, with the action name from ActionType and
        /// the user name from a user table in another database. Both joins are LEFT joins, so
        /// entries with an unknown action or user still appear with NULL names.
        /// </summary>
        public static DataSet GetTaskHistoricByID(Database db, int iIDTask)
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendLine("SELECT Date, a.Action, u.Name  ");
            sql.AppendLine("FROM KL_TarefaHist th ");
            sql.AppendLine("LEFT JOIN FensatiaSI.dbo.OBROTRAUser u ON th.IDUser = u.IDKSIUser ");
            sql.AppendLine("LEFT JOIN ActionType a ON th.Action = a.IDActionType ");
            sql.AppendLine("WHERE th.TarefaID = " + iIDTask);
            sql.AppendLine("ORDER BY Date Desc");

            return SQLExecuteDataSet(db, sql.ToString());
        }

        #endregion "spTasksGetHistoricByID"

        #region "spTaskByFolderToMoveFolder"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static DataSet GetTasksByIDKLFolderToMoveFolder(int iIDKLFolder, int iIDKLCase)
        {
            return GetTasksByIDKLFolderToMoveFolder(_dbOBROTRA, iIDKLFolder, iIDKLCase);
        }

        /// <summary>
        /// Lists the tasks of a folder that can be moved. These are tasks not attached to a fee,
        /// not owned by the 'admin' responsible, and whose category has no IDSetup. Passing -1 as
        /// the case ID lists all cases of the folder; any other value filters by that case.
        /// </summary>
        public static DataSet GetTasksByIDKLFolderToMoveFolder(Database db, int iIDKLFolder, int iIDKLCase)
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendLine(" SELECT tarefaid as [ItemNumber], DescricaoT as [Description], ");
            sql.AppendLine(" Observacoes as Notas, Responsavel as Executante, CreateDate, IDKLFolder, IDKLCase  ");
            sql.AppendLine(" FROM KL_Tarefa ");
            // Being a LEFT join with a test for IDSetup IS NULL, this also keeps tasks that have
            // no matching category.
            sql.AppendLine(" LEFT JOIN KL_TarefasCategoria tc ON tc.CategoriaID = KL_Tarefa.Categoria  ");
            sql.AppendLine(" WHERE IDKLFee IS NULL AND IDKLFolder = " + iIDKLFolder);
            
            if (iIDKLCase != -1)
            {
                sql.AppendLine(" AND IDKLCase = " + iIDKLCase);
            }
            sql.AppendLine(" AND Responsavel <> 'admin'");
            sql.AppendLine(" AND tc.IDSetup IS NULL");

            return SQLExecuteDataSet(db, sql.ToString());
        }

        #endregion "spTaskByFolderToMoveFolder"

        #region "spTasksMoveFolder"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static void MoveTasksFolder(string sTaskInClause, int iIDKLFolder, int iIDKLCase, int idUser)
        {
            MoveTasksFolder(_dbOBROTRA, sTaskInClause, iIDKLFolder, iIDKLCase, idUser);
        }

        /// <summary>
        /// Calls spTaskMove with the task list, the target folder and case, and the user; no
        /// transaction is used.
        /// </summary>
        public static void MoveTasksFolder(Database db, string sTaskInClause, int iIDKLFolder, int iIDKLCase, int idUser)
        {
            DbCommand cmd = db.GetStoredProcCommand("spTaskMove");

            SPAddInParameter(db,cmd, "@InClauseTasks", sTaskInClause);
            SPAddInParameter(db,cmd, "@IDKLFolder", iIDKLFolder);
            SPAddInParameter(db,cmd, "@IDKLCase", iIDKLCase);
            SPAddInParameter(db,cmd, "@IDUser", idUser);

            SQLExecuteNonQuery(db, cmd);
        }

        #endregion "spTasksMoveFolder"

        #region "spTasksCount"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static int CountTask()
        {
            return CountTask(_dbOBROTRA);
        }

        /// <summary>
        /// Counts KL_Tarefa rows with a non-null TarefaID, since COUNT of a column skips NULLs.
        /// </summary>
        public static int CountTask(Database db)
        {
            string sqlCmd = "select count(tarefaid) from KL_Tarefa";

            return SQLExecuteScalar(db, sqlCmd);
        }

        #endregion "spTasksCount"

        #region "spTasksGetAllByIDEntity"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static DataSet GetAllTaskByEntityId(int iIDEntity)
        {
            return GetAllTaskByEntityId(_dbOBROTRA, iIDEntity);
        }

        /// <summary>
        /// Calls spTaskGetAllByIDEntityCustomer with the entity ID as an Int32 parameter.
        /// </summary>
        public static DataSet GetAllTaskByEntityId(Database db, int iIDEntity)
        {
            DbCommand cmd = db.GetStoredProcCommand("spTaskGetAllByIDEntityCustomer");

            db.AddInParameter(cmd, "@IDEntity", DbType.Int32, iIDEntity);
            
            return db.ExecuteDataSet(cmd);
        }

        #endregion "spTasksGetAllByIDEntity"

        #region "spTaskGetAllPendingByIDUser"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static DataSet GetAllTaskPendingByUser(int iIDUser)
        {
            return GetAllTaskPendingByUser(_dbOBROTRA, iIDUser);
        }

        /// <summary>
        /// Calls spTaskGetAllPendingByIDUser and returns the DataSet built by the helper.
        /// </summary>
        public static DataSet GetAllTaskPendingByUser(Database db, int iIDUser)
        {
            DbCommand cmd = db.GetStoredProcCommand("spTaskGetAllPendingByIDUser");
            db.AddInParameter(cmd, "@IDUser", DbType.Int32, iIDUser);

            return SQLExecuteDataSet(db, cmd);
        }

        #endregion "spTaskGetAllPendingByIDUser"

        #region "spTaskGetTopByUser"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static DataSet GetTopByUser(int iIDUser, int iTop)
        {
            return GetTopByUser(_dbOBROTRA, iIDUser, iTop);
        }

        /// <summary>
        /// Calls spTaskGetTopByUser with the user and the number of rows wanted.
        /// </summary>
        public static DataSet GetTopByUser(Database db, int iIDUser, int iTop)
        {
            DbCommand cmd = db.GetStoredProcCommand("spTaskGetTopByUser");

            SPAddInParameter(db, cmd, "@IDUser", iIDUser);
            SPAddInParameter(db, cmd, "@Top", iTop);

            return SQLExecuteDataSet(db, cmd);
        }

        #endregion "spTaskGetTopByUser"

        #region "spTaskCheckLimitHoursByLawyer"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static decimal CheckLimitHoursByLawyer(int idEntityLawyer, decimal timeProduced)
        {
            return CheckLimitHoursByLawyer(_dbOBROTRA, idEntityLawyer, timeProduced);
        }

        /// <summary>
        /// Calls spTaskCheckLimitHoursByLawyer with the lawyer and the time produced, and returns
        /// the procedure's scalar as a decimal through SQLExecuteDecimal.
        /// </summary>
        public static decimal CheckLimitHoursByLawyer(Database db, int idEntityLawyer, decimal timeProduced)
        {
            DbCommand cmd = db.GetStoredProcCommand("spTaskCheckLimitHoursByLawyer");

            SPAddInParameter(db, cmd, "@IDEntityLawyer", idEntityLawyer);
            SPAddInParameter(db, cmd, "@TimeProduced", timeProduced);

            return SQLExecuteDecimal(db, cmd);        
        }

        #endregion "spTaskCheckLimitHoursByLawyer"

        #region "spTaskCheckAllowTaskLessNumDays"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static IDataReader CheckAllowTaskLessNumDays(int idUser)
        {
            return CheckAllowTaskLessNumDays(_dbOBROTRA, idUser);
        }

        /// <summary>
        /// Calls spTaskCheckAllowTaskLessNumDays for the user and returns the result as a data
        /// reader.
        /// </summary>
        public static IDataReader CheckAllowTaskLessNumDays(Database db, int idUser)
        {
            DbCommand cmd = db.GetStoredProcCommand("spTaskCheckAllowTaskLessNumDays");
            SPAddInParameter(db, cmd, "@IDUser", idUser);

            return SQLExecuteReader(db, cmd);
        }
        #endregion "spTaskCheckAllowTaskLessNumDays"

        #region "spTaskLanguageByFolderCheck"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static int TaskCheckLanguageByFolder(int idKLFolder, int idLanguage)
        {
            return TaskCheckLanguageByFolder(_dbOBROTRA, idKLFolder, idLanguage);
        }

        /// <summary>
        /// Returns the integer selected by spTaskLanguageByFolderCheck, or -1 when it yields
        /// nothing usable.
        /// </summary>
        public static int TaskCheckLanguageByFolder(Database db, int idKLFolder, int idLanguage)
        {
            DbCommand cmd = db.GetStoredProcCommand("spTaskLanguageByFolderCheck");
            SPAddInParameter(db, cmd, "@IDKLFolder", idKLFolder);
            SPAddInParameter(db, cmd, "@IDLanguage", idLanguage);

            object result = db.ExecuteScalar(cmd);

            // Both null (no rows) and DBNull, whose ToString is empty, lead to -1; a value such as
            // 3 is converted and returned.
            if (result != null && !string.IsNullOrEmpty(result.ToString()))
            {
                return Convert.ToInt32(result);
            }
            else
            {
                return -1;
            }
        }

        #endregion "spTaskLanguageByFolderCheck"

        #region "spTaskUpdateLanguage"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static void TaskUpdateLanguage(int idKLFolder, int idLanguage, int idUser)
        {
            TaskUpdateLanguage(_dbOBROTRA, idKLFolder, idLanguage, idUser);
        }

        /// <summary>
        /// Calls spTaskUpdateLanguage for the folder with the new language and the user; no
        /// transaction is used.
        /// </summary>
        public static void TaskUpdateLanguage(Database db,int idKLFolder, int idLanguage, int idUser)
        {
            DbCommand cmd = db.GetStoredProcCommand("spTaskUpdateLanguage");
            SPAddInParameter(db, cmd, "@IDKLFolder", idKLFolder);
            SPAddInParameter(db, cmd, "@IDLanguage", idLanguage);
            SPAddInParameter(db, cmd, "@IDUser", idUser);

            SQLExecuteNonQuery(db, cmd);
        }

        #endregion "spTaskUpdateLanguage"

        #region "spTaskDiscountTypeGet"

        /// <summary>
        /// Uses the HKL connection.
        /// </summary>
        public static DataSet TaskDiscountTypeGet()
        {
            return TaskDiscountTypeGet(_dbOBROTRA);
        }

        /// <summary>
        /// Calls spTaskDiscountTypeGet, which takes no parameters, and returns the DataSet built by
        /// the helper.
        /// </summary>
        public static DataSet TaskDiscountTypeGet(Database db)
        {
            DbCommand cmd = db.GetStoredProcCommand("spTaskDiscountTypeGet");
            return SQLExecuteDataSet(db, cmd);
        }

        #endregion "spTaskDiscountTypeGet"

        #endregion "HKL"

        #endregion "Public Methods"
    }
}
