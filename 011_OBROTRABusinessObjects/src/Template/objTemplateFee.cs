/*
 * Holds fee templates and their per-language titles as plain classes; although
 * System.Data.Linq.Mapping is imported, neither class carries table or column attributes.
 * TemplateFee owns a BindingList of TemplateFeeLanguage entries, which both constructors create
 * empty.
 */
using System;

using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace OBROTRA.BusinessObjects.Template {
    public class TemplateFee {

        #region "Properties"

        public int IDKSITemplateFee { get; set; }
        public int IDKLFeeCategory { get; set; }
        public string Title { get; set; }
        public string TaskTreatment { get; set; }
        public int IDTax { get; set; }
        public string RateSource { get; set; }
        public bool TaskRateOverlap { get; set; }
        public decimal Value { get; set; }
        public bool IsActive { get; set; }
        public int CreatedByUser { get; set; }
        public DateTime CreateDate { get; set; }
        public int ModifiedByUser { get; set; }
        public DateTime ModifyDate { get; set; }

        #endregion

        #region "Associations"

        /// <summary>
        /// BindingList raises ListChanged on add, remove and item replacement, so bound controls
        /// refresh with it.
        /// </summary>
        public BindingList<TemplateFeeLanguage> TemplateFeeLanguage { get; set; }

        #endregion

        #region "Builders"

        public TemplateFee() {

            TemplateFeeLanguage = new BindingList<TemplateFeeLanguage>();

        }

        /// <summary>
        /// Does not chain to the parameterless constructor, so it creates the list itself; dropping
        /// that line would leave it null.
        /// </summary>
        public TemplateFee(int IDKSITemplateFee) {

            this.IDKSITemplateFee = IDKSITemplateFee;

            this.TemplateFeeLanguage = new BindingList<TemplateFeeLanguage>();

        }

        #endregion

    }

    /// <summary>
    /// Non-nullable dates read as DateTime.MinValue when unset.
    /// </summary>
    public class TemplateFeeLanguage {

        #region "Properties"

        public int IDTemplateFeeLanguage { get; set; }
        public int IDTemplateFee { get; set; }
        public int IDLanguage { get; set; }
        public string Title { get; set; }
        public int CreatedByUser { get; set; }
        public DateTime CreateDate { get; set; }
        public int ModifiedByUser { get; set; }
        public DateTime ModifyDate { get; set; }

        #endregion

    }
}
