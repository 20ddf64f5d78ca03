namespace OBROTRA.DataAccess.License {
    using OBROTRA.Util;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using System;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Text;

    public class LicenseDataAccess : BaseDataAccess {

        /// <summary>
        /// Licence data lives on the KGMaster connection, separate from the case database used by
        /// the other data access classes.
        /// </summary>
        private static Microsoft.Practices.EnterpriseLibrary.Data.Database _dbKGMaster = ConnectionManager.GetInstance().GetDatabase(OBROTRA.Util.Enums.EnumConnection.KGMaster);

        #region Methods

        public static void InsertLicense(string sModuleKey, int iIDEmpresa, string sNIF, string sActivationKey, bool bIsActive, int iIDModuleKey) {
            InsertLicense(_dbKGMaster, sModuleKey, iIDEmpresa, sNIF, sActivationKey, bIsActive, iIDModuleKey);
        }

        /// <summary>
        /// Inserts a licence row, or if a matching row already exists, only sets its IsActive flag.
        /// Null strings become empty strings, so a missing value is stored as empty text and never
        /// as NULL.
        /// </summary>
        public static void InsertLicense(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string sModuleKey, int iIDEmpresa, string sNIF, string sActivationKey, bool bIsActive, int iIDModuleKey) {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.AppendLine("Declare @ModuleKey nvarchar(20)");
            sBuilder.AppendLine("Declare @IDEmpresa int");
            sBuilder.AppendLine("Declare @NIF varchar(50)");
            sBuilder.AppendLine("Declare @ActivationKey varchar(50)");
            sBuilder.AppendLine("Declare @IDModuleKey int");

            // The user-supplied strings arrive as parameters and are copied into local variables,
            // so the batch below can refer to one name throughout. The integer ids are written
            // straight into the SQL text.
            sBuilder.AppendLine("set @ModuleKey = @ModuleKeyValue");
            sBuilder.AppendLine("set @IDEmpresa =" + iIDEmpresa.ToString());
            // Spaces are stripped before the NIF is stored and compared. For example, "123 456
            // 789" is saved as "123456789".
            sBuilder.AppendLine("set @NIF =  REPLACE(@NIFValue, ' ' , '') ");
            sBuilder.AppendLine("set @ActivationKey = @ActivationKeyValue");
            sBuilder.AppendLine("set @IDModuleKey = " + iIDModuleKey);
            sBuilder.Append("");
            // The existence check and the insert both compare the NIF with all spaces removed, so
            // the same licence is not inserted twice when only the spacing of the NIF differs.
            sBuilder.AppendLine("IF not exists (select * from [FensatiaGestMaster].[dbo].[Licensa] where ModuleKey = @ModuleKey AND EmpresaID = @IDEmpresa ");
            sBuilder.AppendLine(" AND REPLACE(NIF, ' ', '') = @NIF AND ActivationKey = @ActivationKey AND IDModuleKey = @IDModuleKey )");
            sBuilder.AppendLine("begin");
            sBuilder.AppendLine("INSERT INTO [FensatiaGestMaster].[dbo].[Licensa]([ModuleKey],[EmpresaID],[NIF],[ActivationKey],[IsActive], IDModuleKey) ");
            sBuilder.Append(" VALUES ( @ModuleKey, @IDEmpresa, @NIF, @ActivationKey ");
            // IsActive is written into the SQL text as the literal 1 or 0 rather than passed as a
            // parameter. The same choice is made for the UPDATE branch below.
            if (bIsActive) {
                sBuilder.Append(", 1");
            }
            else {
                sBuilder.Append(", 0");
            }
            sBuilder.AppendLine(", @IDModuleKey )");
            sBuilder.AppendLine("End");
            sBuilder.AppendLine("ELSE BEGIN");
            sBuilder.AppendLine("UPDATE [FensatiaGestMaster].[dbo].[Licensa] ");
            sBuilder.Append("set [IsActive] = ");
            if (bIsActive) {
                sBuilder.AppendLine("1");
            }
            else {
                sBuilder.AppendLine("0");
            }
            // This WHERE compares the stored NIF as it is, while @NIF has its spaces removed. The
            // UPDATE therefore matches only rows whose stored NIF has no spaces. It also does not
            // filter on IDModuleKey, so it can change IsActive on every row with the same module
            // key, company, NIF and activation key.
            sBuilder.AppendLine("Where ModuleKey = @ModuleKey and EmpresaID = @IDEmpresa and NIF = @NIF and ActivationKey = @ActivationKey");
            sBuilder.AppendLine("END");

            DbCommand dbCommand = db.GetSqlStringCommand(sBuilder.ToString());
            db.AddInParameter(dbCommand, "@ModuleKeyValue", System.Data.DbType.String, sModuleKey ?? string.Empty);
            db.AddInParameter(dbCommand, "@NIFValue", System.Data.DbType.String, sNIF ?? string.Empty);
            db.AddInParameter(dbCommand, "@ActivationKeyValue", System.Data.DbType.String, sActivationKey ?? string.Empty);
            SQLExecuteNonQuery(db, dbCommand);
        }



        public static string GetActivationKey(string sNIF, int iIDEmpresa, string sModuleKey) {
            return GetActivationKey(_dbKGMaster, sNIF, iIDEmpresa, sModuleKey);
        }


        /// <summary>
        /// Returns the active activation key for this NIF, company and module key. When there is
        /// none, the batch may take the key of another company's active licence for the same
        /// module. That happens only when both companies share the same pinid and that pin matches
        /// the pattern tested below. Otherwise the result is null.
        /// </summary>
        public static string GetActivationKey(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string sNIF, int iIDEmpresa, string sModuleKey) {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append(" Declare @ActivationKey nvarchar(50)");
            sBuilder.Append(" Declare @PinID int");
            // The NIF is compared with spaces removed on both sides, so stored and supplied values
            // match however they are spaced. If this subquery returns more than one row, SQL
            // Server raises an error, because the value is assigned with set.
            sBuilder.Append(" set @ActivationKey = (SELECT [ActivationKey] FROM [Licensa]  LEFT JOIN Modulos on Modulos.IDModule= Licensa.IDModuleKey " +
                            " WHERE IsActive = 1 AND REPLACE (NIF, ' ', '') = REPLACE(");
            sBuilder.Append("@NIF");
            sBuilder.Append(", ' ','') AND EmpresaID = ");
            sBuilder.Append(iIDEmpresa.ToString());
            sBuilder.Append(" AND Modulos.ModuleKey =");
            sBuilder.Append("@ModuleKey");
            sBuilder.Append(")");

            // The fallback runs only when no key was found for this exact NIF and company.
            sBuilder.Append(" if(@ActivationKey is null) begin");

            sBuilder.Append(" if(" +
                            " exists (SELECT * FROM [Licensa] LEFT JOIN Modulos on Modulos.IDModule= Licensa.IDModuleKey " +
                            " WHERE IsActive = 1 AND Modulos.ModuleKey =");
            sBuilder.Append("@ModuleKey");
            sBuilder.Append(")) begin");

            // The company is taken with top 1 and no ORDER BY, so when several companies hold an
            // active licence for the module, which one is compared is not determined.
            sBuilder.Append(" set @PinID = (select pinid from empresas where empresaid = " +
                            "(SELECT top 1 empresaid FROM [Licensa] LEFT JOIN Modulos on Modulos.IDModule= Licensa.IDModuleKey " +
                            " WHERE IsActive = 1 AND Modulos.ModuleKey =");
            sBuilder.Append("@ModuleKey");
            sBuilder.Append("))");

            sBuilder.Append(" if( @PinID = (select pinid from empresas where empresaid = ");
            sBuilder.Append(iIDEmpresa.ToString());
            sBuilder.Append(") and exists(select pin from pin where pin like 'ABY8%' and pinID = @PinID)) begin"); // Detectar se o PIN é de demo. Só assim podemos passar para lá a licença do outro módulo.

            // top 1 without ORDER BY: with several active licences for the module, any one of
            // their keys may be returned.
            sBuilder.Append(" set @ActivationKey = (SELECT top 1 [ActivationKey] FROM [Licensa]  LEFT JOIN Modulos on Modulos.IDModule= Licensa.IDModuleKey " +
                            " WHERE IsActive = 1 AND Modulos.ModuleKey =");
            sBuilder.Append("@ModuleKey");
            sBuilder.Append(")");

            // The three end keywords close the null check, the exists check and the pin check, in
            // that order.
            sBuilder.Append(" end end end");
            sBuilder.Append(" select @ActivationKey as ActivationKey");

            DbCommand dbCommand = db.GetSqlStringCommand(sBuilder.ToString());
            db.AddInParameter(dbCommand, "@NIF", System.Data.DbType.String, sNIF ?? string.Empty);
            db.AddInParameter(dbCommand, "@ModuleKey", System.Data.DbType.String, sModuleKey ?? string.Empty);
            return SQLExecuteString(db, dbCommand);
        }



        public static void InsertTrialPin(string pin, string startDate, string endDate) {
        }

        /// <summary>
        /// Runs arbitrary SQL text against the licence master database and returns a single string
        /// result.
        /// </summary>
        public static string ExecuteSqlString(string sql) {
            DbCommand dbCommand = _dbKGMaster.GetSqlStringCommand(sql);
            return SQLExecuteString(_dbKGMaster, dbCommand);
        }

        public static void SQLExecuteNonQuery(string sql) {
            DbCommand dbCommand = _dbKGMaster.GetSqlStringCommand(sql);
            SQLExecuteNonQuery(_dbKGMaster, dbCommand);
        }

        public static string CalcPuk(string query) {
            return CalcPuk(_dbKGMaster, query);
        }

        public static string CalcPuk(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string query) {
            // The query text is run exactly as given through a new DataContext on the same
            // connection string. Only the first column of the first row is used, and
            // Converter.ToStr receives null when there are no rows.
            System.Data.Linq.DataContext dataContext = new System.Data.Linq.DataContext(db.ConnectionString);
            return Util.Converter.ToStr(dataContext.ExecuteQuery<string>(query).FirstOrDefault());
        }

        #endregion
    }

    public class ModuleDataAccess : BaseDataAccess {
        private static Microsoft.Practices.EnterpriseLibrary.Data.Database _dbKGMaster = ConnectionManager.GetInstance().GetDatabase(OBROTRA.Util.Enums.EnumConnection.KGMaster);

        #region Methods


        public static void InsertModule(string sModuleKey, string sName, string sDescription) {
            InsertModule(_dbKGMaster, sModuleKey, sName, sDescription);
        }

        /// <summary>
        /// Null strings are stored as empty text. A second call with the same key inserts another
        /// row, because nothing here checks for an existing module.
        /// </summary>
        public static void InsertModule(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string sModuleKey, string sName, string sDescription) {
            string sQuery = "INSERT INTO [FensatiaGestMaster].[dbo].[Modulos]([Name],[Description],[ModuleKey]) ";
            sQuery += " VALUES ( @Name, @Description, @ModuleKey";
            sQuery += " )";

            System.Data.Common.DbCommand dbCommand = db.GetSqlStringCommand(sQuery);
            db.AddInParameter(dbCommand, "@Name", System.Data.DbType.String, sName ?? string.Empty);
            db.AddInParameter(dbCommand, "@Description", System.Data.DbType.String, sDescription ?? string.Empty);
            db.AddInParameter(dbCommand, "@ModuleKey", System.Data.DbType.String, sModuleKey ?? string.Empty);
            SQLExecuteNonQuery(db, dbCommand);

        }

        public static int GetIDModule(string sModuleKey) {
            return GetIDModule(_dbKGMaster, sModuleKey);
        }

        /// <summary>
        /// Looks the module up by key in the unqualified Modulos table on the licence master
        /// connection.
        /// </summary>
        public static int GetIDModule(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string sModuleKey) {
            string sQuery = "SELECT IDModule FROM Modulos WHERE ModuleKey = @ModuleKey";

            System.Data.Common.DbCommand dbCommand = db.GetSqlStringCommand(sQuery);
            db.AddInParameter(dbCommand, "@ModuleKey", System.Data.DbType.String, sModuleKey ?? string.Empty);
            return SQLExecuteScalar(db, dbCommand);
        }

        public static string ActivationKeyGet(string moduleKey, string nif) {
            return ActivationKeyGet(_dbKGMaster, moduleKey, nif);
        }

        public static string ActivationKeyGet(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string moduleKey, string nif) {

            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spActivationKeyGet");
            SPAddInParameter(db, dbCommand, "@ModuleKey", moduleKey);
            SPAddInParameter(db, dbCommand, "@NIF", nif);

            // The lookup rules, including any handling of spaces in the NIF, are those of
            // spActivationKeyGet, unlike GetActivationKey above.
            return SQLExecuteString(db, dbCommand);
        }

        #endregion
    }
}
