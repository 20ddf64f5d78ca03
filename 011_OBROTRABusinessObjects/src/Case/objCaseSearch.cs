/*
 * Holds one case search result row: the case ID, references and status text, with a non-nullable
 * OpenDate that reads DateTime.MinValue when unset.
 */
using System;

namespace OBROTRA.BusinessObjects.Case
{
    public class objCaseSearch
    {
        public int IDKLCase { get; set; }
        public string InternalReference { get; set; }
        public string CaseNumber { get; set; }
        public DateTime OpenDate { get; set; }
        public string StatusType { get; set; }
    }
}
