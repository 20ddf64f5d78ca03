/*
 * Forwards bank counter operations to BankCounterDataAccess without changing the arguments. Each
 * method returns what the data layer returns, so any validation, error or transaction behaviour
 * comes from that layer.
 */
using System.Collections.Generic;
using OBROTRA.DataAccess.BankCounter;
using OBROTRA.BusinessObjects.BankCounter;

namespace OBROTRA.BusinessEntities.BankCounter
{
	public class BankCounterBusinessRules
	{
		public static List<objBankCounter> GetAll()
		{
			return BankCounterDataAccess.GetAll();
		}

		/// <summary>
		/// Passes the whole list in one call together with the acting user; the data layer decides
		/// how the list is saved.
		/// </summary>
		public static void Save(List<objBankCounter> lstBankCounter, int idUser)
		{
			BankCounterDataAccess.Save(lstBankCounter, idUser);
		}

		public static void Insert(objBankCounter bankCounter, int idUser)
		{
			BankCounterDataAccess.Insert(bankCounter, idUser);
		}

		public static void Update(objBankCounter bankCounter, int idUser)
		{
			BankCounterDataAccess.Update(bankCounter, idUser);
		}

		/// <summary>
		/// Delete takes only the record ID; unlike the other writes, it passes on no user ID.
		/// </summary>
		public static void Delete(int idBankCounter)
		{
			BankCounterDataAccess.Delete(idBankCounter);
		}
	}
}
