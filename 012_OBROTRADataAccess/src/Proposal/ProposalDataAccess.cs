/*
 * Provides static entry points for reading and writing proposals against the database returned by
 * ConnectionManager.DBKSIInstance. Most methods open a ProposalDataContext on that database's
 * connection string, make one call and dispose it, turning any rows into lists first.
 * ProposalRequestGet instead builds an Enterprise Library stored-procedure command and returns a
 * DataSet through helpers inherited from BaseDataAccess. This class keeps no state between calls.
 */
using OBROTRA.BusinessObjects.Proposal;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace OBROTRA.DataAccess.Proposal
{
    public class ProposalDataAccess : BaseDataAccess
    {
        /// <summary>
        /// The _db OBROTRA
        /// </summary>
        private static Database _dbOBROTRA
        {
            get
            {
                // Fetched on every access rather than cached in a field.
                return ConnectionManager.GetInstance().DBKSIInstance();
            }
        }

        /// <summary>
        /// proposta get
        /// </summary>
        /// <param name="idProposal"></param>
        /// <returns></returns>
        public static List<objProposal> ProposalGet(int idProposal)
        {
            using (ProposalDataContext dba = new ProposalDataContext(_dbOBROTRA.ConnectionString))
            {
                var multipleResults = dba.ProposalGet(idProposal);
                // Returns a list even for a single ID; an ID with no matching rows gives an empty
                // list, not null.
                return (multipleResults.GetResult<objProposal>()).ToList();
            }
        }

        /// <summary>
        /// proposta get all
        /// </summary>
        /// <param name="cultureKey"></param>
        /// <returns></returns>
        public static List<objProposal> ProposalGetAll(string cultureKey)
        {
            using (ProposalDataContext dba = new ProposalDataContext(_dbOBROTRA.ConnectionString))
            {
                // cultureKey is passed through unchanged to the NVarChar(500) parameter declared
                // on ProposalDataContext.ProposalGetAll.
                var multipleResults = dba.ProposalGetAll(cultureKey);
                return (multipleResults.GetResult<objProposal>()).ToList();
            }
        }

        /// <summary>
        /// Proposal Request Get
        /// </summary>
        /// <returns></returns>
        public static DataSet ProposalRequestGet(string cultureKey)
        {
            // Read once into a local so that building the command and executing it both use the
            // same Database object.
            Database dba = _dbOBROTRA;
            var dbCommand = dba.GetStoredProcCommand("spProposalOpenRequestGet");

            // The name must match the procedure's @CultureKey parameter. SPAddInParameter comes
            // from BaseDataAccess.
            SPAddInParameter(dba, dbCommand, "@CultureKey", cultureKey);

            return SQLExecuteDataSet(dba, dbCommand);
        }

        /// <summary>
        /// Proposal Count By Opportunity
        /// </summary>
        /// <returns></returns>
        public static int ProposalCountByOpportunity(int idOpportunity)
        {
            using (ProposalDataContext dba = new ProposalDataContext(_dbOBROTRA.ConnectionString))
            {
                // The count comes from ProposalDataContext.ProposalCountByOpportunity, which runs
                // the command text directly and converts the first returned value to int.
                return dba.ProposalCountByOpportunity(idOpportunity);
            }
        }

        /// <summary>
        /// get all status
        /// </summary>
        /// <param name="cultureKey"></param>
        /// <returns></returns>
        public static List<objProposalStatus> ProposalStatusGetAll(string cultureKey)
        {
            using (ProposalDataContext dba = new ProposalDataContext(_dbOBROTRA.ConnectionString))
            {
                // The rows are read as objProposalStatus, the type declared by ResultType on the
                // context method.
                var multipleResults = dba.ProposalStatusGetAll(cultureKey);
                return (multipleResults.GetResult<objProposalStatus>()).ToList();
            }
        }

        /// <summary>
        /// /Method to inser proposal
        /// </summary>
        /// <param name="proposal"></param>
        /// <param name="createdByUser"></param>
        /// <returns></returns>
        public static int ProposalInsert(objProposal proposal, int createdByUser)
        {
            using (ProposalDataContext dba = new ProposalDataContext(_dbOBROTRA.ConnectionString))
            {
                // Passes on the int that ProposalDataContext.ProposalInsert reads as the first
                // value returned by spProposalInsert.
                return dba.ProposalInsert(proposal, createdByUser);
            }
        }

        /// <summary>
        /// /method to update proposal
        /// </summary>
        /// <param name="proposal"></param>
        /// <param name="modifiedByUser"></param>
        public static void ProposalUpdate(objProposal proposal, int modifiedByUser)
        {
            using (ProposalDataContext dba = new ProposalDataContext(_dbOBROTRA.ConnectionString))
            {
                // Runs one exec command; the context picks the row to change by
                // proposal.IDProposal.
                dba.ProposalUpdate(proposal, modifiedByUser);
            }
        }

        /// <summary>
        /// /metodo to delet proposal
        /// </summary>
        /// <param name="idProposal"></param>
        public static void ProposalDelete(int idProposal)
        {
            using (ProposalDataContext dba = new ProposalDataContext(_dbOBROTRA.ConnectionString))
            {
                // The procedure's return value from ProposalDataContext.ProposalDelete is
                // discarded, so only an exception reaches the caller.
                dba.ProposalDelete(idProposal);
            }
        }
        
    }
}
