/*
 * Wraps stored procedures for VAT exemption reason rows in a LINQ to SQL context built from a
 * connection string. Reads and deletes are mapped procedures, called through the attributes on
 * their own methods. Inserts and updates pass the object's fields and a user id to a shared
 * command helper.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Reflection;

namespace OBROTRA.DataAccess.VATExemptionReason
{
    public class VATExemptionReasonDataContext : DataContext
    {
        public VATExemptionReasonDataContext(string connectionString)
            : base(connectionString)
        {
        }

        [Function(Name = "dbo.spVATExemptionReasonGetAll")]
        [ResultType(typeof(OBROTRA.BusinessObjects.VATExemptionReason.objVATExemptionReason))]
        public IMultipleResults GetAll()
        {
            // ExecuteMethodCall reads the Function and ResultType attributes from the MethodInfo
            // of the running method. Renaming or removing those attributes changes which procedure
            // runs or how rows are materialised.
            IExecuteResult results = this.ExecuteMethodCall(this, (MethodInfo)MethodInfo.GetCurrentMethod());
            return ((IMultipleResults)(results.ReturnValue));
        }

        public void Insert(OBROTRA.BusinessObjects.VATExemptionReason.objVATExemptionReason vatExemptionReason, int createdByUser)
        {
            // The command text is followed by the reason text, order, code, norms, the PT
            // availability flag and the creating user, in that sequence.
            OBROTRA.Util.ExtensionMethods.ExecCommand(this, "exec spVATExemptionReasonInsert", vatExemptionReason.MotivoIsencao
                                                                                 , vatExemptionReason.Ordem
                                                                                 , vatExemptionReason.Codigo
                                                                                 , vatExemptionReason.Normas
                                                                                 , vatExemptionReason.DisponivelPT
                                                                                 , createdByUser);
        }

        public void Update(OBROTRA.BusinessObjects.VATExemptionReason.objVATExemptionReason vatExemptionReason, int modifiedByUser)
        {
            // The same fields as Insert, but led by IDMotivoIsencao so the row can be identified,
            // and ending with the modifying user.
            OBROTRA.Util.ExtensionMethods.ExecCommand(this, "exec spVATExemptionReasonUpdate", vatExemptionReason.IDMotivoIsencao
                                                                                 , vatExemptionReason.MotivoIsencao
                                                                                 , vatExemptionReason.Ordem
                                                                                 , vatExemptionReason.Codigo
                                                                                 , vatExemptionReason.Normas
                                                                                 , vatExemptionReason.DisponivelPT
                                                                                 , modifiedByUser);
        }


        [Function(Name = "dbo.spVATExemptionReasonDelete")]
        public int Delete([Parameter(DbType = "Int null")] int idVATExemptionReason)
        {
            IExecuteResult results = this.ExecuteMethodCall(this, (MethodInfo)MethodInfo.GetCurrentMethod(), idVATExemptionReason);
            // The procedure's return value comes back boxed, so it is cast to int for the caller.
            return ((int)(results.ReturnValue));
        }

    }
}
