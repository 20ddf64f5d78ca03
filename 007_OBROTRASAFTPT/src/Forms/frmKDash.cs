/*
 * A form that runs hidden (zero opacity, no taskbar entry) and, when loaded, sets the KDash client
 * context from hParameters, starts its service and then polls every 30 seconds for a KAMAEGEST
 * process, calling user exit and closing once none is running. Separately, StartConnections loads
 * the app configuration and calls TryConnect, which sets the bConnectBD and bHaveConfig flags.
 * Only when bConnectBD is true does it open the chosen company through ConnectCompany. hParameters
 * must be filled before the form loads, because the Load handler reads it.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using OBROTRA.BusinessComponents.License;
using OBROTRA.BusinessEntities.Empresa;
using OBROTRA.DashService.Client;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.Windows.Forms;
using Process=System.Diagnostics.Process;
using System.Collections.Generic;

namespace OBROTRA.SAFTPT.Forms
{
    public partial class frmKDash : FormBase
    {
        #region Variable declaration

        ///<summary>
        /// used to operate the GHashTable
        ///</summary>
        public Hashtable hParameters;

        ///<summary>
        ///Used to check for KG running
        ///</summary>
        private readonly Timer tmrServiceControl;

        /// <summary>
        /// Set by TryConnect to whether the default database could be reached; StartConnections
        /// reads it to decide whether to attempt the company connection.
        /// </summary>
        private bool bConnectBD;
        /// <summary>
        /// Set by TryConnect to whether a connection configuration was found, copied from the ini
        /// file or written into the executable's config.
        /// </summary>
        private bool bHaveConfig;

        #endregion

        #region Constructor and Destructor

        public frmKDash()
        {
            InitializeComponent();
            
            bConnectBD = false;
            bHaveConfig = false;

            //load timers
            tmrServiceControl = new Timer();
            tmrServiceControl.Tick += tmrServiceControl_Tick;
            // TimeSpan.FromSeconds(30).TotalMilliseconds is 30000.0, so the interval is 30000 ms.
            // The timer is not enabled here; that happens only in frmKDash_Load.
            tmrServiceControl.Interval = (int)TimeSpan.FromSeconds(30).TotalMilliseconds;
        }

        #endregion

        #region Form - Events Handlers
        #region Timer

        private void tmrServiceControl_Tick(object sender, EventArgs e)
        {
            // Only processes named KAMAEGEST (in any casing) are listed, so one that exits meanwhile is not read.
            List<Process> lProcesses = new List<Process>(Process.GetProcessesByName("KAMAEGEST"));
            // When no such process is found, the timer is disabled before the exit call and Close,
            // so a later tick cannot repeat them.
            if (lProcesses.Count == 0)
            {
                tmrServiceControl.Enabled = false;
                KDashClientManager.GetInstance().CallUserExit();
                Close();
            }

        }

        #endregion

        #endregion

        #region Form - Events

        //Logica de ligação a KamaeGest
        public bool StartConnections(int iEmpresaID)
        {
            // Stays false unless both the default database connects and ConnectCompany succeeds.
            bool bReturn = false;

            LogMessage("Obtem configuração ");
            WinAppContext.GetAppConfigSettings();

            LogMessage("Tenta ligar ao servidor SQL ");
            TryConnect();

            if (bConnectBD)
            {
                LogMessage("Tenta ligar à empresa indicada ");
                bReturn = ConnectCompany(iEmpresaID);
            }

            return bReturn;
        }

        //Tentar ligar à base de dados
        private void TryConnect()
        {
            //Caso consigue conectar
            bConnectBD = WinAppContext.ConsegueLigarDBDefault();
            // In the failure branch, the ini file is tried first and writing the connection string
            // from OBROTRA.exe.config is the fallback. bConnectBD remains false on this path, so
            // the same StartConnections call does not try the company.
            if (!bConnectBD)
            {
                bHaveConfig = GetConnetionFromKG();
                if (!bHaveConfig)
                    bHaveConfig =
                        WinAppContext.WiteConnectionString("OBROTRA.exe.config",
                                                           Application.ExecutablePath + ".config", "KamaeGest");
            }
            else
            {
                bHaveConfig = true;
            }
        }

        //estabilishes the correct database
        private bool GetConnetionFromKG()
        {
            bool bReturn = false;

            string sKamaeGestPath = Environment.CurrentDirectory;
            // Keeps the path up to and including its last backslash, e.g. C:\Apps\Kamae\Saft
            // becomes C:\Apps\Kamae\. With no backslash, LastIndexOf gives -1 and the result is an
            // empty string.
            sKamaeGestPath = sKamaeGestPath.Substring(0, sKamaeGestPath.LastIndexOf("\\") + 1);

            try
            {
                // The ini file is copied from the parent folder only when the current folder lacks
                // it. Any copy error is swallowed, so the existence check below alone decides the
                // result.
                if (
                    !FileManager.FicheiroExiste(Environment.CurrentDirectory + "\\kamaegest.ini") &&
                    FileManager.FicheiroExiste(sKamaeGestPath + "Kamaegest.ini"))
                {
                    FileManager.CopyFile(sKamaeGestPath + "kamaegest.ini",
                                         Environment.CurrentDirectory + "\\Kamaegest.ini");
                }
            }
            catch
            {
            }

            // Only when the ini file now exists are its settings read, written as connection
            // strings into the executable's config and the config reloaded, and only then is true
            // returned.
            if (FileManager.FicheiroExiste(Environment.CurrentDirectory + "\\kamaegest.ini"))
            {
                WinAppContext.ReadFileIni("KamaeGest.ini");
                Application.DoEvents();
                WinAppContext.WriteKGConnStrings(Application.ExecutablePath + ".config");
                Application.DoEvents();
                AppConfigManager.RefreshConfig();
                Application.DoEvents();

                bReturn = true;
            }

            return bReturn;
        }

        //liga à empresa
        private bool ConnectCompany(int iEmpresaID)
        {
            bool bConnect = false;
            // Holds the description of the step in progress, so the catch block can report which
            // step failed.
            string sMsgError = "";
            try
            {
                sMsgError = "Tenta obter os dados da Empresa seleccionada.";
                LogMessage(sMsgError);
                WinAppContext.Empresa = EmpresaBusinessRules.GetEmpresa(iEmpresaID);

                // An empty NC triggers a NIF update first. NC is re-read from the database in
                // either case.
                if (string.IsNullOrEmpty(WinAppContext.Empresa.NC))
                {
                    sMsgError = "Tenta actualizar os NIFs das Empresas.";
                    LogMessage(sMsgError);
                    LicenseRules.UpdateNIFs();
                }

                sMsgError = "Tenta obter o NIF da Empresa seleccionada.";
                LogMessage(sMsgError);
                WinAppContext.Empresa.NC = EmpresaBusinessRules.GetEmpresaNC(WinAppContext.Empresa.IDEmpresa);

                sMsgError = "Tenta conectar à Base de Dados.";
                LogMessage(sMsgError);
                string sBD = AppConfigManager.GetDBNameConnection(WinAppContext.EmpresaBaseDados,
                                                                  WinAppContext.EmpresaBaseDados, true,
                                                                  EnumConnection.BackupService.ToString());
                // Only after a successful test does this database become current and get
                // registered under EnumConnection.Backup.
                if (WinAppContext.ConsegueLigarDB(WinAppContext.EmpresaBaseDados))
                {
                    ConnectionManager.GetInstance().CurrentDataBase = WinAppContext.EmpresaBaseDados;
                    ConnectionManager.GetInstance().AddDatabase(EnumConnection.Backup, WinAppContext.EmpresaBaseDados);
                    bConnect = true;
                }
                else
                {
                    LogMessage("Não foi possível conectar à Empresa seleccionada: " + WinAppContext.EmpresaBaseDados +
                               ".");
                    bConnect = false;
                }
            }
            catch (Exception ex)
            {
                // The error dialog appears only while the form is visible; otherwise the failure
                // is only logged.
                if (Visible)
                    ShowUserInputInformation(sMsgError + Environment.NewLine + ex.Message, "Conectar à Empresa");

                LogMessage("ERRO: Conectar à Empresa: " + ex.Message);
                bConnect = false;
            }

            return bConnect;
        }
        #endregion

        #region Methods

        private static void LogMessage(string sMessage)
        {
            // Messages are written, prefixed with ">> ", only while debug logging is on.
            if (Logger.LogDebug) Logger.append(">> " + sMessage, Logger.INFO);
        }

        #endregion

        #region form events

        private void frmKDash_Load(object sender, EventArgs e)
        {
			KDashClientManager.UserAllowCollectData = true;
            // Requires the Client and IDUser entries. A missing key yields null, so ToString
            // throws, and a non-numeric IDUser makes int.Parse throw.
            KDashClientManager.GetInstance().SetCurrentContext(hParameters["Client"].ToString(), int.Parse(hParameters["IDUser"].ToString()));
            KDashClientManager.GetInstance().StartService(hParameters["AppName"].ToString(), hParameters["AppType"].ToString(), hParameters["AppVersion"].ToString());

            // Process monitoring begins only after the service has been started.
            tmrServiceControl.Enabled = true;
        }

        #endregion
    }
}
