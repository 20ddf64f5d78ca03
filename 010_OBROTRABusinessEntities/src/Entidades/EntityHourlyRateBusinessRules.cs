/*
 * Relays entity hourly rates to EntityHourlyRateDataAccess. It can read all rows or those of one
 * entity, save a list for one entity, or insert, update and delete a single row. No arguments are
 * changed or checked here.
 */
using System.Collections.Generic;
using OBROTRA.DataAccess.Entidade;
using OBROTRA.BusinessObjects.Entity;

namespace OBROTRA.BusinessEntities.Entidades
{
	public class EntityHourlyRateBusinessRules
	{
		public static List<objEntityHourlyRate> GetAll()
		{
			return EntityHourlyRateDataAccess.GetAll();
		}

		public static List<objEntityHourlyRate> GetByIDEntity(int idEntity)
		{
			return EntityHourlyRateDataAccess.GetByIDEntity(idEntity);
		}

		/// <summary>
		/// This list save is scoped to one entity: idEntity goes to the data layer with the list
		/// and the acting user.
		/// </summary>
		public static void Save(List<objEntityHourlyRate> lstEntityHourlyRate, int idEntity, int idUser)
		{
			EntityHourlyRateDataAccess.Save(lstEntityHourlyRate, idEntity, idUser);
		}

		public static void Insert(objEntityHourlyRate entityHourlyRate, int idUser)
		{
			EntityHourlyRateDataAccess.Insert(entityHourlyRate, idUser);
		}

		public static void Update(objEntityHourlyRate entityHourlyRate, int idUser)
		{
			EntityHourlyRateDataAccess.Update(entityHourlyRate, idUser);
		}

		/// <summary>
		/// Delete takes only the rate ID and passes on no user ID.
		/// </summary>
		public static void Delete(int idEntityHourlyRate)
		{
			EntityHourlyRateDataAccess.Delete(idEntityHourlyRate);
		}
	}
}
