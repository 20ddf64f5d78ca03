/*
 * Wraps the exchange rate stored procedures in a LINQ to SQL DataContext that ExchangeDataAccess
 * creates and disposes for each unit of work. The two reads return multiple-result sets mapped to
 * objExchange. The delete returns the procedure's integer return value through ExecuteMethodCall.
 * Insert and update pass the exchange fields by position to ExtensionMethods.ExecCommand.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Reflection;

using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.Exchange;

using OBROTRA.Util;

namespace OBROTRA.DataAccess.Exchange
{
    public class EchangeDataContext : DataContext
    {
        /// <summary>
        /// EchangeDataContext contructor
        /// </summary>
        /// <param name="connectionString">Connection String</param>
        public EchangeDataContext(string connectionString) 
            : base(connectionString)
        { 
        }

        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(OBROTRA.BusinessObjects.Exchange.objExchange))]
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.spExchangeGetAll")]
        public IMultipleResults GetAll()
        {
            // No values follow the MethodInfo because the mapped method declares no parameters.
            IExecuteResult result = this.ExecuteMethodCall(this, 
                ((MethodInfo)(MethodInfo.GetCurrentMethod())));
            return (IMultipleResults)result.ReturnValue;
        }

        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(OBROTRA.BusinessObjects.Exchange.objExchange))]
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.spExchangeDateDaysGet")]
        public IMultipleResults ExchangeDateDaysGet([global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int")] int idCurrency)
        {
            // Filters by currency ID and maps the rows to objExchange;
            // ExchangeDataAccess.ExchangeDateDaysGet keeps only the first row.
            IExecuteResult result = this.ExecuteMethodCall(this, 
                ((MethodInfo)(MethodInfo.GetCurrentMethod())), idCurrency);
            return (IMultipleResults)result.ReturnValue;            
        }

        /// <summary>
        /// insert exchange
        /// </summary>
        /// <param name="exchange">objExchange</param>
        /// <param name="createdByUser">createdByUser</param>
        public void Insert(objExchange exchange, int createdByUser)
        {
            // MoedaID through ExchangeDate go in this fixed order, followed by the user ID.
            ExtensionMethods.ExecCommand(this, "exec spExchangeInsert",
                exchange.MoedaID, exchange.Cambio, exchange.Euro, exchange.CasasDecimais, exchange.CasasDecimaisGravar, exchange.ExchangeDate,
                                    createdByUser);
        }

        public void Update(objExchange exchange, int modifiedByUser)
        {
            // Sends the same list as Insert, but behind CambioID; the two lists must change
            // together.
            ExtensionMethods.ExecCommand(this, "exec spExchangeUpdate", exchange.CambioID,
                exchange.MoedaID, exchange.Cambio, exchange.Euro, exchange.CasasDecimais, exchange.CasasDecimaisGravar, exchange.ExchangeDate,
                                    modifiedByUser);
        }

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.spExchangeDelete")]
        public int Delete([global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int")] int idExchange)
        {
            // Called by ExchangeDataAccess.Delete and by Save for each stored row missing from the
            // submitted list.
            IExecuteResult result = this.ExecuteMethodCall(this,
                ((MethodInfo)(MethodInfo.GetCurrentMethod())), idExchange);
            return ((int)(result.ReturnValue));
        }
    }
}
