/*
 * Forwards exchange records to ExchangeDataAccess: read all, save a list, and single-record
 * insert, update and delete. One extra lookup returns a single record for a currency.
 */
using System.Collections.Generic;
using OBROTRA.DataAccess.Exchange;
using OBROTRA.BusinessObjects.Exchange;

namespace OBROTRA.BusinessEntities.Exchange
{
	public class ExchangeBusinessRules
	{
		public static List<objExchange> GetAll()
		{
			return ExchangeDataAccess.GetAll();
		}

		public static void Save(List<objExchange> lstExchange, int idUser)
		{
			ExchangeDataAccess.Save(lstExchange, idUser);
		}

		public static void Insert(objExchange exchange, int idUser)
		{
			ExchangeDataAccess.Insert(exchange, idUser);
		}

		public static void Update(objExchange exchange, int idUser)
		{
			ExchangeDataAccess.Update(exchange, idUser);
		}

		public static void Delete(int idExchange)
		{
			ExchangeDataAccess.Delete(idExchange);
		}

		/// <summary>
		/// Returns one objExchange for the given currency ID. The data layer decides which record
		/// it returns and which fields it fills.
		/// </summary>
		public static objExchange ExchangeDateDaysGet(int idCurrency)
		{
			return ExchangeDataAccess.ExchangeDateDaysGet(idCurrency);
		}
	}
}
