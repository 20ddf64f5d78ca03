/*
 * Serves generic lookup tables addressed by name. GetAll selects every row of a named table sorted
 * by DisplayOrder, and the other methods run caller-supplied SQL or call stored procedures that
 * check and replace list item IDs. Public overloads without a Database use the shared static
 * connection.
 */
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

using OBROTRA.DataAccess;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using OBROTRA.BusinessObjects;
using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessEntities.BasicList
{
    public class BasicListDataAccess : BaseDataAccess
    {
        static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        public static DataSet GetAll(string sTableName)
        {
            return GetAll(_dbOBROTRA, sTableName);
        }
        /// <summary>
        /// The parameter hides the static field of the same name, so the query runs on whichever
        /// Database is passed in. The named table must have a DisplayOrder column.
        /// </summary>
        private static DataSet GetAll(Database _dbOBROTRA, string sTableName)
        {
            return SQLExecuteDataSet(_dbOBROTRA, "Select * from " + QuoteTableName(sTableName) + " order by DisplayOrder");
        }

        /// <summary>
        /// Quotes each dot-separated part on its own, so "dbo.Colors" becomes "[dbo].[Colors]". A
        /// dot always splits the name, and QuoteIdentifier doubles any ] inside a part.
        /// </summary>
        private static string QuoteTableName(string sTableName)
        {
            using (SqlCommandBuilder builder = new SqlCommandBuilder())
            {
                string[] parts = sTableName.Split('.');
                for (int i = 0; i < parts.Length; i++)
                {
                    parts[i] = builder.QuoteIdentifier(parts[i]);
                }
                return string.Join(".", parts);
            }
        }

        public static void SQLQueryExecute(string sSQL)
        {
            SQLQueryExecute(_dbOBROTRA, sSQL);
        }
        public static void SQLQueryExecute(Database db, string sSQL)
        {
            StringBuilder query = new StringBuilder();
            query.Append(sSQL);
            SQLExecuteNonQuery(db, query.ToString());
        }

        /// <summary>
        /// Returns the int the procedure yields for that list type and item ID; the procedure
        /// defines what the value means.
        /// </summary>
        public static int CanDeleteItem(string listType, int idToDelete)
        {
            return CanDeleteItem(_dbOBROTRA, listType, idToDelete);
        }
        public static int CanDeleteItem(Database db, string listType, int idToDelete)
        {
            DbCommand cmd = db.GetStoredProcCommand("spBasicListCanDeleteItem");
            SPAddInParameter(db, cmd, "@ListType", listType);
            SPAddInParameter(db, cmd, "@IdToDelete", idToDelete);
            return SQLExecuteScalar(db, cmd);
        }


        public static bool ReplaceID(string listType, int newID, int oldID)
        {
            return ReplaceID(_dbOBROTRA, listType, newID, oldID);
        }
        /// <summary>
        /// Passes the list type with the new and old IDs and returns the procedure's result as a
        /// bool.
        /// </summary>
        public static bool ReplaceID(Database db, string listType, int newID, int oldID)
        {
            DbCommand cmd = db.GetStoredProcCommand("spBasicListReplaceID");
            SPAddInParameter(db, cmd, "@ListType", listType);
            SPAddInParameter(db, cmd, "@NewID", newID);
            SPAddInParameter(db, cmd, "@OldID", oldID);
            return SQLExecuteBoolean(db, cmd);
        }
    }
}
