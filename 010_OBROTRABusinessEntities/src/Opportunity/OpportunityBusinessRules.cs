/*
 * Business layer for opportunities and their proposals. Reads go straight to
 * OpportunityDataAccess, except OpportunityProposalGetAll, which links the opportunity and
 * proposal tables of the returned DataSet. OpportunityInsert and OpportunityUpdate save an
 * opportunity and then its proposal list through ProposalDataAccess. Each proposal gets the
 * opportunity's ID first, so no proposal is written until the opportunity has a positive ID.
 */
using System.Collections.Generic;
using System.Data;
using OBROTRA.BusinessObjects.Opportunity;
using OBROTRA.BusinessObjects.Proposal;  
using OBROTRA.DataAccess.Opportunity;
using OBROTRA.DataAccess.Proposal;

namespace OBROTRA.BusinessEntities.Opportunity
{
    public class OpportunityBusinessRules
    {
        public static List<objOpportunity> OpportunityGetAll()
        {
            return OpportunityDataAccess.OpportunityGetAll();            
        }

        public static List<objOpportunity> OpportunityGetAll(int idOpportunity)
        {
            return OpportunityDataAccess.OpportunityGetAll(idOpportunity);            
        }

        /// <summary>
        /// Takes the customer clause as a string and passes it to the data layer without checks.
        /// </summary>
        public static List<objOpportunity> OpportunityGet(string idEntityCustomerClause)
        {
            return OpportunityDataAccess.OpportunityGet(idEntityCustomerClause);                        
        }       

        /// <summary>
        /// Expects opportunities in table 0 and proposals in table 1, both with an IDOpportunity
        /// column, and adds the parent-child relation DR_OpportunityProposal between them. Built
        /// this way, the relation also adds constraints. Duplicate opportunity IDs, or a proposal
        /// whose non-null IDOpportunity has no parent row, make Relations.Add throw, as does a
        /// DataSet with fewer than two tables.
        /// </summary>
        public static DataSet OpportunityProposalGetAll(string cultureKey)
        {
            DataSet dsOpportunityProposal = OpportunityDataAccess.OpportunityProposalGetAll(cultureKey);
            DataRelation drOpportunityProposal = new DataRelation("DR_OpportunityProposal", dsOpportunityProposal.Tables[0].Columns["IDOpportunity"], dsOpportunityProposal.Tables[1].Columns["IDOpportunity"]);
            dsOpportunityProposal.Relations.Add(drOpportunityProposal);
            return dsOpportunityProposal;
        }

        public static objOpportunity OpportunityProposalGetByID(int idOpportunity)
        {
            return OpportunityDataAccess.OpportunityProposalGetByID(idOpportunity);
        }

        /// <summary>
        /// No year is passed, so the data layer chooses which year is counted.
        /// </summary>
        public static int OpportunityCountByYear()
        {
            return OpportunityDataAccess.OpportunityCountByYear();
        }

        public static List<objOpportunityType> OpportunityTypeGetAll()
        {
            return OpportunityDataAccess.OpportunityTypeGetAll();
        }

        public static List<objOpportunitySource> OpportunitySourceGetAll()
        {
            return OpportunityDataAccess.OpportunitySourceGetAll();
        }

        public static List<objOpportunityPhase> OpportunityPhaseGetAll(string cultureKey)
        {
            return OpportunityDataAccess.OpportunityPhaseGetAll(cultureKey);
        }

        public static List<objOpportunityProbability> OpportunityProbabilityGetAll()
        {
            return OpportunityDataAccess.OpportunityProbabilityGetAll();
        }

        /// <summary>
        /// Inserts the opportunity only if its ID is zero or below, and writes the new ID back.
        /// When that ID is positive, each proposal gets IDOpportunity set and is inserted, with its
        /// returned ID stored on it. Example: ID 0, the data layer returns 12, and there are two
        /// proposals; both get IDOpportunity 12 and a new IDProposal, and the method returns 12.
        /// </summary>
        public static int OpportunityInsert(objOpportunity opportunity, int createdByUser)
        {
            if (opportunity.IDOpportunity <= 0)
            {
                opportunity.IDOpportunity = OpportunityDataAccess.OpportunityInsert(opportunity, createdByUser);
            }

            // Proposals are written even when the opportunity already had an ID and was not
            // inserted here. If the insert returns zero or less, no proposals are written and that
            // value is returned. In this method every proposal goes through ProposalInsert.
            if (opportunity.IDOpportunity > 0 && opportunity.proposal != null)
            {
                foreach (objProposal prop in opportunity.proposal)
                {
                    prop.IDOpportunity = opportunity.IDOpportunity;
                    prop.IDProposal = ProposalDataAccess.ProposalInsert(prop, createdByUser);
                }
            }

            return opportunity.IDOpportunity;
        }

        /// <summary>
        /// Updates the opportunity only when its ID is positive, and with ID zero or below nothing
        /// at all is written. Proposals that are in the database but missing from the list are not
        /// deleted here.
        /// </summary>
        public static void OpportunityUpdate(objOpportunity opportunity, int modifiedByUser)
        {
            if (opportunity.IDOpportunity > 0)
            {
                OpportunityDataAccess.OpportunityUpdate(opportunity, modifiedByUser);
            }

            if (opportunity.IDOpportunity > 0 && opportunity.proposal != null)
            {
                foreach (objProposal prop in opportunity.proposal)
                {
                    prop.IDOpportunity = opportunity.IDOpportunity;

                    // A positive IDProposal means the proposal already exists and is updated. Any
                    // other value means it is inserted, and its new ID is stored back. Example:
                    // proposals with IDs 5 and 0 cause one update and one insert.
                    if (prop.IDProposal > 0)
                    {
                        ProposalDataAccess.ProposalUpdate(prop, modifiedByUser);
                    }
                    else
                    {
                        prop.IDProposal = ProposalDataAccess.ProposalInsert(prop, modifiedByUser);
                    }
                }
            }
        }

        /// <summary>
        /// Only the opportunity ID goes to the data layer, which decides what happens to its
        /// proposals.
        /// </summary>
        public static void OpportunityDelete(int idOpportunity)
        {
            OpportunityDataAccess.OpportunityDelete(idOpportunity);
        }                
    }
}
