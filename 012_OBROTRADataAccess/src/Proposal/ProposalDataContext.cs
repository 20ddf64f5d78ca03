/*
 * Maps proposal stored procedures onto LINQ to SQL calls for one connection string. The read
 * methods and ProposalDelete are bound through Function attributes that ExecuteMethodCall reads
 * from the calling method, with ResultType naming objProposal or objProposalStatus as the row
 * type. ProposalCountByOpportunity, ProposalInsert and ProposalUpdate instead send exec command
 * text through ExtensionMethods, passing values by position. The first two of these read back a
 * single value and convert it with Converter.ToInt.
 */
using System.Reflection;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using OBROTRA.BusinessObjects.Proposal;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Proposal
{
    public class ProposalDataContext : DataContext
    {
        public ProposalDataContext(string connectionString)
            : base(connectionString)
        {
        }

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.spProposalGet")]
        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(objProposal))]
        public IMultipleResults ProposalGet([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int null")] int idProposal)
        {
            // idProposal binds to the nullable Int parameter of dbo.spProposalGet. The rows are
            // read later through GetResult<objProposal>().
            IExecuteResult result = this.ExecuteMethodCall(this, 
                ((MethodInfo)(MethodInfo.GetCurrentMethod())), 
                idProposal);
            return (IMultipleResults)(result.ReturnValue);
        }

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.spProposalGetAll")]
        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(objProposal))]
        public IMultipleResults ProposalGetAll([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(500)")] string cultureKey)
        {
            // cultureKey is declared as NVarChar(500), so the culture key is bound with that
            // length rather than the nullable NvarChar used by the product lookups.
            IExecuteResult result = this.ExecuteMethodCall(this, 
                ((MethodInfo)(MethodInfo.GetCurrentMethod())), cultureKey);
            return (IMultipleResults)(result.ReturnValue);
        }

        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.spProposalStatusGetAll")]
        [global::System.Data.Linq.Mapping.ResultTypeAttribute(typeof(objProposalStatus))]
        public IMultipleResults ProposalStatusGetAll([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(500)")] string cultureKey)
        {
            // Same shape as ProposalGetAll, but the declared result type is objProposalStatus, and
            // callers must use that type with GetResult.
            IExecuteResult result = this.ExecuteMethodCall(this, 
                ((MethodInfo)(MethodInfo.GetCurrentMethod())), cultureKey);
            return (IMultipleResults)(result.ReturnValue);
        }

        /// <summary>
        /// Proposal Count By Opportunity
        /// </summary>
        /// <param name="idOpportunity"></param>
        /// <returns></returns>
        public int ProposalCountByOpportunity([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int null")] int idOpportunity)
        {
            // Runs the exec text with idOpportunity as its only value and takes the first value
            // returned, typed as int.
            var result = ExtensionMethods.ExecuteFirst<int>(this, "exec spProposalCountByOpportunity", idOpportunity);
            // Converter.ToInt turns that first value into the count handed back to
            // ProposalDataAccess.
            return Converter.ToInt(result);
        }

        /// <summary>
        /// /metodo to inserir proposal
        /// </summary>
        /// <param name="proposal"></param>
        /// <param name="createdByUser"></param>
        /// <returns></returns>
        public int ProposalInsert(objProposal proposal, int createdByUser)
        {
            // No names accompany these values, so this order must match spProposalInsert's
            // parameter list. IDProposal is not sent, and createdByUser comes last.
            var result = ExtensionMethods.ExecuteFirst<int>(this, "exec spProposalInsert",
                                                            proposal.IDOpportunity,
                                                            proposal.IDProposalStatus,
                                                            proposal.IDFileCalculator,
                                                            proposal.IDFileTemplate,
                                                            proposal.Reference,
                                                            proposal.DateProposal,
                                                            proposal.DateAdjudication,
                                                            proposal.ValueProposal,
                                                            proposal.SendByMail,
                                                            createdByUser);

            // The first int the procedure returns becomes the result of
            // ProposalDataAccess.ProposalInsert.
            return Converter.ToInt(result);
        }

        /// <summary>
        /// /metodo to update proposal
        /// </summary>
        /// <param name="proposal"></param>
        /// <param name="modifiedByUser"></param>
        public void ProposalUpdate(objProposal proposal, int modifiedByUser)
        {
            // Same order as ProposalInsert, with IDProposal in front to pick the row and
            // modifiedByUser last. Nothing is read back.
            ExtensionMethods.ExecCommand(this, "exec spProposalUpdate", 
                                                            proposal.IDProposal,
                                                            proposal.IDOpportunity,
                                                            proposal.IDProposalStatus,
                                                            proposal.IDFileCalculator,
                                                            proposal.IDFileTemplate,
                                                            proposal.Reference,
                                                            proposal.DateProposal,
                                                            proposal.DateAdjudication,
                                                            proposal.ValueProposal,
                                                            proposal.SendByMail,
                                                            modifiedByUser);
        }

        /// <summary>
        /// Mtodo to delete proposal
        /// </summary>
        /// <param name="idProposal"></param>
        /// <returns></returns>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.spProposalDelete")]
        public int ProposalDelete([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int null")] int idProposal)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, 
                ((MethodInfo)(MethodInfo.GetCurrentMethod())), 
                idProposal);
            // ReturnValue is the procedure's integer return value;
            // ProposalDataAccess.ProposalDelete ignores it.
            return ((int)(result.ReturnValue));
        }
    }
}
