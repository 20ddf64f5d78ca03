// Stand-in for Enterprise Library's SQL Server database (Microsoft.Practices.EnterpriseLibrary.Data.Sql).
// The suite's SQL Server is the MariaDB stand-in, so a SqlDatabase built from a bare connection string
// opens it through the provider that App.config registers under the invariant name "MySqlConnector".
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data.Sql
{
    public class SqlDatabase : Database
    {
        public const string ProviderInvariantName = "MySqlConnector";

        public SqlDatabase(string connectionString)
            : base(connectionString, DbProviderFactories.GetFactory(ProviderInvariantName)) { }
    }
}
