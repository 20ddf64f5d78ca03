/*
 * Holds one holiday as plain properties. Year and Date are stored separately, and nothing here
 * keeps Year equal to Date.Year; OperationDB reads 0 unless set.
 */
using System;

namespace OBROTRA.BusinessObjects.Holiday
{
	/// <summary>
	/// Description of Holiday.
	/// </summary>
	public class Holiday
	{
        public int IDHoliday { get; set; }
        public int Year { get; set; }
        public DateTime Date { get; set; }
        public string HolidayName { get; set; }
        public int CreatedByUser { get; set; }
        public DateTime CreatedDate { get; set; }
        public int ModifiedByUser { get; set; }
        public DateTime ModifyDate { get; set; }
        public int OperationDB { get; set; }

    }
}
