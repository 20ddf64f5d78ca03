/*
 * Maps currency maintenance operations onto stored procedures through a LINQ to SQL context that
 * the caller creates with a connection string. Reads and deletes go through ExecuteMethodCall,
 * which takes the procedure name, parameters and result type from the attributes on the calling
 * method. Inserts and updates instead pass the currency's fields, in a fixed order, to
 * ExtensionMethods.ExecCommand along with an exec command text. The class keeps no state of its
 * own beyond what DataContext holds for its connection.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Reflection;

using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.Currency;

using OBROTRA.Util;

namespace OBROTRA.DataAccess.Currency
{
    public class CurrencyDataContext : DataContext
    {

        /// <summary>
        /// CurrencyDataContext contructor
        /// </summary>
        /// <param name="connectionString">Connection String</param>
        public CurrencyDataContext(string connectionString) 
            : base(connectionString)
        { 
        }

        /// <summary>
        /// GetCurrentMethod lets LINQ to SQL read this method's FunctionAttribute and
        /// ResultTypeAttribute, so the call must stay in the attributed method itself; rows come
        /// back as objCurrency when the caller reads them with GetResult.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.spCurrencyMaintenanceGetAll")]
        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(OBROTRA.BusinessObjects.Currency.objCurrency))]
        public IMultipleResults GetAll()
        {
            IExecuteResult result = this.ExecuteMethodCall(this, 
                ((MethodInfo)(MethodInfo.GetCurrentMethod()))); 
             return ((IMultipleResults)(result.ReturnValue));
        }

        /// <summary>
        /// insert currency
        /// </summary>
        /// <param name="currency">objCurrency</param>
        /// <param name="createdByUser">createdByUser</param>
        public void Insert(objCurrency currency, int createdByUser)
        {
            // The values are handed over by position with no parameter names, so their order must
            // follow the procedure's parameter list, with the acting user last.
            ExtensionMethods.ExecCommand(this, "exec spCurrencyInsert", currency.Currency, currency.Acronym, currency.Format, currency.DecimalPlace,
                currency.DecimalPlaceSave, currency.EuroZone, currency.Symbol, currency.ExtensiveUnit, currency.ExtensiveDecimal, currency.DecimalSeparator, currency.CultureInfo, 
                                    createdByUser);
        }

        public void Update(objCurrency currency, int modifiedByUser)
        {
            // Uses the same field order as Insert, but led by IDCurrency so the row to change can
            // be found.
            ExtensionMethods.ExecCommand(this, "exec spCurrencyUpdate", currency.IDCurrency, currency.Currency, currency.Acronym, currency.Format, currency.DecimalPlace,
                currency.DecimalPlaceSave, currency.EuroZone, currency.Symbol, currency.ExtensiveUnit, currency.ExtensiveDecimal, currency.DecimalSeparator, currency.CultureInfo, 
                                    modifiedByUser);
        }

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.spCurrencyDelete")]
        public int Delete([global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int")] int idCurrency)
        {
            // The int cast reads the procedure's return value that LINQ to SQL returns for a
            // mapped function declared to return int.
            IExecuteResult result = this.ExecuteMethodCall(this,
                ((MethodInfo)(MethodInfo.GetCurrentMethod())), idCurrency);
            return ((int)(result.ReturnValue));
        }
    }
}
