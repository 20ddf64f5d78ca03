/*
 * Carries one license's fields between callers and the license-file and PIN routines, which write
 * the dates as short date strings and encrypt them for the database.
 */
using System;

namespace OBROTRA.BusinessComponents.License
{
    public class objLicense
    {
        /// <summary>
        /// Database ID of the PIN; UpdateLicenceFile overwrites it with the file's PINID whenever
        /// that value parses as an integer.
        /// </summary>
        public int IDPin { get; set; }
        public string sCompany { get; set; }
        public string sNIF { get; set; }
        public string sSoftwareVersion { get; set; }
        public string sPIN { get; set; }
        public string sPIN2 { get; set; }
        public string sPUK { get; set; }
        public string sUser { get; set; }
        public int iPeriodEvaluation { get; set; }
        public DateTime dtBeginDate { get; set; }
        public DateTime dtEndDate { get; set; }

        public objLicense()
        {
        }
    }
}
