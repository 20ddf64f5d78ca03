/*
 * Records one legal billing item that ties a document and document line to a register of a given
 * WClass, with a value, a percentage and audit fields.
 */
using System;

namespace OBROTRA.BusinessObjects.Document
{
    public class objBillingLegalItem
    {
        public int IDBillingLegalItem { get; set; }
        public int IDDocument { get; set; }
        public int IDDocumentLine { get; set; }
        public int IDWClass { get; set; }
        public int IDRegister { get; set; }
        /// <summary>
        /// Value and Percentage are non-nullable decimals and read 0 when unset, unlike the
        /// nullable amounts in the neighbouring classes.
        /// </summary>
        public decimal Value { get; set; }
        public decimal Percentage { get; set; }

        public Nullable<int> CreatedByUser { get; set; }
        public Nullable<int> ModifiedByUser { get; set; }
        public Nullable<DateTime> CreateDate { get; set; }
        public Nullable<DateTime> ModifyDate {get;set;}
    }
}
