/*
 * Binds dbo.spProductCategoryGetAll to a LINQ to SQL method that takes a culture key and yields
 * objProductCategory rows.
 */
using System.Reflection;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using OBROTRA.BusinessObjects.ProductCategory;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.ProductCategory
{
    public class ProductCategoryDataContext : DataContext
    {
        public ProductCategoryDataContext(string connectionString)
            : base(connectionString)
        {
        }

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.spProductCategoryGetAll")]
        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(objProductCategory))]
        public IMultipleResults GetAll([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NvarChar null")] string cultureKey)
        {
            // cultureKey follows the method's nullable NvarChar Parameter attribute, so a null
            // culture is sent as SQL NULL. No rows are read until GetResult is enumerated.
            IExecuteResult result = this.ExecuteMethodCall(this, 
                ((MethodInfo)(MethodInfo.GetCurrentMethod())), cultureKey);
            return ((IMultipleResults)(result.ReturnValue));
        }
    }
}
