/*
 * Describes one file classification with its name, acronym, display order, default flag, optional
 * setup link and audit fields.
 */
using System;

namespace OBROTRA.BusinessObjects.File
{
    public class objFileClassification
    {
        public int IDFileClassification { get; set; }
        public string FileClassification { get; set; } 
        /// <summary>
        /// DisplayOrder and IsDefault are nullable, so unset values read null rather than 0 or
        /// false.
        /// </summary>
        public Nullable<int> DisplayOrder { get; set; }
        public Nullable<bool> IsDefault { get; set; }
        public Nullable<int> IDSetup { get; set; }
        public string Acronym { get; set; }        
        public Nullable<int> CreatedByUser { get; set; }
        public Nullable<int> ModifiedByUser { get; set; }
        public Nullable<DateTime> CreateDate { get; set; }
        public Nullable<DateTime> ModifyDate { get; set; }
    }
}
