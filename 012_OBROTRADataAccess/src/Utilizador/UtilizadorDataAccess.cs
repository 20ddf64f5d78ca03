/*
 * Reads and writes user records through Enterprise Library Database objects, using inline SQL text
 * and named stored procedures. Two connections are used: _dbMaster is fetched once when the type
 * is first used, while _dbOBROTRA is asked of ConnectionManager on every access, so it follows
 * that object's current settings. The domain-login path (GetByLoginDomain) reads the user and also
 * writes session rows in the same batch. The local-DB methods change ConnectionManager's
 * OBROTRADataBase to "SyncLocalDB" before reading _dbOBROTRA and set it back to "OBROTRA01" on
 * both of their branches. Text parameters go through AddTextParameter, so a null string argument
 * reaches SQL as an empty string rather than NULL.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Text;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Utilizador
{
	public class UtilizadorDataAccess : BaseDataAccess
	{

        /// <summary>
        /// Static initializer: DBDefaultInstance is called once, at type initialization, and this
        /// field keeps that Database object for the life of the process; later changes to
        /// ConnectionManager do not replace it.
        /// </summary>
        private static Database _dbMaster = ConnectionManager.GetInstance().DBDefaultInstance(); 

        /// <summary>
        /// Calls DBKSIInstance on every read rather than caching, so each method gets whatever
        /// Database the connection manager yields at that moment; the local-DB methods below depend
        /// on this when they switch OBROTRADataBase before reading it.
        /// </summary>
        private static Database _dbOBROTRA
        {
            get { return ConnectionManager.GetInstance().DBKSIInstance(); }
        }            

        /// <summary>
        /// Maps null to string.Empty before binding as DbType.String, so callers never send DBNull;
        /// a null login, for example, is compared as '' and matches only rows whose column is an
        /// empty string.
        /// </summary>
        private static void AddTextParameter(Database db, DbCommand dbCommand, string name, string value)
        {
            db.AddInParameter(dbCommand, name, DbType.String, value ?? string.Empty);
        }

		/// <summary>
        ///Select all rows from the Utilizadores table
		/// </summary>
		/// <returns></returns>
		public static DataSet SelectAll()
		{
            string sSQL ="SELECT " +
					          "[Utilizador], " +
                              "[NomeUtilizador], " +
                              "[Senha], " +
                              "[Categoria], " +
                              "[Email], " +
                              "[Observacoes], " +
                              "[contacto], " +
                              "[utilizadorID], " +
                              "[Entrada], " +
                              "[MudaPwd], " +
                              "[DefPode], " +
                              "[eGrupo], " +
                              "[Prioridade], " +
                              "[Registo] " +
                              "FROM [Utilizadores]";

            // Runs on _dbMaster; every row and all listed columns of Utilizadores come back,
            // including Senha, with no filter.
            return SQLExecuteDataSet(_dbMaster, sSQL);
		}

        public static DataSet SelectAllToLogin()
        {
            // isnull(egrupo,0)=0 keeps rows whose egrupo is NULL or 0; rows with a NULL utilizador
            // are dropped; the two columns are aliased UtilizadorNome and IDUtilizador, names that
            // differ from SelectAll's.
            string sSQL = "select NomeUtilizador as UtilizadorNome,UtilizadorID as IDUtilizador " +
                          "from Utilizadores " +
                          "where utilizador is not null and isnull(egrupo,0)=0";

            return SQLExecuteDataSet(_dbMaster, sSQL);
        }

        public static int Existe(int utilizadorID, string sSenha)
        {            
            // The id is formatted into the text as an int, while the password goes in as a
            // parameter; both sides are trimmed on the column only, and a NULL stored Senha counts
            // as a match for any input. Example: stored '  abc ' trims to 'abc' and matches @Senha
            // 'abc'; a null sSenha becomes '' and matches only stored values that are blank after
            // trimming, or NULL.
            string sSQL = "Select count(UtilizadorID) from Utilizadores where UtilizadorID = " + utilizadorID.ToString() + " and (rtrim(ltrim(Senha))=@Senha or Senha is null)";

            DbCommand dbCommand = _dbMaster.GetSqlStringCommand(sSQL);
            AddTextParameter(_dbMaster, dbCommand, "@Senha", sSenha);

            // Returns the COUNT, so 0 means no match and a value above 1 is possible only if
            // several rows share the same UtilizadorID.
            return SQLExecuteScalar(_dbMaster, dbCommand);
        }

        /// <summary>
        /// Select one row from the Utilizadores table by userid
		/// </summary>
		/// <returns></returns>
		public static IDataReader Get(int UtilizadorID)
		{            
            // Utilizador and NomeUtilizador are aliased UtilizadorUser and UtilizadorNome here,
            // unlike SelectAll, so readers of this result must use the aliases.
            string sSQL = "SELECT " +
                                  "[Utilizador] as UtilizadorUser, " +
                                  "[NomeUtilizador] as UtilizadorNome, " +
                                  "[Senha], " +
                                  "[Categoria], " +
                                  "[Email], " +
                                  "[Observacoes]," +
                                  " [contacto], " +
                                  "[utilizadorID], " +
                                  "[Entrada], " +
                                  "[MudaPwd], " +
                                  "[DefPode], " +
                                  "[eGrupo], " +
                                  "[Prioridade], " +
                                  "[Registo]" +
                          " FROM [Utilizadores]" + 
                          " where utilizadorid = " + UtilizadorID.ToString();

            return SQLExecuteReader(_dbMaster, sSQL);
		}
        
        /// <summary>
        /// Counts rows in KL_Utilizadores on _dbOBROTRA, not in Utilizadores on _dbMaster.
        /// </summary>
        public static bool ExistsWindowsUserAccess(string sWinUser)
        {
            StringBuilder sqlCmd = new StringBuilder();
            sqlCmd.AppendLine("SELECT Count([utilizadorID]) ");
            sqlCmd.AppendLine("FROM KL_Utilizadores ");
            sqlCmd.AppendLine("WHERE LoginDominio = @LoginDominio");

            Database db = _dbOBROTRA;
            DbCommand dbCommand = db.GetSqlStringCommand(sqlCmd.ToString());
            AddTextParameter(db, dbCommand, "@LoginDominio", sWinUser);

            // Any count above zero is true; with a null sWinUser the parameter is '', so rows with
            // an empty LoginDominio would make this true.
            return SQLExecuteScalar(db, dbCommand) > 0;
        }

        /// <summary>
        /// Same column list as GetByLoginDomainHybridKL, read from Utilizadores on _dbMaster; it
        /// includes Advogado, AlterouSenha, LoginDominio and Lingua, which Get does not return.
        /// </summary>
        public static IDataReader GetByLoginDomainKAMAELEI(string sUser)
        {
            string sSQL = "SELECT " +
                                  "[Utilizador] as UtilizadorUser, " +
                                  "[NomeUtilizador] as UtilizadorNome, " +
                                  "[Senha], " +
                                  "[Categoria], " +
                                  "[Email], " +
                                  "[Observacoes]," +
                                  " [contacto], " +
                                  "[utilizadorID], " +
                                  "[Advogado], " +
                                  "[AdvogadoID], " +
                                  "[Entrada], " +
                                  "[AlterouSenha], " +
                                  "[LoginDominio], " +
                                  "[Lingua]" +
                          " FROM [Utilizadores] where LoginDominio = @LoginDominio";

            DbCommand dbCommand = _dbMaster.GetSqlStringCommand(sSQL);
            AddTextParameter(_dbMaster, dbCommand, "@LoginDominio", sUser);
                        
            return SQLExecuteReader(_dbMaster, dbCommand);            
        }

        /// <summary>
        /// Twin of GetByLoginDomainKAMAELEI that reads KL_Utilizadores through _dbOBROTRA instead
        /// of Utilizadores through _dbMaster.
        /// </summary>
        public static IDataReader GetByLoginDomainHybridKL(string sUser)
        {
            string sSQL = "SELECT " +
                                  "[Utilizador] as UtilizadorUser, " +
                                  "[NomeUtilizador] as UtilizadorNome, " +
                                  "[Senha], " +
                                  "[Categoria], " +
                                  "[Email], " +
                                  "[Observacoes]," +
                                  " [contacto], " +
                                  "[utilizadorID], " +
                                  "[Advogado], " +
                                  "[AdvogadoID], " +
                                  "[Entrada], " +
                                  "[AlterouSenha], " +
                                  "[LoginDominio], " +
                                  "[Lingua]" +
                          " FROM [KL_Utilizadores] where LoginDominio = @LoginDominio";

            // The property is read once into a local so the command is built and run on the same
            // Database object.
            Database db = _dbOBROTRA;
            DbCommand dbCommand = db.GetSqlStringCommand(sSQL);
            AddTextParameter(db, dbCommand, "@LoginDominio", sUser);

            return SQLExecuteReader(db, dbCommand);
        }

        /// <summary>
        /// Uses the connection _dbOBROTRA yields at call time; the overload below accepts any
        /// Database.
        /// </summary>
        public static IDataReader GetByLoginDomain(string sUser, string sDomain, string sMachineName)
        {
            return GetByLoginDomain(_dbOBROTRA, sUser, sDomain, sMachineName);
        }

        /// <summary>
        /// Sends one T-SQL batch that claims a blank-domain row for this login, then either returns
        /// the matching user and logs a session or logs a failed attempt. When no user matches, the
        /// batch runs no SELECT, so the returned reader carries no user rows. All three values are
        /// bound as text, so null arguments become ''.
        /// </summary>
        public static IDataReader GetByLoginDomain(Database db, string sUser, string sDomain, string sMachineName)
        {
            // The table variable holds the matched users between the copy into it, the UserSession
            // insert and the final SELECT, so the joined user and profile data is read from [User]
            // only once.
            StringBuilder sqlCmd = new StringBuilder();
            sqlCmd.AppendLine("DECLARE @IDUserSession int ");
            sqlCmd.AppendLine("DECLARE @tmpTable AS Table	( ");
            sqlCmd.AppendLine("								[IDUser] [int] NOT NULL, ");
            sqlCmd.AppendLine("								[IDEntity] [int] NULL, ");
            sqlCmd.AppendLine("								[IDLanguage] [int] NULL, ");
            sqlCmd.AppendLine("								[Name] [nvarchar](50) NULL, ");
            sqlCmd.AppendLine("								[LoginApp] [nvarchar](20) NULL, ");
            sqlCmd.AppendLine("								[LoginDomain] [nvarchar](50) NULL, ");
            sqlCmd.AppendLine("								[Domain] [nvarchar](50) NULL, ");
            sqlCmd.AppendLine("								[Contact] [nvarchar](50) NULL, ");
            sqlCmd.AppendLine("								[Email] [nvarchar](50) NULL, ");
            sqlCmd.AppendLine("								[Notes] [nvarchar](250) NULL, ");
            sqlCmd.AppendLine("								[Password] [nvarchar](250) NULL, ");
            sqlCmd.AppendLine("								[Question] [nvarchar](250) NULL, ");
            sqlCmd.AppendLine("								[Answer] [nvarchar](250) NULL, ");
            sqlCmd.AppendLine("								[CreatedByUser] [int] NULL, ");
            sqlCmd.AppendLine("								[ModifiedByUser] [int] NULL, ");
            sqlCmd.AppendLine("								[CreateDate] [datetime] NULL, ");
            sqlCmd.AppendLine("								[ModifyDate] [datetime] NULL, ");
            sqlCmd.AppendLine("								[IDProfileSetup] [int] NULL, ");
            sqlCmd.AppendLine("								[CheckUser] [nvarchar](MAX) NULL, ");
            sqlCmd.AppendLine("								[Setup] [bit] NULL, ");
            sqlCmd.AppendLine("								[AllowCollectData] [bit] NULL, ");
            sqlCmd.AppendLine("								[SaveAllFilesKL] [bit] NULL, ");
            sqlCmd.AppendLine("								[IsActive] [bit] NULL, ");
            sqlCmd.AppendLine("								[IsWebUser] [bit] NULL ");
            sqlCmd.AppendLine("							) ");
            sqlCmd.AppendLine(" ");
            // Only one row is updated per call: the lowest IDUser among rows with this LoginDomain
            // and a NULL or blank Domain. Example: rows 5 and 9 both blank for login user1; a call
            // with domain D1 sets row 5 to D1, and a later call with domain D2 then sets row 9 to
            // D2.
            sqlCmd.AppendLine("IF(exists (SELECT * FROM [User] WHERE LoginDomain = @UserLogin  and (Domain is null or len(ltrim(rtrim(Domain))) = 0 )) ) ");
            sqlCmd.AppendLine("BEGIN ");
            sqlCmd.AppendLine("	UPDATE [User] ");
            sqlCmd.AppendLine("	SET Domain = @Domain ");
            sqlCmd.AppendLine("	WHERE iduser = ( ");
            sqlCmd.AppendLine("  select min(IDUser) from [User] where LoginDomain = @UserLogin ");
            sqlCmd.AppendLine("  and (Domain is null or len(ltrim(rtrim(Domain))) = 0 ) ) ");
            sqlCmd.AppendLine("END ");            
            sqlCmd.AppendLine(" ");
            // Matches need a non-blank Domain equal to @Domain; with an empty sDomain, the update
            // above writes '' and the row stays blank, so this test fails and the ELSE branch
            // runs.
            sqlCmd.AppendLine("IF(EXISTS ( SELECT * FROM [User] u ");
            sqlCmd.AppendLine("		  LEFT JOIN [Profile] p ON p.IDProfile = u.IDProfile ");
            sqlCmd.AppendLine("		WHERE u.[LoginDomain] = @UserLogin ");
            sqlCmd.AppendLine("			AND u.Domain = @Domain ");
            sqlCmd.AppendLine("			and (u.Domain is not null and len(ltrim(rtrim(u.Domain))) > 0 ) ");
            sqlCmd.AppendLine("		) ");
            sqlCmd.AppendLine("	) ");
            sqlCmd.AppendLine("BEGIN ");
            sqlCmd.AppendLine("-- Se existe, devolve o utilizador e regista o início de sessão ");
            // More than one [User] row can match the same login and domain; each one is copied
            // here and later gets its own UserSession row.
            sqlCmd.AppendLine("	INSERT INTO @tmpTable ");
            sqlCmd.AppendLine("		SELECT u.[IDUser] ");
            sqlCmd.AppendLine("			  ,CASE  ");
            // When the user has no IDEntity, the first UserEntity row for that user is taken; TOP
            // 1 has no ORDER BY, so which row is picked is not fixed by the query.
            sqlCmd.AppendLine("WHEN u.[IDEntity] IS NULL THEN (SELECT TOP 1 ue.[IDEntity]  ");
            sqlCmd.AppendLine("													FROM UserEntity ue  ");
            sqlCmd.AppendLine("													WHERE ue.IDUser = u.IDUser ) ");
            sqlCmd.AppendLine("				ELSE u.[IDEntity] ");
            sqlCmd.AppendLine("			   END AS [IDEntity] ");
            sqlCmd.AppendLine("			  ,u.[IDLanguage] ");
            sqlCmd.AppendLine("			  ,u.[Name] ");
            sqlCmd.AppendLine("			  ,u.[LoginApp] ");
            sqlCmd.AppendLine("			  ,u.[LoginDomain] ");
            sqlCmd.AppendLine("			  ,u.[Domain] ");
            sqlCmd.AppendLine("			  ,u.[Contact] ");
            sqlCmd.AppendLine("			  ,u.[Email] ");
            sqlCmd.AppendLine("			  ,u.[Notes] ");
            sqlCmd.AppendLine("			  ,u.[Password] ");
            sqlCmd.AppendLine("			  ,u.[Question] ");
            sqlCmd.AppendLine("			  ,u.[Answer] ");
            sqlCmd.AppendLine("			  ,u.[CreatedByUser] ");
            sqlCmd.AppendLine("			  ,u.[ModifiedByUser] ");
            sqlCmd.AppendLine("			  ,u.[CreateDate] ");
            sqlCmd.AppendLine("			  ,u.[ModifyDate] ");
            sqlCmd.AppendLine("			  ,p.IDProfile AS IDProfileSetup ");
            sqlCmd.AppendLine("			  ,u.CheckUser ");
            sqlCmd.AppendLine("			  ,u.Setup ");
            sqlCmd.AppendLine("			  ,u.AllowCollectData ");
            sqlCmd.AppendLine("			  ,u.SaveAllFilesKL ");
            sqlCmd.AppendLine("			  ,u.IsActive ");
            sqlCmd.AppendLine("			  ,u.IsWebUser ");
            sqlCmd.AppendLine("		  FROM [User] u ");
            sqlCmd.AppendLine("		  LEFT JOIN [Profile] p ON p.IDProfile = u.IDProfile ");
            sqlCmd.AppendLine("		WHERE u.[LoginDomain] = @UserLogin ");
            sqlCmd.AppendLine("			AND u.Domain = @Domain ");
            sqlCmd.AppendLine("			and (u.Domain is not null and len(ltrim(rtrim(u.Domain))) > 0 ) ");            
            sqlCmd.AppendLine(" ");
            // Adds one open session per matched user, with StartSessionDate from GETDATE() and a
            // NULL EndSessionDate.
            sqlCmd.AppendLine("	INSERT INTO [UserSession] ");
            sqlCmd.AppendLine("			   ( [IDUser] ");
            sqlCmd.AppendLine("			    ,[LoginDomain] ");
            sqlCmd.AppendLine("				,[Domain] ");
            sqlCmd.AppendLine("				,[MachineName] ");
            sqlCmd.AppendLine("			    ,[StartSessionDate] ");
            sqlCmd.AppendLine("			    ,[EndSessionDate]) ");
            sqlCmd.AppendLine("			SELECT IDUser, @UserLogin, @Domain, @MachineName , GETDATE(), NULL ");
            sqlCmd.AppendLine("			   FROM @tmpTable ");
            sqlCmd.AppendLine(" ");
            sqlCmd.AppendLine("	SET @IDUserSession = @@IDEntity ");
            sqlCmd.AppendLine(" ");
            sqlCmd.AppendLine("	SELECT t.[IDUser] ");
            sqlCmd.AppendLine("		  ,t.[IDEntity] ");
            // EntitySigla is the AttributeJurist Acronym when it is non-NULL and non-empty,
            // otherwise the Entity's ShowAs. Example: Acronym 'ABC' gives 'ABC'; Acronym '' or no
            // AttributeJurist row gives ShowAs.
            sqlCmd.AppendLine("		  ,case when aj.Acronym is not null and len(aj.Acronym)> 0 then  aj.Acronym ");
            sqlCmd.AppendLine("          else e.[ShowAs] end  as [EntitySigla] ");
            sqlCmd.AppendLine("		  ,t.[IDLanguage] ");
            sqlCmd.AppendLine("		  ,t.[Name] ");
            sqlCmd.AppendLine("		  ,t.[LoginApp] ");
            sqlCmd.AppendLine("		  ,t.[LoginDomain] ");
            sqlCmd.AppendLine("		  ,t.[Domain] ");
            sqlCmd.AppendLine("		  ,t.[Contact] ");
            sqlCmd.AppendLine("		  ,t.[Email] ");
            sqlCmd.AppendLine("		  ,t.[Notes] ");
            sqlCmd.AppendLine("		  ,t.[Password] ");
            sqlCmd.AppendLine("		  ,t.[Question] ");
            sqlCmd.AppendLine("		  ,t.[Answer] ");
            sqlCmd.AppendLine("		  ,t.[CreatedByUser] ");
            sqlCmd.AppendLine("		  ,t.[ModifiedByUser] ");
            sqlCmd.AppendLine("		  ,t.[CreateDate] ");
            sqlCmd.AppendLine("		  ,t.[ModifyDate] ");
            sqlCmd.AppendLine("		  ,IDProfileSetup ");
            sqlCmd.AppendLine("		  ,@IDUserSession AS IDUserSession ");
            sqlCmd.AppendLine("		  ,t.CheckUser ");
            sqlCmd.AppendLine("		  ,t.Setup ");
            sqlCmd.AppendLine("		  ,t.AllowCollectData ");
            sqlCmd.AppendLine("		  ,t.SaveAllFilesKL ");
            sqlCmd.AppendLine("		  ,t.IsActive ");
            sqlCmd.AppendLine("		  ,t.IsWebUser ");
            sqlCmd.AppendLine("	FROM @tmpTable t");
            sqlCmd.AppendLine("	Left Join [Entity] e on e.[IDEntity] = t.[IDEntity] ");
            // A LEFT JOIN on IDEntity returns one output row per matching AttributeJurist row, so
            // an entity with two such rows would repeat the user.
            sqlCmd.AppendLine("	Left Join [AttributeJurist] aj on aj.[IDEntity] = t.[IDEntity] ");
            sqlCmd.AppendLine(" ");
            sqlCmd.AppendLine("END ");
            sqlCmd.AppendLine("ELSE ");
            sqlCmd.AppendLine("BEGIN ");
            sqlCmd.AppendLine(" ");
            sqlCmd.AppendLine("-- Regista tentativa de Login ");
            // Logs the failed attempt with a NULL IDUser and the login, domain and machine values
            // exactly as passed.
            sqlCmd.AppendLine("	INSERT INTO [UserSession] ");
            sqlCmd.AppendLine("			   ( [IDUser] ");
            sqlCmd.AppendLine("			    ,[LoginDomain] ");
            sqlCmd.AppendLine("				,[Domain] ");
            sqlCmd.AppendLine("				,[MachineName] ");
            sqlCmd.AppendLine("			    ,[StartSessionDate] ");
            sqlCmd.AppendLine("			    ,[EndSessionDate]) ");
            sqlCmd.AppendLine("			VALUES(NULL, @UserLogin, @Domain, @MachineName , GETDATE(), NULL) ");
            sqlCmd.AppendLine("END ");

            DbCommand dbCommand = db.GetSqlStringCommand(sqlCmd.ToString());
            // The parameter names must match the @UserLogin, @Domain and @MachineName placeholders
            // used throughout the batch above.
            AddTextParameter(db, dbCommand, "@UserLogin", sUser);
            AddTextParameter(db, dbCommand, "@Domain", sDomain);
            AddTextParameter(db, dbCommand, "@MachineName", sMachineName);

            return SQLExecuteReader(db, dbCommand);
        }

        /// <summary>
        /// Same inputs as GetByLoginDomain, but the lookup is done by the stored procedure
        /// spUserGetByLoginDomain on _dbOBROTRA.
        /// </summary>
        public static IDataReader GetByLoginDomainKG(string sUser, string sDomain, string sMachineName)
        {
            return GetByLoginDomainKG(_dbOBROTRA, sUser, sDomain, sMachineName);
        }

        /// <summary>
        /// Binds through SPAddInParameter rather than AddTextParameter, so null handling is left to
        /// that base method.
        /// </summary>
        public static IDataReader GetByLoginDomainKG(Database db, string sUser, string sDomain, string sMachineName)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spUserGetByLoginDomain");
            SPAddInParameter(db, dbCommand, "@UserLogin", sUser);
            SPAddInParameter(db, dbCommand, "@Domain", sDomain);            
            SPAddInParameter(db, dbCommand, "@MachineName", sMachineName);            

            return SQLExecuteReader(db, dbCommand);
        }

        /// <summary>
        /// Adds a (UserID, UserName) row to OBROTRAUser on the connection from DBConfigInstance
        /// only when no row has that IDKSIUser, so repeated calls for the same id insert once and
        /// do not change the stored name.
        /// </summary>
        public static void CopyUserAccessToSQL(int UserID, string UserName)
        {
            StringBuilder sqlCmd = new StringBuilder();
            // UserID is an int, so its text form is digits with an optional minus sign.
            sqlCmd.AppendLine("IF(NOT EXISTS(SELECT * FROM OBROTRAUser WHERE IDKSIUser = " + UserID + ")) ");
            sqlCmd.AppendLine("BEGIN ");
            // INSERT with no column list fills columns by position, so this works only while
            // OBROTRAUser has these two columns in this order.
            sqlCmd.AppendLine("INSERT INTO OBROTRAUser VALUES(" + UserID + ",@UserName) ");
            sqlCmd.AppendLine("END");

            Database db = ConnectionManager.GetInstance().DBConfigInstance();
            DbCommand dbCommand = db.GetSqlStringCommand(sqlCmd.ToString());
            AddTextParameter(db, dbCommand, "@UserName", UserName);

            SQLExecuteNonQuery(db, dbCommand);
        }

        /// <summary>
        /// Replaces the KL_Utilizadores row for utilizadorID with the given values: the batch
        /// deletes and then inserts. The three-part name [OBROTRA01].[dbo] fixes the target
        /// database whatever database the connection defaults to.
        /// </summary>
        public static void InsertKL_Utilizador(string Utilizador, string NomeUtilizador, string Senha, int Categoria, string Email, string Observacoes, string contacto, int utilizadorID,
                                                bool Advogado, int AdvogadoID, int Entrada, int AlterouSenha, string LoginDominio, int Lingua, string Tipo)
        {
            StringBuilder sqlCmd = new StringBuilder();
            // The delete first means a second call with the same utilizadorID leaves one row
            // holding the newer values instead of two.
            sqlCmd.AppendLine(" Delete [OBROTRA01].[dbo].[KL_Utilizadores] where utilizadorid = " + utilizadorID.ToString());
            sqlCmd.AppendLine(" INSERT INTO [OBROTRA01].[dbo].[KL_Utilizadores] ");
            sqlCmd.AppendLine("           ([Utilizador] ");
            sqlCmd.AppendLine("           ,[NomeUtilizador] ");
            sqlCmd.AppendLine("           ,[Senha] ");
            sqlCmd.AppendLine("           ,[Categoria] ");
            sqlCmd.AppendLine("           ,[Email] ");
            sqlCmd.AppendLine("           ,[Observacoes] ");
            sqlCmd.AppendLine("           ,[contacto] ");
            sqlCmd.AppendLine("           ,[utilizadorID] ");
            sqlCmd.AppendLine("           ,[Advogado] ");
            sqlCmd.AppendLine("           ,[AdvogadoID] ");
            sqlCmd.AppendLine("           ,[Entrada] ");
            sqlCmd.AppendLine("           ,[AlterouSenha] ");
            sqlCmd.AppendLine("           ,[LoginDominio] ");
            sqlCmd.AppendLine("           ,[Lingua] ");
            sqlCmd.AppendLine("           ,[Tipo] )");
            sqlCmd.AppendLine("     VALUES ");
            sqlCmd.AppendLine("           (@Utilizador");
            sqlCmd.AppendLine("           ,@NomeUtilizador");
            sqlCmd.AppendLine("           ,@Senha");
            sqlCmd.AppendLine("           ," + Categoria.ToString());
            sqlCmd.AppendLine("           ,@Email");
            sqlCmd.AppendLine("           ,@Observacoes");
            sqlCmd.AppendLine("           ,@contacto");
            sqlCmd.AppendLine("           ," + utilizadorID.ToString());
            // The bool is written as the literal 'true' or 'false', which SQL Server converts when
            // it stores the value in a bit column.
            if (Advogado)
                sqlCmd.AppendLine("           ,'true'");
            else
                sqlCmd.AppendLine("           ,'false'");
            sqlCmd.AppendLine("           ," + AdvogadoID.ToString());
            // -1 is stored as 0; any other value is written as is. Example: Entrada -1 gives 0,
            // Entrada 3 gives 3.
            if (Entrada == -1)
                sqlCmd.AppendLine("           ,0");
            else
                sqlCmd.AppendLine("           ," + Entrada.ToString());
            // Same rule as Entrada: AlterouSenha -1 becomes 0, any other value is kept.
            if (AlterouSenha == -1)
                sqlCmd.AppendLine("           ,0");
            else
                sqlCmd.AppendLine("           ," + AlterouSenha.ToString());
            sqlCmd.AppendLine("           ,@LoginDominio");
            sqlCmd.AppendLine("           ," + Lingua.ToString());
            sqlCmd.AppendLine("           ,@Tipo)");

            // Runs on _dbOBROTRA, whose connection serves the KL_Utilizadores lookups above.
            Database db = _dbOBROTRA;
            DbCommand dbCommand = db.GetSqlStringCommand(sqlCmd.ToString());
            AddTextParameter(db, dbCommand, "@Utilizador", Utilizador);
            AddTextParameter(db, dbCommand, "@NomeUtilizador", NomeUtilizador);
            AddTextParameter(db, dbCommand, "@Senha", Senha);
            AddTextParameter(db, dbCommand, "@Email", Email);
            AddTextParameter(db, dbCommand, "@Observacoes", Observacoes);
            AddTextParameter(db, dbCommand, "@contacto", contacto);
            AddTextParameter(db, dbCommand, "@LoginDominio", LoginDominio);
            AddTextParameter(db, dbCommand, "@Tipo", Tipo);

            SQLExecuteNonQuery(db, dbCommand);
        }

        /// <summary>
        /// Uses _dbOBROTRA at call time; the work is in spUserSessionLogout.
        /// </summary>
        public static void LogoutUser(int IDUserSession)
        {
           LogoutUser(_dbOBROTRA, IDUserSession);
        }

        /// <summary>
        /// Passes the session id to spUserSessionLogout and returns nothing.
        /// </summary>
        public static void LogoutUser(Database db, int IDUserSession)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spUserSessionLogout");
            SPAddInParameter(db, dbCommand, "@IDUserSession", IDUserSession);            

            SQLExecuteNonQuery(db, dbCommand);
        }

        /// <summary>
        /// Returns the reader from spUserGetEmail on _dbOBROTRA; the columns it carries are set by
        /// that procedure.
        /// </summary>
        public static IDataReader GetEmailUser(int IDUser)
        {
            return GetEmailUser(_dbOBROTRA, IDUser);
        }

        public static IDataReader GetEmailUser(Database db, int IDUser)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spUserGetEmail");
            SPAddInParameter(db, dbCommand, "@IDUser", IDUser);

            return SQLExecuteReader(db, dbCommand);
        }

        /// <summary>
        /// Reads this user's settings through spUserSettingGetByUser on _dbOBROTRA.
        /// </summary>
        public static IDataReader LoadUserSettings(int IDUser)
        {
            return LoadUserSettings(_dbOBROTRA, IDUser);
        }

        public static IDataReader LoadUserSettings(Database db, int IDUser)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spUserSettingGetByUser");
            SPAddInParameter(db, dbCommand, "@IDUser", IDUser);

            return SQLExecuteReader(db, dbCommand);
        }

        /// <summary>
        /// Writes one setting value for one user through spUserSettingSaveByUser; Value is passed
        /// unchanged, so null handling is up to SPAddInParameter and the procedure.
        /// </summary>
        public static void SaveUserSettings(int IDKSISetting, int IDUser, string Value)
        {
            SaveUserSettings(_dbOBROTRA, IDKSISetting, IDUser, Value);
        }

        public static void SaveUserSettings(Database db, int IDKSISetting, int IDUser, string Value)
        {            
            DbCommand dbCommand = db.GetStoredProcCommand("spUserSettingSaveByUser");
            SPAddInParameter(db, dbCommand, "@IDKSISetting", IDKSISetting);
            SPAddInParameter(db, dbCommand, "@IDUser", IDUser);
            SPAddInParameter(db, dbCommand, "@Value", Value);

            SQLExecuteNonQuery(db, dbCommand);
        }

        #region Better LOGIN Performance - Local SQL

        /// <summary>
        /// Points the connection manager at "SyncLocalDB", checks that it can open, runs the
        /// existence check, and restores "OBROTRA01" on both branches. It returns false both when
        /// the local database cannot be opened and when the user is not found there.
        /// </summary>
        public static bool ExistsUserAtLocalDB(int IDUser, string Name, int IDEntity)
        {
            //Conn OBROTRA IN LocalDB
            ConnectionManager.GetInstance().OBROTRADataBase = "SyncLocalDB";
            // The check is run against the database name just set, so it tests the local database,
            // not "OBROTRA01".
            bool bEhLocalDBKSI = ConnectionManager.GetInstance().ConnectionCanOpen(ConnectionManager.GetInstance().OBROTRADataBase); //localDB

            if (bEhLocalDBKSI)
            {
                // _dbOBROTRA is read here, after the switch, so the Database it yields comes from
                // the connection manager while "SyncLocalDB" is set.
                int iExists = ExistsUserAtLocalDB(_dbOBROTRA, IDUser, Name, IDEntity);
                //Conn OBROTRA ReSET
                ConnectionManager.GetInstance().OBROTRADataBase = "OBROTRA01";

                // spUserExists returns a count; any value above zero counts as found.
                if (iExists > 0) return true;

                return false;
            }
            else
            {
                //Conn OBROTRA ReSET
                ConnectionManager.GetInstance().OBROTRADataBase = "OBROTRA01";
                return false;
            }
        }

        /// <summary>
        /// Returns the scalar from spUserExists unchanged, so callers must compare it to zero
        /// themselves, as the bool overload does.
        /// </summary>
        public static int ExistsUserAtLocalDB(Database db, int IDUser, string Name, int IDEntity)
        {            
            DbCommand dbCommand = db.GetStoredProcCommand("spUserExists");

            SPAddInParameter(db, dbCommand, "@IDUser", IDUser);
            SPAddInParameter(db, dbCommand, "@Name", Name);
            SPAddInParameter(db, dbCommand, "@IDEntity", IDEntity);            

            return SQLExecuteScalar(db, dbCommand);
        }

        /// <summary>
        /// Same switch, check and reset as ExistsUserAtLocalDB, but wrapped around
        /// spInsertUserLocal. The return value reports only whether the local database could be
        /// opened; true does not come from anything the procedure returns.
        /// </summary>
        public static bool InsertUserAtLocalDB(
                            int IDUser,
                            int IDLanguage,
                            int IDEntity,
                            string Name,
                            string LoginApp,
                            string LoginDomain,
                            string Domain,
                            string Contact,
                            string Email,
                            string Notes,
                            string Password,
                            string Question,
                            string Answer,
                            int? CreatedByUser,
                            int? ModifiedByUser,
                            DateTime? CreateDate,
                            DateTime? ModifyDate,
                            bool Setup,
                            int IDProfile,
                            string CheckUser,
                            bool AllowCollectData,
                            bool IsActive)
        {
            //Conn OBROTRA IN LocalDB
            ConnectionManager.GetInstance().OBROTRADataBase = "SyncLocalDB";
            // If this is false the insert is skipped entirely and the method returns false after
            // resetting OBROTRADataBase.
            bool bEhLocalDBKSI = ConnectionManager.GetInstance().ConnectionCanOpen(ConnectionManager.GetInstance().OBROTRADataBase); //localDB

            if (bEhLocalDBKSI)
            {
                // Called after the switch to "SyncLocalDB" and before the reset, so _dbOBROTRA is
                // read while the local database name is in effect.
                InsertUserAtLocalDB(_dbOBROTRA,
                     IDUser,
                     IDLanguage,
                     IDEntity,
                     Name,
                     LoginApp,
                     LoginDomain,
                     Domain,
                     Contact,
                     Email,
                     Notes,
                     Password,
                     Question,
                     Answer,
                     CreatedByUser,
                     ModifiedByUser,
                     CreateDate,
                     ModifyDate,
                     Setup,
                     IDProfile,
                     CheckUser,
                     AllowCollectData,
                     IsActive);

                //Conn OBROTRA ReSET
                ConnectionManager.GetInstance().OBROTRADataBase = "OBROTRA01";

                // Reached only if the insert did not throw; the procedure's own outcome is not
                // inspected.
                return true;
            }
            else
            {
                //Conn OBROTRA ReSET
                ConnectionManager.GetInstance().OBROTRADataBase = "OBROTRA01";
                return false;
            }
        }

        /// <summary>
        /// Binds all 22 values by name to spInsertUserLocal and runs it with no result read back.
        /// </summary>
        public static void InsertUserAtLocalDB(
                            Database db,
                            int IDUser, 
                            int IDLanguage, 
                            int IDEntity, 
                            string Name, 
                            string LoginApp, 
                            string LoginDomain, 
                            string Domain, 
                            string Contact, 
                            string Email, 
                            string Notes, 
                            string Password, 
                            string Question, 
                            string Answer,
                            int? CreatedByUser,
                            int ? ModifiedByUser,
                            DateTime ? CreateDate,
                            DateTime? ModifyDate,
                            bool Setup,
                            int IDProfile,
                            string CheckUser,
                            bool AllowCollectData,
                            bool IsActive
            )
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spInsertUserLocal");
            SPAddInParameter(db, dbCommand, "@IDUser", IDUser);
            SPAddInParameter(db, dbCommand, "@IDLanguage", IDLanguage);
            SPAddInParameter(db, dbCommand, "@IDEntity", IDEntity);
            SPAddInParameter(db, dbCommand, "@Name", Name);
            SPAddInParameter(db, dbCommand, "@LoginApp", LoginApp);
            SPAddInParameter(db, dbCommand, "@LoginDomain", LoginDomain);
            SPAddInParameter(db, dbCommand, "@Domain", Domain);
            SPAddInParameter(db, dbCommand, "@Contact", Contact);
            SPAddInParameter(db, dbCommand, "@Email", Email);
            SPAddInParameter(db, dbCommand, "@Notes", Notes);
            SPAddInParameter(db, dbCommand, "@Password", Password);
            SPAddInParameter(db, dbCommand, "@Question", Question);
            SPAddInParameter(db, dbCommand, "@Answer", Answer);
            // Casting to object selects the object-typed parameter overload; a null int? or
            // DateTime? boxes to a null reference, and a value boxes to a plain int or DateTime.
            SPAddInParameter(db, dbCommand, "@CreatedByUser", (object)CreatedByUser);
            SPAddInParameter(db, dbCommand, "@ModifiedByUser", (object)ModifiedByUser);
            SPAddInParameter(db, dbCommand, "@CreateDate", (object)CreateDate);
            SPAddInParameter(db, dbCommand, "@ModifyDate", (object)ModifyDate);
            SPAddInParameter(db, dbCommand, "@Setup", Setup);
            SPAddInParameter(db, dbCommand, "@IDProfile", IDProfile);
            SPAddInParameter(db, dbCommand, "@CheckUser", CheckUser);
            SPAddInParameter(db, dbCommand, "@AllowCollectData", AllowCollectData);
            SPAddInParameter(db, dbCommand, "@IsActive", IsActive);


            SQLExecuteNonQuery(db, dbCommand);
        }

        #endregion 

        /// <summary>
        /// Calls spUtilizadorTemAcesso on _dbMaster with two positional int arguments and returns
        /// its scalar as an int; what the number means is decided by the procedure.
        /// </summary>
        public static int TemAcesso(int utilizadorID, int empresaID)
        {
            // Example: utilizadorID 7 and empresaID 2 produce the text "execute
            // dbo.spUtilizadorTemAcesso 7, 2", so the argument order must match the procedure's
            // parameter order.
            string sSQL = "execute dbo.spUtilizadorTemAcesso " + utilizadorID.ToString() + ", " + empresaID.ToString();

            return SQLExecuteScalar(_dbMaster, sSQL);
        }
	}
}
