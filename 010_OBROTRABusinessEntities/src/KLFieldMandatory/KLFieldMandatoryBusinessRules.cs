/*
 * Relays the records of mandatory KL fields to KLFieldMandatoryDataAccess: read all, save a list
 * with the acting user, or insert, update and delete one. Nothing is checked or changed at this
 * layer.
 */
using System.Collections.Generic;
using OBROTRA.DataAccess.KLFieldMandatory;
using OBROTRA.BusinessObjects.KLFieldMandatory;

namespace OBROTRA.BusinessEntities.KLFieldMandatory
{
	public class KLFieldMandatoryBusinessRules
	{
		public static List<objKLFieldMandatory> GetAll()
		{
			return KLFieldMandatoryDataAccess.GetAll();
		}

		public static void Save(List<objKLFieldMandatory> lstFieldMandatory, int idUser)
		{
			KLFieldMandatoryDataAccess.Save(lstFieldMandatory, idUser);
		}

		public static void Insert(objKLFieldMandatory fieldMandatory, int idUser)
		{
			KLFieldMandatoryDataAccess.Insert(fieldMandatory, idUser);
		}

		public static void Update(objKLFieldMandatory fieldMandatory, int idUser)
		{
			KLFieldMandatoryDataAccess.Update(fieldMandatory, idUser);
		}

		/// <summary>
		/// Delete takes only the record ID; unlike the other writes, it passes on no user ID.
		/// </summary>
		public static void Delete(int idKLFieldMandatory)
		{
			KLFieldMandatoryDataAccess.Delete(idKLFieldMandatory);
		}
	}
}
