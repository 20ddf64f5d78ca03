/*
 * Describes one field definition with a name, display name, field type string, maximum length and
 * several display flags. A PropNames enum repeats the twelve property names in the same order, so
 * each member's ToString() gives the matching property name. There is no validation, and MaxLength
 * reads 0 when unset.
 */
using System;

namespace OBROTRA.BusinessObjects.Folder
{
	/// <summary>
	/// Description of objSPSField.
	/// </summary>
	public class objSPSField
	{
        public enum PropNames
        {
	        IDSPSNewFields,
            Name,
            DisplayName,
            SPFieldType,
            Description,
            MaxLength,
            Required,
            Hidden,
            ReadOnlyField,
            ShowInEditForm,
            AddToDefaultView,
            CreateDate
        }

        public int IDSPSNewFields { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string SPFieldType { get; set; }
        public string Description { get; set; }
        public int MaxLength { get; set; }
        public bool Required { get; set; }
        public bool Hidden { get; set; }
        public bool ReadOnlyField { get; set; }
        public bool ShowInEditForm { get; set; }
        public bool AddToDefaultView { get; set; }
        public DateTime CreateDate { get; set; }
    }
}
