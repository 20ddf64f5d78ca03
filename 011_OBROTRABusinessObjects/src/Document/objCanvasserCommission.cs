/*
 * Holds one canvasser's commission on a document: the base Amount, the canvasser's percentage and
 * an AmountCanvasser figure, along with the customer attribute, an optional folder and audit
 * fields.
 */
using System;

namespace OBROTRA.BusinessObjects.Document
{
    public class objCanvasserCommission
    {
        public int IDCanvasserCommission { get; set; }
        public int IDDocument { get; set; }
        public int IDAttributeCustomer { get; set; }
        /// <summary>
        /// IDKLFolder is nullable, while IDAttributeCustomer and IDEntityCanvasser are plain ints
        /// that read 0 when unset.
        /// </summary>
        public Nullable<int> IDKLFolder { get; set; }
        public int IDEntityCanvasser { get; set; }
        public Nullable<decimal> Amount { get; set; }
        public Nullable<decimal> PercentageCanvasser { get; set; }
        public Nullable<decimal> AmountCanvasser { get; set; }
        public Nullable<int> CreatedByUser { get; set; }
        public Nullable<DateTime> CreateDate { get; set; }
        public Nullable<int> ModifiedByUser { get; set; }
        public Nullable<DateTime> ModifyDate { get; set; }
    }
}
