/*
 * Exposes the billing legal item stored procedures as LINQ to SQL function calls on a DataContext.
 * Each method is bound by its FunctionAttribute to one procedure. The values passed to
 * ExecuteMethodCall after the MethodInfo are paired with the method's declared parameters in
 * order, and ParameterAttribute fixes the SQL type of each. The read returns a multiple-result set
 * that the caller materialises as objBillingLegalItem, while insert, update and delete return the
 * procedure's integer return value. The class keeps no state of its own: callers create it with a
 * connection string and dispose it.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Reflection;

using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.Document;

using OBROTRA.Util;

namespace OBROTRA.DataAccess.Documento
{
    public class DocumentDataContext : DataContext
    {

        /// <summary>
        /// DocumentDataContext contructor
        /// </summary>
        /// <param name="connectionString">Connection String</param>
        public DocumentDataContext(string connectionString) 
            : base(connectionString)
        { 
        }

        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(OBROTRA.BusinessObjects.Document.objBillingLegalItem))]
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.spBillingLegalItemGet")]
        public IMultipleResults BillingLegalItemGet([global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int")] int idDocument)
        {
            // The result stays tied to this context and its connection, so callers must read it
            // with GetResult before disposing the context.
            IExecuteResult result = this.ExecuteMethodCall(this, 
                ((MethodInfo)(MethodInfo.GetCurrentMethod())), idDocument);
            return (IMultipleResults)result.ReturnValue;
        }

        /// <summary>
        /// createdByUser and createDate are nullable, so passing null sends a database NULL for
        /// them; value and percentage travel as Decimal and the IDs as Int.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.spBillingLegalItemInsert")]
        public int BillingLegalItemInsert([global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int")] int idDocument, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int")] int idDocumentLine, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int")] int idWClass, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int")] int idRegister, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Decimal")] decimal value, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Decimal")] decimal percentage, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int")] System.Nullable<int> createdByUser, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "DateTime")] System.Nullable<System.DateTime> createDate)
        {
            // The argument list must match the signature in count and order, because
            // ExecuteMethodCall pairs each value with the method parameter in the same position.
            IExecuteResult result = this.ExecuteMethodCall(this, 
                ((MethodInfo)(MethodInfo.GetCurrentMethod())), idDocument, idDocumentLine, idWClass, idRegister, value, percentage, createdByUser, createDate);
            return ((int)(result.ReturnValue));
        }
              
        /// <summary>
        /// Takes the insert's fields with idBillingLegalItem in front to pick the row, and
        /// modifiedByUser and modifyDate in place of the creation pair.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.spBillingLegalItemUpdate")]
        public int BillingLegalItemUpdate([global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int")] int idBillingLegalItem,
            [global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int")] int idDocument, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int")] int idDocumentLine, 
            [global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int")] int idWClass, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int")] int idRegister, 
            [global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Decimal")] decimal value, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Decimal")] decimal percentage,
            [global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int")] System.Nullable<int> modifiedByUser, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "DateTime")] System.Nullable<System.DateTime> modifyDate)
        {
            IExecuteResult result = this.ExecuteMethodCall(this,
                ((MethodInfo)(MethodInfo.GetCurrentMethod())), idBillingLegalItem, idDocument, idDocumentLine, idWClass, idRegister, value, percentage, modifiedByUser, modifyDate);
            return ((int)(result.ReturnValue));
        }

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.spBillingLegalItemDelete")]
        public int BillingLegalItemDelete([global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int")] int idBillingLegalItem)
        {
            // Only the item ID is sent; the whole row selection is left to
            // spBillingLegalItemDelete.
            IExecuteResult result = this.ExecuteMethodCall(this,
                ((MethodInfo)(MethodInfo.GetCurrentMethod())), idBillingLegalItem);
            return ((int)(result.ReturnValue));
        }

    }
}
