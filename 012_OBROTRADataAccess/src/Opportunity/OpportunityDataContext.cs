/*
 * LINQ to SQL DataContext that maps each opportunity operation to a stored procedure. Methods that
 * carry Function and ResultType attributes let ExecuteMethodCall build the call from their own
 * signature and return typed result sets. The count, insert and update methods instead send plain
 * exec text through the ExtensionMethods helpers, with argument values given by position.
 * OpportunityDataAccess creates an instance per call and disposes it there.
 */
using OBROTRA.BusinessObjects.Opportunity;
using OBROTRA.Util;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Reflection;
using Proposal = OBROTRA.BusinessObjects.Proposal;

namespace OBROTRA.DataAccess.Opportunity
{
    public class OpportunityDataContext : DataContext
    {
        /// <summary>
        /// The connection string goes to the base DataContext, which opens the connection when a
        /// call needs it.
        /// </summary>
        public OpportunityDataContext(string connectionString) : base(connectionString) { }
        #region [Opportunity]

        [Function(Name = "dbo.spOpportunityByIDEntityGet")]
        [ResultType(typeof(objOpportunity))]
        public IMultipleResults OpportunityGet([Parameter(DbType = "NVarChar(500)")] string idEntityCustomerClause)
        {
            // GetCurrentMethod returns this method, and its Function and Parameter attributes tell
            // ExecuteMethodCall which procedure to run and how to type the argument, so this
            // pattern works only inside a method that carries those attributes.
            IExecuteResult result = ExecuteMethodCall(this, (MethodInfo)(MethodInfo.GetCurrentMethod()), idEntityCustomerClause);
            return (IMultipleResults)(result.ReturnValue);
        }

        [Function(Name = "dbo.spOpportunityGet")]
        [ResultType(typeof(objOpportunity))]
        public IMultipleResults OpportunityGetAll([Parameter(DbType = "Int null")] int IDOpportunity)
        {
            IExecuteResult result = ExecuteMethodCall(this, (MethodInfo)(MethodInfo.GetCurrentMethod()), IDOpportunity);
            return (IMultipleResults)(result.ReturnValue);
        }

        [Function(Name = "dbo.spOpportunityProposalGetByID")]
        [ResultType(typeof(objOpportunity))]
        [ResultType(typeof(OBROTRA.BusinessObjects.Proposal.objProposal))]
        public IMultipleResults OpportunityProposalGetByID([Parameter(DbType = "Int null")] int IDOpportunity)
        {
            IExecuteResult result = ExecuteMethodCall(this, (MethodInfo)(MethodInfo.GetCurrentMethod()), IDOpportunity);
            return (IMultipleResults)(result.ReturnValue);
        }

        public int OpportunityCountByYear()
        {
            // Uses plain exec text with no arguments instead of a Function mapping; the first
            // value returned is passed through Converter.ToInt.
            var count = ExtensionMethods.ExecuteFirst<int>(this, "exec spOpportunityCountByYear");
            return Converter.ToInt(count);
        }

        [Function(Name = "dbo.spOpportunityTypeGetAll")]
        [ResultType(typeof(objOpportunityType))]
        public IMultipleResults OpportunityTypeGetAll()
        {
            IExecuteResult result = ExecuteMethodCall(this, (MethodInfo)(MethodInfo.GetCurrentMethod()));
            return (IMultipleResults)(result.ReturnValue);
        }

        [Function(Name = "dbo.spOpportunitySourceGetAll")]
        [ResultType(typeof(objOpportunitySource))]
        public IMultipleResults OpportunitySourceGetAll()
        {
            IExecuteResult result = ExecuteMethodCall(this, (MethodInfo)(MethodInfo.GetCurrentMethod()));
            return (IMultipleResults)(result.ReturnValue);
        }

        [Function(Name = "dbo.spOpportunityPhaseGetAll")]
        [ResultType(typeof(objOpportunityPhase))]
        public IMultipleResults OpportunityPhaseGetAll([Parameter(DbType = "NVarChar(10)")] string cultureKey)
        {
            IExecuteResult result = ExecuteMethodCall(this, (MethodInfo)(MethodInfo.GetCurrentMethod()), cultureKey);
            return (IMultipleResults)(result.ReturnValue);
        }

        [Function(Name = "dbo.spOpportunityProbabilityGetAll")]
        [ResultType(typeof(objOpportunityProbability))]
        public IMultipleResults OpportunityProbabilityGetAll()
        {
            IExecuteResult result = ExecuteMethodCall(this, (MethodInfo)(MethodInfo.GetCurrentMethod()));
            return (IMultipleResults)(result.ReturnValue);
        }

        public int OpportunityInsert(objOpportunity opportunity, int createdByUser)
        {
            // The values follow the exec text by position and carry no names, so their order is
            // the only link to the procedure's parameters; createdByUser sits between Value and
            // IDOpportunityType, and reordering one side without the other would pair values with
            // the wrong parameters.
            var IDOpportunity = ExtensionMethods.ExecuteFirst<int>(this, "exec spOpportunityInsert",
                     opportunity.IDEntityCustomer, opportunity.IDEntityCustomerPotential, opportunity.IDManager,
                     opportunity.IDCanvasser, opportunity.IDRevenueEstimate, opportunity.Opportunity, opportunity.Date,
                     opportunity.Value, createdByUser, opportunity.IDOpportunityType, opportunity.IDOpportunitySource,
                     opportunity.IDOpportunityPhase, opportunity.IDOpportunityProbability,
                     opportunity.Description, opportunity.CreateMatter, opportunity.MultipleMatter, opportunity.AlertExpectedDateExceeded);

            // The first value of the procedure's result is taken as the new id and converted to
            // int.
            return Converter.ToInt(IDOpportunity);
        }

        public void OpportunityUpdate(objOpportunity opportunity, int modifiedByUser)
        {
            // Unlike the insert, this list starts with IDOpportunity and also sends IDKLFolder and
            // ConvertToFinalMatter between CreateMatter and MultipleMatter; modifiedByUser takes
            // the position that createdByUser has in the insert, right after Value.
            ExtensionMethods.ExecCommand(this, "exec spOpportunityUpdate", opportunity.IDOpportunity, opportunity.IDEntityCustomer,
                                opportunity.IDEntityCustomerPotential, opportunity.IDManager,
                                opportunity.IDCanvasser, opportunity.IDRevenueEstimate, opportunity.Opportunity, opportunity.Date,
                                opportunity.Value, modifiedByUser, opportunity.IDOpportunityType, opportunity.IDOpportunitySource,
                                opportunity.IDOpportunityPhase, opportunity.IDOpportunityProbability,
                                opportunity.Description, opportunity.CreateMatter, opportunity.IDKLFolder, opportunity.ConvertToFinalMatter,
                                opportunity.MultipleMatter, opportunity.AlertExpectedDateExceeded);
        }

        [Function(Name = "dbo.spOpportunityDelete")]
        public int OpportunityDelete([Parameter(DbType = "Int null")] int idOpportunity)
        {
            IExecuteResult result = ExecuteMethodCall(this, (MethodInfo)(MethodInfo.GetCurrentMethod()), idOpportunity);
            // The procedure's return value is cast straight to int and handed back to
            // OpportunityDataAccess, which ignores it.
            return ((int)(result.ReturnValue));
        }
        #endregion
    }
}
