/*
 * A LINQ to SQL context for case lookups by folder. HKLGetAllCasesByFolder runs
 * spCaseGetAllByFolderID through its attribute mapping and returns a multi-result to be read as
 * objCase rows.
 */
namespace OBROTRA.DataAccess.Processo
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Reflection;
    using System.Linq.Expressions;
    using System;
    using OBROTRA.Util;
    using OBROTRA.BusinessObjects.Case;

    public class ProcessoDataContext : System.Data.Linq.DataContext
    {

        public ProcessoDataContext(string connectionString) : 
                base(connectionString) 
        { 
        }

        [Function(Name="dbo.spCaseGetAllByFolderID")]
        [ResultType(typeof(objCase))]
        public IMultipleResults HKLGetAllCasesByFolder([Parameter(DbType="Int null")] int idKLFolder, [Parameter(DbType="Int null")] int statusType)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idKLFolder, statusType);
            return ((IMultipleResults)(result.ReturnValue));
        }

        #region Others

        [Function(Name = "dbo.spCaseCountByFolderID")]
        public int CountCasesByFolderID(int idKLFolder, int statusType)
        {
            // Despite its Function attribute, this method does not use the attribute mapping. It
            // sends a command text and both ids through ExecuteFirst and takes the first value as
            // an int.
            int ret = ExtensionMethods.ExecuteFirst<int>(this, "exec spCaseCountByFolderID", idKLFolder, statusType);
            return Converter.ToInt(ret);
        }

        #endregion
    }
}
