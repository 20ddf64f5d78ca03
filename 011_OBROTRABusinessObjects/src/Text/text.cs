/*
 * Maps the Text table for LINQ to SQL, one named text per language, with nullable audit columns.
 */
using System;
using System.Data.Linq.Mapping;

namespace OBROTRA.BusinessObjects.Text{
    [Table(Name = "Text")]
    public class Text {
        #region "Properties"

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int IDText { get; set; }
        [Column()]
        public int IDLanguage { get; set; }
        [Column()]
        public string Name { get; set; }
        /// <summary>
        /// C# forbids a member named like its enclosing type, so the Text column maps to
        /// TextDescription.
        /// </summary>
        [Column(Name = "Text")]
        public string TextDescription { get; set; }
        [Column()]
        public int? CreatedByUser { get; set; }
        [Column()]
        public DateTime? CreateDate { get; set; }
        [Column()]
        public int? ModifiedByUser { get; set; }
        [Column()]
        public DateTime? ModifyDate { get; set; }


        #endregion

    }

}
