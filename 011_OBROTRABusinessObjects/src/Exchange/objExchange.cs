/*
 * Holds an exchange rate for a currency on a given date, with decimal place settings and audit
 * fields.
 */
using System;

namespace OBROTRA.BusinessObjects.Exchange
{
    public class objExchange
    {
        public int CambioID { get; set; }
        public Nullable<int> MoedaID { get; set; }
        public Nullable<decimal> Cambio { get; set; }
        public Nullable<int> Euro { get; set; }
        /// <summary>
        /// Both decimal place counts are nullable bytes, so each is either null or a value from 0
        /// to 255.
        /// </summary>
        public Nullable<byte> CasasDecimais { get; set; }
        public Nullable<byte> CasasDecimaisGravar { get; set; }
        public Nullable<DateTime> ExchangeDate { get; set; }
        public Nullable<DateTime> CreateDate { get; set; }
        public Nullable<int> CreatedByUser { get; set; }
        public Nullable<DateTime> ModifyDate { get; set; }
        /// <summary>
        /// The audit property here is spelled ModifyByUser, not ModifiedByUser as in the
        /// neighbouring classes.
        /// </summary>
        public Nullable<int> ModifyByUser { get; set; }
    }
}
