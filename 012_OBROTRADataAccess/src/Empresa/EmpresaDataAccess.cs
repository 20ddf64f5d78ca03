using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.Empresa
{
    /// <summary>
    /// Data access for the Empresas of the master database
    /// </summary>
    public class EmpresaDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Every overload without a db argument runs against the Master connection from the enum.
        /// </summary>
        static Database _dbMaster = OBROTRA.Util.ConnectionManager.GetInstance().GetDatabase(OBROTRA.Util.Enums.EnumConnection.Master);

        /// <summary>
        /// Select all empresas
        /// </summary>
        /// <returns></returns>
        public static DataSet SelectAll()
        { return SelectAll(_dbMaster); }
        public static DataSet SelectAll(Database db)
        {
            // Lists every company row with no filter, including any with PinId 0 or below.
            string sql = @"SELECT [EmpresaId], [NomeEmpresa], [NomeBaseDados], [PinId], [Chave], [ProximoScript], [ScriptOk], [eGrupo], [prioridade] FROM [Empresas]";

            return SQLExecuteDataSet(db, sql);
        }

        ///<summary>
        /// Get Empresas info reader
        /// </summary>
        /// <returns></returns>
        public static IDataReader getEmpresasInfo()
        { return getEmpresasInfo(_dbMaster); }
        public static IDataReader getEmpresasInfo(Database db)
        {
            string sql = string.Empty;

            // Keeps only names of the form fensatiaGest followed by exactly three digits, except
            // the 000 one, and only where a database of that name really exists on the server.
            // Names are compared without regard to case or accents.
            sql += "select [NomeBaseDados],[NomeEmpresa],[NumContribuinte] from Empresas where NomeBaseDados like 'fensatiaGest[0-9][0-9][0-9]' and NomeBaseDados collate Latin1_General_CI_AI <> 'FensatiaGest000' ";
            sql += "and exists(select * from master.dbo.sysdatabases where name collate Latin1_General_CI_AI = NomeBaseDados collate Latin1_General_CI_AI )";

            return SQLExecuteReader(db, sql);
        }

        /// <summary>
        /// Gets the empresa with the given ID, or the default empresa when no ID is given
        /// </summary>
        /// <returns></returns>
        public static IDataReader Get(int EmpresaID)
        { return Get(_dbMaster, EmpresaID); }
        public static IDataReader Get(Database db, int EmpresaID)
        {
            string sql = "SELECT [EmpresaId], [NomeEmpresa] as EmpresaNome, [NomeBaseDados] as EmpresaBaseDados,";
            sql += " [PinId], [Chave], [ProximoScript], [ScriptOk], [eGrupo] as EmpresaGrupo, [prioridade],[NumContribuinte] ";
            sql += " FROM [Empresas] ";

            // An id of zero or below gets the default company instead: the first FensatiaGest002
            // row that has a positive PinID.
            if (EmpresaID > 0)
            {
                // The id is concatenated into the SQL, which is safe only because it is an int.
                sql += "where empresaid = " + EmpresaID.ToString();
            }
            else
            {
                // If no row matches, the subquery gives NULL and the reader comes back empty.
                sql += " where empresaid = ( Select Top 1 EmpresaID FROM [Empresas] WHERE EmpresaID > 0 AND NomeBaseDados = 'FensatiaGest002' and pinID > 0 )";
            }

            return SQLExecuteReader(db, sql);
        }

        /// <summary>
        /// Get Fensatia Gestão data from Licensa table
        /// </summary>
        /// <returns>Reader with KL data</returns>
        public static IDataReader GetFromKL()
        { return GetFromKL(_dbMaster); }

        public static IDataReader GetFromKL(Database db)
        {
            // Top 1 with no ORDER BY, so if Licensa holds several rows, which one comes back is
            // not fixed.
            string sql = "SELECT Top 1 [Nome], [Morada], [Localidade],";
            sql += " [CodigoPostal], [CodPostalLocal] as CodigoPostalLocalidade, Imagem as Logotipo, ";
            sql += " [Telefone], [Fax], [HomePage], [Email], [Contribuinte]";
            sql += " FROM [Licensa] ";

            return SQLExecuteReader(db, sql);
        }

        /// <summary>
        ///  Gets empresas that have the vatNumber
        ///  
        /// </summary>
        /// <param name="vatNumber">vatNumber</param>
        /// <returns></returns>
        public static IDataReader GetCompanyByVat(string vatNumber)
        { return GetCompanyByVat(_dbMaster, vatNumber); }

        public static IDataReader GetCompanyByVat(Database db, string vatNumber)
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();

            sql.AppendLine("SELECT  e.EmpresaId");
            sql.AppendLine("      , e.NomeEmpresa AS EmpresaNome");
            sql.AppendLine("      , e.NomeBaseDados AS EmpresaBaseDados");
            sql.AppendLine("      , e.PinId");
            sql.AppendLine("      , e.Chave");
            sql.AppendLine("      , e.ProximoScript");
            sql.AppendLine("      , e.ScriptOk");
            sql.AppendLine("      , e.eGrupo AS EmpresaGrupo");
            sql.AppendLine("      , e.prioridade");
            sql.AppendLine("      , e.NumContribuinte");
            sql.AppendLine("      , p.Pin");
            sql.AppendLine("FROM Empresas e");
            sql.AppendLine("LEFT JOIN Pin p ON p.pinID = e.PinID");
            // LIKE means the caller may pass % or _ wildcards. An empty string matches only empty
            // values, and rows with a NULL number never match.
            sql.Append("where e.NumContribuinte like @VatNumber");

            System.Data.Common.DbCommand dbCommand = db.GetSqlStringCommand(sql.ToString());
            // A null VAT number is sent as an empty string, so the LIKE always gets a value.
            SPAddInParameter(db, dbCommand, "@VatNumber", vatNumber ?? string.Empty);
            return db.ExecuteReader(dbCommand);
        }

        /// <summary>
        /// Check if module is active can use or not
        /// </summary>
        /// <param name="sModuleKey"></param>
        /// <returns></returns>
        public static bool ModuleIsActive(string sModuleKey, int iEmpresaID)
        { return ModuleIsActive(_dbMaster, sModuleKey, iEmpresaID); }

        /// <summary>
        /// Check if module is active can use or not
        /// </summary>
        /// <param name="db"></param>
        /// <param name="sModuleKey"></param>
        /// <returns></returns>
        public static bool ModuleIsActive(Database db, string sModuleKey, int iEmpresaID)
        {
            string sql = "SELECT count(*) ";
            sql += " FROM Licensa ";
            sql += " LEFT JOIN Modulos ON Modulos.IDModule = Licensa.IDModuleKey ";
            // The company id is an int and is concatenated into the SQL; the module key goes in as
            // a parameter.
            sql += " WHERE EmpresaID = " + iEmpresaID.ToString();
            // Spaces are trimmed from both ends of the stored key only, so the key passed in must
            // already be trimmed.
            sql += " AND ltrim(rtrim(Modulos.ModuleKey)) = @ModuleKey";
            sql += " AND IsActive = 1 ";

            System.Data.Common.DbCommand dbCommand = db.GetSqlStringCommand(sql);
            SPAddInParameter(db, dbCommand, "@ModuleKey", sModuleKey ?? string.Empty);
            // True when at least one active licence row links this company to the module.
            return SQLExecuteScalar(db, dbCommand) > 0;
        }

        /// <summary>
        /// Fill Empresas Table with your Data the Contrib Number
        /// </summary>
        public static void UpdateNIFEmpresas()
        {
            UpdateNIFEmpresas(_dbMaster);
        }

        /// <summary>
        /// Fill Empresas Table with your Data the Contrib Number
        /// </summary>
        /// <param name="db"></param>
        public static void UpdateNIFEmpresas(Database db)
        {
            // Fills in the contributor number only for companies with a positive PinID whose
            // number is missing or shorter than 5 characters, after trimming.
            string sql = @"declare @bd nvarchar(50)" + Environment.NewLine;
            sql += @"declare @Empid int" + Environment.NewLine;
            // The identity column numbers the rows 1..n, so the WHILE loop can step through them
            // by index.
            sql += @"declare @tmpEmp table (registo int identity(1,1), empresaID int, NomeBaseDados varchar(50))" + Environment.NewLine;
            sql += @"declare @max int" + Environment.NewLine;
            sql += @"declare @registo int" + Environment.NewLine;
            sql += @"declare @SQL NVARCHAR(1000)" + Environment.NewLine;
            sql += @"insert @tmpEmp Select empresaID, NomeBaseDados from Empresas " +
                " where PinID > 0 " +
                " and ([NumContribuinte] is null or len(rtrim(ltrim([NumContribuinte]))) < 5)" + Environment.NewLine;
            sql += @"IF(EXISTS (SELECT * FROM @tmpEmp))" + Environment.NewLine;
            sql += @"BEGIN" + Environment.NewLine;
            sql += @"set @max = (select max(registo) from @tmpEmp)" + Environment.NewLine;
            sql += @"SET	@registo = 1 " + Environment.NewLine;
            sql += @"WHILE(@registo <= @max)" + Environment.NewLine;
            sql += @"BEGIN" + Environment.NewLine;
            sql += @"select @empID  = empresaID," + Environment.NewLine;
            sql += @"@bd = NomeBaseDados" + Environment.NewLine;
            sql += @"from @tmpEmp" + Environment.NewLine;
            sql += @"where registo = @registo" + Environment.NewLine;
            sql += @"SET @SQL = ' update Empresas" + Environment.NewLine;
            // The number is read from the NC column of OPC_OPCOES in each company's own database.
            // The subquery must return at most one row, or that update fails.
            sql += @"set [NumContribuinte] = (SELECT NC FROM ' + @bd + '..OPC_OPCOES)" + Environment.NewLine;
            sql += @"where EmpresaID = ' + cast(@empID as nvarchar)" + Environment.NewLine;
            sql += @"exec sp_sqlexec @SQL" + Environment.NewLine;
            sql += @"SET @registo = @registo +1" + Environment.NewLine;
            sql += @"END" + Environment.NewLine;
            sql += @"END";

            // Runs on the helper's default database, not on the db passed in.
            SQLExecuteNonQuery(sql);
        }

        /// <summary>
        /// Get Empresa ID with Identifica NIF and Matricula
        /// </summary>
        /// <param name="sNIF">NIF da Empresa</param>
        /// <param name="sPIN">PIN Matricula</param>
        /// <returns></returns>
        public static int GetIDEmpresa(string sNIF, string sPIN)
        { return GetIDEmpresa(_dbMaster, sNIF, sPIN); }
        /// <summary>
        /// Get Empresa ID with Identifica NIF and Matricula
        /// </summary>
        /// <param name="db">Base de dados de trabalho</param>
        /// <param name="sNIF">NIF da Empresa</param>
        /// <param name="sPIN">PIN Matricula</param>
        /// <returns></returns>
        public static int GetIDEmpresa(Database db, string sNIF, string sPIN)
        {
            string sql = @"SELECT ISNULL( (";
            sql += @"SELECT TOP 1 EmpresaID ";
            sql += @" FROM Empresas ";
            sql += @" LEFT JOIN PIN ON PIN.PinID = Empresas.PinID";
            sql += @" LEFT JOIN PUK ON PUK.PinID = PIN.PinID";
            // Spaces are stripped from both numbers before comparing, so a number stored as 501
            // 234 567 matches 501234567.
            sql += @" WHERE Empresas.PinID > 0 AND REPLACE(Empresas.NumContribuinte, ' ', '') = REPLACE(@NIF, ' ' , '') ";
            // Needs the PIN to match and an active PUK. When there is no match, ISNULL gives '',
            // which SQL Server converts to 0 for the int result.
            sql += @" AND Pin.Pin = @PIN AND PUK.Activo = 1 ), '') as Result";

            System.Data.Common.DbCommand dbCommand = db.GetSqlStringCommand(sql);
            SPAddInParameter(db, dbCommand, "@NIF", sNIF ?? string.Empty);
            SPAddInParameter(db, dbCommand, "@PIN", sPIN ?? string.Empty);
            return SQLExecuteScalar(db, dbCommand);
        }

        /// <summary>
        /// Check if NIF is Valid
        /// </summary>
        /// <param name="sNIF">NIF Instalacao</param>
        /// <returns></returns>
        public static bool IsNifValid(string sNIF)
        { return IsNifValid(_dbMaster, sNIF); }
        /// <summary>
        /// Check if NIF is Valid
        /// </summary>
        /// <param name="db">Base de dados de trabalho</param>
        /// <param name="sNIF">NIF Instalacao</param>
        /// <returns></returns>
        public static bool IsNifValid(Database db, string sNIF)
        {
            string sql = @"SELECT count(*) ";
            sql += @" FROM Empresas ";
            // Counts only companies with a positive PinID, comparing the numbers after spaces are
            // stripped.
            sql += @" WHERE PinID > 0 AND REPLACE(NumContribuinte, ' ', '') = REPLACE(@NIF, ' ' , '')";

            System.Data.Common.DbCommand dbCommand = db.GetSqlStringCommand(sql);
            SPAddInParameter(db, dbCommand, "@NIF", sNIF ?? string.Empty);
            return SQLExecuteScalar(db, dbCommand) > 0;
        }

        /// <summary>
        /// Sees if the puk is still valid
        /// </summary>
        /// <param name="sNIF"></param>
        /// <param name="sPIN"></param>
        /// <returns></returns>
        public static bool HavePUKValid(string sNIF, string sPIN)
        { return HavePUKValid(_dbMaster, sNIF, sPIN); }

        /// <summary>
        /// Sees if the puk is still valid
        /// </summary>
        /// <param name="db"></param>
        /// <param name="sNIF"></param>
        /// <param name="sPIN"></param>
        /// <returns></returns>
        public static bool HavePUKValid(Database db, string sNIF, string sPIN)
        {
            string sql = @"declare @caracter char(1)";
            sql += Environment.NewLine;
            sql += @"set @caracter = ':'";
            sql += Environment.NewLine;
            sql += @"SELECT count(*) ";
            sql += Environment.NewLine;
            sql += @" FROM PUK";
            sql += Environment.NewLine;
            sql += @" LEFT JOIN Pin2 ON Pin2.Pin2id = PUK.Pin2id";
            sql += Environment.NewLine;
            sql += @" LEFT JOIN Pin ON Pin.PinId = PUK.PinId";
            sql += Environment.NewLine;
            // The number is the part of pin2 after the first ':', with spaces removed. If there is
            // no ':', Charindex returns 0, so the whole value is compared.
            sql += @" WHERE REPLACE(substring(pin2.pin2, Charindex(@caracter, pin2.pin2)+1, len(pin2.pin2)), ' ', '')= REPLACE(@NIF, ' ' , '')";
            sql += Environment.NewLine;
            // PUK rows with an empty or blank puk are not counted.
            sql += @" AND Puk.pinid > 0 and len(rtrim(ltrim([puk]))) > 0 and pin = @PIN";

            System.Data.Common.DbCommand dbCommand = db.GetSqlStringCommand(sql);
            SPAddInParameter(db, dbCommand, "@NIF", sNIF ?? string.Empty);
            SPAddInParameter(db, dbCommand, "@PIN", sPIN ?? string.Empty);
            return SQLExecuteScalar(db, dbCommand) > 0;
        }

        /// <summary>
        /// Return all empresas with pin
        /// </summary>
        /// <param name="sPin"></param>
        /// <returns></returns>
        public static DataSet SelectAllCompanies(string sPin)
        { return SelectAllCompanies(_dbMaster, sPin); }
        /// <summary>
        /// Return all empresas with pin
        /// </summary>
        /// <param name="db"></param>
        /// <param name="sPin"></param>
        /// <returns></returns>
        public static DataSet SelectAllCompanies(Database db, string sPin)
        {
            string sql = @"SELECT [EmpresaId], [NumContribuinte] FROM [Empresas] ";
            sql += "LEFT JOIN Pin ON Pin.PinId = Empresas.PinID  ";
            // The Pin.PinID > 0 filter drops the rows with no match, so the LEFT JOIN behaves like
            // an inner join.
            sql += @" WHERE Pin.PinID > 0 AND Pin.Pin = @PIN";

            System.Data.Common.DbCommand dbCommand = db.GetSqlStringCommand(sql);
            SPAddInParameter(db, dbCommand, "@PIN", sPin ?? string.Empty);
            return SQLExecuteDataSet(db, dbCommand);
        }

        /// <summary>
        /// Gets the database setup version
        /// </summary>
        /// <param name="EmpresaID"></param>
        /// <returns></returns>
        public static string GetDBSetupVersion(int EmpresaID)
        { return GetDBSetupVersion(_dbMaster, EmpresaID); }
        /// <summary>
        /// Gets the database setup version
        /// </summary>
        /// <param name="db"></param>
        /// <param name="EmpresaID"></param>
        /// <returns></returns>
        public static string GetDBSetupVersion(Database db, int EmpresaID)
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            sql.AppendLine("declare @sql nvarchar(200)");
            sql.AppendLine("declare @bd nvarchar(50)");
            // If the id has no company, @bd is NULL, so @sql is NULL and nothing is run.
            sql.AppendLine("set @bd = (select NomeBaseDados from empresas where EmpresaID =" + EmpresaID.ToString() + " )");
            // Calls fnDBSetupVersion inside that company's own database, which therefore must
            // define this function.
            sql.AppendLine("set @sql = 'select ' + @bd + '.dbo.fnDBSetupVersion() as DBVersion '");
            sql.AppendLine("exec sp_sqlexec @sql");

            return SQLExecuteString(db, sql.ToString());
        }

        public static void CheckUtilizadorAcesso(int empresaID, string sPosto, bool bLicenciado)
        {
            CheckUtilizadorAcesso(_dbMaster, empresaID, sPosto, bLicenciado);
        }

        /// <summary>
        /// Only does anything when a row already exists for this company and workstation; no row is
        /// ever inserted.
        /// </summary>
        public static void CheckUtilizadorAcesso(Database db, int empresaID, string sPosto, bool bLicenciado)
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            sql.AppendLine("declare @IDUtilizadorAcesso int");
            sql.AppendLine("declare @IDEmpresa int");
            sql.AppendLine("declare @Posto nvarchar(100)");
            sql.Append("set @IDEmpresa =");
            sql.AppendLine(empresaID.ToString());
            sql.AppendLine("set @Posto = @PostoValue");
            sql.AppendLine("if( exists (select IDUtilizadorAcesso from dbo.UtilizadorAcesso ");
            sql.AppendLine("where IDEmpresa = @IDEmpresa and Posto = @Posto))");
            sql.AppendLine("begin");
            sql.AppendLine("set @IDUtilizadorAcesso = (select max(IDUtilizadorAcesso) from dbo.UtilizadorAcesso ");
            // Takes the newest row whose start Data has been reached and whose Chave is still
            // empty. If none qualifies, the id is NULL and the update changes no rows.
            sql.AppendLine("where IDEmpresa = @IDEmpresa and Posto = @Posto and GetDate() >= Data and Chave = '')");
            sql.AppendLine("update dbo.UtilizadorAcesso");
            if (bLicenciado)
            {
                // Adds the three ids together as integers and stores the sum as text. For example,
                // user 5, access row 12 and company 3 give the key '20'.
                sql.AppendLine("set Chave = cast(IDUtilizador+IDUtilizadorAcesso+IDEmpresa as nvarchar)");
            }
            else
            {
                sql.AppendLine("set Chave = 'Não Licenciado'");
            }
            sql.AppendLine("where IDUtilizadorAcesso = @IDUtilizadorAcesso");
            sql.AppendLine("end");

            System.Data.Common.DbCommand dbCommand = db.GetSqlStringCommand(sql.ToString());
            SPAddInParameter(db, dbCommand, "@PostoValue", sPosto ?? string.Empty);
            SQLExecuteNonQuery(db, dbCommand);
        }
    }
}
