/*
 * Declares the stored procedures behind budget objectives and opportunities for LINQ to SQL.
 * Methods with Function attributes run through ExecuteMethodCall, which takes the procedure name,
 * parameter types and result row type from the attributes of the method passed in. The insert and
 * update methods instead send an exec text with a positional value array through
 * ExtensionMethods.ExecCommand or ExecuteFirst. BudgetObjectivesDataAccess creates one instance
 * per call and may run several of these methods on it in sequence, such as an opportunity write
 * followed by a budget objective write.
 */
namespace OBROTRA.DataAccess.BudgetObjectives
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Reflection;
    using OBROTRA.BusinessObjects.BudgetObjectives;
    using OBROTRA.Util;

    public class BudgetObjectivesDataContext : DataContext
    {
        /// <summary>
        /// Takes the connection string that BudgetObjectivesDataAccess reads from the connection
        /// manager on each call.
        /// </summary>
        public BudgetObjectivesDataContext(string connectionString) : base(connectionString) { }

        [Function(Name = "dbo.spBudgetObjectivesGetAll")]
        [ResultType(typeof(BudgetObjectives.objBudgetObjectives))]
        public IMultipleResults BudgetObjectivesGetAll([Parameter(DbType = "Int null")] int year, [Parameter(DbType = "Int null")] Int32 idEntityUser, [Parameter(DbType = "Int null")] Int32 idUser, [Parameter(DbType = "NVarChar null")] string cultureKey)
        {
            // Arguments go to the procedure in the order this method declares them, each typed by
            // its Parameter attribute. The result set is returned unread, so callers must
            // enumerate it while the context is still open.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), year, idEntityUser, idUser, cultureKey);
            return ((IMultipleResults)(result.ReturnValue));
        }


        [Function(Name = "dbo.spBudgetObjectivesGetByIDOpportunity")]
        [ResultType(typeof(BudgetObjectives.objBudgetObjectives))]
        public IMultipleResults BudgetObjectivesGetByIDOpportunity([Parameter(DbType = "Int null")] int idOpportunity)
        {
            // Returns the budget objective rows for one opportunity. OpportunityUpdate keeps only
            // the first of them and inserts a new row when the set is empty.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idOpportunity);
            return ((IMultipleResults)(result.ReturnValue));
        }

        [Function(Name = "dbo.spBudgetObjectivesGetYear")]
        [ResultType(typeof(int?))]
        public IMultipleResults BudgetObjectivesGetYear()
        {
            // Rows are typed as nullable int, so a null year from the procedure maps to null
            // instead of failing.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
            return ((IMultipleResults)(result.ReturnValue));
        }

        public void BudgetObjectivesInsert(BusinessObjects.BudgetObjectives.BudgetObjectives.objBudgetObjectives budgetObjectives, int createdByUser)
        {
            // Sends fourteen object values plus the creating user, in the procedure's parameter
            // order; IDBudgetObjectives is not sent. IDDepartment sits after the billed-value
            // fields, so moving it next to the other ids would shift the position of every value
            // after it.
            ExtensionMethods.ExecCommand(this, "exec spBudgetObjectivesInsert", new object[]
                                                                            {
                                                                                budgetObjectives.IDCostCenter,
                                                                                budgetObjectives.IDEntityCustomer,
                                                                                budgetObjectives.IDEntityCustomerPotential,
                                                                                budgetObjectives.IDKLFolder,
                                                                                budgetObjectives.Year,
                                                                                budgetObjectives.ValueBusinessExisting,
                                                                                budgetObjectives.ValueBusinessNew,
                                                                                budgetObjectives.BudgetClosed,
                                                                                budgetObjectives.IDOpportunity,
                                                                                budgetObjectives.BilledValueFees,
                                                                                budgetObjectives.BilledValueFeesPrev1,
                                                                                budgetObjectives.BilledValueFeesPrev2,
                                                                                budgetObjectives.BilledValueFeesAccumulated,
                                                                                budgetObjectives.IDDepartment,
                                                                                createdByUser
                                                                            });            
        }

        public void BudgetObjectivesUpdate(BusinessObjects.BudgetObjectives.BudgetObjectives.objBudgetObjectives budgetObjectives, int modifiedByUser)
        {
            // Uses the same order as the insert, with IDBudgetObjectives added first to select the
            // row and the modifying user last, for sixteen values in all.
            ExtensionMethods.ExecCommand(this, "exec spBudgetObjectivesUpdate", new object[]
                                                                            {
                                                                                budgetObjectives.IDBudgetObjectives,                                                                                
                                                                                budgetObjectives.IDCostCenter,
                                                                                budgetObjectives.IDEntityCustomer,
                                                                                budgetObjectives.IDEntityCustomerPotential,
                                                                                budgetObjectives.IDKLFolder,
                                                                                budgetObjectives.Year,
                                                                                budgetObjectives.ValueBusinessExisting,
                                                                                budgetObjectives.ValueBusinessNew,
                                                                                budgetObjectives.BudgetClosed,
                                                                                budgetObjectives.IDOpportunity,
                                                                                budgetObjectives.BilledValueFees,
                                                                                budgetObjectives.BilledValueFeesPrev1,
                                                                                budgetObjectives.BilledValueFeesPrev2,
                                                                                budgetObjectives.BilledValueFeesAccumulated,
                                                                                budgetObjectives.IDDepartment,
                                                                                modifiedByUser
                                                                            });        
        }

        [Function(Name = "dbo.spBudgetObjectivesDelete")]
        public int BudgetObjectivesDelete([Parameter(DbType = "Int null")] int idBudgetObjectives)
        {
            // Passes the id through the Int parameter mapping and returns the procedure's integer
            // return value.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idBudgetObjectives);
            return ((int)(result.ReturnValue));
        }

        [Function(Name = "dbo.spBudgetObjectivesDeleteByIDOpportunity")]
        public int BudgetObjectivesDeleteByIDOpportunity([Parameter(DbType = "Int null")] int idOpportunity)
        {
            // Removes budget objective rows by their IDOpportunity. OpportunityDelete in the data
            // access class runs this before deleting the opportunity itself, on the same context.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idOpportunity);
            return ((int)(result.ReturnValue));
        }

        [Function(Name = "dbo.spOpportunityGetAll")]
        [ResultType(typeof(BudgetObjectives.objOpportunity))]
        public IMultipleResults OpportunityGetAll([Parameter(DbType = "Int null")] int year, [Parameter(DbType = "Int null")] Int32 idEntityUser, [Parameter(DbType = "Int null")] Int32 idUser, [Parameter(DbType = "NVarChar null")] string cultureKey)
        {
            // Takes the same four arguments, in the same order, as BudgetObjectivesGetAll, and
            // maps the rows onto opportunity objects.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), year, idEntityUser, idUser, cultureKey);
            return ((IMultipleResults)(result.ReturnValue));
        }        

        public int OpportunityInsert(BudgetObjectives.objOpportunity opportunity, int createdByUser)
        {
            // The int obtained through ExecuteFirst is what the data access class stores as the
            // new IDOpportunity. IDOpportunity itself is not among the nine values sent, which are
            // eight opportunity fields and the creating user.
            int rv = ExtensionMethods.ExecuteFirst<int>(this, "exec spOpportunityInsert", new object[]
                                                                            {
                                                                                opportunity.IDEntityCustomer,
                                                                                opportunity.IDEntityCustomerPotential,
                                                                                opportunity.IDManager,
                                                                                opportunity.IDCanvasser,
                                                                                opportunity.IDRevenueEstimate,
                                                                                opportunity.Opportunity,                                                                                
                                                                                opportunity.Date,                                                                                
                                                                                opportunity.Value,
                                                                                createdByUser
                                                                            });

            return Converter.ToInt(rv);
        }

        public void OpportunityUpdate(BudgetObjectives.objOpportunity opportunity, int modifiedByUser)
        {
            // Sends ten values: the opportunity id first to select the row, then the same eight
            // fields as the insert, then the modifying user. Cost center, department and year,
            // which the data access class copies into the budget objective, are not part of this
            // list.
            ExtensionMethods.ExecCommand(this, "exec spOpportunityUpdate", new object[]
                                                                            {
                                                                                opportunity.IDOpportunity,                                                                                
                                                                                opportunity.IDEntityCustomer,
                                                                                opportunity.IDEntityCustomerPotential,
                                                                                opportunity.IDManager,
                                                                                opportunity.IDCanvasser,
                                                                                opportunity.IDRevenueEstimate,
                                                                                opportunity.Opportunity,                                                                                
                                                                                opportunity.Date,                                                                                
                                                                                opportunity.Value,
                                                                                modifiedByUser
                                                                            });             
        }

        [Function(Name = "dbo.spOpportunityDelete")]
        public int OpportunityDelete([Parameter(DbType = "Int null")] int idOpportunity)
        {
            // Returns the procedure's integer return value. The data access class calls this only
            // after it has deleted the linked budget objectives.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idOpportunity);
            return ((int)(result.ReturnValue));
        }        

    }
}
