/*
 * Wraps dbo.spProductTypeGetAll in a LINQ to SQL DataContext method that takes a culture key and
 * returns objProductType result sets.
 */
using System.Reflection;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using OBROTRA.BusinessObjects.ProductType;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.ProductType
{
    public class ProductTypeDataContext : DataContext
    {
        public ProductTypeDataContext(string connectionString)
            : base(connectionString)
        {
        }

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.spProductTypeGetAll")]
        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(objProductType))]
        public IMultipleResults GetAll([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NvarChar null")] string cultureKey)
        {
            // The attributes on this method drive the call: Function gives the procedure name,
            // ResultType gives the row type, and the Parameter attribute gives the nullable
            // NvarChar binding for cultureKey.
            IExecuteResult result = this.ExecuteMethodCall(this, 
                ((MethodInfo)(MethodInfo.GetCurrentMethod())), cultureKey);
            return ((IMultipleResults)(result.ReturnValue));
        }
    }
}
