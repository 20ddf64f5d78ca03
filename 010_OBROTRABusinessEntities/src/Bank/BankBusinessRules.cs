/*
 * Passes bank records straight to BankDataAccess: read all, save a list, or insert, update or
 * delete one. Each write except Delete carries the acting user's ID, and no checks are made at
 * this layer.
 */
using System.Collections.Generic;
using OBROTRA.DataAccess.Bank;
using OBROTRA.BusinessObjects.Bank;

namespace OBROTRA.BusinessEntities.Bank
{
	public class BankBusinessRules
	{
		public static List<objBank> GetAll()
		{
			return BankDataAccess.GetAll();
		}

		public static void Save(List<objBank> lstBank, int idUser)
		{
			BankDataAccess.Save(lstBank, idUser);
		}

		public static void Insert(objBank bank, int idUser)
		{
			BankDataAccess.Insert(bank, idUser);
		}

		public static void Update(objBank bank, int idUser)
		{
			BankDataAccess.Update(bank, idUser);
		}

		/// <summary>
		/// Delete takes only the bank ID, and no user ID is passed on.
		/// </summary>
		public static void Delete(int idBank)
		{
			BankDataAccess.Delete(idBank);
		}
	}
}
