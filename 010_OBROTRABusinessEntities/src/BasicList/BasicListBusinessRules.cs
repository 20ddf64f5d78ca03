/*
 * Saves edits made to a generic list table and forwards list checks and lookups to
 * BasicListDataAccess. SaveUpdatedDataSet takes the pending changes from the DataSet behind a
 * DataView and turns them into generated SQL. It runs inserts first, then updates, then deletes,
 * as one batch each.
 */
using System.Data;
using OBROTRA.Util;
using OBROTRA.BusinessObjects;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.BusinessEntities.BasicList
{
	/// <summary>
	/// Summary description for BasicListBusinessRules.
	/// </summary>
	public class BasicListBusinessRules : BaseBusinessRules
	{
        /// <summary>
        /// Holds the Database returned by ConnectionManager's DBKSIInstance, fetched once when the
        /// type is initialised.
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        public static void SaveUpdatedDataSet(DataView dv)
        {
            DataSet dsToUpdate;

            // Insert
            dsToUpdate = dv.Table.DataSet.GetChanges(DataRowState.Added);
            // GetChanges returns null when no rows have that state, so the step is skipped when
            // there is nothing of that kind. Only the first table of each change set is turned
            // into SQL.
            if (dsToUpdate != null)
            {
                BasicListDataAccess.SQLQueryExecute(DBUtils.BuildInsertSQL(dsToUpdate.Tables[0]));
            }

            // Update
            dsToUpdate = dv.Table.DataSet.GetChanges(DataRowState.Modified);
            if (dsToUpdate != null)
            {
                BasicListDataAccess.SQLQueryExecute(DBUtils.BuildUpdateSQL(dsToUpdate.Tables[0]));
            }

            // Delete
            dsToUpdate = dv.Table.DataSet.GetChanges(DataRowState.Deleted);
            if (dsToUpdate != null)
            {
                BasicListDataAccess.SQLQueryExecute(DBUtils.BuildDeleteSQL(dsToUpdate.Tables[0]));
            }
        }

        public static int CanDeleteItem(string listType, int idToDelete)
        {
            return BasicListDataAccess.CanDeleteItem(listType, idToDelete);
        }

        public static bool ReplaceID(string listType, int newID, int oldID)
        {
            return BasicListDataAccess.ReplaceID(listType, newID, oldID);
        }

        public static DataSet GetAll(string sTableName)
        {
            return BasicListDataAccess.GetAll(sTableName);
        }
	}
}
