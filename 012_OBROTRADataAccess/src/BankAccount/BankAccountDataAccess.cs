#region Using Directives.

using System;
using System.Linq;
using System.Collections.Generic;
using OBROTRA.BusinessObjects.BankAccount;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using Microsoft.Practices.EnterpriseLibrary.Data;

#endregion

namespace OBROTRA.DataAccess.BankAccount
{
	/// <summary>
	/// Static data access for bank accounts; every call opens its own data context on the
	/// OBROTRAGalicia connection and disposes it before returning.
	/// </summary>
	public class BankAccountDataAccess
	{
		/// <summary>
		/// Looked up on each access, so every call asks the connection manager again instead of
		/// holding a cached Database.
		/// </summary>
		private static Database _dbKG { get { return ConnectionManager.GetInstance().GetDatabase(EnumConnection.OBROTRAGalicia); } }

		/// <summary>
		/// Method for get all the bank account.
		/// </summary>
		/// <returns>List with all the bank account.</returns>
		public static List<objBankAccount> GetAll()
		{
			using (var dataContext = new BankAccountDataContext(_dbKG.ConnectionString))
			{
				var listResult = dataContext.GetAll();

				// ToList runs inside the using block so the rows are read before the data context
				// is disposed.
				return (from objResultSet in listResult.GetResult<objBankAccount>() select objResultSet).ToList();
			}
		}

		/// <summary>
		/// Method for insert a bank account.
		/// </summary>
		/// <param name="bankAccount">Object with the bank account information.</param>
		/// <param name="createdByUser">User identification who inserted the value.</param>
		public static void Insert(objBankAccount bankAccount, int createdByUser)
		{
			using (var dataContext = new BankAccountDataContext(_dbKG.ConnectionString))
			{
				dataContext.Insert(bankAccount, createdByUser);
			}
		}

		/// <summary>
		/// Method for Update a bank account.
		/// </summary>
		/// <param name="bankAccount">Object with the bank account information.</param>
		/// <param name="modifiedByUser">User identification who has modify the bank account object.</param>
		public static void Update(objBankAccount bankAccount, int modifiedByUser)
		{
			using (var dataContext = new BankAccountDataContext(_dbKG.ConnectionString))
			{
				dataContext.Update(bankAccount, modifiedByUser);
			}
		}

		/// <summary>
		/// Method for delete a bank account.
		/// </summary>
		/// <param name="idBankAccount">Object bank account identification.</param>
		public static void Delete(int idBankAccount)
		{
			using (var dataContext = new BankAccountDataContext(_dbKG.ConnectionString))
			{
				dataContext.Delete(idBankAccount);
			}
		}


		/// <summary>
		/// Methodd for Save the all bank account.
		/// </summary>
		/// <param name="lstBankAccount">List with all objects the bank account.</param>
		/// <param name="idUser">User identification who has modify the bank account object.</param>
		public static void Save(List<objBankAccount> lstBankAccount, int idUser)
		{
			// Snapshot of the stored rows taken once; all three comparisons below run against it,
			// not against rows changed by earlier steps.
			var lstDatabase = GetAll();
			#region Insert a new bank account.
			// Inserts run before updates and deletes; each row gets its own data context, so a
			// failure part way leaves earlier rows committed.
			List<objBankAccount> newInserted = InsertedGet(lstDatabase, lstBankAccount);
			if (newInserted.Count > 0)
				newInserted.ForEach(item =>
					{
						using (var db = new BankAccountDataContext(_dbKG.ConnectionString))
						{
							db.Insert(item, idUser);
						}
					});
			#endregion

			#region Update a bank account.
			// Only entries whose ContaBancariaID already exists and whose compared fields differ
			// are sent to update.
			List<objBankAccount> updated = UpdatedGet(lstDatabase, lstBankAccount);
			if (updated.Count > 0)
				updated.ForEach(item =>
					{
						using (var db = new BankAccountDataContext(_dbKG.ConnectionString))
						{
							db.Update(item, idUser);
						}
					});
			#endregion

			#region Delete a Object Bank Account.
			// Any stored account absent from the edited list is removed, so passing an empty list
			// deletes every stored account.
			List<objBankAccount> lstDeleted = DeletedGet(lstDatabase, lstBankAccount);
			if (lstDeleted.Count > 0)
				lstDeleted.ForEach(item =>
					{
						using (var db = new BankAccountDataContext(_dbKG.ConnectionString))
						{
							db.Delete(Converter.ToInt(item.ContaBancariaID));
						}
					});
			#endregion
		}

		/// <summary>
		/// An entry counts as new when its ContaBancariaID matches no stored row; duplicate IDs in
		/// the edited list are each inserted.
		/// </summary>
		private static List<objBankAccount> InsertedGet(List<objBankAccount> lstDatabase, List<objBankAccount> lstBankAccount)
		{
			return (from d in lstBankAccount
					where !(from s in lstDatabase select s).Any(item => item.ContaBancariaID == d.ContaBancariaID)
					select d).ToList();
		}

		/// <summary>
		/// Compares thirteen fields with ==; a field left out here can change without triggering an
		/// update.
		/// </summary>
		private static List<objBankAccount> UpdatedGet(List<objBankAccount> lstDatabase, List<objBankAccount> lstBankAccount)
		{
			return (from d in lstBankAccount
					where (from s in lstDatabase
						   where
							   !(s.BancoID == d.BancoID && s.BalcaoID == d.BalcaoID &&
								 s.ContaNumero == d.ContaNumero && s.NIB == d.NIB && s.ClienteId == d.ClienteId &&
								 s.EmpresaId == d.EmpresaId && s.FornecedorId == d.FornecedorId &&
								 s.ContaNome == d.ContaNome && s.IBAN == d.IBAN && s.BIC == d.BIC && s.Notas == d.Notas &&
								 s.IsDefault == d.IsDefault && s.ContaTitular == d.ContaTitular)
						   select s).Any(item => item.ContaBancariaID == d.ContaBancariaID)
					select d).ToList();
		}

		/// <summary>
		/// Matches by ContaBancariaID only; a stored row whose ID appears in the edited list is
		/// kept even if its fields differ.
		/// </summary>
		private static List<objBankAccount> DeletedGet(List<objBankAccount> lstDatabase, List<objBankAccount> lstBankAccount)
		{
			return (from s in lstDatabase
					where !(from d in lstBankAccount select d).Any(item => item.ContaBancariaID == s.ContaBancariaID)
					select s).ToList();
		}
	}
}
