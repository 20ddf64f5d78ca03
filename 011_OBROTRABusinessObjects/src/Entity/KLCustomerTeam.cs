/*
 * Maps one row of the KLCustomerTeam table through LINQ to SQL attributes, tying a customer entity
 * to another entity over an optional date range with an optional cost and currency.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace OBROTRA.BusinessObjects.Entity
{
    [Table(Name = "KLCustomerTeam")]
    public class KLCustomerTeam
    {
        /// <summary>
        /// The database assigns this key on insert, and LINQ to SQL writes it back into the
        /// property after SubmitChanges.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int IDKLCustomerTeam { get; set; }

        [Column]
        public int IDEntityCustomer { get; set; }

        [Column]
        public int IDEntity { get; set; }

        /// <summary>
        /// The nullable properties map to NULL-allowed columns, so a missing end date or cost is
        /// stored as NULL.
        /// </summary>
        [Column]
        public DateTime? StartDate { get; set; }

        [Column]
        public DateTime? EndDate { get; set; }

        [Column]
        public decimal? Cost { get; set; }

        [Column]
        public int? IDCurrency { get; set; }

        /// <summary>
        /// CreatedByUser and CreateDate are non-nullable, so an insert sends 0 and
        /// DateTime.MinValue unless the caller sets them.
        /// </summary>
        [Column]
        public int CreatedByUser { get; set; }

        [Column]
        public int? ModifiedByUser { get; set; }

        [Column]
        public DateTime CreateDate { get; set; }

        [Column]
        public DateTime? ModifyDate { get; set; }
    }

}
