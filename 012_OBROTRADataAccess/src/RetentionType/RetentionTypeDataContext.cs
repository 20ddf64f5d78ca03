/*
 * Binds the retention-type stored procedures to LINQ to SQL. GetAll and Delete go through Function
 * attributes read by ExecuteMethodCall. Insert and Update send exec command text, with values
 * passed by position through ExtensionMethods.ExecCommand.
 */
using System.Reflection;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using OBROTRA.BusinessObjects.RetentionType;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.RetentionType
{
    public class RetentionTypeDataContext : DataContext
    {
        public RetentionTypeDataContext(string connectionString)
            : base(connectionString)
        {
        }

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.spRetentionTypeGetAll")]
        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(objRetentionType))]
        public IMultipleResults GetAll()
        {
            // No parameters are passed, and the rows are typed as objRetentionType, as ResultType
            // declares.
            IExecuteResult result = this.ExecuteMethodCall(this, 
                ((MethodInfo)(MethodInfo.GetCurrentMethod())));
            return ((IMultipleResults)(result.ReturnValue));
        }


        /// <summary>
        /// Insert tipos de retencao
        /// </summary>
        /// <param name="retentionType"></param>
        /// <param name="createdByUser"></param>
        public void Insert(objRetentionType retentionType, int createdByUser)
        {
            // Nine values in this fixed order, matching spRetentionTypeInsert's parameters by
            // position. TiporetencaoID is left out, and createdByUser comes last.
            ExtensionMethods.ExecCommand(this, "exec spRetentionTypeInsert",
                                 retentionType.Sigla,
                                 retentionType.Descricao,
                                 retentionType.Taxa,
                                 retentionType.Obs,
                                 retentionType.DisplayOrder,
                                 retentionType.IsDefault,
                                 retentionType.IsActive,
                                 retentionType.IDSetup,
                                 createdByUser);
        }


        /// <summary>
        /// Update tipos de retencao
        /// </summary>
        /// <param name="retentionType"></param>
        /// <param name="modifiedByUser"></param>
        public void Update(objRetentionType retentionType, int modifiedByUser)
        {
            // Same fields as Insert, preceded by TiporetencaoID, which selects the row.
            // RetentionTypeDataAccess.Save calls this once for each changed item.
            ExtensionMethods.ExecCommand(this, "exec spRetentionTypeUpdate",
                                 retentionType.TiporetencaoID,
                                 retentionType.Sigla,
                                 retentionType.Descricao,
                                 retentionType.Taxa,
                                 retentionType.Obs,
                                 retentionType.DisplayOrder,
                                 retentionType.IsDefault,
                                 retentionType.IsActive,
                                 retentionType.IDSetup,
                                 modifiedByUser);
        }


        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.spRetentionTypeDelete")]
        public int Delete([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int null")] int idRetentionType)
        {
            // idRetentionType binds to the nullable Int parameter of dbo.spRetentionTypeDelete.
            // ReturnValue is the procedure's integer return value, which RetentionTypeDataAccess
            // discards.
            IExecuteResult result = this.ExecuteMethodCall(this, 
                ((MethodInfo)(MethodInfo.GetCurrentMethod())), idRetentionType);
            return ((int)(result.ReturnValue));
        }

    }
}
