using System;
using System.Collections;
using System.IO;
using OBROTRA.BusinessEntities.Option;
using OBROTRA.Util;
using OBROTRA.Util.Enums;

namespace OBROTRA.Windows.Facade
{
    /// <summary>
    /// One context per process for the Windows programs: the application's assembly details, its
    /// settings, the company, user and options in use, and the connection set-up steps.
    /// </summary>
    public class WinApplicationContext
    {
        /// <summary>
        /// Connection strings whose name starts with this prefix are the company program's
        /// databases, rewritten by WriteKGConnStrings.
        /// </summary>
        private const string KGConnectionPrefix = "FensatiaGest";

        private static WinApplicationContext instance;
        private static readonly object padlock = new object();

        private readonly ApplicationInfo appInfo = new ApplicationInfo(true);
        private Hashtable iniParameters = new Hashtable();
        private OptionCollection options;

        private WinApplicationContext()
        {
            AppType = EnumAplication.FensatiaGest;
            AppConfig = new AppConfig();
            Empresa = new OBROTRA.BusinessEntities.Empresa.Empresa();
            Utilizador = new OBROTRA.BusinessEntities.Utilizador.Utilizador();
        }

        public static WinApplicationContext GetInstance()
        {
            lock (padlock)
            {
                if (instance == null)
                    instance = new WinApplicationContext();
                return instance;
            }
        }

        #region Application
        public string AppTitle { get { return appInfo.AppTitle; } }
        public string AppProduct { get { return appInfo.AppProduct; } }
        public string AppFileVersion { get { return appInfo.AppFileVersion; } }
        public string AppBuildDate { get { return appInfo.AppBuildDate; } }
        public EnumAplication AppType { get; set; }
        public AppConfig AppConfig { get; private set; }
        #endregion

        #region Company, user and options
        public OBROTRA.BusinessEntities.Empresa.Empresa Empresa { get; set; }

        /// <summary>
        /// Name of the connection of the company in use.
        /// </summary>
        public string EmpresaBaseDados { get { return Empresa.EmpresaBaseDados; } }

        public OBROTRA.BusinessEntities.Utilizador.Utilizador Utilizador { get; set; }

        public OBROTRA.BusinessEntities.Opcoes.Opcoes Opcoes { get; set; }

        /// <summary>
        /// The options of the current database, read on first use.
        /// </summary>
        public OptionCollection Options
        {
            get
            {
                if (options == null)
                    options = OptionBusinessRules.LoadOptionCollection();
                return options;
            }
        }
        #endregion

        #region Settings
        /// <summary>
        /// Reads AppConfig from the appSettings and makes the master database (key DBKGMaster) the
        /// default connection when none is set yet.
        /// </summary>
        public void GetAppConfigSettings()
        {
            int iTimeOut;
            if (!int.TryParse(AppConfigManager.GetConfigIfExists("CommandTimeOut"), out iTimeOut) || iTimeOut <= 0)
                iTimeOut = ConnectionManager.GetInstance().DefaultCommandTimeOut;
            AppConfig.CommandTimeOut = iTimeOut;
            AppConfig.PastaExportacao = AppConfigManager.GetConfigIfExists(AppConfig.PastaExportacao, "PastaExportacao");

            if (string.IsNullOrEmpty(ConnectionManager.GetInstance().DefaultDataBase))
                ConnectionManager.GetInstance().DefaultDataBase =
                    AppConfigManager.GetConfigIfExists(Constants.APPCONFIG_DEFAULT_DBKGMaster, Constants.APPCONFIG_KEY_DBKGMaster);
        }

        /// <summary>
        /// Saves AppConfig into the program's config file.
        /// </summary>
        public bool SetConfigFile()
        {
            return AppConfigManager.UpdateAppSettings("PastaExportacao", AppConfig.PastaExportacao ?? string.Empty)
                && AppConfigManager.UpdateAppSettings("CommandTimeOut", AppConfig.CommandTimeOut.ToString());
        }

        /// <summary>
        /// Reads the KEY=VALUE lines of an ini file (a relative name is looked for in the working
        /// folder) for WriteKGConnStrings. Keys are kept in upper case, [sections] and ';' comments
        /// are skipped. Returns false when the file cannot be read.
        /// </summary>
        public bool ReadFileIni(string sFileName)
        {
            Hashtable hParameters = new Hashtable();
            try
            {
                foreach (string sLine in File.ReadAllLines(Path.Combine(Environment.CurrentDirectory, sFileName)))
                {
                    string sTrim = sLine.Trim();
                    int iPos = sTrim.IndexOf('=');
                    if (sTrim.StartsWith("[") || sTrim.StartsWith(";") || iPos <= 0)
                        continue;
                    string sKey = sTrim.Substring(0, iPos).Trim().ToUpper();
                    if (!hParameters.ContainsKey(sKey))
                        hParameters.Add(sKey, sTrim.Substring(iPos + 1).Trim());
                }
            }
            catch
            {
                return false;
            }
            iniParameters = hParameters;
            return true;
        }

        /// <summary>
        /// Rewrites, in the given config file, the company program's connection strings with the
        /// server and login read by ReadFileIni.
        /// </summary>
        public bool WriteKGConnStrings(string sConfigFile)
        {
            return AppConfigManager.WriteConnStringsGroup(sConfigFile, iniParameters, KGConnectionPrefix);
        }

        /// <summary>
        /// Copies the connection string sConnName from the config file sSourceConfig (found beside
        /// the program or in the installed FensatiaLei folders) into sDestinationConfig.
        /// </summary>
        public bool WiteConnectionString(string sSourceConfig, string sDestinationConfig, string sConnName)
        {
            string sSourceFile = AppConfigManager.GetConfigFileLocation(sSourceConfig);
            return sSourceFile != null && AppConfigManager.CopyConnectionString(sSourceFile, sDestinationConfig, sConnName);
        }
        #endregion

        #region Connections
        /// <summary>
        /// True when a connection to the named database opens.
        /// </summary>
        public bool ConsegueLigarDB(string sDataBase)
        {
            return ConnectionManager.GetInstance().ConnectionCanOpen(sDataBase);
        }

        /// <summary>
        /// True when a connection to the default database opens.
        /// </summary>
        public bool ConsegueLigarDBDefault()
        {
            return ConsegueLigarDB(ConnectionManager.GetInstance().DefaultDataBase);
        }

        public string DescodificaPassword(string sPassword)
        {
            return DBUtils.DescPwd(sPassword);
        }
        #endregion
    }
}
