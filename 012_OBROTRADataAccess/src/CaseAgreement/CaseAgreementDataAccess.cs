/*
 * Reads and writes case agreement records through stored procedures. Each operation comes in a
 * pair: the short overload forwards to the static connection, and the other takes an explicit
 * Database, builds a stored-procedure command, adds input parameters and hands it to a
 * BaseDataAccess helper. Insert and Update map the same objCaseAgreement fields to parameters, and
 * Update also sends the agreement's own ID. Readers come back open, so callers own them and must
 * dispose them to release the connection.
 */
using System.Data;
using OBROTRA.BusinessObjects.CaseAgreement;
using OBROTRA.Util;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace OBROTRA.DataAccess.CaseAgreement
{
    public class CaseAgreementDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Set once, when the class is first used, and shared by every overload that takes no
        /// Database argument.
        /// </summary>
        static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();
      
        /// <summary>
        /// Lists the agreements of one case as a reader that stays open until the caller closes it.
        /// </summary>
        public static IDataReader GetAllByIDKLCase(int idKLCase)
        {
            return GetAllByIDKLCase(_dbOBROTRA, idKLCase);
        }
        public static IDataReader GetAllByIDKLCase(Database db, int idKLCase)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKLCaseAgreementGetAllByIDKLCase");
            SPAddInParameter(db, cmd, "IDKLCase", idKLCase);

            return SQLExecuteReader(db, cmd);
        }

        public static int Insert(objCaseAgreement objCaseAgreement, int idUser)
        {
            return Insert(_dbOBROTRA, objCaseAgreement, idUser);
        }
        public static int Insert(Database db, objCaseAgreement objCaseAgreement, int idUser)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKLCaseAgreementInsert");
            SPAddInParameter(db, cmd, "@IDKLCase", objCaseAgreement.IDKLCase);
            SPAddInParameter(db, cmd, "@IDEntityNegotiator", objCaseAgreement.IDEntityNegotiator);
            SPAddInParameter(db, cmd, "@IDEntityVersus", objCaseAgreement.IDEntityVersus);
            SPAddInParameter(db, cmd, "@Denomination", objCaseAgreement.Denomination);
            SPAddInParameter(db, cmd, "@IDKLCaseAgreementSituation", objCaseAgreement.IDKLCaseAgreementSituation);
            SPAddInParameter(db, cmd, "@MinimumAmount", objCaseAgreement.MinimumAmount);
            SPAddInParameter(db, cmd, "@MaximumAmount", objCaseAgreement.MaximumAmount);
            SPAddInParameter(db, cmd, "@Amount", objCaseAgreement.Amount);
            SPAddInParameter(db, cmd, "@LastRevisionDate", objCaseAgreement.LastRevisionDate);
            SPAddInParameter(db, cmd, "@NextRevisionDate", objCaseAgreement.NextRevisionDate);
            SPAddInParameter(db, cmd, "@Notes", objCaseAgreement.Notes);
            // In both Insert and Update the acting user is added last and comes from a separate
            // argument, not from the business object.
            SPAddInParameter(db, cmd, "@IDUser", idUser);
            return SQLExecuteScalar(db, cmd);
        }

        public static void Update(objCaseAgreement objCaseAgreement, int idUser)
        {
            Update(_dbOBROTRA, objCaseAgreement, idUser);
        }
        public static void Update(Database db, objCaseAgreement objCaseAgreement, int idUser)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKLCaseAgreementUpdate"); ;
            SPAddInParameter(db, cmd, "@IDKLCaseAgreement", objCaseAgreement.IDKLCaseAgreement);
            SPAddInParameter(db, cmd, "@IDKLCase", objCaseAgreement.IDKLCase);
            SPAddInParameter(db, cmd, "@IDEntityNegotiator", objCaseAgreement.IDEntityNegotiator);
            SPAddInParameter(db, cmd, "@IDEntityVersus", objCaseAgreement.IDEntityVersus);
            SPAddInParameter(db, cmd, "@Denomination", objCaseAgreement.Denomination);
            SPAddInParameter(db, cmd, "@IDKLCaseAgreementSituation", objCaseAgreement.IDKLCaseAgreementSituation);
            SPAddInParameter(db, cmd, "@MinimumAmount", objCaseAgreement.MinimumAmount);
            SPAddInParameter(db, cmd, "@MaximumAmount", objCaseAgreement.MaximumAmount);
            SPAddInParameter(db, cmd, "@Amount", objCaseAgreement.Amount);
            SPAddInParameter(db, cmd, "@LastRevisionDate", objCaseAgreement.LastRevisionDate);
            SPAddInParameter(db, cmd, "@NextRevisionDate", objCaseAgreement.NextRevisionDate);
            SPAddInParameter(db, cmd, "@Notes", objCaseAgreement.Notes);
            SPAddInParameter(db, cmd, "@IDUser", idUser);
            SQLExecuteNonQuery(db, cmd);          
        }

        public static IDataReader GetAllHistoricByIDKLCaseAgreement(int idKLCaseAgreement)
        {
            return GetAllHistoricByIDKLCaseAgreement(_dbOBROTRA, idKLCaseAgreement);
        }
        /// <summary>
        /// Returns the history rows kept for one agreement as an open reader.
        /// </summary>
        public static IDataReader GetAllHistoricByIDKLCaseAgreement(Database db, int idKLCaseAgreement)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKLCaseAgreementGetAllHistByIDKLCaseAgreement");
            SPAddInParameter(db, cmd, "@IDKLCaseAgreement", idKLCaseAgreement);

            return SQLExecuteReader(db, cmd);
        }

        public static IDataReader GetPaymentByIDKLCaseAgreement(int idKLCaseAgreement, int idKLCase)
        {
            return GetPaymentByIDKLCaseAgreement(_dbOBROTRA, idKLCaseAgreement, idKLCase);
        }
        /// <summary>
        /// Payment data is looked up by both the agreement and its case, passed as two separate
        /// parameters in that order.
        /// </summary>
        public static IDataReader GetPaymentByIDKLCaseAgreement(Database db, int idKLCaseAgreement, int idKLCase)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKLCaseAgreementPaymentGetByIDKLCaseAgreement"); ;
            SPAddInParameter(db, cmd, "@IDKLCaseAgreement", idKLCaseAgreement);
            SPAddInParameter(db, cmd, "@IDKLCase", idKLCase);
            return SQLExecuteReader(db, cmd);
        }

        public static void DeleteByInClauseRange(string inClauseCaseAgreementIDs)
        {
            DeleteByInClauseRange(_dbOBROTRA, inClauseCaseAgreementIDs);
        }
        /// <summary>
        /// The whole set of agreement IDs travels as one string parameter. The procedure defines
        /// its format, and this code does not check it.
        /// </summary>
        public static void DeleteByInClauseRange(Database db, string inClauseCaseAgreementIDs)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKLCaseAgreementDeleteByInClauseRange");
            SPAddInParameter(db, cmd, "@InClauseRangeCaseAgreementIDs", inClauseCaseAgreementIDs);
            SQLExecuteNonQuery(db, cmd);
        }
    }
}
