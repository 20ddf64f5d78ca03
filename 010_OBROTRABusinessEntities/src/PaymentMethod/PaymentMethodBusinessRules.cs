/*
 * Relays payment methods to PaymentMethodDataAccess: read all, save a list with the acting user,
 * or insert, update and delete one record. Nothing is checked or changed here.
 */
using System.Collections.Generic;
using OBROTRA.DataAccess.PaymentMethod;
using OBROTRA.BusinessObjects.PaymentMethod;

namespace OBROTRA.BusinessEntities.PaymentMethod
{
	public class PaymentMethodBusinessRules
	{
		public static List<objPaymentMethod> GetAll()
		{
			return PaymentMethodDataAccess.GetAll();
		}

		public static void Save(List<objPaymentMethod> lstPaymentMethod, int idUser)
		{
			PaymentMethodDataAccess.Save(lstPaymentMethod, idUser);
		}

		public static void Insert(objPaymentMethod paymentMethod, int idUser)
		{
			PaymentMethodDataAccess.Insert(paymentMethod, idUser);
		}

		public static void Update(objPaymentMethod paymentMethod, int idUser)
		{
			PaymentMethodDataAccess.Update(paymentMethod, idUser);
		}

		/// <summary>
		/// Delete takes only the record ID; unlike the other writes, it passes on no user ID.
		/// </summary>
		public static void Delete(int idPaymentMethod)
		{
			PaymentMethodDataAccess.Delete(idPaymentMethod);
		}
	}
}
