/*
 * Maps a folder's cap fee settings to stored procedures through a LINQ to SQL DataContext. The
 * read and the delete are attribute-mapped functions run with ExecuteMethodCall. Insert and update
 * send the settings' fields by position through ExtensionMethods.ExecCommand, with the acting user
 * last.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Reflection;


using OBROTRA.Util;
using OBROTRA.BusinessObjects.Folder;
namespace OBROTRA.DataAccess.Folder
{
    public class FolderDataContext : DataContext
    {

        public FolderDataContext(string connectionString)
            : base(connectionString)
        { }


        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.spFolderFinanceCapFeeGet")]
        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(OBROTRA.BusinessObjects.Folder.objKLFolderFinanceCapFee))]
        public IMultipleResults FolderFinanceCapFeeGet([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int null")] int idKLFolder)
        {
            // Rows come back as objKLFolderFinanceCapFee and must be read with GetResult before
            // this context is disposed.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idKLFolder);
            return ((IMultipleResults)(result.ReturnValue));
        }

        public void FolderFinanceCapFeeInsert(objKLFolderFinanceCapFee folderFinanceCapFee, int createdByUser)
        {
            // IDKLFolder ties the settings to their folder; the date range and the two after-limit
            // flags follow in a fixed order.
            ExtensionMethods.ExecCommand(this, "exec spFolderFinanceCapFeeInsert", folderFinanceCapFee.IDKLFolder, folderFinanceCapFee.DateStart,
                folderFinanceCapFee.DateEnd, folderFinanceCapFee.InvoiceTaskAfterReachLimit, folderFinanceCapFee.BillFeeAfterReachLimit, createdByUser);
        }

        public void FolderFinanceCapFeeUpdate(objKLFolderFinanceCapFee folderFinanceCapFee, int modifiedByUser)
        {
            // Leads with IDKLFolderFinanceCapFee to pick the row, then repeats the insert's field
            // order.
            ExtensionMethods.ExecCommand(this, "exec spFolderFinanceCapFeeUpdate", folderFinanceCapFee.IDKLFolderFinanceCapFee, folderFinanceCapFee.IDKLFolder, folderFinanceCapFee.DateStart,
                folderFinanceCapFee.DateEnd, folderFinanceCapFee.InvoiceTaskAfterReachLimit, folderFinanceCapFee.BillFeeAfterReachLimit, modifiedByUser);
        }

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.spFolderFinanceCapFeeDelete")]
        public int FolderFinanceCapFeeDelete([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int null")] int idKLFolderFinanceCapFee)
        {
            // The int cast reads the procedure's return value for the given settings ID.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idKLFolderFinanceCapFee);
            return ((int)(result.ReturnValue));
        }
    }
}
