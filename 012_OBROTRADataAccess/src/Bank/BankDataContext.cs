/*
 * Maps bank operations onto stored procedures through LINQ to SQL. GetAll and Delete carry
 * Function attributes, so ExecuteMethodCall reads the procedure name and the parameter mapping
 * from the method passed to it. Insert and Update instead hand an exec command text and a
 * positional value array to ExtensionMethods.ExecCommand. BankDataAccess creates one instance per
 * operation and disposes it afterwards.
 */
namespace OBROTRA.DataAccess.Bank
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Reflection;
    using OBROTRA.BusinessObjects.Bank;
    using OBROTRA.Util;


    /// <summary>
    /// Class BankDataContext
    /// </summary>
    public class BankDataContext : DataContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BankDataContext"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public BankDataContext(string connectionString) : base(connectionString) { }

        /// <summary>
        /// Gets all.
        /// </summary>
        /// <returns>IMultipleResults.</returns>
        [Function(Name = "dbo.spBankGetAll")]
        [ResultType(typeof(objBank))]
        public IMultipleResults GetAll()
        {
            // GetCurrentMethod hands this method's metadata to ExecuteMethodCall, which is where
            // the Function and ResultType attributes above are read. Renaming the procedure means
            // changing the attribute, not this line.
            var result = ExecuteMethodCall(this, (MethodInfo)MethodInfo.GetCurrentMethod());
            // The result set is returned unread, so callers must call GetResult and enumerate it
            // before the context is disposed.
            return (IMultipleResults)result.ReturnValue;
        }

        /// <summary>
        /// Inserts the specified bank.
        /// </summary>
        /// <param name="bank">The bank.</param>
        /// <param name="createdByUser">The created by user.</param>
        public void Insert(objBank bank, int createdByUser)
        {
            // The array is positional: only its place in the list ties each value to a procedure
            // parameter, so it has to follow the procedure's parameter order. BancoID is not sent,
            // and the creating user comes last.
            ExtensionMethods.ExecCommand(this, "exec spBankInsert", new object[]
                                                                {
                                                                    bank.Banco,
                                                                    bank.SiglaBanco,
                                                                    bank.Morada,
                                                                    bank.Localidade,
                                                                    bank.CodPostal,
                                                                    bank.CodPostalLocal,
                                                                    bank.Telefone,
                                                                    bank.Fax,
                                                                    bank.Email,
                                                                    bank.HomePage,
                                                                    bank.Obs,
                                                                    bank.DisplayOrder,
                                                                    bank.IsDefault,
                                                                    bank.IsActive,
                                                                    createdByUser
                                                                });
        }
        
        /// <summary>
        /// Updates the specified bank.
        /// </summary>
        /// <param name="bank">The bank.</param>
        /// <param name="modifiedByUser">The modified by user.</param>
        public void Update(objBank bank, int modifiedByUser)
        {
            // Uses the same order as Insert, with BancoID added first to select the row and the
            // modifying user last.
            ExtensionMethods.ExecCommand(this, "exec spBankUpdate", new object[]
                                                                {
                                                                    bank.BancoID,
                                                                    bank.Banco,
                                                                    bank.SiglaBanco,
                                                                    bank.Morada,
                                                                    bank.Localidade,
                                                                    bank.CodPostal,
                                                                    bank.CodPostalLocal,
                                                                    bank.Telefone,
                                                                    bank.Fax,
                                                                    bank.Email,
                                                                    bank.HomePage,
                                                                    bank.Obs,
                                                                    bank.DisplayOrder,
                                                                    bank.IsDefault,
                                                                    bank.IsActive,
                                                                    modifiedByUser
                                                                });
        }

        /// <summary>
        /// Deletes the specified id bank.
        /// </summary>
        /// <param name="idBank">The id bank.</param>
        /// <returns>System.Int32.</returns>
        [Function(Name = "dbo.spBankDelete")]
        public int Delete([Parameter(DbType = "Int null")] int idBank)
        {
            // idBank is bound through the Int Parameter attribute on the signature; arguments
            // follow the order the method declares them.
            var result = ExecuteMethodCall(this, (MethodInfo)(MethodInfo.GetCurrentMethod()), idBank);
            // ReturnValue carries the procedure's integer return value, which
            // BankDataAccess.Delete and Save discard.
            return ((int)(result.ReturnValue));
        }
    }
}
