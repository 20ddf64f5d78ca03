/*
 * Reads a form definition (owner, title, table, key column, query text and, in the culture-keyed
 * overload, a basic-list flag) into a CentroForm and derives a default SELECT and list captions
 * from it. Load also attaches the form's field collection. The statement builders then turn those
 * fields' values into INSERT, UPDATE or DELETE text, which TabelaExecuteNonQuery runs. The
 * builders read Tabela, IDTabela, IDRegisto and FormCampos, so a form must be loaded and IDRegisto
 * set before they are called. LoadValues appends a key filter to the form's query and copies one
 * row's columns back into the field values.
 */
using System;
using System.Text;
using System.Data;
using System.Globalization;

using OBROTRA.BusinessObjects;
using OBROTRA.DataAccess.Centro;
using OBROTRA.DataAccess;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.Centro
{
	/// <summary>
	/// CentroFormsBusinessRules
	/// </summary>
	public class CentroFormsBusinessRules : BaseBusinessRules
	{
		#region Construtor

		public CentroFormsBusinessRules()
		{
		}

		#endregion

		#region CentroForm, FormCampo's

		/// <summary>
		/// Builds a form holding only its ID and fills it through the ref overload, so callers get
		/// the header fields but no FormCampos.
		/// </summary>
		public static CentroForm Get(int formID, string cultureKey)
		{
			CentroForm myForm = new CentroForm();
			myForm.IDForm = formID;

			Get(ref myForm, cultureKey);

			return myForm;
		}

		/// <summary>
		/// Reads every row the data layer returns, so the last row's non-null columns win. A null
		/// column leaves whatever the object already held.
		/// </summary>
		public static void Get(ref CentroForm registo, string cultureKey)
		{
			using (IDataReader dr = CentroFormsDataAccess.Get(registo.IDForm, cultureKey))
			{
				while (dr.Read())
				{
					#region Read
					if (!dr.IsDBNull(dr.GetOrdinal("Utilizador"))) registo.IDUtilizador = dr.GetInt32(dr.GetOrdinal("Utilizador"));
					if (!dr.IsDBNull(dr.GetOrdinal("Titulo"))) registo.Titulo = dr.GetString(dr.GetOrdinal("Titulo"));
					// Table and key-column names are trimmed because they are later pasted
					// directly into generated SQL text.
					if (!dr.IsDBNull(dr.GetOrdinal("Tabela"))) registo.Tabela = dr.GetString(dr.GetOrdinal("Tabela")).Trim();
					if (!dr.IsDBNull(dr.GetOrdinal("TabelaID"))) registo.IDTabela = dr.GetString(dr.GetOrdinal("TabelaID")).Trim();
					if (!dr.IsDBNull(dr.GetOrdinal("cenSqlID"))) registo.CenSqlID = dr.GetString(dr.GetOrdinal("cenSqlID"));
					if (!dr.IsDBNull(dr.GetOrdinal("sql"))) registo.SQL = dr.GetString(dr.GetOrdinal("sql"));
					if (!dr.IsDBNull(dr.GetOrdinal("IsBasicList"))) registo.IsBasicList = dr.GetBoolean(dr.GetOrdinal("IsBasicList"));
					#endregion
				}
			}

			// A form with no stored query but a table name gets a plain select over the whole
			// table, which GetQueryParams and LoadValues then build on.
			if (registo.SQL == "" & registo.Tabela != "")
				registo.SQL = "Select * from " + registo.Tabela;

			// Runs after the default query is set, so the captions are looked up in the query the
			// form will actually use.
			GetQueryParams(ref registo);
		}

		public static CentroForm Load(int formID, string cultureKey)
		{
			CentroForm myForm = new CentroForm();
			myForm.IDForm = formID;

			Load(ref myForm, cultureKey);

			return myForm;
		}

		/// <summary>
		/// Header first, then fields, both read with the same ID and culture key.
		/// </summary>
		public static void Load(ref CentroForm registo, string cultureKey)
		{
			Get(ref registo, cultureKey);
			registo.FormCampos = CentroCamposBusinessRules.GetCamposColletion(registo.IDForm, cultureKey);
		}

		public static CentroForm Load(int formID)
		{
			CentroForm myForm = new CentroForm();
			myForm.IDForm = formID;

			Load(ref myForm);

			return myForm;
		}

		public static void Load(ref CentroForm registo)
		{
			Get(ref registo);
			registo.FormCampos = CentroCamposBusinessRules.GetCamposColletion(registo.IDForm);
		}

		/// <summary>
		/// Same read as the culture-keyed overload but without culture and without IsBasicList,
		/// which keeps its prior value.
		/// </summary>
		public static void Get(ref CentroForm registo)
		{
			using (IDataReader dr = CentroFormsDataAccess.Get(registo.IDForm))
			{
				while (dr.Read())
				{
					#region Read
					if (!dr.IsDBNull(dr.GetOrdinal("Utilizador"))) registo.IDUtilizador = dr.GetInt32(dr.GetOrdinal("Utilizador"));
					if (!dr.IsDBNull(dr.GetOrdinal("Titulo"))) registo.Titulo = dr.GetString(dr.GetOrdinal("Titulo"));
					if (!dr.IsDBNull(dr.GetOrdinal("Tabela"))) registo.Tabela = dr.GetString(dr.GetOrdinal("Tabela")).Trim();
					if (!dr.IsDBNull(dr.GetOrdinal("TabelaID"))) registo.IDTabela = dr.GetString(dr.GetOrdinal("TabelaID")).Trim();
					if (!dr.IsDBNull(dr.GetOrdinal("cenSqlID"))) registo.CenSqlID = dr.GetString(dr.GetOrdinal("cenSqlID"));
					if (!dr.IsDBNull(dr.GetOrdinal("sql"))) registo.SQL = dr.GetString(dr.GetOrdinal("sql"));
					#endregion
				}
			}

			if (registo.SQL == "" && registo.Tabela != "")
				registo.SQL = "Select * from " + registo.Tabela;

			GetQueryParams(ref registo);
		}

		#endregion

		#region TabelaDataSet, Tabela SELECT, INSERT, UPDATE, DELETE

		public static DataSet SelectTabelaDataSet(string sql)
		{
			// An empty query yields null instead of a DataSet, so callers must check for null.
			if (sql == "") return null;
			return CentroFormsDataAccess.LoadTabela(sql);
		}

		public static void InsertTabela(ref CentroForm registo)
		{
			TabelaExecuteNonQuery(GetSQLInsert(ref registo));
		}

		public static void UpdateTabela(ref CentroForm registo)
		{
			TabelaExecuteNonQuery(GetSQLUpdate(ref registo));
		}

		public static void DeleteTabela(ref CentroForm registo)
		{
			TabelaExecuteNonQuery(GetSQLDelete(ref registo));
		}

		public static void TabelaExecuteNonQuery(string sql)
		{
			// An empty string is how GetSQLUpdate and GetSQLDelete signal "no record selected", so
			// those calls do nothing when IDRegisto is not positive.
			if (sql == "") return;
			CentroFormsDataAccess.TabelaExecuteNonQuery(sql);
		}

		public static void GetQueryParams(ref CentroForm registo)
		{
			// The list title and insert caption come from parameters named Titulo and TxtInserir
			// in the query text. When either is empty, a caption built from the table name takes
			// its place.
			registo.ListaTitulo = DBUtils.GetParameterValue(registo.SQL, "Titulo");
			if (registo.ListaTitulo == "") registo.ListaTitulo = "Lista de registos da tabela " + registo.Tabela;

			registo.TextoInserir = DBUtils.GetParameterValue(registo.SQL, "TxtInserir");
			if (registo.TextoInserir == "") registo.TextoInserir = "Criar novo registo na tabela " + registo.Tabela;
		}

		/// <summary>
		/// Example: table T, key Id, IDRegisto 7, fields A (type 2, "5") and B (text, "x") give
		/// "UPDATE T", a newline, then " SET A=5,B='x' WHERE Id=7". Fields with an empty column
		/// name are skipped.
		/// </summary>
		public static string GetSQLUpdate(ref CentroForm registo)
		{
			if (registo.IDRegisto <= 0) return "";
			
			StringBuilder update = new StringBuilder();
			update.Append("UPDATE ");
			update.Append(registo.Tabela);
			update.Append(Environment.NewLine);
			update.Append(" SET ");

			foreach(CentroCampo campo in registo.FormCampos)
				if (campo.Campo != string.Empty) 
				{
					update.Append(campo.Campo);
					update.Append("=");
					update.Append(FormataValor(campo.TipoDados, campo.Valor));
					update.Append(","); //virgula
				}

			// Drops the comma left after the last assignment. If no field had a column name,
			// nothing is removed and SET is followed directly by WHERE.
			if (update.ToString().EndsWith(","))
				update.Remove(update.Length - 1,1);
			
			update.Append(" WHERE ");
			update.Append(registo.IDTabela);
			update.Append("=");
			update.Append(registo.IDRegisto);

			return update.ToString();
		}

		/// <summary>
		/// Unlike update and delete, this builds a statement whatever IDRegisto holds. Example:
		/// fields A (type 2, "5") and B ("x") give "INSERT T", a newline, then "(A,B) VALUES
		/// (5,'x')".
		/// </summary>
		public static string GetSQLInsert(ref CentroForm registo)
		{
			StringBuilder insert = new StringBuilder();
			insert.Append("INSERT ");
			insert.Append(registo.Tabela);
			insert.Append(Environment.NewLine);
			insert.Append("(");
			
			// Values are collected in a separate builder so the column list and value list stay in
			// the same order and each can lose its own trailing comma.
			StringBuilder campos = new StringBuilder();
			foreach(CentroCampo campo in registo.FormCampos)
				if (campo.Campo != string.Empty)
			{
				insert.Append(campo.Campo);
				insert.Append(","); //virgula
				campos.Append(FormataValor(campo.TipoDados, campo.Valor));
				campos.Append(","); //virgula
			}

			if (insert.ToString().EndsWith(","))
				insert.Remove(insert.Length - 1,1);

			if (campos.ToString().EndsWith(","))
				campos.Remove(campos.Length - 1,1);
			
			insert.Append(") VALUES (");
			insert.Append(campos.ToString());
			insert.Append(")");

			return insert.ToString();
		}

		public static string GetSQLDelete(ref CentroForm registo)
		{
			if (registo.IDRegisto <= 0) return "";

			StringBuilder delete = new StringBuilder();
			delete.Append("DELETE ");
			delete.Append(registo.Tabela);
			delete.Append(Environment.NewLine);
			delete.Append(" WHERE ");
			delete.Append(registo.IDTabela);
			delete.Append("=");
			delete.Append(registo.IDRegisto);

			return delete.ToString();
		}

		/// <summary>
		/// Type code 2 yields a number as written, and code 3 first turns commas into periods, so
		/// "1,5" becomes 1.5. For both, an empty value becomes NULL. Every other code, 7 included,
		/// quotes the value and doubles inner apostrophes, so O'Neil becomes 'O''Neil' and an empty
		/// value becomes ''.
		/// </summary>
		public static string FormataValor(int enumDadoTipo, string valor)
		{
			switch (enumDadoTipo)
			{
				case 2: return (valor == "") ? "NULL" : FormataNumero(valor.Trim());
				case 3: return (valor == "") ? "NULL" : FormataNumero(valor.Trim().Replace(",","."));
				case 7: return "'" + valor.Replace("'","''") + "'";
				default: return "'" + valor.Replace("'","''") + "'";
			}
		}

		/// <summary>
		/// Accepts only text that parses as an invariant-culture double (sign, decimal point and
		/// exponent allowed, no thousands separators), returning it as written. Anything else is
		/// quoted, so "1.000,5" under code 3 becomes '1.000.5'.
		/// </summary>
		private static string FormataNumero(string numero)
		{
			double valorNumerico;
			if (double.TryParse(numero, NumberStyles.Float, CultureInfo.InvariantCulture, out valorNumerico))
				return numero;

			return "'" + numero.Replace("'","''") + "'";
		}

		#endregion

		#region Boolean no SELECT

		public static DataSet GetBasicListTypes()
		{
			return CentroFormsDataAccess.GetBasicListTypes();
		}

		#endregion

		#region Edit Mode

		/// <summary>
		/// Appends " WHERE key = id" to the stored query, so that query must not already carry its
		/// own WHERE clause.
		/// </summary>
		public static void LoadValues(CentroForm myForm, int IDRegisto)
		{
			StringBuilder sql = new StringBuilder(myForm.SQL);
			sql.AppendLine(" WHERE ");
			sql.Append(myForm.IDTabela);
			sql.Append(" = ");
			sql.Append(IDRegisto);

			using (IDataReader dr = BaseDataAccess.SQLExecuteReader(sql.ToString()))
			{
				// Only the first row is used. Every field's column name must exist in the result,
				// and a database null becomes an empty string through Convert.ToString.
				dr.Read();
				foreach(CentroCampo campo in myForm.FormCampos)
					campo.Valor = Convert.ToString(dr.GetValue(dr.GetOrdinal(campo.Campo)));
			}
		}

		#endregion
	}
}
