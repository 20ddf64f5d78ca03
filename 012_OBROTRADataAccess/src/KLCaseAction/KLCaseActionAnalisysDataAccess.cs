/*
 * Reads, inserts and updates case action analyses and reads their history, all through stored
 * procedures. Each operation has an overload that uses the Database resolved once at class load
 * and one that accepts any Database. The single-analysis lookup returns an IDataReader the caller
 * must dispose, while the two history reads load DataSets. Insert and update take the same eleven
 * values; the update adds the analysis key, and the insert returns an int scalar. None of these
 * calls take a transaction.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using OBROTRA.Util;
using System.Data.SqlClient;

namespace OBROTRA.DataAccess.KLCaseAction
{
    public class KLCaseActionAnalisysDataAccess : BaseDataAccess
    {
        #region Propriedades

        /// <summary>
        /// Instância do banco
        /// </summary>       
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        #endregion

        #region GetKLCaseActionAnalisysByID

        /// <summary>
        /// GetKLCaseActionAnalisysByID
        /// </summary>
        /// <param name="idKLCaseActionAnalisys"></param>
        /// <param name="idKLCase"></param>
        public static IDataReader GetKLCaseActionAnalisysByID(int idKLCaseActionAnalisys, int idKLCase)
        {
            // Forwards both ids with the cached database.
            return GetKLCaseActionAnalisysByID(_dbOBROTRA, idKLCaseActionAnalisys, idKLCase);
        }

        /// <summary>
        /// GetKLCaseActionAnalisysByID
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idKLCaseActionAnalisys"></param>
        /// <param name="idKLCase"></param>
        public static IDataReader GetKLCaseActionAnalisysByID(Database db, int idKLCaseActionAnalisys, int idKLCase)
        {
            // Both the analysis id and its case id are sent, so the procedure receives the pair
            // rather than the analysis id alone.
            DbCommand cmd = db.GetStoredProcCommand("spKLCaseActionAnalisysGetByID");
            SPAddInParameter(db, cmd, "@IDKLCaseActionAnalisys", idKLCaseActionAnalisys);
            SPAddInParameter(db, cmd, "@IDKLCase", idKLCase);

            // The reader stays with the caller, who reads and disposes it.
            return SQLExecuteReader(db, cmd);
        }

        #endregion GetKLCaseActionAnalisysByID

        #region UpdateKLCaseActionAnalisys

        /// <summary>
        /// UpdateKLCaseActionAnalisys
        /// </summary>
        /// <param name="IDKLCaseActionAnalisys"></param>
        /// <param name="IDEntityVersusPosition"></param>
        /// <param name="IDKLCaseAgreementFeasibility"></param>
        /// <param name="ExternalComment"></param>
        /// <param name="ProbableMaxLoss"></param>
        /// <param name="ActionReason"></param>
        /// <param name="DefenseReason"></param>
        /// <param name="CriticalQuestions"></param>
        /// <param name="ProposedAction"></param>
        public static void UpdateKLCaseActionAnalisys(int IDKLCaseActionAnalisys, int IDEntityVersusPosition, int IDKLCaseAgreementFeasibility, string ExternalComment, decimal ProbableMaxLoss, string ActionReason, string DefenseReason, string CriticalQuestions, string ProposedAction, int idUser, string riskValueChangeReason, bool riskValueChange)
        {
            // Forwards all twelve values unchanged to the overload below with the cached database.
            UpdateKLCaseActionAnalisys(_dbOBROTRA, IDKLCaseActionAnalisys, IDEntityVersusPosition, IDKLCaseAgreementFeasibility, ExternalComment, ProbableMaxLoss, ActionReason, DefenseReason, CriticalQuestions, ProposedAction, idUser, riskValueChangeReason, riskValueChange);
        }

        /// <summary>
        /// UpdateKLCaseActionAnalisys
        /// </summary>
        /// <param name="db"></param>
        /// <param name="IDKLCaseActionAnalisys"></param>
        /// <param name="IDEntityVersusPosition"></param>
        /// <param name="IDKLCaseAgreementFeasibility"></param>
        /// <param name="ExternalComment"></param>
        /// <param name="ProbableMaxLoss"></param>
        /// <param name="ActionReason"></param>
        /// <param name="DefenseReason"></param>
        /// <param name="CriticalQuestions"></param>
        /// <param name="ProposedAction"></param>
        public static void UpdateKLCaseActionAnalisys(Database db, int IDKLCaseActionAnalisys, int IDEntityVersusPosition, int IDKLCaseAgreementFeasibility, string ExternalComment, decimal ProbableMaxLoss, string ActionReason, string DefenseReason, string CriticalQuestions, string ProposedAction, int idUser, string riskValueChangeReason, bool riskValueChange)
        {
            // Sends the analysis key plus the same eleven values the insert takes, including the
            // acting user and the risk-value change flag with its reason.
            DbCommand cmd = db.GetStoredProcCommand("spKLCaseActionAnalisysUpdateByID");

            SPAddInParameter(db, cmd, "@IDKLCaseActionAnalisys", IDKLCaseActionAnalisys);
            SPAddInParameter(db, cmd, "@IDEntityVersusPosition", IDEntityVersusPosition);
            SPAddInParameter(db, cmd, "@IDKLCaseAgreementFeasibility", IDKLCaseAgreementFeasibility);
            SPAddInParameter(db, cmd, "@ExternalComment", ExternalComment);
            SPAddInParameter(db, cmd, "@ProbableMaxLoss", ProbableMaxLoss);
            SPAddInParameter(db, cmd, "@ActionReason", ActionReason);
            SPAddInParameter(db, cmd, "@DefenseReason", DefenseReason);
            SPAddInParameter(db, cmd, "@CriticalQuestions", CriticalQuestions);
            SPAddInParameter(db, cmd, "@ProposedAction", ProposedAction);
            SPAddInParameter(db, cmd, "@IDUser", idUser);
            SPAddInParameter(db, cmd, "@RiskValueChangeReason", riskValueChangeReason);
            // The flag and its reason are sent separately, so the reason goes as given whether the
            // flag is true or false.
            SPAddInParameter(db, cmd, "@RiskValueChange", riskValueChange);

            // Runs without a transaction; a failure in the procedure surfaces as an exception from
            // SQLExecuteNonQuery.
            SQLExecuteNonQuery(db, cmd);
        }

        #endregion

        #region InsertKLCaseActionAnalisys

        /// <summary>
        /// InsertKLCaseActionAnalisys
        /// </summary>
        /// <param name="IDEntityVersusPosition"></param>
        /// <param name="IDKLCaseAgreementFeasibility"></param>
        /// <param name="ExternalComment"></param>
        /// <param name="ProbableMaxLoss"></param>
        /// <param name="ActionReason"></param>
        /// <param name="DefenseReason"></param>
        /// <param name="CriticalQuestions"></param>
        /// <param name="ProposedAction"></param>
        /// <returns></returns>
        public static int InsertKLCaseActionAnalisys(int IDEntityVersusPosition, int IDKLCaseAgreementFeasibility, string ExternalComment, decimal ProbableMaxLoss, string ActionReason, string DefenseReason, string CriticalQuestions, string ProposedAction, int idUser, string riskValueChangeReason, bool riskValueChange)
        {
            // Forwards the eleven values with the cached database.
            return InsertKLCaseActionAnalisys(_dbOBROTRA, IDEntityVersusPosition, IDKLCaseAgreementFeasibility, ExternalComment, ProbableMaxLoss, ActionReason, DefenseReason, CriticalQuestions, ProposedAction, idUser, riskValueChangeReason, riskValueChange);
        }

        /// <summary>
        /// InsertKLCaseActionAnalisys
        /// </summary>
        /// <param name="db"></param>
        /// <param name="IDEntityVersusPosition"></param>
        /// <param name="IDKLCaseAgreementFeasibility"></param>
        /// <param name="ExternalComment"></param>
        /// <param name="ProbableMaxLoss"></param>
        /// <param name="ActionReason"></param>
        /// <param name="DefenseReason"></param>
        /// <param name="CriticalQuestions"></param>
        /// <param name="ProposedAction"></param>
        /// <returns></returns>
        public static int InsertKLCaseActionAnalisys(Database db, int IDEntityVersusPosition, int IDKLCaseAgreementFeasibility, string ExternalComment, decimal ProbableMaxLoss, string ActionReason, string DefenseReason, string CriticalQuestions, string ProposedAction, int idUser, string riskValueChangeReason, bool riskValueChange)
        {
            // No analysis id is sent, so any key for the new row comes from the database side.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLCaseActionAnalisysInsert");

            SPAddInParameter(db, dbCommand, "@IDEntityVersusPosition", IDEntityVersusPosition);
            SPAddInParameter(db, dbCommand, "@IDKLCaseAgreementFeasibility", IDKLCaseAgreementFeasibility);
            SPAddInParameter(db, dbCommand, "@ExternalComment", ExternalComment);
            SPAddInParameter(db, dbCommand, "@ProbableMaxLoss", ProbableMaxLoss);
            SPAddInParameter(db, dbCommand, "@ActionReason", ActionReason);
            SPAddInParameter(db, dbCommand, "@DefenseReason", DefenseReason);
            SPAddInParameter(db, dbCommand, "@CriticalQuestions", CriticalQuestions);
            SPAddInParameter(db, dbCommand, "@ProposedAction", ProposedAction);
            SPAddInParameter(db, dbCommand, "@IDUser", idUser);
            SPAddInParameter(db, dbCommand, "@RiskValueChangeReason", riskValueChangeReason);
            SPAddInParameter(db, dbCommand, "@RiskValueChange", riskValueChange);

            // Returns the int that SQLExecuteScalar extracts from the procedure's result.
            return SQLExecuteScalar(db, dbCommand);
        }

        #endregion


        #region GetHistoricByID

        public static DataSet GetHistoricByID(int idklCaseActionAnalisys)
        {
            // Uses the Database resolved once at class load.
            return GetHistoricByID(_dbOBROTRA, idklCaseActionAnalisys);
        }


        /// <summary>
        /// GetHistoricByID
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idklCaseActionAnalisys"></param>
        public static DataSet GetHistoricByID(Database db, int idklCaseActionAnalisys)
        {

            // GetHist sends the same @IDKLCaseActionAnalisys value to
            // spKLCaseActionAnalisysHistGet, so the two history reads differ only in which
            // procedure runs.
            DbCommand cmd = db.GetStoredProcCommand("spKLCaseActionAnalisysHistGetByID");
            SPAddInParameter(db, cmd, "@IDKLCaseActionAnalisys", idklCaseActionAnalisys);

            // The DataSet is fully loaded, so unlike the single-analysis lookup there is no open
            // reader to close.
            return SQLExecuteDataSet(db, cmd);
        }

        public static DataSet GetHist(int idklCaseActionAnalisys)
        {
            // Uses the Database resolved once at class load.
            return GetHist(_dbOBROTRA, idklCaseActionAnalisys);
        }


        /// <summary>
        /// GetHist
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idklCaseActionAnalisys"></param>
        public static DataSet GetHist(Database db, int idklCaseActionAnalisys)
        {

            // Loads the result of spKLCaseActionAnalisysHistGet for the given analysis id.
            DbCommand cmd = db.GetStoredProcCommand("spKLCaseActionAnalisysHistGet");
            SPAddInParameter(db, cmd, "@IDKLCaseActionAnalisys", idklCaseActionAnalisys);

            return SQLExecuteDataSet(db, cmd);
        }

        #endregion

    }
}
