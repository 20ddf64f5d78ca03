/*
 * Maps GetAll onto a parameterless stored procedure whose rows LINQ to SQL builds as objMark
 * objects; the connection string comes from MarkDataAccess, so the call runs on the DBKG database.
 */
using OBROTRA.Util;
using OBROTRA.Util.Enums;

using OBROTRA.BusinessObjects.Mark;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.Mark
{
    public class MarkDataContext : System.Data.Linq.DataContext
    {
        public MarkDataContext(string connectionString) : base(connectionString) { }

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.spMarksGetAll")]
        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(OBROTRA.BusinessObjects.Mark.objMark))]
        public global::System.Data.Linq.IMultipleResults GetAll()
        {
            // Only the context and this method's metadata are passed; the Function and ResultType
            // attributes above supply the procedure name and row type.
            global::System.Data.Linq.IExecuteResult result = this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())));
            return ((global::System.Data.Linq.IMultipleResults)(result.ReturnValue));
        }
    }//MarkDataContext
}//OBROTRA.DataAccess.Mark
