/*
 * Reads and writes budget objectives and opportunities through stored procedures on the database
 * returned by DBKSIInstance. Every read turns its rows into a list before the context is disposed.
 * Saving an opportunity also keeps a linked budget objective in step. OpportunityInsert creates
 * one, OpportunityUpdate edits the first one found by IDOpportunity or creates it, and
 * OpportunityDelete removes it before the opportunity, with each of these methods using one shared
 * context. OpenBudget and CloseBudget set a year's status through one procedure and differ only in
 * the flag they pass.
 */
namespace OBROTRA.DataAccess.BudgetObjectives
{
    using System;
    using System.Collections.Generic;
    using System.Data.Linq;
    using System.Linq;
    using OBROTRA.Util;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using OBROTRA.BusinessObjects.BudgetObjectives;

    public class BudgetObjectivesDataAccess : BaseDataAccess
    {
        private static Database _dbOBROTRA
        {
            get
            {
                // Looked up on each access, so every call uses whatever instance the connection
                // manager returns at that moment.
                return ConnectionManager.GetInstance().DBKSIInstance();
            }
        }

        public static List<int?> BudgetObjectivesGetYear()
        {
            using (BudgetObjectivesDataContext dtc = new BudgetObjectivesDataContext(_dbOBROTRA.ConnectionString))
            {
                var result = dtc.BudgetObjectivesGetYear();
                // Years come back as nullable ints, so a null year row stays in the list as null.
                return result.GetResult<int?>().ToList();
            }
        }

        public static List<BudgetObjectives.objBudgetObjectives> BudgetObjectivesGetAll(int year, int idEntityUser, int idUser, string cultureKey)
        {
            using (BudgetObjectivesDataContext dtc = new BudgetObjectivesDataContext(_dbOBROTRA.ConnectionString))
            {
                var result = dtc.BudgetObjectivesGetAll(year, idEntityUser, idUser, cultureKey);
                // The four arguments are passed through unchanged; this method adds no filtering
                // of its own.
                return result.GetResult<BudgetObjectives.objBudgetObjectives>().ToList();
            }
        }
               

        public static void Insert(BudgetObjectives.objBudgetObjectives budgetObjectives)
        {
            using (BudgetObjectivesDataContext dtc = new BudgetObjectivesDataContext(_dbOBROTRA.ConnectionString))
            {
                budgetObjectives.CreateDate = DateTime.Now;

                // CreatedByUser is converted with Converter.ToInt and passed as the acting user.
                dtc.BudgetObjectivesInsert(budgetObjectives, Converter.ToInt(budgetObjectives.CreatedByUser));
            }
        }

        public static void Update(BudgetObjectives.objBudgetObjectives budgetObjectives)
        {
            using (BudgetObjectivesDataContext dtc = new BudgetObjectivesDataContext(_dbOBROTRA.ConnectionString))
            {
                budgetObjectives.ModifyDate = DateTime.Now;

                dtc.BudgetObjectivesUpdate(budgetObjectives, Converter.ToInt(budgetObjectives.ModifiedByUser));
            }
        }

        public static void Delete(int idBudgetObjectives)
        {
            using (BudgetObjectivesDataContext dtc = new BudgetObjectivesDataContext(_dbOBROTRA.ConnectionString))
            {
                dtc.BudgetObjectivesDelete(idBudgetObjectives);
            }
        }


        public static List<BudgetObjectives.objOpportunity> OpportunityGetAll(int year, int idEntityUser, int idUser, string cultureKey)
        {
            using (BudgetObjectivesDataContext dtc = new BudgetObjectivesDataContext(_dbOBROTRA.ConnectionString))
            {
                var result = dtc.OpportunityGetAll(year, idEntityUser, idUser, cultureKey);
                return result.GetResult<BudgetObjectives.objOpportunity>().ToList();
            }
        }

        public static void OpportunityInsert(BudgetObjectives.objOpportunity opportunity)
        {
            using (BudgetObjectivesDataContext dtc = new BudgetObjectivesDataContext(_dbOBROTRA.ConnectionString))
            {
                // The int returned by the insert is taken as the new opportunity id and written
                // back onto the caller's object, so the budget objective built below can point at
                // it.
                opportunity.IDOpportunity = dtc.OpportunityInsert(opportunity, Converter.ToInt(opportunity.CreatedByUser));

                // The new budget objective copies the opportunity's cost center, department,
                // customer, potential customer and year, and records its Value as new business.
                // Every other field keeps the default of a newly built object.
                BusinessObjects.BudgetObjectives.BudgetObjectives.objBudgetObjectives objBudget = new BusinessObjects.BudgetObjectives.BudgetObjectives.objBudgetObjectives();
                objBudget.IDOpportunity = opportunity.IDOpportunity;
                objBudget.IDCostCenter = opportunity.IDCostCenter;
                objBudget.IDDepartment = opportunity.IDDepartment;
                objBudget.IDEntityCustomer = opportunity.IDEntityCustomer;
                objBudget.IDEntityCustomerPotential = opportunity.IDEntityCustomerPotential;
                objBudget.Year = opportunity.Year;
                objBudget.ValueBusinessNew = opportunity.Value;
                objBudget.CreateDate = DateTime.Now;

                // Runs on the same context as the opportunity insert, under the same creating
                // user.
                dtc.BudgetObjectivesInsert(objBudget, Converter.ToInt(opportunity.CreatedByUser));
            }
        }

        public static void OpportunityUpdate(BudgetObjectives.objOpportunity opportunity)
        {
            using (BudgetObjectivesDataContext dtc = new BudgetObjectivesDataContext(_dbOBROTRA.ConnectionString))
            {
                // The opportunity is saved first; then its budget objective is brought in line
                // with it.
                dtc.OpportunityUpdate(opportunity, Converter.ToInt(opportunity.ModifiedByUser));

                var result = dtc.BudgetObjectivesGetByIDOpportunity(opportunity.IDOpportunity);
                // Only the first returned row is used, so if the procedure returns several for one
                // opportunity, the others are left untouched.
                var objBudget = result.GetResult<BusinessObjects.BudgetObjectives.BudgetObjectives.objBudgetObjectives>().FirstOrDefault();

                if (objBudget != null)
                {
                    // Fields not copied here, such as the billed values and the existing-business
                    // value, keep what was read and are sent back as they were.
                    objBudget.IDOpportunity = opportunity.IDOpportunity;
                    objBudget.IDCostCenter = opportunity.IDCostCenter;                    
                    objBudget.IDDepartment = opportunity.IDDepartment;
                    objBudget.IDEntityCustomer = opportunity.IDEntityCustomer;
                    objBudget.IDEntityCustomerPotential = opportunity.IDEntityCustomerPotential;
                    objBudget.Year = opportunity.Year;
                    objBudget.ValueBusinessNew = opportunity.Value;
                    objBudget.ModifyDate = DateTime.Now;

                    dtc.BudgetObjectivesUpdate(objBudget, Converter.ToInt(opportunity.ModifiedByUser));
                }
                else
                {
                    // With no linked row, one is created from the same fields as in
                    // OpportunityInsert, recorded under the opportunity's CreatedByUser rather
                    // than the modifying user.
                    var objBudgetObjectives = new BudgetObjectives.objBudgetObjectives();
                    objBudgetObjectives.IDOpportunity = opportunity.IDOpportunity;
                    objBudgetObjectives.IDCostCenter = opportunity.IDCostCenter;                    
                    objBudgetObjectives.IDDepartment = opportunity.IDDepartment;
                    objBudgetObjectives.IDEntityCustomer = opportunity.IDEntityCustomer;
                    objBudgetObjectives.IDEntityCustomerPotential = opportunity.IDEntityCustomerPotential;
                    objBudgetObjectives.Year = opportunity.Year;
                    objBudgetObjectives.ValueBusinessNew = opportunity.Value;                    
                    objBudgetObjectives.CreateDate = DateTime.Now;

                    dtc.BudgetObjectivesInsert(objBudgetObjectives, Converter.ToInt(opportunity.CreatedByUser));
                }

            }
        }

        /// <summary>
        /// Removes the budget objective linked to the opportunity, then the opportunity row.
        /// </summary>
        public static void OpportunityDelete(int idOpportunity)
        {
            using (BudgetObjectivesDataContext dtc = new BudgetObjectivesDataContext(_dbOBROTRA.ConnectionString))
            {
                dtc.BudgetObjectivesDeleteByIDOpportunity(idOpportunity);
                dtc.OpportunityDelete(idOpportunity);
            }
        }

        public static void OpenBudget(int year, int idUser)
        {
            // The public overload supplies this class's database to the private overload.
            BudgetObjectivesDataAccess.OpenBudget(_dbOBROTRA, year, idUser);
        }

        private static void OpenBudget(Database db, int year, int idUser)
        {
            using (var dtc = new DataContext(db.ConnectionString))
            {
                // ExecuteCommand turns the {0}, {1} and {2} placeholders into command parameters
                // instead of splicing the values into the text. The third value is the status
                // flag, which is false here and true in CloseBudget.
                dtc.ExecuteCommand("exec spBudgetObjectivesUpdateStatus {0}, {1}, {2}", new object[]
                        {
                            year,
                            idUser,
                            false
                        });
            }
        }

        public static void CloseBudget(int year, int idUser)
        {
            BudgetObjectivesDataAccess.CloseBudget(_dbOBROTRA, year, idUser);
        }

        private static void CloseBudget(Database db, int year, int idUser)
        {
            using (var dtc = new DataContext(db.ConnectionString))
            {
                // Identical to OpenBudget except that the status flag is true.
                dtc.ExecuteCommand("exec spBudgetObjectivesUpdateStatus {0}, {1}, {2}", new object[]
                        {
                            year,
                            idUser,
                            true
                        });
            }
        }
    }
}
