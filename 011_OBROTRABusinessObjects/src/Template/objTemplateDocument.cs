/*
 * Maps four tables for LINQ to SQL: a document template with bank details and nullable links to a
 * category, classification, payment condition and account; its lines; and the category and
 * classification lists. Each class has a database-generated integer key, and Column attributes
 * without a Name map to columns named like the property. Nullable audit fields let rows without
 * them load as null.
 */
using System;
using System.Collections.Generic;

using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace OBROTRA.BusinessObjects.Template {
    [Table(Name = "TemplateDocument")]
    public class TemplateDocument {

        #region "Properties"

        /// <summary>
        /// IsDbGenerated means the database assigns this value on insert.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int IDTemplateDocument { get; set; }

        [Column]
        public string Name { get; set; }

        [Column]
        public int? IDCategory { get; set; }

        [Column]
        public int? IDClassification { get; set; }

        [Column]
        public int? IDPaymentCondition { get; set; }

        [Column]
        public int? IDAccount { get; set; }

        [Column]
        public string Bank { get; set; }
        [Column]
        public string Account { get; set; }
        [Column]
        public string NIB { get; set; }
        [Column]
        public string IBAN { get; set; }

        [Column]
        public string BIC { get; set; }

        [Column]
        public int? CreatedByUser { get; set; }

        [Column]
        public int? ModifiedByUser { get; set; }

        [Column]
        public DateTime? CreateDate { get; set; }

        [Column]
        public DateTime? ModifyDate { get; set; }

        #endregion

        #region "Associations"

        /// <summary>
        /// Carries no Column or Association attribute, so LINQ to SQL neither loads nor saves these
        /// lines with the document; the constructor starts it empty.
        /// </summary>
        public List<TemplateDocumentLine> TemplateDocumentLine { get; set; }

        #endregion

        #region "Builders"

        public TemplateDocument() {

            this.TemplateDocumentLine = new List<TemplateDocumentLine>();
            
        }

        #endregion

    }

    [Table(Name = "TemplateDocumentLine")]
    public class TemplateDocumentLine {

        #region "Properties"

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int IDTemplateDocumentLine { get; set; }

        /// <summary>
        /// Points a line to its document's IDTemplateDocument; IDProduct is nullable, so a line may
        /// carry only a Description.
        /// </summary>
        [Column]
        public int IDTemplateDocument { get; set; }

        [Column]
        public int? IDProduct { get; set; }

        [Column]
        public string Description { get; set; }

        [Column]
        public int? CreatedByUser { get; set; }
        [Column]
        public int? ModifiedByUser { get; set; }

        [Column]
        public DateTime? CreateDate { get; set; }
        [Column]
        public DateTime? ModifyDate { get; set; }

        #endregion

        #region "Builders"

        /// <summary>
        /// Empty body; every property keeps its default, so IDTemplateDocument is 0 until set.
        /// </summary>
        public TemplateDocumentLine() {


        }

        #endregion

    }

    /// <summary>
    /// Category list with nullable DisplayOrder, IsDefault and IsActive, so each reads null when
    /// the stored column is NULL.
    /// </summary>
    [Table(Name = "TemplateDocumentCategory")]
    public class Category {

        #region "Properties"

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int IDTemplateDocumentCategory { get; set; }

        [Column]
        public string TemplateDocumentCategory { get; set; }

        [Column]
        public int? DisplayOrder { get; set; }
        
        [Column]
        public bool? IsDefault { get; set; }

        [Column]
        public bool? IsActive { get; set; }

        #endregion

    }

    /// <summary>
    /// Same shape as Category, mapped to the classification table.
    /// </summary>
    [Table(Name = "TemplateDocumentClassification")]
    public class Classification {

        #region "Properties"

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int IDTemplateDocumentClassification { get; set; }

        [Column]
        public string TemplateDocumentClassification { get; set; }

        [Column]
        public int? DisplayOrder { get; set; }

        [Column]
        public bool? IsDefault { get; set; }

        [Column]
        public bool? IsActive { get; set; }

        #endregion

    }
}
