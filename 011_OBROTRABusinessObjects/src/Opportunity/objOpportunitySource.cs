/*
 * Plain data object for an opportunity source with a name, DisplayOrder, default and active flags,
 * IDSetup and audit fields. Every member but the int ID is nullable or a string.
 */
using System;

namespace OBROTRA.BusinessObjects.Opportunity
{
    public class objOpportunitySource
    {
        public int IDOpportunitySource { get; set; }
        public string OpportunitySource { get; set; }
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
