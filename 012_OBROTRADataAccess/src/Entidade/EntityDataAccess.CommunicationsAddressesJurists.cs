/*
 * Writes an entity's contact communications, addresses, jurist attributes and jurist objectives to
 * the database, as static members of a partial data-access class. Inserts and updates run stored
 * procedures through Enterprise Library's Database. The communication and address methods add a
 * parameter only when its value is positive or non-empty, while the jurist methods hand every
 * value to SPAddInParameter. Deletes of communications and addresses build DELETE text instead,
 * and first rebuild the ID list with ToSafeInClause, which accepts only integer tokens. Overloads
 * without a Database and transaction forward to the full ones with _dbOBROTRA and null, and each
 * full method joins the caller's transaction when one is given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.Entidade
{
	public partial class EntityDataAccess : BaseDataAccess
	{
		#region Methods

		/// <summary>
		/// Insere uma comunicação de contato à Entidade.
		/// </summary>
		public static void InsertCommunication(Database db, DbTransaction dbTransaction, int iIDEntity, int iIDEntityCommunicationSubType, string sCommunication, string sContactHour, int iIDUser)
		{
			// The command is built from the procedure name alone, and each parameter below is
			// added by name only when its value passes its own check.
			DbCommand dbCmd = db.GetStoredProcCommand("spEntityCommunicationInsert");

			// IDs must be above zero and strings non-null and non-empty, or the parameter is left
			// off the command rather than sent as zero or empty. For example, iIDUser = 0 sends no
			// @CreatedByUser at all, and sContactHour = "" sends no @ContactHour.
			if (iIDEntity > 0)
			{
				db.AddInParameter(dbCmd, "@IDEntity", DbType.Int32, iIDEntity);
			}
			if (iIDEntityCommunicationSubType > 0)
			{
				db.AddInParameter(dbCmd, "@IDEntityCommunicationSubType", DbType.Int32, iIDEntityCommunicationSubType);
			}
			if (sCommunication != null && sCommunication.Length > 0)
			{
				db.AddInParameter(dbCmd, "@Communication", DbType.String, sCommunication);
			}
			if (sContactHour != null && sContactHour.Length > 0)
			{
				db.AddInParameter(dbCmd, "@ContactHour", DbType.String, sContactHour);
			}
			if (iIDUser > 0)
			{
				db.AddInParameter(dbCmd, "@CreatedByUser", DbType.Int32, iIDUser);
			}

			// With a transaction, the command runs on the caller's transaction and its connection,
			// so it commits or rolls back with the caller's other steps. With null, Enterprise
			// Library opens a connection for this one call and closes it afterwards.
			if (dbTransaction != null)
			{
				db.ExecuteNonQuery(dbCmd, dbTransaction);
			}
			else
			{
				db.ExecuteNonQuery(dbCmd);
			}
		}

		/// <summary>
		/// Atualiza uma comunicação de contato da Entidade.
		/// </summary>
		public static void UpdateCommunication(int iIDEntityCommunication, string sCommunication, string sContactHour, int iIDUser)
		{
			// Forwards to the full overload with the class's shared _dbOBROTRA database and no
			// transaction, so the update runs as its own unit of work.
			UpdateCommunication(_dbOBROTRA, null, iIDEntityCommunication, sCommunication, sContactHour, iIDUser);
		}

		/// <summary>
		/// Atualiza uma comunicação de contato da Entidade.
		/// </summary>
		public static void UpdateCommunication(Database db, DbTransaction dbTransaction, int iIDEntityCommunication, string sCommunication, string sContactHour, int iIDUser)
		{
			// Uses the same filtering as the insert, so an empty sCommunication sends no
			// @Communication parameter. This path therefore cannot pass an empty value to the
			// procedure.
			DbCommand dbCmd = db.GetStoredProcCommand("spEntityCommunicationUpdate");

			// If iIDEntityCommunication is zero or less, the key parameter is left off the
			// command, and what the procedure then does is up to the procedure.
			if (iIDEntityCommunication > 0)
			{
				db.AddInParameter(dbCmd, "@IDEntityCommunication", DbType.Int32, iIDEntityCommunication);
			}
			if (sCommunication != null && sCommunication.Length > 0)
			{
				db.AddInParameter(dbCmd, "@Communication", DbType.String, sCommunication);
			}
			if (sContactHour != null && sContactHour.Length > 0)
			{
				db.AddInParameter(dbCmd, "@ContactHour", DbType.String, sContactHour);
			}
			if (iIDUser > 0)
			{
				// The update records the user as @ModifiedByUser, where the insert uses
				// @CreatedByUser.
				db.AddInParameter(dbCmd, "@ModifiedByUser", DbType.Int32, iIDUser);
			}

			if (dbTransaction != null)
			{
				db.ExecuteNonQuery(dbCmd, dbTransaction);
			}
			else
			{
				db.ExecuteNonQuery(dbCmd);
			}
		}

		/// <summary>
		/// Exclui todos os registros de EntityCommunication com o identificador listado em uma cláusula IN.
		/// </summary>
		public static void DeleteCommunicationsInClause(String sInClauseRange)
		{
			// Forwards to the full overload with the shared _dbOBROTRA database and a null
			// transaction.
			DeleteCommunicationsInClause(_dbOBROTRA, null, sInClauseRange);
		}

		/// <summary>
		/// Exclui todos os registros de EntityCommunication com o identificador listado em uma cláusula IN.
		/// </summary>
		public static void DeleteCommunicationsInClause(Database db, DbTransaction dbTransaction, String sInClauseRange)
		{
			// Builds plain SQL text instead of calling a stored procedure, because the number of
			// IDs varies. The list is appended only after ToSafeInClause has rebuilt it from
			// parsed integers.
			StringBuilder sbSQL = new StringBuilder();

			sbSQL.AppendLine("DELETE FROM EntityCommunication ");
			sbSQL.Append("WHERE IDEntityCommunication IN ");
			// For example, "(4, 9)" is appended as "(4,9)", which gives WHERE
			// IDEntityCommunication IN (4,9). A token that is not an integer throws
			// ArgumentException before any SQL runs.
			sbSQL.Append(ToSafeInClause(sInClauseRange));

			// Only the transactional branch passes db along. The other branch calls the
			// single-argument SQLExecuteNonQuery with the SQL text alone.
			if (dbTransaction != null)
			{
				SQLExecuteNonQuery(db, dbTransaction, sbSQL.ToString());
			}
			else
			{
				SQLExecuteNonQuery(sbSQL.ToString());
			}
		}

		/// <summary>
		/// Insere um endereço à Entidade.
		/// </summary>
		public static void InsertAddress(Database db, DbTransaction dbTransaction, int iIDEntity, int iIDEntityAddressType, string sAddress, string sLocal, string sPostalCode, string sPostalCodeLocal, int iIDUser)
		{
			// Each of the four optional strings follows the same rule as in the communication
			// insert. For example, sPostalCodeLocal = "" means no @PostalCodeLocal parameter is
			// added.
			DbCommand dbCmd = db.GetStoredProcCommand("spEntityAddressInsert");

			if (iIDEntity > 0)
			{
				db.AddInParameter(dbCmd, "@IDEntity", DbType.Int32, iIDEntity);
			}
			if (iIDEntityAddressType > 0)
			{
				db.AddInParameter(dbCmd, "@IDEntityAddressType", DbType.Int32, iIDEntityAddressType);
			}
			if (sAddress != null && sAddress.Length > 0)
			{
				db.AddInParameter(dbCmd, "@Address", DbType.String, sAddress);
			}
			if (sLocal != null && sLocal.Length > 0)
			{
				db.AddInParameter(dbCmd, "@Local", DbType.String, sLocal);
			}
			if (sPostalCode != null && sPostalCode.Length > 0)
			{
				db.AddInParameter(dbCmd, "@PostalCode", DbType.String, sPostalCode);
			}
			if (sPostalCodeLocal != null && sPostalCodeLocal.Length > 0)
			{
				db.AddInParameter(dbCmd, "@PostalCodeLocal", DbType.String, sPostalCodeLocal);
			}
			if (iIDUser > 0)
			{
				db.AddInParameter(dbCmd, "@CreatedByUser", DbType.Int32, iIDUser);
			}

			if (dbTransaction != null)
			{
				db.ExecuteNonQuery(dbCmd, dbTransaction);
			}
			else
			{
				db.ExecuteNonQuery(dbCmd);
			}
		}

		/// <summary>
		/// Atualiza um endereço da Entidade.
		/// </summary>
		public static void UpdateAddress(int iIDEntityAddress, string sAddress, string sLocal, string sPostalCode, string sPostalCodeLocal, int iIDUser)
		{
			// Forwards to the full overload with _dbOBROTRA and no transaction, so the address
			// update is committed on its own.
			UpdateAddress(_dbOBROTRA, null, iIDEntityAddress, sAddress, sLocal, sPostalCode, sPostalCodeLocal, iIDUser);
		}

		/// <summary>
		/// Atualiza um endereço da Entidade.
		/// </summary>
		public static void UpdateAddress(Database db, DbTransaction dbTransaction, int iIDEntityAddress, string sAddress, string sLocal, string sPostalCode, string sPostalCodeLocal, int iIDUser)
		{
			// Parameters are again added only for positive IDs and non-empty strings. The user is
			// sent as @ModifiedByUser instead of @CreatedByUser.
			DbCommand dbCmd = db.GetStoredProcCommand("spEntityAddressUpdate");

			if (iIDEntityAddress > 0)
			{
				db.AddInParameter(dbCmd, "@IDEntityAddress", DbType.Int32, iIDEntityAddress);
			}
			if (sAddress != null && sAddress.Length > 0)
			{
				db.AddInParameter(dbCmd, "@Address", DbType.String, sAddress);
			}
			if (sLocal != null && sLocal.Length > 0)
			{
				db.AddInParameter(dbCmd, "@Local", DbType.String, sLocal);
			}
			if (sPostalCode != null && sPostalCode.Length > 0)
			{
				db.AddInParameter(dbCmd, "@PostalCode", DbType.String, sPostalCode);
			}
			if (sPostalCodeLocal != null && sPostalCodeLocal.Length > 0)
			{
				db.AddInParameter(dbCmd, "@PostalCodeLocal", DbType.String, sPostalCodeLocal);
			}
			if (iIDUser > 0)
			{
				db.AddInParameter(dbCmd, "@ModifiedByUser", DbType.Int32, iIDUser);
			}

			if (dbTransaction != null)
			{
				db.ExecuteNonQuery(dbCmd, dbTransaction);
			}
			else
			{
				db.ExecuteNonQuery(dbCmd);
			}
		}

		/// <summary>
		/// Exclui todos os registros de EntityAddress com o identificador listado em uma cláusula IN.
		/// </summary>
		public static void DeleteAddressInClause(String inclauseRange)
		{
			// Forwards with the shared database and a null transaction.
			DeleteAddressInClause(_dbOBROTRA, null, inclauseRange);
		}

		/// <summary>
		/// Exclui todos os registros de EntityAddress com o identificador listado em uma cláusula IN.
		/// </summary>
		public static void DeleteAddressInClause(Database db, DbTransaction dbTransaction, String sInClauseRange)
		{
			StringBuilder sbSQL = new StringBuilder();

			sbSQL.AppendLine("DELETE FROM EntityAddress ");
			sbSQL.Append("WHERE IDEntityAddress IN ");
			// The ID list is rebuilt from parsed integers before it is appended, as in the
			// communication delete. For example, " (5,6) " becomes "(5,6)".
			sbSQL.Append(ToSafeInClause(sInClauseRange));

			if (dbTransaction != null)
			{
				SQLExecuteNonQuery(db, dbTransaction, sbSQL.ToString());
			}
			else
			{
				SQLExecuteNonQuery(sbSQL.ToString());
			}
		}

		/// <summary>
		/// Exclui registros de EntityAddress sem a clausula IN
		/// </summary>
		/// <param name="db">Instância do banco de dados</param>
		/// <param name="dbTransaction">Transaction DB</param>
		/// <param name="notInClauseRange">Cláusula IN</param>
		/// <param name="idEntity">Id da Entidade</param>
		public static void DeleteAddressNotInClause(Database db, DbTransaction dbTransaction, String notInClauseRange, int idEntity)
		{
			// Deletes every EntityAddress row of idEntity whose ID is not in notInClauseRange, so
			// the listed addresses are kept and the rest of that entity's addresses are removed.
			StringBuilder sbSQL = new StringBuilder();

			sbSQL.AppendLine("DELETE FROM EntityAddress ");
			// idEntity is an int, so concatenating it adds only digits and an optional minus sign
			// to the text.
			sbSQL.Append("WHERE [IDEntity] = " + idEntity);
			// Exactly "()" means no address is kept, so the NOT IN filter is dropped. For example,
			// idEntity 15 with "(3,8)" gives WHERE [IDEntity] = 15 AND IDEntityAddress NOT IN
			// (3,8), while idEntity 15 with "()" gives WHERE [IDEntity] = 15 and deletes all of
			// that entity's addresses.
			if (!notInClauseRange.Equals("()")) 
			{
				sbSQL.Append(" AND IDEntityAddress NOT IN ");
				sbSQL.Append(ToSafeInClause(notInClauseRange));
			}
			if (dbTransaction != null)
			{
				SQLExecuteNonQuery(db, dbTransaction, sbSQL.ToString());
			}
			else
			{
				SQLExecuteNonQuery(sbSQL.ToString());
			}
		}

		/// <summary>
		/// Reconstrói uma lista de identificadores numéricos para uma cláusula IN.
		/// </summary>
		private static string ToSafeInClause(string sRange)
		{
			// Null or empty input is returned unchanged, so the caller appends nothing after IN.
			if (string.IsNullOrEmpty(sRange))
			{
				return sRange;
			}

			// Strips outer whitespace, then every leading '(' and every trailing ')'. Both " (1,2)
			// " and "((1,2))" therefore reduce to "1,2".
			string sInner = sRange.Trim().TrimStart('(').TrimEnd(')').Trim();
			List<string> ids = new List<string>();

			// When sInner is empty, as it is for "()", no tokens are parsed and the method returns
			// "()".
			if (sInner.Length > 0)
			{
				foreach (string sToken in sInner.Split(','))
				{
					long lId;
					// Each comma-separated token must parse as a 64-bit integer in invariant
					// culture, and NumberStyles.Integer allows surrounding whitespace and a
					// leading sign. An empty token from "1,,2", a decimal such as "1.5", a value
					// outside the long range, or any text fails and throws, so none of them
					// reaches the SQL.
					if (!long.TryParse(sToken.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out lId))
					{
						throw new ArgumentException("Invalid identifier list.", "sRange");
					}
					// The parsed number is formatted again instead of reusing the token, which
					// normalizes it. For example, "+007" becomes "7" and " -3 " becomes "-3".
					ids.Add(lId.ToString(CultureInfo.InvariantCulture));
				}
			}

			// For example, "(12, 7 ,003)" returns "(12,7,3)".
			return "(" + string.Join(",", ids) + ")";
		}

		/// <summary>
		/// SP para atualizar os dados da Entidade Jurista
		/// </summary>
		public static void UpdateJurist(
			int iIDAttributeJurist,
			string sProfessionalName,
			string sInscriptionNumber,
			bool bBelongToOffice,
			bool bIsActive,
			int iType,
			string sAcronym,
			int iIDKLTeamRate,
			decimal dValueHour,
			decimal dCostHour,
			decimal dCustomersPercentage,
			decimal dFoldersPercentage,
			string sNotes,
			int iIDUser,
			int workableHours,
			int workPercentage,
			decimal dRemuneration,
			int iFrequency,
			decimal dPercRevenue,
			int globalCostIDScheduleFrequency,
			decimal globalCost,
			int workableHoursIDScheduleFrequency)
		{
			// Forwards to the full overload with _dbOBROTRA and no transaction. The arguments are
			// positional, and many neighbouring parameters share a type, such as the runs of int
			// and decimal. A reordering in the full signature would therefore still compile but
			// send values to the wrong parameters.
			UpdateJurist(
				_dbOBROTRA,
				null,
				iIDAttributeJurist,
				sProfessionalName,
				sInscriptionNumber,
				bBelongToOffice,
				bIsActive,
				iType,
				sAcronym,
				iIDKLTeamRate,
				dValueHour,
				dCostHour,
				dCustomersPercentage,
				dFoldersPercentage,
				sNotes,
				iIDUser,
				workableHours,
				workPercentage,
				dRemuneration,
				iFrequency,
				dPercRevenue,
				globalCostIDScheduleFrequency,
				globalCost,
				workableHoursIDScheduleFrequency);
		}

		/// <summary>
		/// SP para atualizar os dados da Entidade Jurista
		/// </summary>
		public static void UpdateJurist(
			Database db,
			DbTransaction dbTransaction,
			int iIDAttributeJurist,
			string sProfessionalName,
			string sInscriptionNumber,
			bool bBelongToOffice,
			bool bIsActive,
			int iType,
			string sAcronym,
			int iIDKLTeamRate,
			decimal dValueHour,
			decimal dCostHour,
			decimal dCustomersPercentage,
			decimal dFoldersPercentage,
			string sNotes,
			int iIDUser,
			int workableHours,
			int workPercentage,
			decimal dRemuneration,
			int iFrequency,
			decimal dPercRevenue,
			int globalCostIDScheduleFrequency,
			decimal globalCost,
			int workableHoursIDScheduleFrequency)
		{
			// Unlike the communication and address methods, every value goes to SPAddInParameter
			// with no check first. Zeros, false and null strings are passed along rather than
			// skipped, and how each one is sent depends on SPAddInParameter.
			DbCommand dbCmd = db.GetStoredProcCommand("spEntityAttributeJuristUpdate");

			// The row to update is identified by @IDAttributeJurist, while the insert identifies
			// the entity through @IDEntity.
			SPAddInParameter(db, dbCmd, "@IDAttributeJurist", iIDAttributeJurist);
			SPAddInParameter(db, dbCmd, "@ProfessionalName", sProfessionalName);
			SPAddInParameter(db, dbCmd, "@InscriptionNumber", sInscriptionNumber);
			SPAddInParameter(db, dbCmd, "@BelongToOffice", bBelongToOffice);
			SPAddInParameter(db, dbCmd, "@IsActive", bIsActive);
			SPAddInParameter(db, dbCmd, "@Type", iType);
			SPAddInParameter(db, dbCmd, "@Acronym", sAcronym);
			SPAddInParameter(db, dbCmd, "@IDKLTeamRate", iIDKLTeamRate);
			SPAddInParameter(db, dbCmd, "@ValueHour", dValueHour);
			SPAddInParameter(db, dbCmd, "@CostHour", dCostHour);
			SPAddInParameter(db, dbCmd, "@CustomersPercentage", dCustomersPercentage);
			SPAddInParameter(db, dbCmd, "@FoldersPercentage", dFoldersPercentage);
			SPAddInParameter(db, dbCmd, "@Notes", sNotes);
			// The same user ID that the insert sends as @CreatedByUser is sent here as
			// @ModifiedByUser.
			SPAddInParameter(db, dbCmd, "@ModifiedByUser", iIDUser);
			SPAddInParameter(db, dbCmd, "@WorkableHours", workableHours);
			SPAddInParameter(db, dbCmd, "@WorkPercentage", workPercentage);
			SPAddInParameter(db, dbCmd, "@Remuneration", dRemuneration);
			SPAddInParameter(db, dbCmd, "@Frequency", iFrequency);
			SPAddInParameter(db, dbCmd, "@PercRevenue", dPercRevenue);
			SPAddInParameter(db, dbCmd, "@GlobalCostIDScheduleFrequency", globalCostIDScheduleFrequency);
			SPAddInParameter(db, dbCmd, "@GlobalCost", globalCost);
			SPAddInParameter(db, dbCmd, "@WorkableHoursIDScheduleFrequency", workableHoursIDScheduleFrequency);

			if (dbTransaction != null)
			{
				db.ExecuteNonQuery(dbCmd, dbTransaction);
			}
			else
			{
				db.ExecuteNonQuery(dbCmd);
			}
		}

		/// <summary>
		///  Insere uma Entidade do tipo jurista.
		/// </summary>
		public static void InsertJurist(
			int iIDEntity,
			string sProfessionalName,
			string sInscriptionNumber,
			bool bBelongToOffice,
			bool bIsActive,
			int iType,
			string sAcronym,
			int iIDKLTeamRate,
			decimal dValueHour,
			decimal dCostHour,
			decimal dCustomersPercentage,
			decimal dFoldersPercentage,
			string sNotes,
			int iIDUser,
			int workableHours,
			int workPercentage,
			decimal dRemuneration,
			int iFrequency,
			decimal dPercRevenue,
			int globalCostIDScheduleFrequency,
			decimal globalCost,
			int workableHoursIDScheduleFrequency)
		{
			// Forwards positionally to the full overload with _dbOBROTRA and a null transaction.
			// As with UpdateJurist, adjacent parameters of the same type can be swapped without a
			// compile error.
			InsertJurist(_dbOBROTRA,
			null,
			iIDEntity,
			sProfessionalName,
			sInscriptionNumber,
			bBelongToOffice,
			bIsActive,
			iType,
			sAcronym,
			iIDKLTeamRate,
			dValueHour,
			dCostHour,
			dCustomersPercentage,
			dFoldersPercentage,
			sNotes,
			iIDUser,
			workableHours,
			workPercentage,
			dRemuneration,
			iFrequency,
			dPercRevenue,
			globalCostIDScheduleFrequency,
			globalCost,
			workableHoursIDScheduleFrequency);
		}

		/// <summary>
		/// Insere uma Entidade do tipo jurista.
		/// </summary>
		public static void InsertJurist(
			Database db,
			DbTransaction dbTransaction,
			int iIDEntity,
			string sProfessionalName,
			string sInscriptionNumber,
			bool bBelongToOffice,
			bool bIsActive,
			int iType,
			string sAcronym,
			int iIDKLTeamRate,
			decimal dValueHour,
			decimal dCostHour,
			decimal dCustomersPercentage,
			decimal dFoldersPercentage,
			string sNotes,
			int iIDUser,
			int workableHours,
			int workPercentage,
			decimal dRemuneration,
			int iFrequency,
			decimal dPercRevenue,
			int globalCostIDScheduleFrequency,
			decimal globalCost,
			int workableHoursIDScheduleFrequency)
		{
			// Sends the same 22 parameters as UpdateJurist, except that @IDEntity replaces
			// @IDAttributeJurist and @CreatedByUser replaces @ModifiedByUser.
			DbCommand dbCmd = db.GetStoredProcCommand("spEntityAttributeJuristInsert");

			SPAddInParameter(db, dbCmd, "@IDEntity", iIDEntity);
			SPAddInParameter(db, dbCmd, "@ProfessionalName", sProfessionalName);
			SPAddInParameter(db, dbCmd, "@InscriptionNumber", sInscriptionNumber);
			SPAddInParameter(db, dbCmd, "@BelongToOffice", bBelongToOffice);
			SPAddInParameter(db, dbCmd, "@IsActive", bIsActive);
			SPAddInParameter(db, dbCmd, "@Type", iType);
			SPAddInParameter(db, dbCmd, "@Acronym", sAcronym);
			SPAddInParameter(db, dbCmd, "@IDKLTeamRate", iIDKLTeamRate);
			SPAddInParameter(db, dbCmd, "@ValueHour", dValueHour);
			SPAddInParameter(db, dbCmd, "@CostHour", dCostHour);
			SPAddInParameter(db, dbCmd, "@CustomersPercentage", dCustomersPercentage);
			SPAddInParameter(db, dbCmd, "@FoldersPercentage", dFoldersPercentage);
			SPAddInParameter(db, dbCmd, "@Notes", sNotes);
			SPAddInParameter(db, dbCmd, "@CreatedByUser", iIDUser);
			SPAddInParameter(db, dbCmd, "@WorkableHours", workableHours);
			SPAddInParameter(db, dbCmd, "@WorkPercentage", workPercentage);
			SPAddInParameter(db, dbCmd, "@Remuneration", dRemuneration);
			SPAddInParameter(db, dbCmd, "@Frequency", iFrequency);
			SPAddInParameter(db, dbCmd, "@PercRevenue", dPercRevenue);
			SPAddInParameter(db, dbCmd, "@GlobalCostIDScheduleFrequency", globalCostIDScheduleFrequency);
			SPAddInParameter(db, dbCmd, "@GlobalCost", globalCost);
			SPAddInParameter(db, dbCmd, "@WorkableHoursIDScheduleFrequency", workableHoursIDScheduleFrequency);

			if (dbTransaction != null)
			{
				db.ExecuteNonQuery(dbCmd, dbTransaction);
			}
			else
			{
				db.ExecuteNonQuery(dbCmd);
			}
		}

		/// <summary>
		/// Insere uma Entidade do tipo objetivo de jurista.
		/// </summary>
		public static void InsertJuristObjectives(
			Database db,
			DbTransaction dbTransaction,
			int idEntity,
			int idFrequency,
			int year,
			decimal hoursProduced,
			decimal hoursBilled,
			decimal billingMin,
			int idUser)
		{
			// Inserts one objectives row per call for an entity, a frequency and a year. Nothing
			// here groups calls or checks for an existing row with the same values.
			DbCommand dbCmd = db.GetStoredProcCommand("spAttributeJuristObjectivesInsert");

			// Every value is sent without filtering, so a zero idFrequency or year reaches
			// SPAddInParameter as it is.
			SPAddInParameter(db, dbCmd, "@IDEntity", idEntity);
			SPAddInParameter(db, dbCmd, "@IDFrequency", idFrequency);
			SPAddInParameter(db, dbCmd, "@Year", year);
			SPAddInParameter(db, dbCmd, "@HoursProduced", hoursProduced);
			SPAddInParameter(db, dbCmd, "@HoursBilled", hoursBilled);
			SPAddInParameter(db, dbCmd, "@BillingMin", billingMin);
			SPAddInParameter(db, dbCmd, "@CreatedByUser", idUser);

			if (dbTransaction != null)
			{
				db.ExecuteNonQuery(dbCmd, dbTransaction);
			}
			else
			{
				db.ExecuteNonQuery(dbCmd);
			}
		}

		/// <summary>
		/// Atualiza objetivos do Juristas.
		/// </summary>
		public static void UpdateJuristObjectives(
			Database db,
			DbTransaction dbTransaction,
			int idAttributeJuristObjectives,
			int idEntity,
			int idFrequency,
			int year,
			decimal hoursProduced,
			decimal hoursBilled,
			decimal billingMin,
			int idUser)
		{
			// Sends the objectives row ID together with idEntity, plus the same fields as the
			// insert, with the user as @ModifiedByUser.
			DbCommand dbCmd = db.GetStoredProcCommand("spAttributeJuristObjectivesUpdate");

			SPAddInParameter(db, dbCmd, "@IDAttributeJuristObjectives", idAttributeJuristObjectives);
			SPAddInParameter(db, dbCmd, "@IDEntity", idEntity);
			SPAddInParameter(db, dbCmd, "@IDFrequency", idFrequency);
			SPAddInParameter(db, dbCmd, "@Year", year);
			SPAddInParameter(db, dbCmd, "@HoursProduced", hoursProduced);
			SPAddInParameter(db, dbCmd, "@HoursBilled", hoursBilled);
			SPAddInParameter(db, dbCmd, "@BillingMin", billingMin);
			SPAddInParameter(db, dbCmd, "@ModifiedByUser", idUser);

			if (dbTransaction != null)
			{
				db.ExecuteNonQuery(dbCmd, dbTransaction);
			}
			else
			{
				db.ExecuteNonQuery(dbCmd);
			}
		}

		/// <summary>
		/// Exclui objetivos do Juristas.
		/// </summary>
		public static void DeleteJuristObjectives(
			Database db,
			DbTransaction dbTransaction,
			int idAttributeJuristObjectives,
			int idEntity)
		{
			// Both the objectives row ID and the entity ID are passed to the delete procedure, and
			// how the procedure uses them is decided there. The call joins the caller's
			// transaction when one is given.
			DbCommand dbCmd = db.GetStoredProcCommand("spAttributeJuristObjectivesDelete");

			SPAddInParameter(db, dbCmd, "@IDAttributeJuristObjectives", idAttributeJuristObjectives);
			SPAddInParameter(db, dbCmd, "@IDEntity", idEntity);

			if (dbTransaction != null)
			{
				db.ExecuteNonQuery(dbCmd, dbTransaction);
			}
			else
			{
				db.ExecuteNonQuery(dbCmd);
			}
		}

		/// <summary>
		/// SP para atualizar os dados da Entidade Customer
		/// </summary>
		public static void UpdateCustomer(
			int iIDAttributeCustomer,
			int iIDPaymentCondition,
			int iIDPaymentMethod,
			int iIDCustomerType,
			int iIDEntityManager,
			int iIDEntitySubstituteManager,
			int iIDBusinessActivity,
			int iIDEntityResponsible,
			string sInternalReference,
			string sAccountableReference,
			int iIDWCustomerStatus,
			string sSchedule,
			string sComercialName,
			string sDimension,
			decimal dSocialCapital,
			string sComercialRegisterNumber,
			DateTime dtComercialRegisterDate,
			string sComercialRegisterLocal,
			string sSituation,
			decimal dPriceHour,
			decimal dCreditValue,
			decimal dBilledCredit,
			decimal dNotBilledCredit,
			int iDefaultPriceType,
			decimal dCurrentAccountBalance,
			decimal dTotalBilled,
			decimal dTotalPayed,
			decimal dAdvancedBalance,
			string sNotes,
			string sSocialPurpose,
			bool bIsActive,
			string sHowHearAboutUs,
			bool bNewsletter,
			bool bPublish,
			bool bActiveAlerts,
			int iIDUser,
			int iIDSecondaryCurrency,
			int iIDEntityCanvasser,
			string treatment,
			string purchaseOrder,
			int idTax,
			decimal canvasserPercentage5,
			int idEntityCanvasser5,
			decimal canvasserPercentage4,
			int idEntityCanvasser4,
			decimal canvasserPercentage3,
			int idEntityCanvasser3,
			decimal canvasserPercentage2,
			int idEntityCanvasser2,
			decimal canvasserPercentage,
			int idRetention,
			int idBankAccount,
			int idFiscalSource)
		{
			// Forwards all 53 customer values positionally to the overload that takes a Database
			// and a transaction, using _dbOBROTRA and null. Many adjacent parameters share a type,
			// such as the pairs of canvasser percentage and entity ID, so their order must match
			// that overload exactly.
			UpdateCustomer(
				_dbOBROTRA,
				null,
				iIDAttributeCustomer,
				iIDPaymentCondition,
				iIDPaymentMethod,
				iIDCustomerType,
				iIDEntityManager,
				iIDEntitySubstituteManager,
				iIDBusinessActivity,
				iIDEntityResponsible,
				sInternalReference,
				sAccountableReference,
				iIDWCustomerStatus,
				sSchedule,
				sComercialName,
				sDimension,
				dSocialCapital,
				sComercialRegisterNumber,
				dtComercialRegisterDate,
				sComercialRegisterLocal,
				sSituation,
				dPriceHour,
				dCreditValue,
				dBilledCredit,
				dNotBilledCredit,
				iDefaultPriceType,
				dCurrentAccountBalance,
				dTotalBilled,
				dTotalPayed,
				dAdvancedBalance,
				sNotes,
				sSocialPurpose,
				bIsActive,
				sHowHearAboutUs,
				bNewsletter,
				bPublish,
				bActiveAlerts,
				iIDUser,
				iIDSecondaryCurrency,
				iIDEntityCanvasser,
				treatment,
				purchaseOrder,
				idTax,
				canvasserPercentage5,
				idEntityCanvasser5,
				canvasserPercentage4,
				idEntityCanvasser4,
				canvasserPercentage3,
				idEntityCanvasser3,
				canvasserPercentage2,
				idEntityCanvasser2,
				canvasserPercentage,
				idRetention,
				idBankAccount,
				idFiscalSource);
		}

		#endregion Methods
	}
}
