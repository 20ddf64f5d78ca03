using System;

/// <summary>
/// Description of Interest.
/// </summary>
namespace OBROTRA.BusinessObjects.Interest
{
	/// <summary>
	/// Description of Interest.
	/// </summary>
	public class objInterest
	{
        /// <summary>
        /// Plain rate entry; Rate has no fixed range here.
        /// </summary>
        public int IDInterest { get; set; }
        public int IDInterestType { get; set; }
        public string Description { get; set; }
        public decimal Rate { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
	}
}
