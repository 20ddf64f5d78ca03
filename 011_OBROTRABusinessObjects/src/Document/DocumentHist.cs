/*
 * Maps one history row for a document to the DocumentHist table through LINQ to SQL attributes.
 * The database assigns the key, and nullable properties allow NULL in their columns.
 */
using System;
using System.Data.Linq.Mapping;

namespace OBROTRA.BusinessObjects.Document
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    /// <summary>
    /// Each [Column] without a Name maps to a column spelled exactly like its property, so renaming
    /// a property also renames the column LINQ to SQL expects.
    /// </summary>
    [Table(Name = "DocumentHist")]
    public class DocumentHist
    {
        /// <summary>
        /// IsDbGenerated makes LINQ to SQL leave this value out of the INSERT and read back the
        /// value the database produced after SubmitChanges.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int IDDocumentHist { get; set; }

        /// <summary>
        /// IDDocument is a non-nullable int, so a row built without setting it carries 0.
        /// </summary>
        [Column]
        public int IDDocument { get; set; }

        [Column]
        public string Reason { get; set; }

        [Column]
        public string Action { get; set; }

        [Column]
        public int? CreatedByUser { get; set; }

        [Column]
        public DateTime? CreateDate { get; set; }

        [Column]
        public int? ModifiedByUser { get; set; }

        [Column]
        public DateTime? ModifyDate { get; set; }
    }

}
