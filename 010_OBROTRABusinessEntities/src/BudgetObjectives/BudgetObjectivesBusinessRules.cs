/*
 * Forwards reads and writes of budget objectives and their opportunities to
 * BudgetObjectivesDataAccess, and opens or closes the budget for a year. The alias above makes
 * BudgetObjectives.X mean OBROTRA.BusinessObjects.BudgetObjectives.BudgetObjectives.X rather than
 * this namespace of the same name. Writes carry no user ID, except OpenBudget and CloseBudget.
 */
using System.Collections.Generic;
using OBROTRA.DataAccess.BudgetObjectives;
using OBROTRA.BusinessObjects.BudgetObjectives;

namespace OBROTRA.BusinessEntities.BudgetObjectives
{
	using BudgetObjectives = OBROTRA.BusinessObjects.BudgetObjectives.BudgetObjectives;

	public class BudgetObjectivesBusinessRules
	{
		/// <summary>
		/// The items are int?, so callers must allow for null entries in the list of years.
		/// </summary>
		public static List<int?> BudgetObjectivesGetYear()
		{
			return BudgetObjectivesDataAccess.BudgetObjectivesGetYear();
		}

		/// <summary>
		/// The empty list made first is replaced by the data layer's result, so the method returns
		/// exactly the list that BudgetObjectivesDataAccess gives back. The year, both user IDs and
		/// the culture key pass through unchanged.
		/// </summary>
		public static List<BudgetObjectives.objOpportunity> OpportunityGetAll(int year, int idEntityUser, int idUser, string cultureKey)
		{
			List<BudgetObjectives.objOpportunity> lstOpportunity = new List<BudgetObjectives.objOpportunity>();
			lstOpportunity = BudgetObjectivesDataAccess.OpportunityGetAll(year, idEntityUser, idUser, cultureKey);
			return lstOpportunity;
		}

		/// <summary>
		/// Works like OpportunityGetAll: the method returns the data layer's list itself, filtered
		/// by the same four arguments.
		/// </summary>
		public static List<BudgetObjectives.objBudgetObjectives> BudgetObjectivesGetAll(int year, int idEntityUser, int idUser, string cultureKey)
		{
			List<BudgetObjectives.objBudgetObjectives> lstBudgetObjectives = new List<BudgetObjectives.objBudgetObjectives>();
			lstBudgetObjectives = BudgetObjectivesDataAccess.BudgetObjectivesGetAll(year, idEntityUser, idUser, cultureKey);
			return lstBudgetObjectives;
		}

		public static void Insert(BudgetObjectives.objBudgetObjectives budgetObjectives)
		{
			BudgetObjectivesDataAccess.Insert(budgetObjectives);
		}

		public static void Update(BudgetObjectives.objBudgetObjectives budgetObjectives)
		{
			BudgetObjectivesDataAccess.Update(budgetObjectives);
		}

		public static void Delete(int idBudgetObjectives)
		{
			BudgetObjectivesDataAccess.Delete(idBudgetObjectives);
		}

		public static void OpportunityInsert(BudgetObjectives.objOpportunity opportunity)
		{
			BudgetObjectivesDataAccess.OpportunityInsert(opportunity);
		}

		public static void OpportunityUpdate(BudgetObjectives.objOpportunity opportunity)
		{
			BudgetObjectivesDataAccess.OpportunityUpdate(opportunity);
		}

		public static void OpportunityDelete(int idOpportunity)
		{
			BudgetObjectivesDataAccess.OpportunityDelete(idOpportunity);
		}

		/// <summary>
		/// Opening and closing are both keyed by year and record the acting user.
		/// </summary>
		public static void OpenBudget(int year, int idUser)
		{
			BudgetObjectivesDataAccess.OpenBudget(year, idUser);
		}

		public static void CloseBudget(int year, int idUser)
		{
			BudgetObjectivesDataAccess.CloseBudget(year, idUser);
		}
	}
}
