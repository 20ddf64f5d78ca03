/*
 * Maps the bank account stored procedures onto a LINQ to SQL data context. Reading all rows and
 * deleting by id are attribute-mapped calls, while insert and update pass the object's fields to a
 * shared command helper. Each instance wraps one connection string, and its callers open and
 * dispose it for a single operation.
 */
#region Using Directives.

using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Reflection;
using OBROTRA.BusinessObjects.BankAccount;
using OBROTRA.Util;

#endregion

namespace OBROTRA.DataAccess.BankAccount
{
	public class BankAccountDataContext : DataContext
	{
		public BankAccountDataContext(string connectionString) : base(connectionString) { }

		[Function(Name = "dbo.spBankAccountGetAll")]
		[ResultType(typeof(objBankAccount))]
		public IMultipleResults GetAll()
		{
			// GetCurrentMethod lets LINQ to SQL read this method's Function and ResultType
			// attributes, so renaming the procedure means changing the attribute, not this call.
			IExecuteResult result = ExecuteMethodCall(this, 
										(MethodInfo)MethodInfo.GetCurrentMethod());
			return (IMultipleResults)(result.ReturnValue);
		}

		public void Insert(objBankAccount bankAccount, int createdByUser)
		{
			// Values follow the command text positionally. Insert omits ContaBancariaID, which
			// update sends first, so this order must match the procedure's parameter order.
			ExtensionMethods.ExecCommand(this, "exec spBankAccountInsert",
				bankAccount.BancoID, bankAccount.BalcaoID, bankAccount.ContaNumero,
				bankAccount.NIB, bankAccount.ClienteId, bankAccount.EmpresaId,
				bankAccount.FornecedorId, bankAccount.ContaNome, bankAccount.IBAN,
				bankAccount.BIC, bankAccount.Notas, bankAccount.IsDefault,
				bankAccount.ContaTitular, createdByUser);
		}

		public void Update(objBankAccount bankAccount, int modifiedByUser)
		{
			ExtensionMethods.ExecCommand(this, "exec spBankAccountUpdate",
				bankAccount.ContaBancariaID, bankAccount.BancoID, bankAccount.BalcaoID,
				bankAccount.ContaNumero, bankAccount.NIB, bankAccount.ClienteId,
				bankAccount.EmpresaId, bankAccount.FornecedorId, bankAccount.ContaNome,
				bankAccount.IBAN, bankAccount.BIC, bankAccount.Notas,
				bankAccount.IsDefault, bankAccount.ContaTitular, modifiedByUser);
		}

		[Function(Name = "dbo.spBankAccountDelete")]
		public int Delete([Parameter(Name = "idBankAccount", DbType = "Int")] int idBankAccount)
		{
			IExecuteResult result = ExecuteMethodCall(this, (MethodInfo)MethodInfo.GetCurrentMethod(), idBankAccount);
			return ((int)(result.ReturnValue));
		}
	}
}
