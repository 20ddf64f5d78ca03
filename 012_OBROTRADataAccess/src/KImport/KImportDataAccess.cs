/*
 * Prepares and fills an import database. It creates the database, or backs it up if it exists,
 * then recreates tables and inserts rows as parameterized statements. It also runs SQL script
 * files, procedures and query files under a temporarily raised 24-hour command timeout. Two
 * connections are in play. _dbOBROTRA is resolved once and serves database and table creation, the
 * path lookup, the SMO script run and the team procedures. _dbKImp is looked up on each access and
 * serves the file runs, RunQuery and InsertTable. The static TableFormat and the shared
 * ConnectionManager timeout are state that calls share.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Collections.Generic;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using System.IO;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using Database = Microsoft.Practices.EnterpriseLibrary.Data.Database;
using ConnectionManager = OBROTRA.Util.ConnectionManager;

namespace OBROTRA.DataAccess.KImport
{
    public class KImportDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Resolved once at class load; CreateTable reaches other databases from this connection
        /// through three-part names.
        /// </summary>
        public static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        /// <summary>
        /// Banco de importação
        /// </summary>
        public static Database _dbKImp
        {
            // Fetched from ConnectionManager on every access rather than cached, so each use gets
            // whatever KImport database the manager returns at that moment.
            get { return ConnectionManager.GetInstance().GetDatabase(EnumConnection.KImport); }
        }

        /// <summary>
        /// Static and shared by all callers. InsertTable reads it only when useTableFormat is true,
        /// using the values as SQL type definitions and ignoring the keys, so it must be set
        /// through TableFormat before such a call.
        /// </summary>
        private static Dictionary<string, string> tableFormat;

        public static Dictionary<string, string> TableFormat
        {
            get { return KImportDataAccess.tableFormat; }
            set { KImportDataAccess.tableFormat = value; }
        }

        /// <summary>
        /// Recupera o Caminho do Arquivo de Banco de Dados
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string getBDPath(string name)
        {
            // The name becomes a string literal with each single quote doubled, so a'b is sent as
            // a''b, and a null name is queried as empty. The filename column of the matching
            // sysdatabases row comes back through SQLExecuteString.
            String sql = String.Format("SELECT filename FROM master.dbo.sysdatabases where name = '{0}'", (name ?? string.Empty).Replace("'", "''"));

            return SQLExecuteString(_dbOBROTRA, sql);
        }

        /// <summary>
        /// Create database
        /// </summary>
        /// <param name="dir"> Caminho completo do arquivo</param>
        public static void CreateDataBase(string dir, string name)
        {
            // {0} is the quote-doubled name used in literals and file names, and {1} the
            // quote-doubled directory. {2} is local time as yyyyMMdd_HHmm for the backup file, and
            // {3} to {5} are bracket-quoted names for the database and its data and log files. An
            // existing database is backed up WITH FORMAT; otherwise it is created in dir. For name
            // Imp and dir D:\Data the files are D:\Data\Imp.mdf and D:\Data\Imp_log.ldf, each 10MB
            // and growing by 10%.
            String sql = String.Format("IF EXISTS (SELECT * FROM sys.databases WHERE name = N'{0}' ) " +
                                           "BACKUP DATABASE {3} TO DISK = '{1}\\{0}_{2:yyyyMMdd_HHmm}.bak' WITH FORMAT; " +
                                            "ELSE CREATE DATABASE {3} ON PRIMARY " +
                                        "(NAME = {4}, FILENAME = '{1}\\{0}.mdf', SIZE = 10MB, FILEGROWTH =10%) " +
                                        "LOG ON (NAME ={5}, FILENAME = '{1}\\{0}_log.ldf', SIZE = 10MB, FILEGROWTH =10%) " +
                                        "COLLATE Latin1_General_CI_AI; ", (name ?? string.Empty).Replace("'", "''"), (dir ?? string.Empty).Replace("'", "''"), DateTime.Now,
                                        QuoteIdentifier(name), QuoteIdentifier(name + "_Data"), QuoteIdentifier(name + "_log"));

            SQLExecuteNonQuery(_dbOBROTRA, sql);

        }

        /// <summary>
        /// CREATE TABLE
        /// </summary>
        /// <param name="dbName"></param>
        /// <param name="tbName"></param>
        /// <param name="columns"></param>
        public static void CreateTable(string dbName, string tbName, Dictionary<string,string> columns)
        {
            // Three-part bracketed name, e.g. dbName Imp and tbName Cli give [Imp].[dbo].[Cli], so
            // the table is addressed in that database while the command runs on the main
            // connection.
            string fullName = QuoteIdentifier(dbName) + ".[dbo]." + QuoteIdentifier(tbName);
            // An existing table of that name is dropped first, so recreating it discards its rows.
            // OBJECT_ID receives the same name as a literal with single quotes doubled.
            string sql = String.Format("IF OBJECT_ID('{0}') IS NOT NULL " +
                                        "BEGIN DROP TABLE {1} END " +
                                        "CREATE TABLE {1}( ", fullName.Replace("'", "''"), fullName);

            foreach (KeyValuePair<string,string> kv in columns)
            {
                // Column names are bracket-quoted, but the value, a type definition such as
                // nvarchar(50) NULL, is appended verbatim and must be valid SQL by itself; every
                // column ends with a comma.
                sql += String.Format("{0} {1},", QuoteIdentifier(kv.Key), kv.Value); 
            }

            // Remove drops the last character, the trailing comma of the final column, so columns
            // needs at least one entry for the list to be valid.
            sql = sql.Remove(sql.Length - 1) + ") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";

            SQLExecuteNonQuery(_dbOBROTRA, sql);
        }

        /// <summary>
        /// Roda Script Sql
        /// </summary>
        /// <param name="pathFile"></param>
        public static void RunSQLFile(string pathFile)
        {
            // Runs against the import database with no transaction.
            RunSQLFile(_dbKImp, null, pathFile);
        }

        /// <summary>
        /// Roda Script Sql
        /// </summary>
        /// <param name="db"></param>
        /// <param name="trans"></param>
        /// <param name="fullpath"></param>
        public static void RunSQLFile(Database db, DbTransaction trans, string fullpath)
        {
            // The whole file is read by FileManager.FileRead and sent as one text command without
            // splitting into batches; ExecuteSQLScript is the path that goes through SMO.
            FileInfo file = new FileInfo(fullpath);
            DbCommand cmd = db.GetSqlStringCommand(FileManager.FileRead(file));

            //Adiciona timeout de 24h.
            int timeOld = ConnectionManager.GetInstance().CommandTimeOut;
            try
            {
                // The timeout lives on the shared ConnectionManager instance, so the old value is
                // saved before it is raised to 86400 seconds (24 hours) and restored in finally
                // whether or not execution throws.
                ConnectionManager.GetInstance().CommandTimeOut = 86400;
                // With no transaction the command runs on its own; otherwise it joins the caller's
                // transaction and commits or rolls back with the caller's other work.
                if (trans == null)
                {
                    SQLExecuteNonQuery(db, cmd);
                }
                else
                {
                    SQLExecuteNonQuery(db, cmd, trans);
                }
            }
            catch (Exception ex)
            {
                // Logs the message, file name and full script text, then rethrows with the
                // original stack trace kept.
                Logger.append(ex.Message + " from RunSQLFile method. File : " + System.IO.Path.GetFileName(fullpath) + "\n " + cmd.CommandText, Logger.ALL);
                throw;
            }
            finally
            {
                //Volta timeout
                ConnectionManager.GetInstance().CommandTimeOut = timeOld;
            }

            // Reached only on success, since every failure above rethrows.
            Logger.append("File " + System.IO.Path.GetFileName(fullpath) + " executado com sucesso.", Logger.ALL);
        }

        /// <summary>
        /// Roda a Store Procedure
        /// </summary>
        /// <param name="pathFile"></param>
        /// <param name="spName"></param>
        public static void RunStoreProcedure(string pathFile, string spName)
        {
            //Adiciona timeout de 24h.
            int timeOld = ConnectionManager.GetInstance().CommandTimeOut;
            try
            {
                ConnectionManager.GetInstance().CommandTimeOut = 86400;
                // RunSQLFile saves and restores the timeout itself, but the value it saves here is
                // already 86400, so only this method's finally puts back the original.
                RunSQLFile(_dbKImp, null, pathFile);
                // A null or empty spName runs only the file. Otherwise the file runs first, so
                // whatever it creates exists before spName goes to the string overload of
                // SQLExecuteNonQuery.
                if (!string.IsNullOrEmpty(spName))
                {
                    SQLExecuteNonQuery(_dbKImp, spName);
                }
            }
            catch (Exception ex)
            {
                Logger.append(ex.Message + " from RunStoreProcedure method.", Logger.ALL);
                throw;
            }
            finally
            {
                //Volta timeout
                ConnectionManager.GetInstance().CommandTimeOut = timeOld;
            }
        }

        /// <summary>
        /// Executa o script no banco de dados.
        /// </summary>
        /// <param name="pathFile"></param>
        public static void ExecuteSQLScript(string pathFile)
        {
            try
            {
                // Unlike RunSQLFile, this runs on the main database's connection string through
                // SMO, whose ServerConnection.ExecuteNonQuery splits the script at GO separators.
                string connString = _dbOBROTRA.ConnectionString;
                FileInfo file = new FileInfo(pathFile);
                string script = file.OpenText().ReadToEnd();

                Microsoft.Data.SqlClient.SqlConnection conn = new Microsoft.Data.SqlClient.SqlConnection(connString);
                Server server = new Server(new ServerConnection(conn));
                server.ConnectionContext.ExecuteNonQuery(script);
            }
            catch (Exception ex)
            {
                Logger.append(ex.Message + " from ExecuteSQLScript method.", Logger.ALL);
                throw;
            }
        }

        /// <summary>
        /// Insere o registro em uma tabela.
        /// </summary>
        /// <param name="bd">Nome da Base de Dados.</param>
        /// <param name="tb">Nome da tabela</param>
        /// <param name="dRow">Row da tabela de origem.</param>
        public static void InsertTable(string bd, string tb, DataRow dRow, bool useTableFormat)
        {
            // Builds INSERT INTO [bd].[dbo].[tb] VALUES(@p0,@p1,...) with no column list, so
            // values must follow the table's column order. Each value goes to the values list, and
            // only its placeholder goes into the text.
            string sql = String.Format("INSERT INTO {0}.[dbo].{1} VALUES(", QuoteIdentifier(bd), QuoteIdentifier(tb));
            List<object> values = new List<object>();

            if (!useTableFormat)
            {
                // Positional copy of every row column. DBNull.ToString() is empty, so both
                // database nulls and empty strings are sent as NULL.
                for (int i = 0; i < dRow.Table.Columns.Count; i++)
                {
                    //Mostrando Valor SQl NUll caso seja nulo no campo valor
                    sql += AddValue(values, string.IsNullOrEmpty(dRow[i].ToString()) ? null : dRow[i].ToString());

                    // A comma goes between placeholders and a closing parenthesis after the last,
                    // e.g. three columns give VALUES(@p0,@p1,@p2).
                    if (i < dRow.Table.Columns.Count - 1)
                    {
                        sql += ",";
                    }
                    else
                    {
                        sql += ")";
                    }
                }
            }
            else
            {
                // count is the row column read for the current format entry. It advances only for
                // non-identity entries, so the row's columns must match those entries in the
                // dictionary's enumeration order.
                int count = 0;
                foreach (KeyValuePair<string, string> kvpair in KImportDataAccess.tableFormat)
                {
                    // Identity columns get no value, leaving them to the server; the check matches
                    // only all-lower or all-upper spelling.
                    if (!kvpair.Value.Contains("IDENTITY") && !kvpair.Value.Contains("identity"))
                    {
                        int len = 0;
                        string type = "";
                        // nvarchar is chosen only when the length between the parentheses parses
                        // and the value is longer, e.g. nvarchar(10) with a 14-character value
                        // keeps the first 10. nvarchar(max) does not parse, so its value falls to
                        // the default branch.
                        if (kvpair.Value.Contains("nvarchar"))
                        {
                            if (int.TryParse(DBUtils.SubString(kvpair.Value, '(', ')'), out len))
                            {
                                if (dRow[count].ToString().Length > len)
                                {
                                    type = "nvarchar";
                                }
                            }
                        }
                        // The datetime and decimal checks run after the nvarchar one and overwrite
                        // type, so decimal wins when a definition contains more than one of the
                        // words.
                        if (kvpair.Value.Contains("datetime"))
                        {
                            type = "datetime";
                        }

                        if (kvpair.Value.Contains("decimal"))
                        {
                            type = "decimal";
                        }

                        switch (type)
                        {
                            case "nvarchar":
                                sql += AddValue(values, dRow[count].ToString().Substring(0, len));
                                break;
                            case "datetime":
                                try
                                {
                                    // Parsed with the current culture and sent as yyyy-MM-dd, so
                                    // any time of day is dropped; an unparsable value is logged
                                    // with its raw text and the exception rethrown.
                                    sql += AddValue(values, string.IsNullOrEmpty(dRow[count].ToString()) ? null : DateTime.Parse(dRow[count].ToString()).ToString("yyyy-MM-dd"));
                                }
                                catch (Exception ex)
                                {
                                    Logger.append(ex.Message + " : " + dRow[count].ToString(), Logger.ALL);
                                    throw;
                                }
                                break;
                            case "decimal":
                                // Commas become dots, so 1234,56 reaches the server as 1234.56.
                                sql += AddValue(values, string.IsNullOrEmpty(dRow[count].ToString()) ? null : dRow[count].ToString().Replace(',', '.'));
                                break;
                            default:
                                sql += AddValue(values, string.IsNullOrEmpty(dRow[count].ToString()) ? null : dRow[count].ToString());
                                break;

                        }
                        // Unlike the positional branch, the closing parenthesis is written at the
                        // entry whose count equals the row's last column index.
                        if (count < dRow.Table.Columns.Count - 1)
                        {
                            sql += ",";
                        }
                        else
                        {
                            sql += ")";
                        }
                        count++;
                    }
                }
            }
            try
            {
                // Each value is sent as a DbType.String parameter named by its list index, leaving
                // conversion to the server; the insert runs on the import database.
                Database db = _dbKImp;
                DbCommand cmd = db.GetSqlStringCommand(sql);
                for (int i = 0; i < values.Count; i++)
                {
                    db.AddInParameter(cmd, "@p" + i, DbType.String, values[i]);
                }
                SQLExecuteNonQuery(db, cmd);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private static string AddValue(List<object> values, object value)
        {
            values.Add(value ?? DBNull.Value);
            return "@p" + (values.Count - 1);
        }

        private static string QuoteIdentifier(string name)
        {
            // Wraps the name in brackets and doubles each closing bracket, e.g. a]b becomes
            // [a]]b]; null gives [].
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        public static void InsertTable(string bd, string tb, DataRow dRow)
        {
            // Positional insert that ignores TableFormat.
            InsertTable(bd, tb, dRow, false);
        }

        /// <summary>
        /// Executa um arquivo de Query
        /// </summary>
        /// <param name="fPath"></param>
        /// <returns></returns>
        public static DataSet RunQuery(string fPath)
        {
            DataSet ds = new DataSet();
            //Adiciona timeout de 24h.
            int timeOld = ConnectionManager.GetInstance().CommandTimeOut;
            try
            {
                FileInfo file = new FileInfo(fPath);
                DbCommand cmd = _dbKImp.GetSqlStringCommand(FileManager.FileRead(file));

                // Same save, raise and restore of the shared timeout as RunSQLFile, but the file's
                // results come back as a DataSet from the import database.
                ConnectionManager.GetInstance().CommandTimeOut = 86400;
                ds = SQLExecuteDataSet(_dbKImp, cmd);
            }
            catch (Exception ex)
            {
                Logger.append(ex.Message + " from RunStoreProcedure method.", Logger.ALL);
                throw;
            }
            finally
            {
                //Volta timeout
                ConnectionManager.GetInstance().CommandTimeOut = timeOld;
            }

            return ds;
        }

        public static DataSet getOfficeTeam()
        {
            // Passes the procedure name to the string overload of SQLExecuteDataSet on the main
            // database.
            return SQLExecuteDataSet(_dbOBROTRA, "spEntityFolderTeamGetAll");
        }

        public static void insertMemberInFoldersTeam(string foldersInClause, int IDKLEntity)
        {
            DbCommand dbCommand = _dbOBROTRA.GetStoredProcCommand("spFolderAddTeamMember");

            // The folder list travels as one string value, and the entity id as a separate
            // parameter.
            SPAddInParameter(_dbOBROTRA, dbCommand, "@FoldersInClause", foldersInClause);
            SPAddInParameter(_dbOBROTRA, dbCommand, "@IDKLEntity", IDKLEntity);
            SQLExecuteNonQuery(_dbOBROTRA, dbCommand);
        }
    }
}
