/*
 * Holds one debit or credit line tied to a document and a folder. PropNames lists the property
 * names so they can be referred to without string literals.
 */
namespace OBROTRA.BusinessObjects.Document
{
    using System;

    public class objDocumentDebitCreditLine
    {
        public int IDLine { get; set; }
        public int IDDocument { get; set; }
        public int IDDocumentType { get; set; }
        public string Document { get; set; }
        public string IssueNumber { get; set; }
        public DateTime IssueDate { get; set; }
        public int IDKLFolder { get; set; }
        public string Folder { get; set; }
        /// <summary>
        /// Value, AssociatedValue and RemainValue are independent settable decimals. For example,
        /// Value 100 and AssociatedValue 30 do not make RemainValue 70 unless a caller sets it.
        /// </summary>
        public decimal Value { get; set; }
        public decimal AssociatedValue { get; set; }
        public decimal RemainValue { get; set; }
        /// <summary>
        /// IsCredit and Selected default to false in a new instance.
        /// </summary>
        public bool IsCredit { get; set; }
        public bool Selected { get; set; }

        /// <summary>
        /// The 13 members are spelled exactly like the 13 properties and listed in the same order,
        /// so PropNames.Value.ToString() yields "Value". Renaming a property without renaming its
        /// member breaks that match.
        /// </summary>
        public enum PropNames
        {
            IDLine, IDDocument, IDDocumentType, Document, IssueNumber, IssueDate,
            IDKLFolder, Folder, Value, AssociatedValue, RemainValue, IsCredit, Selected
        }
    }

}
