/*
 * Holds a team's yearly objectives for a frequency: hours produced, hours billed and minimum
 * billing as decimals, with audit fields. The dates are not nullable and read as DateTime.MinValue
 * when unset.
 */
using System;

using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessObjects.Option
{
    public class objOptionTeamObjectives
    {

        #region "Properties"

        public int IDKSIOptionTeamObjectives { get; set; }
        public int IDFrequency { get; set; }
        public int Year { get; set; }
        public decimal HoursProduced { get; set; }
        public decimal HoursBilled { get; set; }
        public decimal BillingMin { get; set; }
        public int CreatedByUser { get; set; }
        public int ModifiedByUser { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime ModifyDate { get; set; }
        public int OperationDB { get; set; }

        #endregion

    }
}
