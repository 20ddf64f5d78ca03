/*
 * Manages licence data, namely the Pin, Pin2 and Puk tables and the licence key info, plus checks
 * on the products database that decide whether trial use is allowed. Three handles are involved:
 * the products database, which is looked up on every access, and the default and master databases,
 * which are resolved once at type initialization. Most queries are built in code and run through
 * base class helpers that return readers, integers, strings or booleans. UpdatePIN runs as a
 * sequence: it makes sure the Pin row exists, and then, for pins other than TRIAL, inserts a Pin2
 * row and uses the identity it gets back in a new Puk row.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util.Enums;
using OBROTRA.Util;


namespace OBROTRA.DataAccess.Pin
{
    public class PinDataAccess:BaseDataAccess
    {
        /// <summary>
        /// A property rather than a field, so the connection manager is asked again on every use
        /// instead of the handle being cached like the two fields below.
        /// </summary>
        private static Database _dbOBROTRA
        {
            get
            {
                return ConnectionManager.GetInstance().GetDatabase(EnumConnection.Products);
            }
        }
        private static Database _dbMaster = OBROTRA.Util.ConnectionManager.GetInstance().DBDefaultInstance();
        private static Database _dbKGMaster = OBROTRA.Util.ConnectionManager.GetInstance().GetDatabase(EnumConnection.Master);

        public static IDataReader Get(int pinID)
        {
            return SPExecuteReaderWithSingleID(_dbMaster, "spPinGet", "@pinID", pinID);
        }

        public static IDataReader GetByEmpresa(int empresaID)
        {
            return SPExecuteReaderWithSingleID(_dbMaster, "spPinGetByEmpresa", "@empresaID", empresaID);
        }

        public static int CountPins()
        {
            // COUNT(PinID) counts the rows whose PinID is not null, and the result comes back as
            // an int.
            return SQLExecuteScalar(_dbMaster, "Select count(PinID) from Pin");
        }


        public static IDataReader GetTrialPin()
        {
            // 'TRIAL' is the same literal that UpdatePIN compares against to skip creating Pin2
            // and Puk rows. The returned reader must be closed by the caller.
            DbCommand cmd = _dbMaster.GetSqlStringCommand("SELECT * FROM Pin WHERE Pin = 'TRIAL'");
            return SQLExecuteReader(_dbKGMaster, cmd);

        }

        public static IDataReader GetPinByID(int idPin)
        {
            DbCommand cmd = _dbMaster.GetSqlStringCommand("SELECT * FROM Pin WHERE PinID = " + idPin);
            return SQLExecuteReader(_dbKGMaster, cmd);
        }

        /// <summary>
        /// Insert a trial Pin into the database
        /// </summary>
        /// <param name="pin">Pin</param>
        /// <param name="dateStart">Start date</param>
        /// <param name="dateEnd">End date</param>
        public static int InsertTrialPIN(string pin, string dateStart, string dateEnd)
        {
            StringBuilder sb = new StringBuilder();
            // Null arguments are sent as empty strings, and the dates travel as strings that SQL
            // Server converts on insert.
            sb.AppendLine("INSERT INTO Pin(Pin, DataInicio, DataFim)");
            sb.AppendLine("VALUES (");
            sb.Append("@pin, @dateStart, @dateEnd)");
            // Because the previous Append added no newline, this SELECT follows the closing
            // parenthesis on the same line, which T-SQL accepts. It returns the table's current
            // identity, which SQLExecuteScalar hands back as the method's int result.
            sb.AppendLine("SELECT CAST(IDENT_CURRENT('Pin') AS int)");

            DbCommand cmd = _dbMaster.GetSqlStringCommand(sb.ToString());
            _dbMaster.AddInParameter(cmd, "@pin", DbType.String, pin ?? string.Empty);
            _dbMaster.AddInParameter(cmd, "@dateStart", DbType.String, dateStart ?? string.Empty);
            _dbMaster.AddInParameter(cmd, "@dateEnd", DbType.String, dateEnd ?? string.Empty);
            return SQLExecuteScalar(_dbKGMaster, cmd);
        }

        /// <summary>
        /// Insert or update a Pin in the database
        /// </summary>
        /// <param name="pin">Pin</param>
        /// <param name="pin2">Pin2</param>
        /// <param name="puk">Puk</param>
        /// <param name="dateStart">Start date</param>
        /// <param name="dateEnd">End date</param>
        public static void UpdatePIN(int idPin, string pin, string pin2, string puk, string vat, string company, string dateStart, string dateEnd)
        {
            StringBuilder sb = new StringBuilder();
            // Upserts by ID. For example, with idPin 7 and no Pin row 7, a row with PinID 7 and
            // Principal 1 is inserted. If row 7 exists, only its Pin and dates are updated, and
            // Principal is left as it is.
            sb.AppendLine("IF(NOT EXISTS(\tSELECT pinID");
            sb.AppendLine("\t\t\t\t\tFROM Pin");
            sb.Append("\t\t\t\t\tWHERE pinID = ");
            // idPin is an int, so the text spliced here is only digits and possibly a minus sign.
            sb.Append(idPin);
            sb.AppendLine(" ))");
            sb.AppendLine("BEGIN");

            // IDENTITY_INSERT must be on to write an explicit value into an identity column. It is
            // switched off right after, because SQL Server allows only one table per session to
            // have it on.
            sb.AppendLine("\t\tSET IDENTITY_INSERT Pin ON");
            sb.AppendLine("\t\t\tINSERT INTO Pin(PinID, Pin, Principal, DataInicio, DataFim)");
            sb.Append("\t\t\tVALUES(");
            sb.Append(idPin);
            sb.AppendLine(", @pin, 1, @dateStart, @dateEnd)");
            sb.AppendLine("\t\tSET IDENTITY_INSERT Pin OFF");

            sb.AppendLine("END");
            sb.AppendLine("ELSE");
            sb.AppendLine("BEGIN");
            sb.AppendLine("UPDATE Pin SET");
            sb.AppendLine("Pin = @pin, DataInicio = @dateStart, DataFim = @dateEnd");
            sb.Append("WHERE PinID = ");
            sb.Append(idPin);
            sb.AppendLine();
            sb.AppendLine("END");

            DbCommand cmd = _dbMaster.GetSqlStringCommand(sb.ToString());
            _dbMaster.AddInParameter(cmd, "@pin", DbType.String, pin ?? string.Empty);
            _dbMaster.AddInParameter(cmd, "@dateStart", DbType.String, dateStart ?? string.Empty);
            _dbMaster.AddInParameter(cmd, "@dateEnd", DbType.String, dateEnd ?? string.Empty);
            SQLExecuteNonQuery(_dbKGMaster, cmd);

            // The comparison is exact and case-sensitive, so only "TRIAL" skips the Pin2 and Puk
            // inserts.
            if (!pin.Equals("TRIAL"))
            {
                sb = new StringBuilder();
                sb.AppendLine("INSERT INTO Pin2 (Pin2, DataRegisto, NomeComputador)");
                sb.AppendLine("VALUES (@pin2, @dateStart, @machineName)");
                sb.AppendLine("SELECT CAST(IDENT_CURRENT('Pin2') AS int)");

                cmd = _dbMaster.GetSqlStringCommand(sb.ToString());
                _dbMaster.AddInParameter(cmd, "@pin2", DbType.String, pin2 ?? string.Empty);
                _dbMaster.AddInParameter(cmd, "@dateStart", DbType.String, dateStart ?? string.Empty);
                // Records the name of the machine running this process, not the database server.
                _dbMaster.AddInParameter(cmd, "@machineName", DbType.String, Environment.MachineName);
                // The identity read back here is used straight away in the Puk insert below, so
                // the Pin2 insert must run first.
                int pin2ID = SQLExecuteScalar(_dbKGMaster, cmd);

                sb = new StringBuilder();
                // The Puk row is created active and links this Pin to the new Pin2 row, taking the
                // same start date.
                sb.AppendLine("INSERT INTO Puk (Puk, Activo, PinID, Pin2ID, DataInicio)");
                sb.Append("VALUES (@puk, 1, ");
                sb.Append(idPin);
                sb.Append(", ");
                sb.Append(pin2ID);
                sb.AppendLine(", @dateStart)");

                cmd = _dbMaster.GetSqlStringCommand(sb.ToString());
                _dbMaster.AddInParameter(cmd, "@puk", DbType.String, puk ?? string.Empty);
                _dbMaster.AddInParameter(cmd, "@dateStart", DbType.String, dateStart ?? string.Empty);
                SQLExecuteNonQuery(_dbKGMaster, cmd);
            }
        }

        public static bool IsValidDateWithRecords()
        {
           StringBuilder sb = new StringBuilder();
           // Gathers the newest CreateDate from each of three tables into a temporary table, and
           // MAX then picks the latest of them. An empty table adds no row. If all three are
           // empty, MAX gives NULL, the result does not parse, and the method returns false.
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

            DbCommand cmd = _dbOBROTRA.GetSqlStringCommand(sb.ToString());

            string valueSQL = SQLExecuteString(_dbOBROTRA, cmd);

            DateTime dtSQL;
            if (DateTime.TryParse(valueSQL, out dtSQL))
            {
                // Compared with the local clock of this process. A latest record dated after the
                // current local time gives false.
                if (dtSQL < DateTime.Now)
                {
                    return true;
                }
            }

            return false;
        }

        public static int GetPin2IDByPin2(string pin2)
        {
            StringBuilder sb = new StringBuilder();
            // Returns the highest Pin2ID for the given pin2, or -1 when none exists. For example,
            // if matching rows have IDs 3 and 9, the result is 9.
            sb.AppendLine("IF(EXISTS(  SELECT * ");
            sb.AppendLine("            FROM Pin2 ");
            sb.AppendLine("            WHERE Pin2 = @pin2))");
            sb.AppendLine("BEGIN");
            sb.AppendLine("     SELECT TOP 1 CAST(Pin2ID as int) ");
            sb.AppendLine("     FROM Pin2 ");
            sb.AppendLine("         WHERE Pin2 = @pin2");
            sb.AppendLine(" ORDER BY Pin2ID DESC ");
            sb.AppendLine("END");
            sb.AppendLine("ELSE");
            sb.AppendLine("BEGIN");
            sb.AppendLine("     SELECT -1");
            sb.AppendLine("END");
            
            DbCommand cmd = _dbOBROTRA.GetSqlStringCommand(sb.ToString());
            _dbOBROTRA.AddInParameter(cmd, "@pin2", DbType.String, pin2 ?? string.Empty);

            return SQLExecuteScalar(_dbKGMaster, cmd);
        }

        public static string GetPukByPinIDandPin2ID(int pinID, int pin2ID)
        {
            StringBuilder sb = new StringBuilder();
            // Returns the Puk text for the pin and Pin2 pair, with NULL turned into ''. When no
            // row matches, SELECT -1 makes the string result "-1", so callers must check for that
            // value as well as for an empty string.
            sb.AppendLine("IF(EXISTS(  SELECT * ");
            sb.AppendLine("            FROM Puk ");
            sb.Append("            WHERE PinID = ");
            sb.Append(pinID);
            sb.Append(" AND Pin2ID = ");
            sb.Append(pin2ID);
            sb.AppendLine("))");
            sb.AppendLine("BEGIN");
            sb.AppendLine("SELECT ISNULL(Puk, '') ");
            sb.AppendLine("FROM puk");
            sb.Append("WHERE PinID = ");
            sb.Append(pinID);
            sb.Append(" AND Pin2ID = ");
            sb.AppendLine(pin2ID.ToString());
            sb.AppendLine("END");
            sb.AppendLine("ELSE");
            sb.AppendLine("BEGIN");
            sb.AppendLine("     SELECT -1");
            sb.AppendLine("END");

            DbCommand cmd = _dbOBROTRA.GetSqlStringCommand(sb.ToString());

            return SQLExecuteString(_dbKGMaster, cmd);
        }

        public static IDataReader GetAllPins()
        {
            DbCommand cmd = _dbKGMaster.GetStoredProcCommand("spLicGetAllPins");
            return SQLExecuteReader(_dbKGMaster, cmd);
        }

        public static long GetNextUserSessionId()
        {
            // IDENT_CURRENT reports the last identity value generated for UserSession. The value
            // is not reserved and does not include the increment, and a table that has had no
            // inserts reports its seed.
            DbCommand cmd = _dbOBROTRA.GetSqlStringCommand("SELECT IDENT_CURRENT('UserSession')");
            return SQLExecuteLong(_dbOBROTRA, cmd);
        }

        public static int PinHasAvailableUsers(string pin)
        {
            DbCommand cmd = _dbKGMaster.GetStoredProcCommand("spLicGetNumberOfRegistriesForPin");
            SPAddInParameter(_dbKGMaster, cmd, "Pin", pin);
            // Returns the count the procedure produces as an int, not a true or false answer.
            return SQLExecuteScalar(_dbKGMaster, cmd);
        }

        public static bool AddNewPinToDataBase(string pin, string pin2, string puk, string startDateEnc, string endDateEnc, string runsLeftEnc, bool activated
            , string companyName, string vatNumber, string code)
        {
            // Every argument, including the already encoded date and runs-left strings, is passed
            // through unchanged.
            try
            {   DbCommand cmd = _dbKGMaster.GetStoredProcCommand("spLicKeyInfoInsert");
            SPAddInParameter(_dbKGMaster, cmd, "@Pin1",      pin);
            SPAddInParameter(_dbKGMaster, cmd, "@Pin2",      pin2);
            SPAddInParameter(_dbKGMaster, cmd, "@Puk",       puk);
            SPAddInParameter(_dbKGMaster, cmd, "@StartDate", startDateEnc);
            SPAddInParameter(_dbKGMaster, cmd, "@RunsLeft",  runsLeftEnc);
            SPAddInParameter(_dbKGMaster, cmd, "@EndDate",   endDateEnc);
            SPAddInParameter(_dbKGMaster, cmd, "@Activated", activated);
            SPAddInParameter(_dbKGMaster, cmd, "@CompanyName", companyName);
            SPAddInParameter(_dbKGMaster, cmd, "@VatNumber",   vatNumber);
            SPAddInParameter(_dbKGMaster, cmd, "@Code", code);
            SQLExecuteNonQuery(_dbKGMaster, cmd); 
            return true;
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported only as false, so callers never see the
                // exception itself.
                Logger.append("Erro ao inserir dados do Licenciamento:" + ex.Message, Logger.ALL);
                return false;
            }
        }

        public static void UpdatePinIfEval(int pinId,  string runsLeftEnc)
        {
            try
            {
                DbCommand cmd = _dbKGMaster.GetStoredProcCommand("spLicKeyRunsLeftUpdate");
                SPAddInParameter(_dbKGMaster, cmd, "@PinId", pinId);
                SPAddInParameter(_dbKGMaster, cmd, "@RunsLeft", runsLeftEnc);
                SQLExecuteNonQuery(_dbKGMaster, cmd);
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the caller gets no sign that the
                // runs-left update failed.
                Logger.append("Erro ao actualizar dados do Pin:" + ex.Message, Logger.ALL);
            }
        }



        public static bool EnableTrial()
        {
            StringBuilder sb = new StringBuilder();
            // Counts rows in five tables; one of them lives in another database and is reached by
            // a three-part name. Trial is enabled only when every count is within its limit: at
            // most 50 tasks and at most 20 of each of the others. For example, 51 tasks gives 0
            // even if every other table is empty.
            sb.AppendLine("DECLARE @KL_Tarefa_Count BIGINT");
            sb.AppendLine("DECLARE @KLCase_Count BIGINT");
            sb.AppendLine("DECLARE @KLFolder_Count BIGINT");
            sb.AppendLine("DECLARE @AttributeCustomer_Count BIGINT");
            sb.AppendLine("DECLARE @Doc_Documento_Count BIGINT");
            sb.AppendLine("SELECT @KL_Tarefa_Count = COUNT(*) FROM KL_Tarefa");
            sb.AppendLine("SELECT @KLCase_Count = COUNT(*) FROM KLCase");
            sb.AppendLine("SELECT @KLFolder_Count = COUNT(*) FROM KLFolder");
            sb.AppendLine("SELECT @AttributeCustomer_Count = COUNT(*) FROM AttributeCustomer");
            sb.AppendLine("SELECT @Doc_Documento_Count = COUNT(*) FROM FensatiaGest002..Doc_Documento");
            sb.AppendLine("IF ((@KL_Tarefa_Count <= 50)");
            sb.AppendLine("	AND (@KLCase_Count <= 20)");
            sb.AppendLine("	AND (@KLFolder_Count <= 20)");
            sb.AppendLine("	AND (@AttributeCustomer_Count <= 20)");
            sb.AppendLine("	AND (@Doc_Documento_Count <= 20))");
            sb.AppendLine("	SELECT CAST(1 AS BIT)");
            sb.AppendLine("ELSE");
            sb.AppendLine("	SELECT CAST(0 AS BIT)");

            return SQLExecuteBool(_dbOBROTRA, sb.ToString());
        }
    }
}
