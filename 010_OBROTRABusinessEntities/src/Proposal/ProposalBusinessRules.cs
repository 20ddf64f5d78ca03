/*
 * Relays proposal reads and writes to ProposalDataAccess without checks. Unlike
 * OpportunityBusinessRules, ProposalInsert does not look at IDProposal, and ProposalUpdate has no
 * positive-ID guard. ProposalGet returns a list even though it takes a single ID.
 */
using System.Collections.Generic;
using System.Data;
using OBROTRA.BusinessObjects.Proposal;
using OBROTRA.DataAccess.Proposal;

namespace OBROTRA.BusinessEntities.Proposal
{
    public class ProposalBusinessRules
    {
        public static List<objProposal> ProposalGet(int idProposal)
        {
            return ProposalDataAccess.ProposalGet(idProposal);
        }

        public static List<objProposal> ProposalGetAll(string cultureKey)
        {
            return ProposalDataAccess.ProposalGetAll(cultureKey);
        }

        /// <summary>
        /// Returns the DataSet as the data layer builds it, filtered only by culture key.
        /// </summary>
        public static DataSet ProposalRequestGet(string cultureKey)
        {
            return ProposalDataAccess.ProposalRequestGet(cultureKey);
        }

        /// <summary>
        /// Returns the data layer's count of proposals for one opportunity.
        /// </summary>
        public static int ProposalCountByOpportunity(int idOpportunity)
        {
            return ProposalDataAccess.ProposalCountByOpportunity(idOpportunity);
        }

        public static List<objProposalStatus> ProposalStatusGetAll(string cultureKey)
        {
            return ProposalDataAccess.ProposalStatusGetAll(cultureKey);
        }

        /// <summary>
        /// Returns the ID from the data layer but does not store it on the proposal object.
        /// </summary>
        public static int ProposalInsert(objProposal proposal,int createdByUser)
        {
            return ProposalDataAccess.ProposalInsert(proposal,createdByUser);
        }

        public static void ProposalUpdate(objProposal proposal,int modifiedByUser)
        {
            ProposalDataAccess.ProposalUpdate(proposal, modifiedByUser);
        }

        public static void ProposalDelete(int idProposal)
        {
            ProposalDataAccess.ProposalDelete(idProposal);
        }
    }
}
