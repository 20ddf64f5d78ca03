/*
 * Maps the EntityBilling table with LINQ to SQL, linking an entity to a folder with a billing
 * percentage and audit columns. The name, contact, reference and customer attribute properties
 * have no [Column] attribute, so they are not mapped.
 */
using System;
using System.Data.Linq.Mapping;

namespace OBROTRA.BusinessObjects.Entity
{
    [Table(Name = "EntityBilling")]
    public class objEntityBilling
    {
        /// <summary>
        /// The database generates IDEntityBilling, and LINQ to SQL fills it in after an insert, so
        /// callers leave it unset.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int IDEntityBilling { get; set; }
        [Column]
        public Nullable<int> IDEntity { get; set; }
        [Column]
        public Nullable<int> IDKLFolder { get; set; }
        [Column]
        public Nullable<int> CreatedByUser { get; set; }
        [Column]
        public Nullable<int> ModifiedByUser { get; set; }
        [Column]
        public Nullable<DateTime> CreateDate { get; set; }
        [Column]
        public Nullable<DateTime> ModifyDate { get; set; }
        [Column]
        public Nullable<decimal> Percentage { get; set; }
        /// <summary>
        /// From here on nothing is mapped, so LINQ to SQL neither loads nor saves these values;
        /// they stay at their defaults unless other code sets them.
        /// </summary>
        public string Name { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string InternalReference { get; set; }
        public Nullable<int> IDAttributeCustomer { get; set; }
    }
}
