using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace OBROTRA.BusinessObjects.Document
{
    /// <summary>
    /// Mapped to DocumentLanguage, recording the language of a document.
    /// </summary>
    [Table(Name = "DocumentLanguage")]
    public class DocumentLanguage
    {
        /// <summary>
        /// IDDocument is the key and is supplied by the caller, so at most one row per document.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public int IDDocument { get; set; }
        [Column]
        public int IDLanguage { get; set; }
        /// <summary>
        /// Flags the language used last.
        /// </summary>
        [Column]
        public Nullable<bool> LastUsed { get; set; }
    }
}
