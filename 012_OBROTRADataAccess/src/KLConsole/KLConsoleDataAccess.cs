/*
 * Reads console HTML and tag data as readers, and runs caller-supplied SQL through GetDataBySql.
 * Each method has an overload that uses the database cached at class load and one that takes any
 * Database. Every method returns an open IDataReader that the caller must read and dispose.
 */
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Collections.Generic;
using OBROTRA.Util;
using OBROTRA.Util.Enums;

namespace OBROTRA.DataAccess.KLConsole
{
    public class KLConsoleDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Unlike the other data classes, this picks the connection by EnumConnection.OBROTRA
        /// rather than through DBKSIInstance.
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().GetDatabase(EnumConnection.OBROTRA);

        #region GetHtmlConsole
        /// <summary>
        /// GetHtmlConsole
        /// </summary>
        /// <param name="enumUserProfile"></param>
        /// <returns></returns>
        public static IDataReader GetHtmlConsole(EnumUserProfile enumUserProfile)
        {
            return GetHtmlConsole(_dbOBROTRA, enumUserProfile);
        }

        /// <summary>
        /// GetHtmlConsole
        /// </summary>
        /// <param name="db"></param>
        /// <param name="enumUserProfile"></param>
        /// <returns></returns>
        public static IDataReader GetHtmlConsole(Database db, EnumUserProfile enumUserProfile)
        {
            DbCommand cmd = db.GetStoredProcCommand("spConsoleGetHtml");
            // The profile enum is sent as its integer value.
            SPAddInParameter(db, cmd, "@IDProfile", (int)enumUserProfile);

            return SQLExecuteReader(db, cmd);
        }

        #endregion

        #region GetHtmlConsole

        /// <summary>
        /// GetHtmlConsole
        /// </summary>
        /// <param name="idConsole"></param>
        /// <returns></returns>
        public static IDataReader GetHtmlConsole(int idConsole)
        {
            return GetHtmlConsole(_dbOBROTRA, idConsole);
        }

        /// <summary>
        /// GetHtmlConsole
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idConsole"></param>
        /// <returns></returns>
        public static IDataReader GetHtmlConsole(Database db, int idConsole)
        {
            DbCommand cmd = db.GetStoredProcCommand("spConsoleGetHtmlByID");
            SPAddInParameter(db, cmd, "@IDConsole", idConsole);

            return SQLExecuteReader(db, cmd);
        }

        #endregion

        #region GetTagsConsole

        /// <summary>
        /// GetTagsConsole
        /// </summary>
        /// <param name="tags"></param>
        /// <returns></returns>
        public static IDataReader GetTagsConsole(List<string> tags)
        {
            return GetTagsConsole(_dbOBROTRA, tags);
        }

        /// <summary>
        /// GetTagsConsole
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tags"></param>
        /// <returns></returns>
        public static IDataReader GetTagsConsole(Database db, List<string> tags)
        {
            DbCommand cmd = db.GetStoredProcCommand("spConsoleGetTagsParamenters");
            // The tag list is turned into one string by DBUtils.BuildInclauseStringRange and sent
            // as a single parameter.
            SPAddInParameter(db, cmd, "@InClauseTags", DBUtils.BuildInclauseStringRange(tags));

            return SQLExecuteReader(db, cmd);
        }

        #endregion

        public static IDataReader GetDataBySql(string sql, List<KeyValuePair<string, string>> parameters)
        {
            return GetDataBySql(_dbOBROTRA, sql, parameters);
        }

        public static IDataReader GetDataBySql(Database db, string sql, List<KeyValuePair<string, string>> parameters)
        {
            DbCommand cmd = null;

            // Trimmed text starting with SELECT is run as SQL. The check is case-sensitive, so
            // select does not match. Each key is replaced textually by its value in list order, so
            // key @id with value 5 turns WHERE ID = @id into WHERE ID = 5. Because replacement is
            // plain text, a key that prefixes another, like @id before @idx, also rewrites inside
            // the longer one.
            if (sql.Trim().StartsWith("SELECT"))
            {
                foreach (KeyValuePair<string, string> kvPair in parameters)
                {
                    sql = sql.Replace(kvPair.Key, kvPair.Value);
                }
                cmd = db.GetSqlStringCommand(sql);
            }
            else 
            {
                // Any other text is taken as a stored-procedure name, and each pair becomes an
                // input parameter named by its key.
                cmd = db.GetStoredProcCommand(sql);
                foreach (KeyValuePair<string, string> kvPair in parameters)
                {
                    SPAddInParameter(db, cmd, kvPair.Key, kvPair.Value);
                }
            }

            // The open reader goes back to the caller, who disposes it.
            return SQLExecuteReader(db, cmd);
        }
    }
}
