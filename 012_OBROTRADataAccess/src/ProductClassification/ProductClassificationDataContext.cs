/*
 * Exposes dbo.spProductClassificationGetAll as a typed LINQ to SQL call whose rows map to
 * objProductClassification.
 */
using System.Reflection;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using OBROTRA.BusinessObjects.ProductClassification;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.ProductClassification
{
    public class ProductClassificationDataContext : DataContext
    {
        public ProductClassificationDataContext(string connectionString)
            : base(connectionString)
        {
        }

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.spProductClassificationGetAll")]
        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(objProductClassification))]
        public IMultipleResults GetAll([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NvarChar null")] string cultureKey)
        {
            // ExecuteMethodCall reads the Function and Parameter attributes from this method, so
            // the procedure name and the NvarChar culture parameter come from metadata, not from
            // command text.
            IExecuteResult result = this.ExecuteMethodCall(this, 
                ((MethodInfo)(MethodInfo.GetCurrentMethod())), cultureKey);
            return ((IMultipleResults)(result.ReturnValue));
        }
    }
}
