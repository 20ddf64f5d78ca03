/*
 * Plain data object for a payment-method record. Apart from the non-nullable FormaPagamentoID,
 * every member is nullable or a string, so null marks a value that was never set.
 */
using System;

namespace OBROTRA.BusinessObjects.PaymentMethod
{
    public class objPaymentMethod
    {
        public int FormaPagamentoID { get; set; }
        public string FormaPagamento { get; set; }
        public bool? Utilizada { get; set; }
        public int? Tempo { get; set; }
        public int? PeriodoID { get; set; }
        public string Obs { get; set; }
        public int? UtilizadorID { get; set; }
        /// <summary>
        /// Typed as int rather than bool, so it can hold values other than 0 and 1.
        /// </summary>
        public int? Manual { get; set; }
        public int? DisplayOrder { get; set; }
        public bool? IsDefault { get; set; }
        public DateTime? CreateDate { get; set; }
        public int? CreatedByUser { get; set; }
        public DateTime? ModifyDate { get; set; }
        public int? ModifiedByUser { get; set; }
    }
}
