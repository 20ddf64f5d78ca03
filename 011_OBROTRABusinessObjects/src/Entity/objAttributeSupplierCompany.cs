/*
 * Supplier counterpart of objAttributeCustomerCompany: it links a supplier attribute record to a
 * company by ID, carries the company name as text and has the same audit fields.
 */
using System;

namespace OBROTRA.BusinessObjects.Entity
{
    public class objAttributeSupplierCompany
    {
        public int IDAttributeSupplierCompany { get; set; }
        public int IDAttributeSupplier { get; set; }
        public int IDCompany { get; set; }
        public string Company { get; set; }
        public Nullable<int> CreatedByUser { get; set; }
        public Nullable<int> ModifiedByUser { get; set; }
        public Nullable<DateTime> CreateDate { get; set; }
        public Nullable<DateTime> ModifyDate { get; set; }
    }
}
