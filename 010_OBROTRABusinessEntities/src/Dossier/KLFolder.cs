/*
 * Holds one folder record as a plain class of auto-properties with no logic. Ids, user references
 * and dates are nullable, so a value never assigned, or one loaded as absent, stays null rather
 * than becoming 0 or DateTime.MinValue. The money and hour-value amounts are plain decimals
 * starting at 0, and Private starts as false.
 */
using System;
using OBROTRA.BusinessEntities.Dossier;

namespace OBROTRA.BusinessEntities.Dossier
{
    public class KLFolder
    {
        /// <summary>
        /// Null until assigned, so a new KLFolder with no id can be told apart from one whose id is
        /// 0.
        /// </summary>
        public Nullable<int> IDKLFolder
        {
            get;
            set;
        }
        public Nullable<int> IDFolderStatus
        {
            get;
            set;
        }
        public Nullable<int> IDKLFolderParent
        {
            get;
            set;
        }
        public string Description
        {
            get;
            set;
        }
        public Nullable<DateTime> OpenDate
        {
            get;
            set;
        }
        public Nullable<DateTime> CloseDate
        {
            get;
            set;
        }
        public string InternalReference
        {
            get;
            set;
        }
        public Nullable<int> CreatedByUser
        {
            get;
            set;
        }
        public Nullable<int> ModifiedByUser
        {
            get;
            set;
        }
        public Nullable<DateTime> CreateDate
        {
            get;
            set;
        }
        public Nullable<DateTime> ModifyDate
        {
            get;
            set;
        }
        public Nullable<int> IDKLCategory
        {
            get;
            set;
        }
        public Nullable<int> IDManager
        {
            get;
            set;
        }
        public Nullable<int> IDDepartment
        {
            get;
            set;
        }
        public Nullable<int> IDKLLocalization
        {
            get;
            set;
        }
        /// <summary>
        /// Not nullable, unlike most members here: an unset folder reads as not private.
        /// </summary>
        public bool Private
        {
            get;
            set;
        }
        public string FolderURL
        {
            get;
            set;
        }
        public Nullable<int> IDCanvasser
        {
            get;
            set;
        }
        public Nullable<int> IDSubstituteManager
        {
            get;
            set;
        }
        /// <summary>
        /// These decimals cannot hold null, so a missing amount shows up as 0. HoursPredicted
        /// further down is a nullable int by contrast.
        /// </summary>
        public decimal BudgetPredicted
        {
            get;
            set;
        }
        public decimal PlafondFee
        {
            get;
            set;
        }
        public decimal PlafondExpense
        {
            get;
            set;
        }
        public Nullable<int> IDInvoiceType
        {
            get;
            set;
        }
        public Nullable<int> IDKLAgreement
        {
            get;
            set;
        }
        public Nullable<int> HoursPredicted
        {
            get;
            set;
        }
        public decimal HoursValue
        {
            get;
            set;
        }
        public decimal DiscountHoursValue
        {
            get;
            set;
        }
        public decimal FolderBalance
        {
            get;
            set;
        }
        public string CostCenter
        {
            get;
            set;
        }
        public decimal CanvasserValue
        {
            get;
            set;
        }
    }
}
