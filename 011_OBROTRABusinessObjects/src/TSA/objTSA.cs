/*
 * Holds one TSA for an entity: title, start and end dates, minimum claim, maximum annual amount
 * and total, with creator and modifier IDs.
 */
using System;

using OBROTRA.Util;
using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessObjects.TSA
{
    /// <summary>
    /// Business TSA class.
    /// </summary>
    public class objTSA
    {
        #region "Constructor"

        /// <summary>
        /// Both IDs start at -1 and the three amounts at 0; DateStart and DateEnd stay at
        /// DateTime.MinValue and Title stays null.
        /// </summary>
        public objTSA()
        {
            // Register new TSA
            IDTSA = -1;
            IDEntity = -1;
            AmountMinClaim = 0;
            AmountMaxAnnual = 0;
            TSATotal = 0;
        }

        #endregion

        #region "Properties"

        public int IDTSA { get; set; }
        public int IDEntity { get; set; }
        public string Title { get; set; }
        public DateTime DateStart { get; set; }
        public DateTime DateEnd { get; set; }
        public decimal AmountMinClaim { get; set; }
        public decimal AmountMaxAnnual { get; set; }
        public decimal TSATotal { get; set; }
        public int CreatedByUser { get; set; }
        public int ModifiedByUser { get; set; }

        #endregion
    }
}
