/*
 * Plain data object for a proposal status, with the same shape as the opportunity phase, source,
 * type and probability classes: a name, order, default and active flags, IDSetup and audit fields.
 */
using System;

namespace OBROTRA.BusinessObjects.Proposal
{
    public class objProposalStatus
    {
        public int IDProposalStatus { get; set; }
        public string ProposalStatus { get; set; }
        public int? DisplayOrder { get; set; }
        public bool? IsDefault { get; set; }
        public int? IDSetup { get; set; }
        public bool? IsActive { get; set; }
        public int? CreatedByUser { get; set; }
        public int? ModifiedByUser { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? ModifyDate { get; set; }
    }
}
