/*
 * Maps one method to the opening-form field procedure, so LINQ to SQL can build its rows as
 * objKLFolderLawfirm objects for OpeningFormDataAccess.
 */
using OBROTRA.Util;
using OBROTRA.Util.Enums;

using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.BusinessObjects.OpeningForm;

namespace OBROTRA.DataAccess.OpeningForm
{
    public class OpeningFormDataContext : System.Data.Linq.DataContext
    {
        public OpeningFormDataContext(string connectionString) : base(connectionString) {}

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.spOpeningFormFieldsGetAll")]
        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(OBROTRA.BusinessObjects.OpeningForm.objKLFolderLawfirm))]
        public global::System.Data.Linq.IMultipleResults OpeningFormFieldsGetAll()
        {
            // With no arguments after the method metadata, the Function attribute alone decides
            // which procedure runs; the caller reads the rows through GetResult.
            global::System.Data.Linq.IExecuteResult result = this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())));
            return ((global::System.Data.Linq.IMultipleResults)(result.ReturnValue));
        }
    }//OpeningFormDataContext
}//OBROTRA.DataAccess.OpeningForm
