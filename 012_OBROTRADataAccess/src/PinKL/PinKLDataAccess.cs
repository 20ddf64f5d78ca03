/*
 * Handles the licensing data calls: PIN and PUK records, PIN2 opening attempts and the
 * deactivation date kept on the puk table, plus two reads against the application database. Each
 * method builds a single command, either a named stored procedure or an inline SQL batch. It binds
 * its arguments through the inherited SPAddInParameter helper or AddInParameter and runs the
 * command once through the base execution helpers. No state is kept between calls apart from the
 * three static database handles, so the methods can be called in any order.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SqlClient;
using System.Transactions;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.DataAccess;

namespace OBROTRA.DataAccess.PinKL
{
    public class PinKLDataAccess : BaseDataAccess
    {
        /// <summary>
        /// These handles are resolved once, when the type is first used, and every call shares
        /// them. If ConnectionManager throws here, any later access to the class fails with a
        /// TypeInitializationException.
        /// </summary>
        private static Database _dbMaster = ConnectionManager.GetInstance().DBDefaultInstance();
        /// <summary>
        /// _dbKGMaster runs all the licensing procedures and the inline batches on Pin, Empresas
        /// and puk. _dbOBROTRA reads the application tables kl_honorario, kl_despesa, kl_tarefa and
        /// UserSession.
        /// </summary>
        private static Database _dbKGMaster = ConnectionManager.GetInstance().GetDatabase(EnumConnection.KG_ENCRYPTION);
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().GetDatabase(EnumConnection.KSIAPI);

        public static IDataReader GetAllPins(int empresaID)
        {
            // Filters by company through idEmpresa. The overload with no parameters calls
            // spLicGetAllPins instead, with no filter.
            DbCommand dbCommand = _dbKGMaster.GetStoredProcCommand("spLicGetCompanyPins");

            SPAddInParameter(_dbKGMaster, dbCommand, "idEmpresa", empresaID);

            return SQLExecuteReader(_dbKGMaster, dbCommand);
        }

        public static IDataReader GetAllPins()
        {
            DbCommand dbCommand = _dbKGMaster.GetStoredProcCommand("spLicGetAllPins");

            return SQLExecuteReader(_dbKGMaster, dbCommand);
        }

        public static bool IsValidDateWithRecords()
        {
            DbCommand dbCommand;

            //selecciona a maior data de criaçao entre o honorario, despesa e tarefa
            StringBuilder sb = new StringBuilder();
            // #tmpTable is local to this connection's session and is created in the same batch, so
            // the three inserts and the final MAX all see it. Each insert adds at most one row,
            // the newest CreateDate of its table.
            sb.AppendLine("CREATE TABLE #tmpTable (CreateDate datetime)");
            sb.AppendLine("INSERT INTO #tmpTable");
            sb.AppendLine("SELECT TOP 1 CreateDate");
            sb.AppendLine("FROM kl_honorario");
            sb.AppendLine("ORDER BY CreateDate DESC");

            sb.AppendLine("INSERT INTO #tmpTable");
            sb.AppendLine("SELECT TOP 1 CreateDate");
            sb.AppendLine("FROM kl_despesa");
            sb.AppendLine("ORDER BY CreateDate DESC");

            sb.AppendLine("INSERT INTO #tmpTable");
            sb.AppendLine("SELECT TOP 1 CreateDate");
            sb.AppendLine("FROM kl_tarefa");
            sb.AppendLine("ORDER BY CreateDate DESC");

            sb.AppendLine("SELECT MAX(CreateDate) as CreateDate");
            sb.AppendLine("FROM #tmpTable");

            dbCommand = _dbOBROTRA.GetSqlStringCommand(sb.ToString());

            string formatCreateDate = SQLExecuteString(_dbOBROTRA, dbCommand);

            DateTime dateCritica;

            // TryParse uses the current culture, and any string it rejects, such as an empty one,
            // leads to false. Example: if the newest honorario is from yesterday, despesa from an
            // hour ago and tarefa from last week, MAX is the one from an hour ago. That is earlier
            // than DateTime.Now, so the method returns true; a CreateDate in the future gives
            // false.
            if (DateTime.TryParse(formatCreateDate, out dateCritica))
            {
                if (dateCritica < DateTime.Now)
                {
                    return true;
                }
            }

            return false;
        }

        public static bool AddNewPinToDataBase(string pinEnc, string pin2, string puk, string startDateEnc, string endDateEnc, string runsLeftEnc, bool activated, string companyName, string vatNumber, string code)
        {
            // All ten values go to spLicKeyInfoInsert in one call. Any exception while building or
            // running the command is logged with its message and becomes false, so the caller
            // learns only success or failure.
            try
            {
                DbCommand dbCommand;
                dbCommand = _dbKGMaster.GetStoredProcCommand("spLicKeyInfoInsert");
                SPAddInParameter(_dbKGMaster, dbCommand, "@Pin1", pinEnc);
                SPAddInParameter(_dbKGMaster, dbCommand, "@Pin2", pin2);

                SPAddInParameter(_dbKGMaster, dbCommand, "@Puk", puk);

                SPAddInParameter(_dbKGMaster, dbCommand, "@StartDate", startDateEnc);
                SPAddInParameter(_dbKGMaster, dbCommand, "@RunsLeft", runsLeftEnc);
                SPAddInParameter(_dbKGMaster, dbCommand, "@EndDate", endDateEnc);
                SPAddInParameter(_dbKGMaster, dbCommand, "@Activated", activated);
                SPAddInParameter(_dbKGMaster, dbCommand, "@CompanyName", companyName);
                SPAddInParameter(_dbKGMaster, dbCommand, "@VatNumber", vatNumber);
                SPAddInParameter(_dbKGMaster, dbCommand, "@Code", code);

                SQLExecuteNonQuery(_dbKGMaster, dbCommand);

                return true;
            }
            catch (Exception ex)
            {
                Logger.append("Erro ao inserir dados do Licenciamento:" + ex.Message, Logger.ALL);
                return false;
            }
        }

        public static Int64 GetNextUserSessionId()
        {
            // IDENT_CURRENT reports the last identity value generated for UserSession in any
            // session or scope, so inserts made over other connections change what this returns.
            DbCommand dbCommand = _dbOBROTRA.GetSqlStringCommand("SELECT IDENT_CURRENT('UserSession')");

            return SQLExecuteLong(_dbOBROTRA, dbCommand);
        }

        public static int PinHasAvailableUsers(string pin)
        {
            // Returns the integer produced by spLicGetNumberOfRegistriesForPin unchanged; deciding
            // what that number means is left to the caller.
            DbCommand dbCommand = _dbKGMaster.GetStoredProcCommand("spLicGetNumberOfRegistriesForPin");

            SPAddInParameter(_dbKGMaster, dbCommand, "Pin", pin);

            return SQLExecuteScalar(_dbKGMaster, dbCommand);
        }

        public static bool ExistsPins()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("if exists");
            sb.AppendLine("(");
            sb.AppendLine(" Select * from [Pin] pn");
            sb.AppendLine(" inner join [Empresas] emp on emp.[PinId] = pn.[PinId]");
            // The right join keeps every puk row even when no Pin or Empresas row matches it. So
            // the EXISTS is true whenever puk has at least one row, and false only when puk is
            // empty.
            sb.AppendLine(" right join [puk] pk on pn.[PinId] = pk.[PinId]");
            sb.AppendLine(")");
            sb.AppendLine(" select Cast(1 as bit)");
            sb.AppendLine(" else");
            sb.AppendLine(" select Cast(0 as bit)");

            return SQLExecuteBool(_dbKGMaster, sb.ToString());
        }

        /// <summary>
        /// Executes the stored procedure spPin2InsertAttemptToOpenElement to register 
        /// that someone tries to open the system using the current PIN2
        /// </summary>
        public static int InsertElementOpeningTryRecord(string machineName, string nif, string currentDateEnc, int idEmpresa, int idUtilizador, string moduloLinguagem)
        {
            DbCommand dbCommand = _dbKGMaster.GetStoredProcCommand("spPin2InsertAttemptToOpenElement");

            SPAddInParameter(_dbKGMaster, dbCommand, "machineName", machineName);
            SPAddInParameter(_dbKGMaster, dbCommand, "nif", nif);
            SPAddInParameter(_dbKGMaster, dbCommand, "currentDate", currentDateEnc);
            SPAddInParameter(_dbKGMaster, dbCommand, "idEmpresa", idEmpresa);
            SPAddInParameter(_dbKGMaster, dbCommand, "idUtilizador", idUtilizador);
            SPAddInParameter(_dbKGMaster, dbCommand, "modulo", moduloLinguagem);

            // Convert.ToInt32 on a decimal rounds to the nearest integer, with halves going to the
            // even one, and throws OverflowException outside the int range.
            return Convert.ToInt32(SQLExecuteDecimal(_dbKGMaster, dbCommand));

        }

        public static DataSet GetPukAssociationsData()
        {
            DbCommand dbCommand = _dbKGMaster.GetStoredProcCommand("spPukPin2Get");
            // Calls ExecuteDataSet directly on the Database object instead of a base helper, and
            // returns every result table the procedure produces.
            return _dbKGMaster.ExecuteDataSet(dbCommand);
        }

        public static int GetTotalPukRegisteredElements(Int32 idPin, string element)
        {
            // Counts are scoped to both the PIN id and the element name; the integer from the
            // procedure is returned as is.
            DbCommand dbCommand = _dbKGMaster.GetStoredProcCommand("spPukGetCountElements");
            SPAddInParameter(_dbKGMaster, dbCommand, "idPin", idPin);
            SPAddInParameter(_dbKGMaster, dbCommand, "element", element);
            return SQLExecuteScalar(_dbKGMaster, dbCommand);
        }

        public static DataSet GetPukPin2AssociatedRecordsWithElement(string element)
        {
            DbCommand dbCommand = _dbKGMaster.GetStoredProcCommand("spPukPin2GetByElement");
            SPAddInParameter(_dbKGMaster, dbCommand, "element", element);
            return SQLExecuteDataSet(_dbKGMaster, dbCommand);
        }

        /// <summary>
        /// Returns 0 when [puk] has no rows, otherwise the highest PukId. This is the largest
        /// existing id, not necessarily the one this session inserted. It queries the
        /// FensatiaGestMaster database by its full name.
        /// </summary>
        public static int GetPukLastInsertedID()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("if ( (select count(PukId)");
            sb.AppendLine("FROM [FensatiaGestMaster].[dbo].[puk]) = 0)");
            sb.AppendLine("select 0");
            sb.AppendLine("else");
            sb.AppendLine("select max(PukId)");
            sb.AppendLine("FROM [FensatiaGestMaster].[dbo].[puk]");

            return SQLExecuteScalar(_dbKGMaster, sb.ToString());
        }

        public static int InsertPukAssociationWithPinAndPin2(Int32 idPin, Int32 idPin2, string date, string hash, string element)
        {
            DbCommand dbCommand = _dbKGMaster.GetStoredProcCommand("spPukInsert");

            SPAddInParameter(_dbKGMaster, dbCommand, "pinID", idPin);
            SPAddInParameter(_dbKGMaster, dbCommand, "pin2ID", idPin2);
            SPAddInParameter(_dbKGMaster, dbCommand, "dataIni", date);
            // The same date string fills both dataIni and dataUtil, so a new association starts
            // with its use date equal to its start date.
            SPAddInParameter(_dbKGMaster, dbCommand, "dataUtil", date);
            SPAddInParameter(_dbKGMaster, dbCommand, "hash", hash);
            SPAddInParameter(_dbKGMaster, dbCommand, "elem", element);

            // Same decimal-to-int conversion as in InsertElementOpeningTryRecord, with the same
            // rounding and overflow behaviour.
            return Convert.ToInt32(SQLExecuteDecimal(_dbKGMaster, dbCommand));
        }

        public static string SetDesactivationDateOfInconsistency(string limitDate)
        {
            DbCommand dbCommand = null;

            StringBuilder sb = new StringBuilder();

            // Checks DataDesactivacao on whichever row the server returns first. Without ORDER BY
            // that row is not fixed, and the check and the update each run their own top(1).
            sb.AppendLine("if (select top(1) [DataDesactivacao] From [puk]) is null ");
            sb.AppendLine("begin");
            sb.AppendLine("Update [puk]");
            sb.AppendLine("set [DataDesactivacao] = @desactDate");
            // If puk is empty, the subquery yields NULL and the update matches no row, but
            // limitDate is still selected and returned. Once a date is stored, the else branch
            // returns it and leaves it unchanged.
            sb.AppendLine("where [PukId] = (select top(1) [PukId] From [puk])");
            sb.AppendLine("select @desactDate");
            sb.AppendLine("end");
            sb.AppendLine("else");
            sb.AppendLine("select top(1) [DataDesactivacao] From [puk]");

            dbCommand = _dbKGMaster.GetSqlStringCommand(sb.ToString());
            _dbKGMaster.AddInParameter(dbCommand, "@desactDate", DbType.String, limitDate);

            // The result is whatever date is in effect after the call: either limitDate, just
            // written, or the earlier stored value.
            string sqlInconsistencyDate = SQLExecuteString(_dbKGMaster, dbCommand);

            return sqlInconsistencyDate;
        }

        public static void ForceDesactivationDateOfInconsistency(string limitDate)
        {
            DbCommand dbCommand = null;

            StringBuilder sb = new StringBuilder();
            // Unlike SetDesactivationDateOfInconsistency, this overwrites DataDesactivacao whether
            // or not a date is already set, and it returns nothing.
            sb.AppendLine("Update [puk]");
            sb.AppendLine("set [DataDesactivacao] = @desactDate");
            sb.AppendLine("where [PukId] = (select top(1) [PukId] From [puk])");

            dbCommand = _dbKGMaster.GetSqlStringCommand(sb.ToString());
            _dbKGMaster.AddInParameter(dbCommand, "@desactDate", DbType.String, limitDate);

            SQLExecuteNonQuery(_dbKGMaster, dbCommand);
        }
    }
}
