/*
 * LINQ to SQL DataContext for team rates and their rate values, which carry a currency id. Reads
 * and deletes go through stored procedures mapped with Function attributes, while inserts and
 * updates send exec text with positional values through ExtensionMethods.ExecCommand. After each
 * insert, a second query reads the largest id in the target table and writes it onto the object
 * passed in, so the caller's object holds that id once the method returns.
 */
using OBROTRA.BusinessObjects.Option;
using OBROTRA.Util;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Reflection;

namespace OBROTRA.DataAccess.Option
{
    public class OptionDataContext : DataContext
    {
        public OptionDataContext(string connectionString) : base(connectionString) { }

        [Function(Name = "dbo.spGetTeamRate")]
        [ResultType(typeof(objKLTeamRate))]
        [ResultType(typeof(objKLTeamRateValue))]
        public IMultipleResults LoadTeamRate()
        {
            IExecuteResult result = ExecuteMethodCall(this, (MethodInfo)(MethodInfo.GetCurrentMethod()));
            return (IMultipleResults)(result.ReturnValue);
        }

        [Function(Name = "dbo.spGetTeamRateValue")]
        [ResultType(typeof(objKLTeamRateValue))]
        public IMultipleResults LoadTeamRateValue([Parameter(DbType = "Int null")] int idKLTeamRate)
        {
            IExecuteResult result = ExecuteMethodCall(this, (MethodInfo)(MethodInfo.GetCurrentMethod()), idKLTeamRate);
            return (IMultipleResults)(result.ReturnValue);
        }

        public void TeamRateUpdateAllRate()
        {
            ExtensionMethods.ExecCommand(this, "exec spKLTeamRateUpdateAllRate");
        }

        public void InsertTeamRate(objKLTeamRate teamRate, int createdByUser)
        {
            // Five values are sent by position: name, urgency percentage, display order, default
            // flag, then createdByUser.
            ExtensionMethods.ExecCommand(this, "exec spTeamRateInsert",
                     teamRate.KLTeamRate, teamRate.PercRateUrgency, teamRate.DisplayOrder, teamRate.IsDefault, createdByUser);

            // Reads the highest IDKLTeamRate in KLTeamRate and copies it onto teamRate; the loop
            // assigns once per row, so the single row of the max query leaves that value on the
            // object, and with no rows the id stays as it was.
            var result = ExecuteQuery<int>("select max(IDKLTeamRate) from KLTeamRate");
            foreach (int data in result)
            {
                teamRate.IDKLTeamRate = data;
            }
        }

        public void UpdateTeamRate(objKLTeamRate teamRate, int modifiedByUser)
        {
            // IDKLTeamRate leads the argument list; the rest follow the insert order, with
            // modifiedByUser in place of createdByUser.
            ExtensionMethods.ExecCommand(this, "exec spTeamRateUpdate", teamRate.IDKLTeamRate, teamRate.KLTeamRate, 
                                    teamRate.PercRateUrgency, teamRate.DisplayOrder, teamRate.IsDefault, modifiedByUser);
        }

        public void InsertTeamRateValue(objKLTeamRateValue teamRateValue, int createdByUser)
        {
            ExtensionMethods.ExecCommand(this, "exec spTeamRateValueInsert",
                     teamRateValue.IDKLTeamRate, teamRateValue.IDCurrency,
                     teamRateValue.Rate, teamRateValue.RateUrgency, createdByUser);

            // Same write-back as in InsertTeamRate, using the largest IDKLTeamRateValue in
            // KLTeamRateValue.
            var result = ExecuteQuery<int>("select max(IDKLTeamRateValue) from KLTeamRateValue");
            foreach (int data in result)
            {
                teamRateValue.IDKLTeamRateValue = data;
            }
        }

        public void UpdateTeamRateValue(objKLTeamRateValue teamRateValue, int modifiedByUser)
        {
            // The value's own id comes first, followed by its parent IDKLTeamRate and then the
            // insert fields in the same order.
            ExtensionMethods.ExecCommand(this, "exec spTeamRateValueUpdate", teamRateValue.IDKLTeamRateValue, teamRateValue.IDKLTeamRate, 
                                teamRateValue.IDCurrency, teamRateValue.Rate, teamRateValue.RateUrgency, modifiedByUser);
        }

        [Function(Name = "dbo.spTeamRateDelete")]
        public int DeleteTeamRate([Parameter(DbType = "Int null")] int idKLTeamRate)
        {
            // Returns the procedure's return value cast to int.
            IExecuteResult result = ExecuteMethodCall(this, (MethodInfo)(MethodInfo.GetCurrentMethod()), idKLTeamRate);
            return ((int)(result.ReturnValue));
        }

        [Function(Name = "dbo.spTeamRateValueDelete")]
        public int DeleteTeamRateValue([Parameter(DbType = "Int null")] int idKLTeamRateValue)
        {
            IExecuteResult result = ExecuteMethodCall(this, (MethodInfo)(MethodInfo.GetCurrentMethod()), idKLTeamRateValue);
            return ((int)(result.ReturnValue));
        }
    }
}
