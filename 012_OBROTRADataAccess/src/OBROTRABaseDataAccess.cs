/*
 * Adds a DataTable extension that writes the table's pending changes to a given database as up to
 * three SQL batches: added rows, then modified rows, then deleted rows. Each batch is built from
 * the changed rows by an ExtensionMethods builder and run with SQLExecuteNonQuery. GetChanges
 * returns null for a state with no rows, and that batch is skipped. The row states in dt are not
 * reset.
 */
namespace OBROTRA.DataAccess
{
	using System.Data;
	using System.Text;
	using Microsoft.Practices.EnterpriseLibrary.Data;
	using OBROTRA.Util;

	public static class OBROTRABaseDataAccess
	{
		public static void SQLQueryExecute(this DataTable dt, Database db)
		{
			DataTable changes = dt.GetChanges(DataRowState.Added);
			if (changes != null)
			{
				string sqlInsert = ExtensionMethods.BuildInsertSQL(changes);
				var sb = new StringBuilder();
				sb.Append(sqlInsert);
				BaseDataAccess.SQLExecuteNonQuery(db, Converter.ToStr(sb));
			}

			changes = dt.GetChanges(DataRowState.Modified);
			if (changes != null)
			{
				string sqlUpdate = ExtensionMethods.BuildUpdateSQL(changes);
				var sb = new StringBuilder();
				sb.Append(sqlUpdate);
				BaseDataAccess.SQLExecuteNonQuery(db, Converter.ToStr(sb));
			}

			changes = dt.GetChanges(DataRowState.Deleted);
			if (changes != null)
			{
				string sqlDelete = ExtensionMethods.BuildDeleteSQL(changes);
				var sb = new StringBuilder();
				sb.Append(sqlDelete);
				BaseDataAccess.SQLExecuteNonQuery(db, Converter.ToStr(sb));
			}
		}
	}
}
