/*
 * Holds one installment of a payment, linked by IDKLPayment, with its value, the paid amount split
 * into capital and interest, and nullable due and payment dates.
 */
using System;

namespace OBROTRA.BusinessObjects.Payment {
    public class objPaymentDetail {

        #region "Props and Vars" 

        /// <summary>
        /// Members match the property names one for one, so PropNames.PaidValue.ToString() gives
        /// "PaidValue"; keep both in step when renaming.
        /// </summary>
        public enum PropNames {
            IDKLPaymentDetail,
            IDKLPayment,
            Value,
            PaidValue,
            PaidValueCapital,
            PaidValueInterest,
            ExpirationDate,
            PaymentDate
        }
         
        #endregion

        #region "Properties"

        public int IDKLPaymentDetail { get; set; }
        public int IDKLPayment { get; set; }
        public decimal Value { get; set; }
        public decimal PaidValue { get; set; }
        public decimal PaidValueCapital { get; set; }
        public decimal PaidValueInterest { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public DateTime? PaymentDate { get; set; }

        #endregion
    }
}
