/*
 * Gives OpenRequestDataAccess a LINQ to SQL context for open requests. Reads and deletes are
 * attribute-mapped methods that hand their own MethodInfo to ExecuteMethodCall. They return
 * IMultipleResults typed as objOpenRequest or objOpenRequestStatus, or the procedure's int return
 * value. Insert and the two updates instead build exec calls through ExtensionMethods, passing
 * object properties by position. OpenRequestDataAccess creates a context around each call and
 * disposes it afterward.
 */
using System;

using OBROTRA.Util;
using OBROTRA.Util.Enums;

using OBROTRA.BusinessObjects.OpenRequest;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.OpenRequest
{
    public class OpenRequestDataContext : System.Data.Linq.DataContext
    {
        public OpenRequestDataContext(string connectionString) : base(connectionString) { }

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.spOpenRequestGetByID")]
        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(OBROTRA.BusinessObjects.OpenRequest.objOpenRequest))]
        public global::System.Data.Linq.IMultipleResults OpenRequestGet([global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int null")] int idOpenRequest)
        {
            // The caller reads this with FirstOrDefault, so an ID with no matching row ends up as
            // null there.
            global::System.Data.Linq.IExecuteResult result = this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())), idOpenRequest);
            return ((global::System.Data.Linq.IMultipleResults)(result.ReturnValue));
        }

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.spOpenRequestGetByIDOpeningForm")]
        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(OBROTRA.BusinessObjects.OpenRequest.objOpenRequest))]
        public global::System.Data.Linq.IMultipleResults OpenRequestGetByIDOpeningForm([global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int null")] int idOpeningForm)
        {
            // Finds the request from the other side of the link, using the opening form ID stored
            // on it.
            global::System.Data.Linq.IExecuteResult result = this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())), idOpeningForm);
            return ((global::System.Data.Linq.IMultipleResults)(result.ReturnValue));
        }

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.spOpenRequestStatusGetAll")]
        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(OBROTRA.BusinessObjects.OpenRequest.objOpenRequestStatus))]
        public global::System.Data.Linq.IMultipleResults OpenRequestStatusGetAll([global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "NVarChar(500)")] String cultureKey)
        {
            // The culture key, typed NVarChar(500), is the only argument; OpenRequestDataAccess
            // passes its cultureKey through unchanged.
            global::System.Data.Linq.IExecuteResult result = this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())), cultureKey);
            return ((global::System.Data.Linq.IMultipleResults)(result.ReturnValue));
        }

        public int OpenRequestInsert(objOpenRequest openRequest, int createdByUser)
        {
            // Fourteen values follow the command text by position only, so this order pairs each
            // one with an insert procedure parameter. createdByUser sits eighth, between
            // IDProposal and IDEntityCustomerPotential. IDOpenRequest is not sent, and
            // ExecuteFirst<int> reads back an int that OpenRequestDataAccess.OpenRequestInsert
            // returns to its caller.
            int idOpenRequest = ExtensionMethods.ExecuteFirst<int>(this, "exec spOpenRequestInsert",
                openRequest.IDEntityCustomer
                , openRequest.Description
                , openRequest.Reference
                , openRequest.Date
                , openRequest.IDStatus
                , openRequest.IDKLFolder
                , openRequest.IDProposal
                , createdByUser
                , openRequest.IDEntityCustomerPotential
                , openRequest.ClientReference
                , openRequest.IDManager
                , openRequest.IDCanvasser
                , openRequest.ConvertToFinalMatter
                , openRequest.IDOpeningForm);
            return Converter.ToInt(idOpenRequest);
        }

        public void OpenRequestUpdate(objOpenRequest openRequest, int modifiedByUser)
        {
            
            // Fifteen positional values: IDOpenRequest first to select the row, then the same
            // sequence as insert, with modifiedByUser in the eighth-field user slot. Adding a
            // field means changing both lists in step with their procedures.
            ExtensionMethods.ExecCommand(this, "exec spOpenRequestUpdate",
                openRequest.IDOpenRequest
                , openRequest.IDEntityCustomer
                , openRequest.Description
                , openRequest.Reference
                , openRequest.Date
                , openRequest.IDStatus
                , openRequest.IDKLFolder
                , openRequest.IDProposal
                , modifiedByUser
                , openRequest.IDEntityCustomerPotential
                , openRequest.ClientReference
                , openRequest.IDManager
                , openRequest.IDCanvasser
                , openRequest.ConvertToFinalMatter
                , openRequest.IDOpeningForm);
        }

        public void OpenRequestUpdateOpeningFormID(int idOpenRequest, int idOpeningForm, int modifiedByUser)
        {
            // Only the request ID and the opening form ID follow the command text, in that order.
            // This is the call OpenRequestDataAccess uses to link a request to its opening form.
            ExtensionMethods.ExecCommand(this, "exec spOpenRequestUpdateOpeningFormID"
                , idOpenRequest
                , idOpeningForm);
        }


        [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.spOpenRequestDelete")]
        public int OpenRequestDelete([global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int null")] int idOpenRequest)
        {
            // ReturnValue is cast straight to int; OpenRequestDataAccess.OpenRequestDelete ignores
            // it.
            global::System.Data.Linq.IExecuteResult result = this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())), idOpenRequest);
            return ((int)(result.ReturnValue));
        }
    }//OpenRequestDataContext
}//OBROTRA.DataAccess.OpenRequest
