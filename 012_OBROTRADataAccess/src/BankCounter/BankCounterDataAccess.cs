/*
 * Provides static entry points for bank counter data, each opening and disposing its own data
 * context. Save brings the stored set in line with a caller's full list. It reads a snapshot of
 * the current rows, sorts the caller's rows into new, changed and missing by BalcaoID, and then
 * applies inserts, updates and deletes in that order, using one context per row. All three helper
 * queries compare against that same snapshot, so writes made during Save do not change which rows
 * fall into each group.
 */
#region Using Directives.

using System;
using System.Linq;
using System.Collections.Generic;
using OBROTRA.BusinessObjects.BankCounter;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using Microsoft.Practices.EnterpriseLibrary.Data;

#endregion

namespace OBROTRA.DataAccess.BankCounter
{
	public class BankCounterDataAccess
	{
		/// <summary>
		/// Re-resolved on every access, so each new context reads the connection string from
		/// ConnectionManager afresh.
		/// </summary>
		private static Database _dbKG { get { return ConnectionManager.GetInstance().GetDatabase(EnumConnection.OBROTRAGalicia); } }

		/// <summary>
		/// Method for Get all the Bank Counter.
		/// </summary>
		/// <returns>List with all the bank counter objects.</returns>
		public static List<objBankCounter> GetAll()
		{
			// Resolves to OBROTRA.DataAccess.BankCounter.BankAccountDataContext, which calls the
			// branch procedures.
			using (var dataContext = new BankAccountDataContext(_dbKG.ConnectionString))
			{
				var listResult = dataContext.GetAll();

				return (from objResultSet in listResult.GetResult<objBankCounter>() select objResultSet).ToList();
			}
		}

		/// <summary>
		/// Method for insert a bank counter.
		/// </summary>
		/// <param name="bankCounter">Object with the bank counter information.</param>
		/// <param name="createdByUser">User identification who insert the object.</param>
		public static void Insert(objBankCounter bankCounter, int createdByUser)
		{
			using (var dataContext = new BankAccountDataContext(_dbKG.ConnectionString))
			{
				dataContext.Insert(bankCounter, createdByUser);
			}
		}

		/// <summary>
		/// Method for update a bank counter.
		/// </summary>
		/// <param name="bankCounter">Object with the bank counter information.</param>
		/// <param name="modifiedByUser">User identification who update the object.</param>
		public static void Update(objBankCounter bankCounter, int modifiedByUser)
		{
			using (var dataContext = new BankAccountDataContext(_dbKG.ConnectionString))
			{
				dataContext.Update(bankCounter, modifiedByUser);
			}
		}

		/// <summary>
		/// Method for delete a Bank Counter.
		/// </summary>
		/// <param name="idBankCounter">Object Bank Counter identification.</param>
		public static void Delete(int idBankCounter)
		{
			using (var dataContext = new BankAccountDataContext(_dbKG.ConnectionString))
			{
				dataContext.Delete(idBankCounter);
			}
		}

		/// <summary>
		/// Example: the stored ids are 1 and 2, and the input holds 2 with a changed Morada plus a
		/// new 5, so 5 is inserted, 2 is updated and 1 is deleted. An empty input list deletes
		/// every stored row. Each row is written through its own context, so a failure part way
		/// leaves the earlier rows already written.
		/// </summary>
		public static void Save(List<objBankCounter> lstBankCounter, int idUser)
		{
			var lstDatabase = GetAll();
			#region Insert a new Bank Counter

			List<objBankCounter> newInserted = InsertedGet(lstDatabase, lstBankCounter);
			if (newInserted.Count > 0)
				newInserted.ForEach(item =>
				{
					using (var db = new BankAccountDataContext(_dbKG.ConnectionString))
					{
						db.Insert(item, idUser);
					}
				});

			#endregion

			#region Update a Object Bank Counter.

			List<objBankCounter> updated = UpdatedGet(lstDatabase, lstBankCounter);
			if (updated.Count > 0)
				updated.ForEach(item =>
				{
					using (var db = new BankAccountDataContext(_dbKG.ConnectionString))
					{
						db.Update(item, idUser);
					}
				});

			#endregion

			#region Delete a Object Bank Counter.

			List<objBankCounter> lstDeleted = DeletedGet(lstDatabase, lstBankCounter);
			if (lstDeleted.Count > 0)
				lstDeleted.ForEach(item =>
				{
					using (var db = new BankAccountDataContext(_dbKG.ConnectionString))
					{
						db.Delete(Converter.ToInt(item.BalcaoID));
					}
				});

			#endregion
		}

		/// <summary>
		/// Returns the input rows whose BalcaoID matches no snapshot row; if the input repeats such
		/// an id, each copy is inserted.
		/// </summary>
		private static List<objBankCounter> InsertedGet(List<objBankCounter> lstDatabase, List<objBankCounter> lstBankCounter)
		{
			return (from d in lstBankCounter
					where !(from s in lstDatabase select s).Any(item => item.BalcaoID == d.BalcaoID)
					select d).ToList();
		}

		/// <summary>
		/// Returns rows present in both lists where at least one compared field differs. BalcaoID
		/// and the user are not compared, so a field added to Update but not to this test will
		/// never trigger an update on its own.
		/// </summary>
		private static List<objBankCounter> UpdatedGet(List<objBankCounter> lstDatabase, List<objBankCounter> lstBankCounter)
		{
			return (from d in lstBankCounter
					where (from s in lstDatabase
						   where
							   !(s.BancoID == d.BancoID && s.Balcao == d.Balcao && s.Morada == d.Morada && s.Localidade == d.Localidade && 
							   s.CodPostal == d.CodPostal && s.CodPostalLocal == d.CodPostalLocal && s.Telefone == d.Telefone &&
							   s.Fax == d.Fax && s.Email == d.Email && s.Obs == d.Obs)
						   select s).Any(item => item.BalcaoID == d.BalcaoID)
					select d).ToList();
		}

		/// <summary>
		/// Returns the snapshot rows whose BalcaoID is absent from the input, so the deleted ids
		/// come from the snapshot, not from the input.
		/// </summary>
		private static List<objBankCounter> DeletedGet(List<objBankCounter> lstDatabase, List<objBankCounter> lstBankCounter)
		{
			return (from s in lstDatabase
					where !(from d in lstBankCounter select d).Any(item => item.BalcaoID == s.BalcaoID)
					select s).ToList();
		}
	}
}
