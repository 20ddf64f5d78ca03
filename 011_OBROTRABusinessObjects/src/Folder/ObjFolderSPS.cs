/*
 * Carries the per-folder record of IDKLFolder, URLs, check and request dates, notes and field
 * markers as settable properties. A PropNames enum lists the same names. Neither type has logic,
 * and each unset DateTime stays DateTime.MinValue.
 */
using System;

/// <summary>
/// Description of ObjFolderSPS.
/// </summary>
namespace OBROTRA.BusinessObjects.Folder
{
	/// <summary>
	/// Description of ObjFolderSPS.
	/// </summary>
    public class objFolderSPS
	{
        /// <summary>
        /// The members match the class's properties one for one and in the same order, so a
        /// member's ToString() gives the property name. Their numeric values run from 0 to 14.
        /// </summary>
        public enum PropNames
        {
            IDKLFolder,
            FolderURL,
            DocumentoLibraryURL,
            LastCheckDate,
            LastSPSModifiedDate,
            LastSPSDeletedDate,
            LastSPSFileDate,
            Request,
            RequestByUser,
            RequestDate,
            RequestMetDate,
            Notes,
            IDEntityCustomer,
            SPSLastCheckedField,
            SPSNextField
        }

        public int IDKLFolder { get; set; }
        public string FolderURL { get; set; }
        public string DocumentoLibraryURL { get; set; }
        public DateTime LastCheckDate { get; set; }
        public DateTime LastSPSModifiedDate { get; set; }
        public DateTime LastSPSDeletedDate { get; set; }
        public DateTime LastSPSFileDate { get; set; }
        public bool Request { get; set; }
        public int RequestByUser { get; set; }
        public DateTime RequestDate { get; set; }
        public DateTime RequestMetDate { get; set; }
        public string Notes { get; set; }
        public int IDEntityCustomer { get; set; }
        public string SPSLastCheckedField { get; set; }
        public string SPSNextField { get; set; }
    }
}
