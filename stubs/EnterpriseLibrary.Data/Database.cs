// Stand-in for Microsoft Enterprise Library Data Access Application Block (not served by any registry).
// Only the members the suite calls, doing the real work on plain ADO.NET (DbProviderFactory). For the SQL Server
// stand-in (MariaDB through MySqlConnector) it also bridges what SQL Server does differently: text commands pass
// through RewriteTSql, procedure parameters a caller leaves out get NULL (SQL Server's parameter defaults), and a
// BIGINT scalar that fits comes back as int (SQL Server's COUNT type).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>What UpdateDataSet does when a row fails.</summary>
    public enum UpdateBehavior { Standard, Continue, Transactional }

    /// <summary>A database: a connection string and the provider factory that opens it.</summary>
    public abstract class Database
    {
        readonly string connectionString;
        readonly DbProviderFactory dbProviderFactory;

        protected Database(string connectionString, DbProviderFactory dbProviderFactory)
        {
            if (string.IsNullOrEmpty(connectionString)) throw new ArgumentException("connectionString");
            this.connectionString = connectionString;
            this.dbProviderFactory = dbProviderFactory ?? throw new ArgumentNullException(nameof(dbProviderFactory));
        }

        public string ConnectionString => connectionString;
        public DbProviderFactory DbProviderFactory => dbProviderFactory;

        public virtual DbConnection CreateConnection()
        {
            DbConnection connection = dbProviderFactory.CreateConnection();
            connection.ConnectionString = providerConnectionString ?? (providerConnectionString = ProviderConnectionString());
            return connection;
        }

        string providerConnectionString;

        /// <summary>
        /// The connection string as the provider takes it: keywords it does not know (SQL Server's Integrated Security)
        /// are left out, and user variables are allowed, since T-SQL batches use @variables beside the parameters.
        /// </summary>
        string ProviderConnectionString()
        {
            DbConnectionStringBuilder given = new DbConnectionStringBuilder { ConnectionString = connectionString };
            DbConnectionStringBuilder builder = dbProviderFactory.CreateConnectionStringBuilder() ?? new DbConnectionStringBuilder();
            foreach (string key in given.Keys)
                try { builder[key] = given[key]; } catch (Exception) { }
            try { builder["AllowUserVariables"] = true; } catch (Exception) { }
            return builder.ConnectionString;
        }

        #region Commands and parameters
        public DbCommand GetStoredProcCommand(string storedProcedureName) => CreateCommand(CommandType.StoredProcedure, storedProcedureName);
        public DbCommand GetSqlStringCommand(string query) => CreateCommand(CommandType.Text, query);

        DbCommand CreateCommand(CommandType commandType, string commandText)
        {
            if (string.IsNullOrEmpty(commandText)) throw new ArgumentException("commandText");
            DbCommand command = dbProviderFactory.CreateCommand();
            command.CommandType = commandType;
            command.CommandText = commandText;
            return command;
        }

        void AddParameter(DbCommand command, string name, DbType dbType, int size, ParameterDirection direction,
            string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            DbParameter parameter = dbProviderFactory.CreateParameter();
            parameter.ParameterName = name;
            parameter.DbType = dbType;
            parameter.Size = size;
            parameter.Direction = direction;
            parameter.SourceColumn = sourceColumn ?? string.Empty;
            parameter.SourceVersion = sourceVersion;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
            => AddParameter(command, name, dbType, 0, ParameterDirection.Input, null, DataRowVersion.Default, value);

        public void AddInParameter(DbCommand command, string name, DbType dbType)
            => AddInParameter(command, name, dbType, null);

        public void AddInParameter(DbCommand command, string name, DbType dbType, string sourceColumn, DataRowVersion sourceVersion)
            => AddParameter(command, name, dbType, 0, ParameterDirection.Input, sourceColumn, sourceVersion, null);

        public void AddOutParameter(DbCommand command, string name, DbType dbType, int size)
            => AddParameter(command, name, dbType, size, ParameterDirection.Output, null, DataRowVersion.Default, DBNull.Value);

        public object GetParameterValue(DbCommand command, string name) => command.Parameters[name].Value;
        #endregion

        #region Execution
        /// <summary>Runs work on the transaction's connection, or on an own connection opened and closed around it.</summary>
        T Run<T>(DbCommand command, DbTransaction transaction, Func<DbCommand, T> work)
        {
            using (Prepare(command, transaction))
                return work(command);
        }

        /// <summary>
        /// Puts the command on the transaction's connection, or on a new open connection that it returns (the caller
        /// closes it); rewrites a text command's T-SQL, and gives a stored procedure the parameters it was not handed.
        /// </summary>
        DbConnection Prepare(DbCommand command, DbTransaction transaction)
        {
            DbConnection own = null;
            if (transaction == null)
            {
                own = CreateConnection();
                own.Open();
            }
            try
            {
                Attach(command, own ?? transaction.Connection, transaction);
                return own;
            }
            catch
            {
                own?.Dispose();
                throw;
            }
        }

        void Attach(DbCommand command, DbConnection connection, DbTransaction transaction)
        {
            if (command == null) throw new ArgumentNullException(nameof(command));
            if (command.CommandType == CommandType.Text) command.CommandText = RewriteTSql(command.CommandText);
            command.Connection = connection;
            command.Transaction = transaction;
            if (command.CommandType == CommandType.StoredProcedure) AddOmittedParameters(command);
        }

        static readonly ConcurrentDictionary<string, string[]> procedureInParameters = new ConcurrentDictionary<string, string[]>();

        /// <summary>
        /// SQL Server procedures give their parameters defaults (= NULL) that callers may leave out; MariaDB's have
        /// none. The IN parameters the command lacks are added as NULL.
        /// </summary>
        void AddOmittedParameters(DbCommand command)
        {
            string[] names = procedureInParameters.GetOrAdd(command.Connection.Database + "." + command.CommandText, key =>
            {
                using (DbCommand query = command.Connection.CreateCommand())
                {
                    query.Transaction = command.Transaction;
                    query.CommandText = "SELECT PARAMETER_NAME FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE()"
                        + " AND SPECIFIC_NAME = @procedure AND ROUTINE_TYPE = 'PROCEDURE' AND PARAMETER_MODE = 'IN'";
                    DbParameter procedure = query.CreateParameter();
                    procedure.ParameterName = "@procedure";
                    procedure.Value = command.CommandText;
                    query.Parameters.Add(procedure);
                    List<string> found = new List<string>();
                    using (DbDataReader reader = query.ExecuteReader())
                        while (reader.Read()) found.Add(reader.GetString(0));
                    return found.ToArray();
                }
            });
            foreach (string name in names)
                if (!command.Parameters.Contains("@" + name) && !command.Parameters.Contains(name))
                    AddInParameter(command, "@" + name, DbType.Object, DBNull.Value);
        }

        public int ExecuteNonQuery(DbCommand command) => ExecuteNonQuery(command, null);
        public int ExecuteNonQuery(DbCommand command, DbTransaction transaction) => Run(command, transaction, c => c.ExecuteNonQuery());
        public int ExecuteNonQuery(CommandType commandType, string commandText) => ExecuteNonQuery(CreateCommand(commandType, commandText));
        public int ExecuteNonQuery(DbTransaction transaction, CommandType commandType, string commandText) => ExecuteNonQuery(CreateCommand(commandType, commandText), transaction);

        public object ExecuteScalar(DbCommand command) => ExecuteScalar(command, null);
        /// <summary>A whole number that fits is handed back as int, the type SQL Server gives COUNT(*) (MariaDB: BIGINT).</summary>
        public object ExecuteScalar(DbCommand command, DbTransaction transaction) => Run(command, transaction, c =>
        {
            object value = c.ExecuteScalar();
            if (value is long l && l >= int.MinValue && l <= int.MaxValue) return (int)l;
            if (value is ulong u && u <= int.MaxValue) return (int)u;
            return value;
        });
        public object ExecuteScalar(CommandType commandType, string commandText) => ExecuteScalar(CreateCommand(commandType, commandText));
        public object ExecuteScalar(DbTransaction transaction, CommandType commandType, string commandText) => ExecuteScalar(CreateCommand(commandType, commandText), transaction);

        /// <summary>Without a transaction the reader owns its connection and closes it when it is closed.</summary>
        public IDataReader ExecuteReader(DbCommand command) => ExecuteReader(command, null);
        public IDataReader ExecuteReader(DbCommand command, DbTransaction transaction)
        {
            DbConnection own = Prepare(command, transaction);
            try
            {
                return command.ExecuteReader(own == null ? CommandBehavior.Default : CommandBehavior.CloseConnection);
            }
            catch
            {
                own?.Dispose();
                throw;
            }
        }
        public IDataReader ExecuteReader(CommandType commandType, string commandText) => ExecuteReader(CreateCommand(commandType, commandText));
        public IDataReader ExecuteReader(DbTransaction transaction, CommandType commandType, string commandText) => ExecuteReader(CreateCommand(commandType, commandText), transaction);

        public DataSet ExecuteDataSet(DbCommand command) => ExecuteDataSet(command, null);
        public DataSet ExecuteDataSet(DbCommand command, DbTransaction transaction)
        {
            DataSet dataSet = new DataSet { Locale = System.Globalization.CultureInfo.InvariantCulture };
            LoadDataSet(command, dataSet, "Table", transaction);
            return dataSet;
        }
        public DataSet ExecuteDataSet(CommandType commandType, string commandText) => ExecuteDataSet(CreateCommand(commandType, commandText));
        public DataSet ExecuteDataSet(DbTransaction transaction, CommandType commandType, string commandText) => ExecuteDataSet(CreateCommand(commandType, commandText), transaction);

        public void LoadDataSet(DbCommand command, DataSet dataSet, string tableName) => LoadDataSet(command, dataSet, new[] { tableName }, null);
        public void LoadDataSet(DbCommand command, DataSet dataSet, string tableName, DbTransaction transaction) => LoadDataSet(command, dataSet, new[] { tableName }, transaction);
        public void LoadDataSet(DbCommand command, DataSet dataSet, string[] tableNames) => LoadDataSet(command, dataSet, tableNames, null);
        public void LoadDataSet(CommandType commandType, string commandText, DataSet dataSet, string[] tableNames)
            => LoadDataSet(CreateCommand(commandType, commandText), dataSet, tableNames, null);

        /// <summary>Fills one table per result set: the first into tableNames[0], the next into tableNames[1], …</summary>
        public void LoadDataSet(DbCommand command, DataSet dataSet, string[] tableNames, DbTransaction transaction)
        {
            if (tableNames == null || tableNames.Length == 0) throw new ArgumentException("tableNames");
            Run(command, transaction, c =>
            {
                using (DbDataAdapter adapter = dbProviderFactory.CreateDataAdapter())
                {
                    adapter.SelectCommand = c;
                    for (int i = 0; i < tableNames.Length; i++)
                        adapter.TableMappings.Add(i == 0 ? "Table" : "Table" + i, tableNames[i]);
                    return adapter.Fill(dataSet);
                }
            });
        }

        public int UpdateDataSet(DataSet dataSet, string tableName, DbCommand insertCommand, DbCommand updateCommand,
            DbCommand deleteCommand, UpdateBehavior updateBehavior)
        {
            using (DbConnection connection = CreateConnection())
            {
                connection.Open();
                if (updateBehavior != UpdateBehavior.Transactional)
                    return UpdateDataSet(dataSet, tableName, insertCommand, updateCommand, deleteCommand, connection, null, updateBehavior);
                using (DbTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        int rows = UpdateDataSet(dataSet, tableName, insertCommand, updateCommand, deleteCommand, connection, transaction, updateBehavior);
                        transaction.Commit();
                        return rows;
                    }
                    catch
                    {
                        transaction.Rollback();
                        throw;
                    }
                }
            }
        }

        public int UpdateDataSet(DataSet dataSet, string tableName, DbCommand insertCommand, DbCommand updateCommand,
            DbCommand deleteCommand, DbTransaction transaction)
            => UpdateDataSet(dataSet, tableName, insertCommand, updateCommand, deleteCommand, transaction.Connection, transaction, UpdateBehavior.Standard);

        int UpdateDataSet(DataSet dataSet, string tableName, DbCommand insertCommand, DbCommand updateCommand,
            DbCommand deleteCommand, DbConnection connection, DbTransaction transaction, UpdateBehavior updateBehavior)
        {
            using (DbDataAdapter adapter = dbProviderFactory.CreateDataAdapter())
            {
                foreach (DbCommand command in new[] { insertCommand, updateCommand, deleteCommand })
                {
                    if (command != null) Attach(command, connection, transaction);
                }
                adapter.InsertCommand = insertCommand;
                adapter.UpdateCommand = updateCommand;
                adapter.DeleteCommand = deleteCommand;
                adapter.ContinueUpdateOnError = updateBehavior == UpdateBehavior.Continue;
                return adapter.Update(dataSet.Tables[tableName]);
            }
        }
        #endregion

        /// <summary>
        /// The T-SQL forms in the suite's text commands that MariaDB (sql_mode=MSSQL) cannot parse, rewritten to
        /// MariaDB's: a batch's DECLARE @v type goes (MariaDB's @variables need none) and a one-line SET @v = … ends its
        /// statement; two-argument ISNULL → IFNULL; db.dbo.name → db.name; EXEC proc args → CALL proc(args);
        /// master.dbo.sysdatabases → the server's schemata; COLLATE x_CI_AI dropped (the server's collation already
        /// ignores case and accents); LIKE with a [..] class → RLIKE; SELECT TOP n … → SELECT … LIMIT n (to the end of
        /// that SELECT).
        /// </summary>
        public static string RewriteTSql(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            const RegexOptions ic = RegexOptions.IgnoreCase;
            sql = Regex.Replace(sql, @"\bDECLARE\s+@\w+\s+(?!(AS\s+)?TABLE\b)\w+(\s*\(\s*\w+(\s*,\s*\d+)?\s*\))?[ \t]*;?", "", ic);
            sql = Regex.Replace(sql, @"^([ \t]*SET[ \t]+@\w+[ \t]*=[^\r\n;]*?)[ \t]*(?=\r?\n)", m =>
                m.Value.Split('(').Length == m.Value.Split(')').Length ? m.Groups[1].Value + ";" : m.Value, ic | RegexOptions.Multiline);
            sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", ic);
            sql = Regex.Replace(sql, @"(?<![\w\]])\[?dbo\]?\.(?=[\w\[])", "", ic);
            sql = Regex.Replace(sql, @"^\s*EXEC(?:UTE)?\s+\[?(\w+)\]?(?:\s+(.*?))?\s*;?\s*$", m => "CALL " + m.Groups[1].Value + "(" + m.Groups[2].Value + ")", ic | RegexOptions.Singleline);
            sql = Regex.Replace(sql, @"\[?\bmaster\]?\.\[?sysdatabases\b\]?", "(select SCHEMA_NAME as name from information_schema.SCHEMATA) sysdatabases", ic);
            sql = Regex.Replace(sql, @"\s+COLLATE\s+\w+_CI_AI\b", "", ic);
            sql = Regex.Replace(sql, @"\bLIKE\s+'([^']*\[[^']*)'", m => "RLIKE '^" + Regex.Replace(m.Groups[1].Value, @"[%_.*+?(){}|$\\]",
                c => c.Value == "%" ? ".*" : c.Value == "_" ? "." : @"\\" + c.Value) + "$'", ic);
            for (Match top; (top = Regex.Match(sql, @"\bSELECT(\s+DISTINCT)?\s+TOP\s*\(?\s*(\d+)\s*\)?", ic)).Success;)
            {
                int depth = 0, end = top.Index + top.Length;
                for (bool quoted = false; end < sql.Length; end++)
                {
                    char c = sql[end];
                    if (c == '\'') quoted = !quoted;
                    else if (!quoted && c == '(') depth++;
                    else if (!quoted && (c == ')' && depth-- == 0 || c == ';' && depth == 0)) break;
                }
                sql = sql.Substring(0, top.Index) + "SELECT" + top.Groups[1].Value + " " + sql.Substring(top.Index + top.Length, end - top.Index - top.Length)
                    + " LIMIT " + top.Groups[2].Value + sql.Substring(end);
            }
            return sql;
        }
    }

    /// <summary>A database of any provider: the factory comes from the caller.</summary>
    public class GenericDatabase : Database
    {
        public GenericDatabase(string connectionString, DbProviderFactory dbProviderFactory)
            : base(connectionString, dbProviderFactory) { }
    }

    /// <summary>Builds the database that a &lt;connectionStrings&gt; entry names, with the factory of its providerName.</summary>
    public static class DatabaseFactory
    {
        public static Database CreateDatabase(string name)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[name];
            if (settings == null)
                throw new ConfigurationErrorsException("The connection string \"" + name + "\" is not configured.");
            return new GenericDatabase(settings.ConnectionString, DbProviderFactories.GetFactory(settings.ProviderName));
        }
    }
}
