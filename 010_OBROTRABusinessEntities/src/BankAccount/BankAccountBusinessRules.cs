/*
 * Forwards bank account operations to BankAccountDataAccess without changing the arguments. Each
 * method returns what the data layer returns, so any validation, error or transaction behaviour
 * comes from that layer.
 */
using System.Collections.Generic;
using OBROTRA.DataAccess.BankAccount;
using OBROTRA.BusinessObjects.BankAccount;

namespace OBROTRA.BusinessEntities.BankAccount
{
	public class BankAccountBusinessRules
	{
		public static List<objBankAccount> GetAll()
		{
			return BankAccountDataAccess.GetAll();
		}

		/// <summary>
		/// Passes the whole list in one call together with the acting user; the data layer decides
		/// how the list is saved.
		/// </summary>
		public static void Save(List<objBankAccount> lstBankAccount, int idUser)
		{
			BankAccountDataAccess.Save(lstBankAccount, idUser);
		}

		public static void Insert(objBankAccount bankAccount, int idUser)
		{
			BankAccountDataAccess.Insert(bankAccount, idUser);
		}

		public static void Update(objBankAccount bankAccount, int idUser)
		{
			BankAccountDataAccess.Update(bankAccount, idUser);
		}

		/// <summary>
		/// Delete takes only the record ID; unlike the other writes, it passes on no user ID.
		/// </summary>
		public static void Delete(int idBankAccount)
		{
			BankAccountDataAccess.Delete(idBankAccount);
		}
	}
}
