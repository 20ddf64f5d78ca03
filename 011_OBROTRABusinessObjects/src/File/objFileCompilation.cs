/*
 * Holds a named compilation of files with a date range, a file count and audit fields.
 */
using System;

namespace OBROTRA.BusinessObjects.File
{
    public class objFileCompilation
    {
        public int IDFileCompilation { get; set; }
        public string Name { get; set; }
        public DateTime DateStart { get; set; }
        public DateTime DateEnd { get; set; }
        /// <summary>
        /// NumberFiles is a stored int and is not counted from InClauseIDFile.
        /// </summary>
        public int NumberFiles { get; set; }
        public int CreatedByUser { get; set; }
        public DateTime CreateDate { get; set; }
        public int ModifiedByUser { get; set; }
        public DateTime ModifyDate { get; set; }
        /// <summary>
        /// InClauseIDFile is a single string, and nothing in this class builds or checks its
        /// contents.
        /// </summary>
        public string InClauseIDFile { get; set; }

    }
}
