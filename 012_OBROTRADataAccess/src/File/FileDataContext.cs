/*
 * Declares three LINQ to SQL contexts, each built from a connection string, that map methods to
 * stored procedures: one for file rows and two for the extension and classification lookups. Each
 * method hands its own MethodInfo to ExecuteMethodCall. That call reads the Function, ResultType
 * and Parameter attributes to name the procedure, pass the arguments and type the rows. It then
 * returns an IMultipleResults that the caller reads with GetResult. The context holds the
 * connection, so results must be read before it is disposed.
 */
using OBROTRA.Util;
using OBROTRA.Util.Enums;

using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.BusinessObjects.File;

namespace OBROTRA.DataAccess.File
{
    public class FileDataContext : System.Data.Linq.DataContext
    {
        public FileDataContext(string connectionString) : base(connectionString) { }

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.spFileGetAutoFill")]
        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(OBROTRA.BusinessObjects.File.objFile))]
        public global::System.Data.Linq.IMultipleResults GetAutoFill([global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int null")] int IDFileClassificationSetup)
        {
            // GetCurrentMethod yields this method's own metadata, so the Function attribute on it
            // chooses the procedure. ParameterAttribute sets no Name, so the C# parameter name is
            // the name sent for the procedure parameter, and renaming it changes the call.
            global::System.Data.Linq.IExecuteResult result = this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())), IDFileClassificationSetup);
            return ((global::System.Data.Linq.IMultipleResults)(result.ReturnValue));
        }

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.spFileGetByIDFile")]
        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(OBROTRA.BusinessObjects.File.objFile))]
        public global::System.Data.Linq.IMultipleResults GetFile([global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int null")] int IDFile)
        {
            // Returns the multiple-results wrapper rather than a typed sequence; a caller picks
            // the rows out with GetResult<objFile>.
            global::System.Data.Linq.IExecuteResult result = this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())), IDFile);
            return ((global::System.Data.Linq.IMultipleResults)(result.ReturnValue));
        }
    }//FileDataContext
    
    
    public class FileExtensionDataContext : System.Data.Linq.DataContext
    {
        public FileExtensionDataContext(string connectionString) : base(connectionString) { }

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.spFileExtensionGetAll")]
        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(OBROTRA.BusinessObjects.File.objFileExtension))]
        public global::System.Data.Linq.IMultipleResults GetAll()
        {
            // Nothing is passed beyond the context and this method's metadata, which matches a
            // procedure taking no parameters; rows map to objFileExtension.
            global::System.Data.Linq.IExecuteResult result = this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())));
            return ((global::System.Data.Linq.IMultipleResults)(result.ReturnValue));
        }
    }//FileExtensionDataContext
    
    public class FileClassificationDataContext : System.Data.Linq.DataContext
    {
        public FileClassificationDataContext(string connectionString) : base(connectionString) { }

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.spFileClassificationGetAll")]
        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(OBROTRA.BusinessObjects.File.objFileClassification))]
        public global::System.Data.Linq.IMultipleResults GetAll()
        {
            // Same parameterless pattern; ResultType maps each row to objFileClassification.
            global::System.Data.Linq.IExecuteResult result = this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())));
            return ((global::System.Data.Linq.IMultipleResults)(result.ReturnValue));
        }
    }
}//OBROTRA.DataAccess.File
