/*
 * LINQ to SQL mappings for the ChargingControl table and its ChargingControlInvoice rows, each of
 * which refers to its parent through IDChargingControl.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;

namespace OBROTRA.BusinessObjects.ChargingControl
{
    [Table(Name = "ChargingControl")]
    public class ChargingControl
    {
        /// <summary>
        /// Both primary keys are database-generated, so LINQ to SQL fills them in from the database
        /// after a new row is submitted.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int IDChargingControl { get; set; }

        /// <summary>
        /// Every mapped column other than the keys and the invoice's IDChargingControl is nullable,
        /// so a NULL in the database loads as null.
        /// </summary>
        [Column]
        public int? IDEntity { get; set; }

        [Column]
        public int? IDMailReceivedBy { get; set; }

        [Column]
        public int? IDFile { get; set; }

        [Column]
        public int? IDAlert { get; set; }

        [Column]
        public string Notes { get; set; }

        [Column]
        public int? CreatedByUser { get; set; }

        [Column]
        public DateTime? CreateDate { get; set; }

        [Column]
        public int? ModifiedByUser { get; set; }

        [Column]
        public DateTime? ModifyDate { get; set; }

        //RelationShips
        public List<ChargingControlInvoice> ChargingControlInvoice { get; set; }

        /// <summary>
        /// The invoice list has no Column or Association attribute, so LINQ to SQL neither loads
        /// nor saves it; the constructor starts it as an empty list.
        /// </summary>
        public ChargingControl()
        {
            this.ChargingControlInvoice = new List<ChargingControlInvoice>();
        }
    }

    [Table(Name = "ChargingControlInvoice")]
    public class ChargingControlInvoice
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int IDChargingControlInvoice { get; set; }

        [Column]
        public int IDChargingControl { get; set; }

        [Column]
        public int? IDDocument { get; set; }

        [Column]
        public decimal? Balance { get; set; }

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
