/*
 * Holds one payment against a document. It keeps the amount in a currency and in euros alongside
 * the rate, and computes none of these values.
 */
namespace OBROTRA.BusinessObjects.Document
{
    using System;

    public class objDocumentPayment
    {
        public int PagamentoId { get; set; }
        public int DocumentoID { get; set; }
        public int TipoPagamentoID { get; set; }
        public int MoedaId { get; set; }
        /// <summary>
        /// CambioEur, ValorMoeda and ValorEur are independent. A caller that changes the rate or
        /// one amount must update the others itself.
        /// </summary>
        public decimal CambioEur { get; set; }
        public decimal ValorMoeda { get; set; }
        public decimal ValorEur { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so a missing due date reads as DateTime.MinValue.
        /// </summary>
        public DateTime DataEmissao { get; set; }
        public DateTime DataVencimento { get; set; }
        public string NIB { get; set; }
        public string Numero { get; set; }
        public string Obs { get; set; }
        public int BancoId { get; set; }
        /// <summary>
        /// DocumentoCreditoID is an int that defaults to 0 when no value is set.
        /// </summary>
        public int DocumentoCreditoID { get; set; }

    }

}
