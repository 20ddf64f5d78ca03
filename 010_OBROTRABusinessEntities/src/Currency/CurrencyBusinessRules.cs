using System;
using System.Collections.Generic;
using System.Data;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.DataAccess.Currency;
using System.Globalization;
using OBROTRA.BusinessObjects.Currency;


using Microsoft.Practices.EnterpriseLibrary.Data;


namespace OBROTRA.BusinessEntities.Currency
{
    public class CurrencyBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Names are translated using the acronym as the key.
        /// </summary>
        public static DataSet GetAllCurrency()
        {
            DataSet dsCurrency = GetAllCurrencyDS();
            return DBUtils.DSTranslate(dsCurrency, "Currency", "Acronym", "Currency");

        }
        
        private static DataSet GetAllCurrencyDS()
        {
            // When no database instance comes back for this connection, the parameterless
            // data-access call is used instead.
            Database db = OBROTRA.Util.ConnectionManager.GetInstance().GetDatabase(EnumConnection.OBROTRA_DB, false);
            if (db == null)
                return CurrencyDataAccess.GetAllCurrency();
            else
                return CurrencyDataAccess.GetAllCurrency(db);
        }

        public static objCurrency Get(int currencyID)
        {
            return Get(currencyID, false);
        }

        /// <summary>
        /// Returns an object carrying the requested id even when no row is found; the other fields
        /// then stay at their defaults.
        /// </summary>
        public static objCurrency Get(int currencyID, bool offlineMode)
        {

            objCurrency moeda = new objCurrency();
            moeda.IDCurrency = currencyID;

            using (IDataReader idr = CurrencyDataAccess.GetCurrency(currencyID, offlineMode))
            {
                while (idr.Read())
                {

                    moeda.Currency = GetDRString(idr, "Currency");
                    moeda.Acronym = GetDRString(idr, "Acronym");
                    moeda.Format = GetDRString(idr, "Format");
                    moeda.DecimalPlace = GetDRInt32(idr, "DecimalPlace");
                    moeda.Symbol = GetDRString(idr, "Symbol");
                    moeda.IsDefault = GetDRInt32(idr, "IsDefault") == 1;
                    // en caso de estar vacio asignamos separador de decimales segun cultura del sistema
                    moeda.DecimalSeparator = GetDRString(idr, "DecimalSeparator");
                    // An empty separator falls back to the current culture, such as "," under a
                    // pt-PT culture.
                    if (string.IsNullOrEmpty(moeda.DecimalSeparator))
                        moeda.DecimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                    // en caso moneda symbol vacio ponerle acronimo moneda
                    if (string.IsNullOrEmpty(moeda.Symbol))
                        moeda.Symbol = moeda.Acronym;
                    // For example a format "### ##0.00" and symbol "€" give the mask "### ##0.00
                    // €". The symbol fallback must run first so the mask never ends with an empty
                    // symbol.
                    moeda.InputMask = moeda.Format + " " + moeda.Symbol;
                    moeda.CultureInfo = GetDRString(idr, "CultureInfo");

                }
            }

            return moeda;
        }



        /// <summary>
        /// Get All Currencys
        /// gets all currencys and translates currency values
        /// </summary>
        /// <returns></returns>
        public static List<objCurrency> GetAllCurrencyLST()
        {

            List<objCurrency> lstCurrency = new List<objCurrency>();
            string strError = string.Empty;
            // The resource key is this prefix plus the acronym, for example
            // "Currency_Currency_EUR".
            string translate = "Currency_Currency_";

            using (IDataReader idr = CurrencyDataAccess.GetCurrencyAll())
            {
                while (idr.Read())
                {
                    objCurrency moeda = new objCurrency();

                    moeda.IDCurrency = GetDRInt32(idr, "IDCurrency");

                    moeda.Currency = GetDRString(idr, "Currency");
                    moeda.Acronym = GetDRString(idr, "Acronym");
                    moeda.Format = GetDRString(idr, "Format");
                    moeda.DecimalPlace = GetDRInt32(idr, "DecimalPlace");
                    moeda.Symbol = GetDRString(idr, "Symbol");
                    moeda.IsDefault = GetDRInt32(idr, "IsDefault") == 1;
                    moeda.Exchange = GetDRDecimal(idr, "Cambio");
                    moeda.ExtensiveUnit = GetDRString(idr, "ExtensiveUnit");
                    moeda.ExtensiveDecimal = GetDRString(idr, "ExtensiveDecimal");
                    // en caso de estar vacio formato asignamos formato por defecto
                    if (string.IsNullOrEmpty(moeda.Format))
                        moeda.Format = "### ### ##0.00";
                    // en caso moneda symbol vacio ponerle acronimo moneda
                    if (string.IsNullOrEmpty(moeda.Symbol))
                        moeda.Symbol = moeda.Acronym;
                    moeda.InputMask = moeda.Format + " " + moeda.Symbol;
                    // obtenemos descripción a partir de recursos también
                    //      se deja así (y no como en "TranslateCurrencyGridWithResource") porque no se puede devolver ds con mensaje error
                    strError = ResourcesManager.Instance.GetString(translate + moeda.Acronym);
                    // The database name is kept when no resource text is found for the key.
                    if (strError != null && strError.Length > 0)
                        moeda.Currency = strError;

                    moeda.CultureInfo = GetDRString(idr, "CultureInfo");


                    lstCurrency.Add(moeda);

                }
            }

            return lstCurrency;
        }


        /// <summary>
        /// Exists Currency at local DB
        /// Checks if currency exits at local DB
        /// If currency exists then this values can't be updated because this data is directly pulled from the central server
        /// </summary>
        /// <param name="IDCurrency">Currency ID</param>
        /// <param name="Currency">Currency Designation</param>
        /// <param name="Acronym">Acronym</param>
        /// <returns></returns>
        public static bool CurrencyExistsAtLocalDB(int IDCurrency, string Currency, string Acronym)
        {
            return CurrencyDataAccess.ExistsCurrencyAtLocalDB(IDCurrency, Currency, Acronym);
        }
        /// <summary>
        /// Insert Currency At Local DB
        /// Inserts a currency at local DB
        /// </summary>
        /// <param name="moeda">Currency object</param>
        /// <returns></returns>
        public static bool InsertCurrencyAtLocalDB(objCurrency moeda)
        {
            // Only id, name, acronym, format, decimal places and symbol are stored; the other
            // columns are passed as null.
            return CurrencyDataAccess.InsertCurrencyAtLocalDB(moeda.IDCurrency, moeda.Currency, moeda.Acronym, moeda.Format, moeda.DecimalPlace, null, null, moeda.Symbol, null,null);
        }
        ///  <summary>
        ///  ExistsExchange
        ///  Verifica a existência de uma taxa de cambio
        ///  </summary>
        /// <param name="IDCurrency"></param>
        /// <param name="IDCurrencyWork"></param>
        /// <returns></returns>
        public static bool ExistsExchange(int IDCurrency, int IDCurrencyWork)
        {
            bool exists = false;
            // A currency always converts to itself, so no rate lookup is needed.
            if (IDCurrencyWork == IDCurrency)
            {
                exists = true;
            }
            else
            {
                // Any row returned for the currency counts as an existing rate; IDCurrencyWork is
                // not part of the lookup.
                using (IDataReader idr = CurrencyDataAccess.GetExchangeRate(IDCurrency))
                {
                    while (idr.Read())
                    {
                        exists = true;
                        break;
                    }
                }
            }
            return exists;
        }



        /// <summary>
        /// GetFolderHourValueCurrency
        /// </summary>
        /// <param name="idFolder"></param>
        /// <returns></returns>
        public static objCurrency GetFolderHourValueCurrency(int idFolder)
        {

            // Stays null when the folder has no row, so callers must check for null.
            objCurrency moeda = null;
            string strError = string.Empty;
            string translate = "Currency_Currency_";

            using (IDataReader idr = CurrencyDataAccess.GetFolderHourValueCurrency(idFolder))
            {
                // A new object is built for every row, so with several rows the last one is
                // returned.
                while (idr.Read())
                {
                    moeda = new objCurrency();

                    moeda.IDCurrency = GetDRInt32(idr, "IDCurrency");

                    moeda.Currency = GetDRString(idr, "Currency");
                    moeda.Acronym = GetDRString(idr, "Acronym");
                    moeda.Format = GetDRString(idr, "Format");
                    moeda.DecimalPlace = GetDRInt32(idr, "DecimalPlace");
                    moeda.Symbol = GetDRString(idr, "Symbol");
                    moeda.IsDefault = GetDRInt32(idr, "IsDefault") == 1;
                    moeda.Exchange = GetDRDecimal(idr, "Cambio");
                    moeda.ExtensiveUnit = GetDRString(idr, "ExtensiveUnit");
                    moeda.ExtensiveDecimal = GetDRString(idr, "ExtensiveDecimal");
                    // en caso de estar vacio formato asignamos formato por defecto
                    if (string.IsNullOrEmpty(moeda.Format))
                        moeda.Format = "### ### ##0.00";
                    // en caso moneda symbol vacio ponerle acronimo moneda
                    if (string.IsNullOrEmpty(moeda.Symbol))
                        moeda.Symbol = moeda.Acronym;
                    moeda.InputMask = moeda.Format + " " + moeda.Symbol;

                    // Se agrega la fecha de cotización en la consulta, y se agrega al objeto de moneda
                    moeda.ExchangeDate = GetDRDate(idr, "ExchangeDate");
                    // obtenemos descripción a partir de recursos también
                    //      se deja así (y no como en "TranslateCurrencyGridWithResource") porque no se puede devolver ds con mensaje error
                    strError = ResourcesManager.Instance.GetString(translate + moeda.Acronym);
                    if (strError != null && strError.Length > 0)
                        moeda.Currency = strError;
                }
            }

            return moeda;
        }

        /// <summary>
        /// Passes the rate, its date and the acting user straight to storage.
        /// </summary>
        public static void UpdateExchangeRate(int idCurrency, decimal exchangeRate, System.DateTime exchangeDate, int idUser)
        {

            OBROTRA.DataAccess.Currency.CurrencyDataAccess.UpdateExchangeRate(idCurrency, exchangeRate, exchangeDate, idUser);

        }
 
    }
}
