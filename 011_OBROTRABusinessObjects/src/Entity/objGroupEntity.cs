/*
 * Maps the GroupEntity table, pairing a group with an entity and audit columns; the contact
 * properties that follow are not mapped.
 */
using System;
using System.Data.Linq.Mapping;

namespace OBROTRA.BusinessObjects.Entity
{
    [Table(Name = "GroupEntity")]
    public class objGroupEntity
    {
        /// <summary>
        /// The database generates IDGroupEntity, and LINQ to SQL reads it back after an insert.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int IDGroupEntity { get; set; }
        [Column]
        public int IDGroup { get; set; }
        [Column]
        public int IDEntity { get; set; }
        [Column]
        public Nullable<int> CreatedByUser { get; set; }
        [Column]
        public Nullable<int> ModifiedByUser { get; set; }
        [Column]
        public Nullable<DateTime> CreateDate { get; set; }
        [Column]
        public Nullable<DateTime> ModifyDate { get; set; }
        /// <summary>
        /// These properties have no [Column] attribute, so LINQ to SQL ignores them.
        /// IDAttributeCustomer is a plain int and reads 0 when nothing sets it.
        /// </summary>
        public string Name { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public int IDAttributeCustomer { get; set; }
    }
}
