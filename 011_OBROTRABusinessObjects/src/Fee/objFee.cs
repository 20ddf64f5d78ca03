/*
 * Maps the KL_Honorario table through LINQ to SQL: a fee's amount and date, plus an optional cap
 * fee flag and date interval.
 */
using System;
using System.Data.Linq.Mapping;

namespace OBROTRA.BusinessObjects.Fee
{
    [Table(Name = "KL_Honorario")]
    public class objFee
    {
       [Column]
        public int HonorarioID { get; set; }
        [Column]
        public Nullable<decimal> valor { get; set; }
        [Column]
        public Nullable<DateTime> data { get; set; }
        /// <summary>
        /// HasCapFee and the interval bounds are separate nullable columns, and nothing here ties
        /// the dates to the flag or checks their order.
        /// </summary>
        [Column]
        public Nullable<bool> HasCapFee { get; set; }
        [Column]
        public Nullable<DateTime> CapFeeIntervalFrom { get; set; }
        [Column]
        public Nullable<DateTime> CapFeeIntervalTo { get; set; }
    }
}
