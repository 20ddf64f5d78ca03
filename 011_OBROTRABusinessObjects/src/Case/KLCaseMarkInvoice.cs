/*
 * Maps the KLCaseMarkInvoice table for LINQ to SQL, tying an invoice document, value, status and
 * invoice and payment dates to a case mark, with audit users and times.
 */
using System;
using System.Data.Linq.Mapping;

namespace OBROTRA.BusinessObjects.Case
{
    [Table(Name = "KLCaseMarkInvoice")]
    public class KLCaseMarkInvoice
    {
        /// <summary>
        /// Identity key filled by the database on insert; a new object holds 0 until its changes
        /// are submitted.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int IDKLCaseMarkInvoice { get; set; }

        [Column]
        public int IDKLCaseMark { get; set; }

        [Column]
        public int? IDDocument { get; set; }

        [Column]
        public decimal? Value { get; set; }
        
        [Column]
        public int? IDStatus { get; set; }
        
        [Column]
        public DateTime? DateInvoice { get; set; }
        
        [Column]
        public DateTime? DatePayment { get; set; }

        [Column]
        public int? CreatedByUser { get; set; }

        [Column]
        public int? ModifiedByUser { get; set; }

        [Column]
        public DateTime? CreateDate { get; set; }

        [Column]
        public DateTime? ModifyDate { get; set; }
    }
}
