/*
 * Holds one alert as plain properties that tie it to a record through IDRegister and IDWClass. It
 * carries a subject, a body, a BeginDate to EndDate range and an Hour string. Nothing here checks
 * the date order or parses Hour.
 */
using System;

/// <summary>
/// Description of KLAlert.
/// </summary>
namespace OBROTRA.BusinessObjects.KLAlert
{
	/// <summary>
	/// Description of KLAlert.
	/// </summary>
	public class objKLAlert
	{
        public int IDKLAlert { get; set; }
        public int IDAlert { get; set; }
        public int IDRegister { get; set; }
        public int IDWClass { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Hour { get; set; }
        public int CreatedByUser { get; set; }
        public int ModifiedByUser { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifyDate { get; set; }
    }
}
