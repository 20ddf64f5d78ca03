/*
 * Plain data object for an opportunity phase with a name, DisplayOrder, default and active flags,
 * IDSetup and audit fields. Every member but the int ID is nullable or a string.
 */
using System;

namespace OBROTRA.BusinessObjects.Opportunity
{
    public class objOpportunityPhase
    {
        public int IDOpportunityPhase { get; set; }
        public string OpportunityPhase { get; set; }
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
