/*
 * Stores an hourly rate for an entity in a given currency, with audit fields.
 */
using System;

namespace OBROTRA.BusinessObjects.Entity
{
    public class objEntityHourlyRate
    {
        public int IDEntityHourlyRate { get; set; }
        public int IDEntity { get; set; }
        public int IDCurrency { get; set; }
        public Nullable<decimal> Rate { get; set; }
        /// <summary>
        /// CreatedByUser and CreateDate are not nullable here, so when unset they read 0 and
        /// DateTime.MinValue rather than null.
        /// </summary>
        public int CreatedByUser { get; set; }
        public Nullable<int> ModifiedByUser { get; set; }
        public DateTime CreateDate { get; set; }
        public Nullable<DateTime> ModifyDate { get; set; }
    }
}
