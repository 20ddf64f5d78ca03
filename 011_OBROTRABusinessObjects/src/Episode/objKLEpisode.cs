/*
 * Holds one episode with its reason, start and end dates, and audit fields.
 */
namespace OBROTRA.BusinessObjects.Episode
{
    using System;

    public class objKLEpisode
    {
        public int IDKLEpisode { get; set; }
        public string Reason { get; set; }
        /// <summary>
        /// The dates are non-nullable, so an episode with no end date has EndDate equal to
        /// DateTime.MinValue.
        /// </summary>
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime CreateDate { get; set; }
        public int CreatedByUser { get; set; }
        public DateTime ModifyDate { get; set; }
        public int ModifiedByUser { get; set; }

    }

}
