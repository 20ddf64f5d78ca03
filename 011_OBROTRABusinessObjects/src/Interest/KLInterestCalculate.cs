/*
 * Maps three LINQ to SQL tables for an interest calculation: a header row in KLInterestCalculate
 * and two kinds of child rows. The child rows point back to the header through a nullable
 * IDKLInterestCalculate column. Each table has a database-generated int key, and every other
 * column is nullable. The header's two child lists are plain properties rather than columns or
 * associations, so LINQ to SQL neither saves nor loads them. Code fills those lists and sets each
 * child's IDKLInterestCalculate by value.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace OBROTRA.BusinessObjects.Interest
{
    #region KLInterestCalculate
    [Table(Name = "KLInterestCalculate")]
    public class KLInterestCalculate
    {
        /// <summary>
        /// This reads 0 on a new object. The database assigns the key on insert and LINQ to SQL
        /// writes it back here, and that is the value child rows need in IDKLInterestCalculate.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int IDKLInterestCalculate { get; set; }
        [Column]
        public int? IDEntity { get; set; }
        [Column]
        public int? IDKLFolder { get; set; }
        [Column]
        public int? IDKLCase { get; set; }
        [Column]
        public int? IDInterestType { get; set; }
        [Column]
        public string Title { get; set; }
        [Column]
        public decimal? Value { get; set; }
        [Column]
        public DateTime? DateStart { get; set; }
        [Column]
        public DateTime? DateCalculation { get; set; }
        /// <summary>
        /// NumberEntities and TotalApportioned are stored as given. Nothing here counts the
        /// apportion rows or sums their AmountClaimed into these columns.
        /// </summary>
        [Column]
        public int? NumberEntities { get; set; }
        [Column]
        public decimal? TotalApportioned { get; set; }
        [Column]
        public int? CreatedByUser { get; set; }
        [Column]
        public DateTime? CreateDate { get; set; }
        [Column]
        public int? ModifiedByUser { get; set; }
        [Column]
        public DateTime? ModifyDate { get; set; }

        #region Parts
        /// <summary>
        /// These lists are not mapped, so a header materialized by LINQ to SQL through its
        /// parameterless constructor still has only the empty lists created there.
        /// </summary>
        public List<KLInterestCalculateInterest> KLInterestCalculateInterest { get; set; }
        public List<KLInterestCalculateApport> KLInterestCalculateApport { get; set; }
        #endregion

        #region Constructors
        public KLInterestCalculate()
        {
            this.KLInterestCalculateInterest = new List<KLInterestCalculateInterest>();
            this.KLInterestCalculateApport = new List<KLInterestCalculateApport>();
        }
        #endregion
    }
    #endregion

    #region KLInterestCalculateInterest
    /// <summary>
    /// Description of KLInterestCalculateInterest.
    /// </summary>
    [Table(Name = "KLInterestCalculateInterest")]
    public class KLInterestCalculateInterest
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int IDKLInterestCalculateInterest { get; set; }
        /// <summary>
        /// This is a nullable by-value link to the header. With no Association attribute, LINQ to
        /// SQL does not relate the two types.
        /// </summary>
        [Column]
        public int? IDKLInterestCalculate { get; set; }
        [Column]
        public int? IDInterest { get; set; }
        [Column]
        public decimal? Interest { get; set; }
        [Column]
        public int? CreatedByUser { get; set; }
        [Column]
        public DateTime? CreateDate { get; set; }
        [Column]
        public int? ModifiedByUser { get; set; }
        [Column]
        public DateTime? ModifyDate { get; set; }
    }
    #endregion


    #region KLInterestCalculateApport

    /// <summary>
    /// Description of KLInterestCalculateApport.
    /// </summary>
    [Table(Name = "KLInterestCalculateApport")]
    public class KLInterestCalculateApport
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int IDKLInterestCalculateApport { get; set; }
        [Column]
        public int? IDKLInterestCalculate { get; set; }
        /// <summary>
        /// Entity is stored as a string rather than an ID, unlike the int? IDEntity column on the
        /// header.
        /// </summary>
        [Column]
        public string Entity { get; set; }
        [Column]
        public decimal? AmountClaimed { get; set; }
        [Column]
        public int? CreatedByUser { get; set; }
        [Column]
        public DateTime? CreateDate { get; set; }
        [Column]
        public int? ModifiedByUser { get; set; }
        [Column]
        public DateTime? ModifyDate { get; set; }
    }

    #endregion
}
