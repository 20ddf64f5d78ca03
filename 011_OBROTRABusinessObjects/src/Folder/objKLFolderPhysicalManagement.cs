/*
 * Holds one row of physical folder tracking as flat properties with no logic. It covers client and
 * folder details, a manager, dates, and received-by and delivered-by pairs of int localization
 * type and localization. It also has a user and a further localization given both as IDs and as
 * strings. Every int reads 0 and every DateTime reads DateTime.MinValue until set.
 */
using System;

/// <summary>
/// Description of objKLFolderPhysicalManagement.
/// </summary>
namespace OBROTRA.BusinessObjects.Folder
{
	/// <summary>
	/// Description of objKLFolderPhysicalManagement.
	/// </summary>
	public class objKLFolderPhysicalManagement
	{
        public int IDEntity { get; set; }
        public int IDWClass { get; set; }
        public string Client { get; set; }
        public int IDRegister { get; set; }
        public string InternalReference { get; set; }
        public string Description { get; set; }
        public int IDManager { get; set; }
        public string Manager { get; set; }
        public DateTime OpenDate { get; set; }
        public DateTime Date { get; set; }
        public int ReceivedByIDLocalizationType { get; set; }
        public int ReceivedByLocalization { get; set; }
        public int DeliveredByIDLocalizationType { get; set; }
        public int DeliveredByLocalization { get; set; }
        public int IDUser { get; set; }
        public int IDLocalizationType { get; set; }
        public string LocalizationType { get; set; }
        public int IDLocalization { get; set; }
        public string Localization { get; set; }
    }
}
