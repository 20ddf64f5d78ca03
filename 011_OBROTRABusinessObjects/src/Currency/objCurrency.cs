/*
 * Describes one currency: names and symbol, display and input formatting, decimal places, and an
 * exchange rate with its date.
 */
using System;

namespace OBROTRA.BusinessObjects.Currency
{
    public class objCurrency
    {
        public int IDCurrency {get;set;}
        public string Currency {get;set;}
        public string Acronym {get;set;}
        public string Format {get;set;}
        public int DecimalPlace {get;set;}
        public int DecimalPlaceSave {get;set;}
        public bool EuroZone {get;set;}
        public string  Symbol {get;set;}
        public bool IsDefault {get;set;}
        public string InputMask {get;set;}
        /// <summary>
        /// Exchange is a stored rate; nothing here converts amounts with it, and setting it does
        /// not update ExchangeHasChanged.
        /// </summary>
        public decimal Exchange {get;set;}
        public string DecimalSeparator {get;set;}
        public string ExtensiveUnit {get;set;}
        public string ExtensiveDecimal {get;set;}
        public DateTime ExchangeDate {get;set;}
        public bool ExchangeHasChanged { get; set; }
        public string CultureInfo { get; set; }
    }
}
