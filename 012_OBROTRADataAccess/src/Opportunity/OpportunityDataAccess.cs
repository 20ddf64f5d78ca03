/*
 * Static gateway for opportunity data. Each read or write opens a new OpportunityDataContext on
 * the connection string of the database that _dbOBROTRA returns, calls one mapped stored
 * procedure, and disposes the context before it returns. Query results are materialized with
 * ToList or FirstOrDefault while the context is still open, because the result sets are read from
 * the live connection. OpportunityProposalGetByID combines two result sets into one object.
 * OpportunityProposalGetAll is the one path that skips the context and fills a DataSet through the
 * base class helpers. No state is kept between calls beyond the connection lookup.
 */
using OBROTRA.BusinessObjects.Opportunity;
using OBROTRA.Util;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Linq;
using System.Linq;

namespace OBROTRA.DataAccess.Opportunity
{
    /// <summary>
    /// Only OpportunityProposalGetAll uses the inherited SPAddInParameter and SQLExecuteDataSet
    /// helpers; every other method here goes through OpportunityDataContext.
    /// </summary>
    public class OpportunityDataAccess : BaseDataAccess
    {
        /// <summary>
        /// OBROTRA
        /// </summary>
        static Database _dbOBROTRA
        { get { return ConnectionManager.GetInstance().DBKSIInstance(); } }

        /// <summary>
        /// Get all the Opportunity.
        /// </summary>
        /// <returns>List OpportunityInfo.</returns>
        public static List<objOpportunity> OpportunityGetAll()
        {
            // Passes 0 unchanged as the id argument to dbo.spOpportunityGet through the overload
            // below.
            return OpportunityGetAll(0);
        }

        /// <summary>
        /// Get all the Opportunity.
        /// </summary>
        /// <returns>List OpportunityInfo.</returns>
        public static List<objOpportunity> OpportunityGetAll(int idOpportunity)
        {
            using (OpportunityDataContext opportunity = new OpportunityDataContext(_dbOBROTRA.ConnectionString))
            {
                IMultipleResults result = opportunity.OpportunityGetAll(idOpportunity);
                // ToList runs inside the using block so every row is read before the context and
                // its connection are disposed; enumerating the lazy sequence after disposal would
                // fail.
                return result.GetResult<objOpportunity>().ToList();
            }
        }

        /// <summary>
        /// Get all the Opportunity.
        /// </summary>
        /// <returns>List OpportunityInfo.</returns>
        public static List<objOpportunity> OpportunityGet(string idEntityCustomerClause)
        {
            using (OpportunityDataContext opportunity = new OpportunityDataContext(_dbOBROTRA.ConnectionString))
            {
                // The clause string, up to 500 characters as declared on the mapped parameter, is
                // passed unchanged to dbo.spOpportunityByIDEntityGet.
                IMultipleResults result = opportunity.OpportunityGet(idEntityCustomerClause);
                return result.GetResult<objOpportunity>().ToList();
            }
        }

        /// <summary>
        /// Get all proposal of the Opportunity.
        /// </summary>
        /// <returns>DataSet.</returns>
        public static DataSet OpportunityProposalGetAll(string cultureKey)
        {
            // The property is read once so that the command is built, given its parameter and
            // executed against the same Database object instead of asking ConnectionManager three
            // times.
            Database _variableOBROTRA = _dbOBROTRA;
            DbCommand command = _variableOBROTRA.GetStoredProcCommand("spOpportunityProposalGetAll");
            SPAddInParameter(_variableOBROTRA, command, "@CultureKey", cultureKey);
            return SQLExecuteDataSet(_variableOBROTRA, command);
        }

        /// <summary>
        /// Get all proposal of the Opportunity.
        /// </summary>
        /// <returns>OpportunityInfo.</returns>
        public static objOpportunity OpportunityProposalGetByID(int idOpportunity)
        {
            using (OpportunityDataContext opportunity = new OpportunityDataContext(_dbOBROTRA.ConnectionString))
            {
                // The procedure yields two result sets and GetResult reads them in sequence, so
                // the opportunity set must be taken before the proposal set.
                IMultipleResults result = opportunity.OpportunityProposalGetByID(idOpportunity);
                // Only the first row of the first set is kept; any further opportunity rows are
                // ignored.
                objOpportunity OpportunityData = result.GetResult<objOpportunity>().FirstOrDefault();
                IEnumerable<BusinessObjects.Proposal.objProposal> Proposal = result.GetResult<BusinessObjects.Proposal.objProposal>().ToList();

                // Each proposal row is appended to OpportunityData.proposal, and the list is
                // created on the first row if it is null; with no proposal rows the property is
                // left as the first set produced it.
                foreach (BusinessObjects.Proposal.objProposal data in Proposal)
                {
                    if (OpportunityData.proposal == null)
                        OpportunityData.proposal = new List<BusinessObjects.Proposal.objProposal>();
                    OpportunityData.proposal.Add(data);
                }

                return OpportunityData;
            }
        }

        /// <summary>
        /// Returns the single integer that OpportunityDataContext.OpportunityCountByYear obtains
        /// from spOpportunityCountByYear.
        /// </summary>
        public static int OpportunityCountByYear()
        {
            using (OpportunityDataContext opportunity = new OpportunityDataContext(_dbOBROTRA.ConnectionString))
            {
                return  opportunity.OpportunityCountByYear();
            }
        }

        /// <summary>
        /// Get all the Opportunity type.
        /// </summary>
        /// <returns>List OpportunityInfo.</returns>
        public static List<objOpportunityType> OpportunityTypeGetAll()
        {
            using (OpportunityDataContext opportunity = new OpportunityDataContext(_dbOBROTRA.ConnectionString))
            {
                IMultipleResults result = opportunity.OpportunityTypeGetAll();
                return result.GetResult<objOpportunityType>().ToList();
            }
        }

        /// <summary>
        /// Get all the Opportunity source.
        /// </summary>
        /// <returns>List OpportunityInfo.</returns>
        public static List<objOpportunitySource> OpportunitySourceGetAll()
        {
            using (OpportunityDataContext opportunity = new OpportunityDataContext(_dbOBROTRA.ConnectionString))
            {
                IMultipleResults result = opportunity.OpportunitySourceGetAll();
                return result.GetResult<objOpportunitySource>().ToList();
            }
        }

        /// <summary>
        /// Get all the Opportunity phase.
        /// </summary>
        /// <returns>List OpportunityInfo.</returns>
        public static List<objOpportunityPhase> OpportunityPhaseGetAll(string cultureKey)
        {
            // cultureKey is sent as an NVarChar(10) parameter; the type, source and probability
            // lists take no arguments.
            using (OpportunityDataContext opportunity = new OpportunityDataContext(_dbOBROTRA.ConnectionString))
            {
                IMultipleResults result = opportunity.OpportunityPhaseGetAll(cultureKey);
                return result.GetResult<objOpportunityPhase>().ToList();
            }
        }

        /// <summary>
        /// Get all the Opportunity probability.
        /// </summary>
        /// <returns>List OpportunityInfo.</returns>
        public static List<objOpportunityProbability> OpportunityProbabilityGetAll()
        {
            using (OpportunityDataContext opportunity = new OpportunityDataContext(_dbOBROTRA.ConnectionString))
            {
                IMultipleResults result = opportunity.OpportunityProbabilityGetAll();
                return result.GetResult<objOpportunityProbability>().ToList();
            }
        }

        /// <summary>
        /// Inserts a Opportunity.
        /// </summary>
        /// <param name="opportunity">OpportunityInfo</param>
        public static int OpportunityInsert(objOpportunity opportunity, int createdByUser)
        {
            using (OpportunityDataContext dagOpportunity = new OpportunityDataContext(_dbOBROTRA.ConnectionString))
            {
                // The returned value is the id produced by the insert procedure; the IDOpportunity
                // property of the object passed in is not set here.
                return dagOpportunity.OpportunityInsert(opportunity, createdByUser);
            }
        }

        /// <summary>
        /// Updates a Opportunity.
        /// </summary>
        /// <param name="opportunity">OpportunityInfo</param>
        public static void OpportunityUpdate(objOpportunity opportunity, int modifiedByUser)
        {
            using (OpportunityDataContext dagOpportunity = new OpportunityDataContext(_dbOBROTRA.ConnectionString))
            {
                // Nothing is returned; an exception from the command propagates after the using
                // block disposes the context.
                dagOpportunity.OpportunityUpdate(opportunity, modifiedByUser);
            }
        }

        /// <summary>
        /// Delete a Opportunity.
        /// </summary>
        /// <param name="idOpportunity">Opportunity id</param>
        public static void OpportunityDelete(int idOpportunity)
        {
            using (OpportunityDataContext dagOpportunity = new OpportunityDataContext(_dbOBROTRA.ConnectionString))
            {
                // The integer that the context method returns is discarded.
                dagOpportunity.OpportunityDelete(idOpportunity);
            }
        }

    }
}
