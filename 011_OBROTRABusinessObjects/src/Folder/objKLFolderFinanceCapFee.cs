/*
 * Holds one folder's cap fee settings: optional start and end dates, and two nullable flags for
 * whether tasks are invoiced and fees billed once the limit is reached, plus audit fields.
 */
using System;

namespace OBROTRA.BusinessObjects.Folder
{
    public class objKLFolderFinanceCapFee
    {
        public int IDKLFolderFinanceCapFee { get; set; }
        public int IDKLFolder { get; set; }
        public Nullable<DateTime> DateStart { get; set; }
        public Nullable<DateTime> DateEnd { get; set; }
        public Nullable<bool> InvoiceTaskAfterReachLimit { get; set; }
        public Nullable<bool> BillFeeAfterReachLimit { get; set; }
        public Nullable<int> CreatedByUser { get; set; }
        public Nullable<int> ModifiedByUser { get; set; }
        public Nullable<DateTime> CreateDate { get; set; }
        public Nullable<DateTime> ModifyDate { get; set; }
    }
}
