/*
 * Holds one billing row that links an agreement (IDKLAgreement) to an entity (IDEntity) with an
 * optional value and percentage. It also carries nullable audit fields for who created and last
 * modified the row, and when.
 */
using System;

namespace OBROTRA.BusinessObjects.Agreement
{
    public class objKLAgreementEntityBilling
    {
        public int IDKLAgreementEntityBilling { get; set; }
        public int IDKLAgreement { get; set; }
        public int IDEntity { get; set; }
        public Nullable<decimal> Value { get; set; }
        public Nullable<decimal> Percentage { get; set; }
        public Nullable<int> CreatedByUser { get; set; }
        public Nullable<DateTime> CreateDate { get; set; }
        public Nullable<int> ModifiedByUser { get; set; }
        public Nullable<DateTime> ModifyDate { get; set; }
    }
}
