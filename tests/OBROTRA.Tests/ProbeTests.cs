using System.Configuration; using System.Data.Common; using Xunit;
public class ProbeTests {
  [Fact] public void Config() {
    Assert.Equal("v", ConfigurationManager.AppSettings["probe"]);
    var f = DbProviderFactories.GetFactory("MySqlConnector");
    using (var c = f.CreateConnection()) { c.ConnectionString = "Server=127.0.0.1;Port=3307;User ID=obrotra;Password=obrotra"; c.Open();
      var cmd = c.CreateCommand(); cmd.CommandText = "SELECT 41+1"; Assert.Equal(42L, System.Convert.ToInt64(cmd.ExecuteScalar())); }
  }
}
