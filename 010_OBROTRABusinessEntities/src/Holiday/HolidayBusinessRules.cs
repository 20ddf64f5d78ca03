/*
 * Reads every holiday row from HolidayDataAccess.Get into a list of Holiday objects.
 */
using System.Collections.Generic;
using System.Data;
using OBROTRA.BusinessObjects.Holiday;
using OBROTRA.DataAccess.Holiday;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.Holiday
{
    using Holiday = OBROTRA.BusinessObjects.Holiday.Holiday;

    public class HolidayBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Gets all holidays.
        /// </summary>
        /// <returns>A <see cref="List{T}"/> of <see cref="Holiday"/>.</returns>
        public static List<Holiday> Get()
        {
            // The list is created up front, so a reader with no rows gives an empty list rather
            // than null.
            List<Holiday> lHoliday = new List<Holiday>();
            Holiday objHoliday = null;
            using (IDataReader dr = HolidayDataAccess.Get())
            {
                while (dr.Read())
                {
                    // A fresh object per row keeps list entries independent, and rows keep the
                    // reader's order.
                    objHoliday = new Holiday();
                    // Column names must match the reader exactly; the inherited GetDR helpers do
                    // the typed reads.
                    objHoliday.IDHoliday = GetDRInt32(dr, "IDHoliday");
                    objHoliday.Year = GetDRInt32(dr, "Year");
                    objHoliday.Date = GetDRDate(dr, "Date");
                    objHoliday.HolidayName = GetDRString(dr, "HolidayName");
                    objHoliday.CreatedByUser = GetDRInt32(dr, "CreatedByUser");
                    objHoliday.CreatedDate = GetDRDate(dr, "CreatedDate");
                    objHoliday.ModifiedByUser = GetDRInt32(dr, "ModifiedByUser");
                    objHoliday.ModifyDate = GetDRDate(dr, "ModifyDate");

                    lHoliday.Add(objHoliday);
                }
            }

            return lHoliday;
        }
    }
}
