/*
 * Maps the DocumentLayout table through LINQ to SQL attributes. Each row holds a layout's text and
 * an optional file name for a template, plus nullable audit columns.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace OBROTRA.BusinessObjects.Document
{
    [Table(Name = "DocumentLayout")]
    public class DocumentLayout
    {
        /// <summary>
        /// The key is not marked IsDbGenerated, so the caller must set IDDocumentLayout before an
        /// insert.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public int IDDocumentLayout { get; set; }
        [Column]
        public int IDTemplate { get; set; }
        [Column]
        public string Layout { get; set;}
        [Column(CanBeNull=true)]
        public string LayoutFile { get; set; }
        [Column(CanBeNull = true)]
        public Nullable<int> CreatedByUser { get; set; }
        [Column(CanBeNull = true)]
        public Nullable<DateTime> CreateDate { get; set; }
        [Column(CanBeNull = true)]
        public Nullable<int> ModifiedByUser { get; set; }
        [Column(CanBeNull = true)]
        public Nullable<DateTime> ModifyDate { get; set; }
    }
}
