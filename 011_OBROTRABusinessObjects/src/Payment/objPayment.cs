/*
 * Holds one payment arrangement for a case: amounts, interest, totals and balance, installment
 * plan settings, payment form, status, and amounts payable and paid. The only logic is the
 * constructor's choice of starting IDs.
 */
using System;

using OBROTRA.Util;

using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessObjects.Payment {
    public class objPayment {

        #region "Properties"

        /// <summary>
        /// Five IDs start at -1 instead of the int default 0; IDKLCaseAgreement is not among them
        /// and starts at 0, every decimal starts at 0, and FirstInstallmentDate starts at
        /// DateTime.MinValue.
        /// </summary>
        public objPayment() {
            IDKLPayment = -1;
            IDKLCase = -1;
            IDKLExecutiveTitle = -1;
            IDPaymentForm = -1;
            IDStatus = -1;

        }

        public int IDKLPayment { get; set; }
        public int IDKLCaseAgreement { get; set; }
        public int IDKLCase { get; set; }
        public int IDKLExecutiveTitle { get; set; }
        public decimal Amount { get; set; }
        public decimal Interest { get; set; }
        public decimal Total { get; set; }
        public decimal Balance { get; set; }
        public decimal FirstInstallmentAmmount { get; set; }
        public decimal LastInstallmentAmmount { get; set; }
        public int InstallmentMonthFrequency { get; set; }
        public DateTime FirstInstallmentDate { get; set; }
        public decimal MinimumInstallmentAmmount { get; set; }
        public int IDPaymentForm { get; set; }
        public int IDStatus { get; set; }
        public decimal AmountPayable { get; set; }
        public decimal AmountPaid { get; set; }
        public int NumberInstalments { get; set; }
        public string OfficialLetter { get; set; }
        
        #endregion

    }
}
