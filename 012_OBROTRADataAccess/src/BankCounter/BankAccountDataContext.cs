/*
 * Follows the same LINQ to SQL pattern as the bank account context, but despite the class name it
 * serves bank counters: read all, insert, update and delete each call an spBankCounter procedure.
 * Callers create an instance per operation from a connection string.
 */
#region Using Directives.

using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Reflection;
using OBROTRA.BusinessObjects.BankCounter;
using OBROTRA.Util;

#endregion

namespace OBROTRA.DataAccess.BankCounter
{
	public class BankAccountDataContext : DataContext
	{
		public BankAccountDataContext(string connectionString) : base(connectionString) { }

		[Function(Name = "dbo.spBankCounterGetAll")]
		[ResultType(typeof(objBankCounter))]
		public IMultipleResults GetAll()
		{
			IExecuteResult result = ExecuteMethodCall(this,
										(MethodInfo)MethodInfo.GetCurrentMethod());
			return (IMultipleResults)(result.ReturnValue);
		}

		public void Insert(objBankCounter bankCounter, int createdByUser)
		{
			// Insert sends no BalcaoID, while update passes it first and then the same ten fields
			// in the same order, followed by the user id.
			ExtensionMethods.ExecCommand(this, "exec spBankCounterInsert",
				bankCounter.BancoID, bankCounter.Balcao, bankCounter.Morada,
				bankCounter.Localidade, bankCounter.CodPostal, bankCounter.CodPostalLocal,
				bankCounter.Telefone, bankCounter.Fax, bankCounter.Email, bankCounter.Obs,
				createdByUser);
		}

		public void Update(objBankCounter bankCounter, int modifiedByUser)
		{
			ExtensionMethods.ExecCommand(this, "exec spBankCounterUpdate",
				bankCounter.BalcaoID, bankCounter.BancoID, bankCounter.Balcao,
				bankCounter.Morada, bankCounter.Localidade, bankCounter.CodPostal,
				bankCounter.CodPostalLocal, bankCounter.Telefone, bankCounter.Fax,
				bankCounter.Email, bankCounter.Obs, modifiedByUser);
		}

		[Function(Name = "dbo.spBankCounterDelete")]
		public int Delete([Parameter(Name = "idBankCounter", DbType = "Int")] int idBankCounter)
		{
			// The id is bound through the Parameter attribute name idBankCounter, and the
			// procedure's return value comes back as an int, which BankCounterDataAccess ignores.
			IExecuteResult result = ExecuteMethodCall(this, (MethodInfo)MethodInfo.GetCurrentMethod(), idBankCounter);
			return ((int)(result.ReturnValue));
		}
	}
}
