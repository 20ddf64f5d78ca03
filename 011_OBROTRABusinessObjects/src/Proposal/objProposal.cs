/*
 * Plain data object for a proposal. IDOpportunity is a nullable link by number only, so a proposal
 * can exist with no opportunity, and nothing here checks the link. ProcessProposal is a free
 * string.
 */
using System;

namespace OBROTRA.BusinessObjects.Proposal
{
    public class objProposal
    {
        public int IDProposal { get; set; }
        public int? IDOpportunity { get; set; }
        public int? IDProposalStatus { get; set; }
        /// <summary>
        /// Two separate nullable file IDs; either can be null independently of the other.
        /// </summary>
        public int? IDFileCalculator { get; set; }
        public int? IDFileTemplate { get; set; }
        public string Reference { get; set; }
        public DateTime? DateProposal { get; set; }
        public DateTime? DateAdjudication { get; set; }
        public decimal? ValueProposal { get; set; }
        public bool? SendByMail { get; set; }
        public int? CreatedByUser { get; set; }
        public int? ModifiedByUser { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? ModifyDate { get; set; }
        public string ProcessProposal { get; set; }
    }
}
