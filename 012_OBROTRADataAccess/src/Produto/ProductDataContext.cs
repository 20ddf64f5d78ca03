/*
 * A LINQ to SQL context for products. GetByID runs spProductGetByID through its Function mapping
 * and returns a multi-result to be read as objProduct. ProductIsBeingUsed sends a command text
 * through ExtensionMethods.ExecuteFirst and returns the first value as a bool.
 */
namespace OBROTRA.DataAccess.Produto
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Reflection;
    using System.Linq.Expressions;
    using OBROTRA.BusinessObjects.Product;
    using OBROTRA.Util;

    public class ProductDataContext : System.Data.Linq.DataContext
    {

        public ProductDataContext(string connectionString) : 
                base(connectionString) 
        { 
        }

        [Function(Name = "dbo.spProductGetByID")]
        [ResultType(typeof(objProduct))]
        public IMultipleResults GetByID([Parameter(DbType = "int null")] int idProduct)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idProduct);
            return ((IMultipleResults)(result.ReturnValue));
        }

        #region Others

        public bool ProductIsBeingUsed(int idProduct)
        {
            return ExtensionMethods.ExecuteFirst<bool>(this, "exec spProductIsBeingUsed", idProduct);
        }

        #endregion
    }
}
