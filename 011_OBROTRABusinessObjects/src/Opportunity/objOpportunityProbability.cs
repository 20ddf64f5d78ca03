/*
 * Plain data object for an opportunity probability with the same shape as the phase class: a name,
 * DisplayOrder, default and active flags, IDSetup and audit fields. All of them are nullable.
 */
using System;

namespace OBROTRA.BusinessObjects.Opportunity
{
    public class objOpportunityProbability
    {
        public int IDOpportunityProbability { get; set; }
        public string OpportunityProbability { get; set; }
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
