/*
 * Pairs a parent file id with a file id, plus the audit fields for that link.
 */
using System;

namespace OBROTRA.BusinessObjects.File
{
    public class objFileCompilationFile
    {
        /// <summary>
        /// Both ids are non-nullable ints, so a link built without setting them holds 0 and 0.
        /// </summary>
        public int IDFileParent { get; set; }
        public int IDFile { get; set; }
        public int CreatedByUser { get; set; }
        public DateTime CreateDate { get; set; }
        public int ModifiedByUser { get; set; }
        public DateTime ModifyDate { get; set; }
    }
}
