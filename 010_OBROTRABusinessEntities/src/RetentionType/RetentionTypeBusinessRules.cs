/*
 * Relays retention types to RetentionTypeDataAccess: read all, save a list with the acting user,
 * or insert, update and delete one record. Nothing is checked or changed here.
 */
using System.Collections.Generic;
using OBROTRA.DataAccess.RetentionType;
using OBROTRA.BusinessObjects.RetentionType;

namespace OBROTRA.BusinessEntities.RetentionType
{
	public class RetentionTypeBusinessRules
	{
		public static List<objRetentionType> GetAll()
		{
			return RetentionTypeDataAccess.GetAll();
		}

		public static void Save(List<objRetentionType> lstRetentionType, int idUser)
		{
			RetentionTypeDataAccess.Save(lstRetentionType, idUser);
		}

		public static void Insert(objRetentionType retentionType, int idUser)
		{
			RetentionTypeDataAccess.Insert(retentionType, idUser);
		}

		public static void Update(objRetentionType retentionType, int idUser)
		{
			RetentionTypeDataAccess.Update(retentionType, idUser);
		}

		/// <summary>
		/// The ID passes through unchanged, and no user ID is sent.
		/// </summary>
		public static void Delete(int idExemptionReason)
		{
			RetentionTypeDataAccess.Delete(idExemptionReason);
		}
	}
}
