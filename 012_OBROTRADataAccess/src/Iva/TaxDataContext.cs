/*
 * Maps the tax stored procedures onto a LINQ to SQL DataContext. The three read methods and Delete
 * are bound to their procedures by Function attributes and run through ExecuteMethodCall. The
 * reads return IMultipleResults, which the caller reads as the declared ResultType. Insert and
 * Update instead send a command text plus positional values through ExtensionMethods.ExecCommand.
 */
namespace OBROTRA.DataAccess.Iva
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Reflection;
    using System.Linq.Expressions;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using OBROTRA.Util;
    using OBROTRA.BusinessObjects.Iva;

    public class TaxDataContext : System.Data.Linq.DataContext
    {

        public TaxDataContext(string connectionString) : 
                base(connectionString) 
        { 
        }

		[Function(Name="dbo.spTaxGetAll")]
		[ResultType(typeof(objTax))]
		public IMultipleResults GetAll()
		{
			// ExecuteMethodCall takes the procedure name, parameters and result type from the
			// attributes on the MethodInfo it is given, so GetCurrentMethod must be called from
			// inside the attributed method itself.
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
			return ((IMultipleResults)(result.ReturnValue));
		}

		[Function(Name="dbo.spTaxTypeGetAll")]
		[ResultType(typeof(objTaxType))]
		public IMultipleResults TaxTypeGetAll()
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
			return ((IMultipleResults)(result.ReturnValue));
		}

		[Function(Name="dbo.spTaxRegionGetAll")]
		[ResultType(typeof(objTaxRegion))]
		public IMultipleResults TaxRegionGetAll()
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
			return ((IMultipleResults)(result.ReturnValue));
		}

        #region Others
        public void Insert(objTax tax, int createdByUser)
        {
            ExtensionMethods.ExecCommand(this, "exec spTaxInsert", tax.Sigla, tax.Iva, tax.Descricao, tax.Obs, tax.Incluido,
                                                           tax.IVATipo, tax.IsDefault, tax.IDIVATipo, tax.IDIVARegiao, tax.Activo, createdByUser);
        }

        public void Update(objTax tax, int modifiedByUser)
        {
            // Uses the same value order as Insert, with IvaID added in front to pick the row and
            // the modifying user last.
            ExtensionMethods.ExecCommand(this, "exec spTaxUpdate", tax.IvaID, tax.Sigla, tax.Iva, tax.Descricao, tax.Obs, tax.Incluido,
                                                           tax.IVATipo, tax.IsDefault, tax.IDIVATipo, tax.IDIVARegiao, tax.Activo, modifiedByUser);
        }

		[Function(Name="dbo.spTaxDelete")]
		public int Delete([Parameter(DbType="Int null")] int idTax)
		{
			// The procedure's return value is unboxed straight to int.
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idTax);
			return ((int)(result.ReturnValue));
		}
        #endregion
    }
}
