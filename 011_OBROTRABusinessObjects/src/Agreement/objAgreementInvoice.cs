/*
 * Holds one agreement's invoicing data in memory, with no database mapping. It covers the
 * customer, value and description, an optional expense period, document, tax, series and company
 * ids, and the currency with its exchange rate. A nested PropNames enum names its properties as
 * members.
 */
using System;

namespace OBROTRA.BusinessObjects.Agreement
{
    public class objAgreementInvoice
    {
        public bool IsToInvoice { get; set; }
        public int IDKLAgreement { get; set; }
        public int IDAttributeCustomer { get; set; }
        public string CustomerName { get; set; }
        public decimal InvoiceValue { get; set; }
        public string InvoiceDescription { get; set; }
        public bool IncludePeriodExpenses { get; set; }
        /// <summary>
        /// These dates are not nullable, so an unset one reads as DateTime.MinValue rather than
        /// null; the same holds for the invoice period dates and CreateDate.
        /// </summary>
        public DateTime ExpensesFromDate { get; set; }
        public DateTime ExpensesToDate { get; set; }
        public DateTime InvoceDateStart { get; set; }
        public DateTime InvoceDateEnd { get; set; }
        public DateTime CreateDate { get; set; }
        public int IDDocument { get; set; }
        public int IDDocumentType { get; set; }
        public string Document { get; set; }
        public string IssueNumber { get; set; }
        public int IDTax { get; set; }
        public int SerieID { get; set; }
        public int IDCompany { get; set; }
        public string AcronymBilling { get; set; }
        public int IDCurrency { get; set; }
        public string Currency { get; set; }
        public decimal Exchange { get; set; }

        public int IDSetup { get; set; }


        /// <summary>
        /// Every property except Exchange has a member here, listed in an order of its own, so
        /// member values don't follow the order in which the properties are declared.
        /// </summary>
        public enum PropNames
        {
            IsToInvoice
            , IDKLAgreement
            , IDAttributeCustomer
            , CustomerName
            , InvoiceValue
            , InvoiceDescription
            , IncludePeriodExpenses
            , InvoceDateStart
            , InvoceDateEnd
            , IDDocument
            , Document
            , IDTax
            , IDDocumentType
            , IssueNumber
            , CreateDate
            , SerieID
            , IDCompany
            , AcronymBilling
            , ExpensesFromDate
            , ExpensesToDate
            , IDCurrency
            , Currency
            , IDSetup
        }
    }
}
