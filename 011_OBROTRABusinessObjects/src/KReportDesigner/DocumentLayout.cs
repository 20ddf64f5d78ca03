/*
 * Maps the DocumentLayout table through LINQ to SQL, with each column named after its property.
 */
using System;
using System.Data.Linq.Mapping;

namespace OBROTRA.BusinessObjects.KReportDesigner
{
    [Table(Name = "DocumentLayout")]
    public class DocumentLayout
    {
        /// <summary>
        /// Unlike the other keys in this program, this key is not database-generated, so
        /// IDDocumentLayout is set before a row is inserted.
        /// </summary>
        [Column(IsPrimaryKey=true)]
        public int IDDocumentLayout { get; set; }
        [Column]
        public int IDTemplate { get; set; }
        [Column]
		public string Layout { get; set; }
        [Column(CanBeNull = true)]
		public string LayoutFile { get; set; }
        /// <summary>
        /// The audit columns are nullable, so a row can be saved with them unset.
        /// </summary>
        [Column(CanBeNull = true)]
		public int? CreatedByUser { get; set; }
        [Column(CanBeNull = true)]
		public DateTime? CreateDate { get; set; }
        [Column(CanBeNull = true)]
		public int? ModifiedByUser { get; set; }
        [Column(CanBeNull = true)]
		public DateTime? ModifyDate { get; set; }
    }
}
