/*
 * Maps the DocumentLayoutDocumentType table, linking a layout to a document type under a LayoutKey
 * string.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace OBROTRA.BusinessObjects.Document
{
    [Table(Name = "DocumentLayoutDocumentType")]
    public class DocumentLayoutDocumentType
    {
        /// <summary>
        /// Only IDDocumentLayout is the key, so the mapping allows at most one document type per
        /// layout.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public int IDDocumentLayout { get; set; }
        [Column]
        public int IDDocumentType { get; set; }
        [Column]
        public string LayoutKey { get; set; }
    }
}
