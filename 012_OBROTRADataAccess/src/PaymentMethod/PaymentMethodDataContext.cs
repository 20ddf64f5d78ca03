/*
 * Maps payment-method stored procedures onto LINQ to SQL calls for one connection string. GetAll
 * and Delete are bound through Function attributes, which ExecuteMethodCall reads from the calling
 * method. Insert and Update instead send exec command text through ExtensionMethods.ExecCommand,
 * with the values passed by position.
 */
using System.Reflection;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using OBROTRA.BusinessObjects.PaymentMethod;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.PaymentMethod
{
    public class PaymentMethodDataContext : DataContext
    {
        public PaymentMethodDataContext(string connectionString)
            : base(connectionString)
        {
        }

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.spPaymentMethodGetAll")]
        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(objPaymentMethod))]
        public IMultipleResults GetAll()
        {
            // MethodInfo.GetCurrentMethod hands LINQ to SQL this method, whose attributes name
            // dbo.spPaymentMethodGetAll and declare objPaymentMethod as the row type. Callers read
            // the rows with GetResult<objPaymentMethod>().
            IExecuteResult result = this.ExecuteMethodCall(this,
                    ((MethodInfo)(MethodInfo.GetCurrentMethod())));
            return ((IMultipleResults)(result.ReturnValue));
        }


        /// <summary>
        /// Insert formas de pagamento
        /// </summary>
        /// <param name="vatExemptionReason"></param>
        /// <param name="createdByUser"></param>
        public void Insert(objPaymentMethod vatExemptionReason, int createdByUser)
        {
            // The values carry no parameter names, so their order must stay in step with
            // spPaymentMethodInsert's parameter list. No ID is sent, and createdByUser comes last.
            ExtensionMethods.ExecCommand(this, "exec spPaymentMethodInsert",
                                 vatExemptionReason.FormaPagamento,
                                 vatExemptionReason.Utilizada,
                                 vatExemptionReason.Tempo,
                                 vatExemptionReason.PeriodoID,
                                 vatExemptionReason.Obs,
                                 vatExemptionReason.UtilizadorID,
                                 vatExemptionReason.Manual,
                                 vatExemptionReason.DisplayOrder,
                                 vatExemptionReason.IsDefault,
                                 createdByUser);
        }


        /// <summary>
        /// Update formas de pagamento
        /// </summary>
        /// <param name="vatExemptionReason"></param>
        /// <param name="modifiedByUser"></param>
        public void Update(objPaymentMethod vatExemptionReason, int modifiedByUser)
        {
            // Same order as Insert, but led by FormaPagamentoID, which picks the row to change,
            // and ending with modifiedByUser.
            ExtensionMethods.ExecCommand(this, "exec spPaymentMethodUpdate",
                                 vatExemptionReason.FormaPagamentoID,
                                 vatExemptionReason.FormaPagamento,
                                 vatExemptionReason.Utilizada,
                                 vatExemptionReason.Tempo,
                                 vatExemptionReason.PeriodoID,
                                 vatExemptionReason.Obs,
                                 vatExemptionReason.UtilizadorID,
                                 vatExemptionReason.Manual,
                                 vatExemptionReason.DisplayOrder,
                                 vatExemptionReason.IsDefault,
                                 modifiedByUser);
        }


        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.spPaymentMethodDelete")]
        public int Delete([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int null")] int idVATExemptionReason)
        {
            // The int binds to the nullable Int parameter of dbo.spPaymentMethodDelete.
            // ReturnValue carries the procedure's integer return value.
            IExecuteResult result = this.ExecuteMethodCall(this, 
                ((MethodInfo)(MethodInfo.GetCurrentMethod())), 
                idVATExemptionReason);
            return ((int)(result.ReturnValue));
        }

    }
}
