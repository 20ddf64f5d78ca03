/*
 * Reports a desktop user's session to a remote dashboard web service and reacts to what the
 * service sends back. StarService fills the stored identity (URL, user, domain, client, ID) and
 * sends one user update, either on the caller's thread or on a BackgroundWorker. That update
 * gathers entity or company data and machine information first. A positive reply is read as hours
 * and arms the still-alive timer, and each heartbeat reply can reset that period again.
 * GetMessageOnStart arms a second timer that polls for messages, shows flagged ones as modal
 * dialogs and lets a MsgTimeout message change the polling period. CallUserExit stops both cycles
 * and signals the exit; crash reports, feedback and the two static ReportToUsage wrappers work
 * independently of the cycles.
 */
namespace OBROTRA.DashService.Client
{
    using OBROTRA.BusinessEntities.Entidades;
    using OBROTRA.BusinessEntities.Opcoes;
    using OBROTRA.BusinessEntities.User;
    using OBROTRA.BusinessEntities.Utilizador;
    using OBROTRA.BusinessObjects.User;
    using OBROTRA.DashService.Client.Forms;
    using OBROTRA.Util.ReportUsageService;
    using KDashServiceClient = OBROTRA.Util.ReportUsageService;
    using AppContext = OBROTRA.Util.AppContext;
    using OBROTRA.Util;
    using OBROTRA.Util.Enums;
    using OBROTRA.Windows.Facade;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Management;
    using System.Windows.Forms;

    /// <summary>
    /// <para>Created due to Monitorização da Utilização da nova versão de Execução/Administração LN (Campanha 2012/2013)</para>
    /// <para>  -> Suporte a estatisticas de utilização de cada utilizador</para>
    /// <para>  -> Envio de Mensagens</para>
    /// <para>  -> tratamento de Exceções</para>
    /// <para>  -> lista de metodos remotos</para>
    /// </summary>
    public class KDashServiceUtil
    {
        /// <summary>
        /// Identity and endpoint data sent with every service call; the string fields start empty
        /// rather than null so the IsNullOrEmpty checks treat unset and empty alike, and IDUser 0
        /// counts as unset because StarService only stores values above zero.
        /// </summary>
        internal class ServiceSimpleParameters
        {
            public int IDUser = 0;
            public string UserName = string.Empty;
            public string Domain = string.Empty;
            public string ClienteName = string.Empty;
            public string URL = string.Empty;
        }

        /// <summary>
        /// Full payload for the user update: the identity fields plus user, entity, address,
        /// contact and machine data, filled in stages by the entity lookups and GetSytemInfo before
        /// being passed field by field to UserUpdate.
        /// </summary>
        internal class ServiceExtendedParameters : ServiceSimpleParameters
        {
            public string Role = string.Empty;
            public string Name = string.Empty;
            public string EntityName = string.Empty;
            public string Nacionality = string.Empty;
            public string Address = string.Empty;
            public string Local = string.Empty;
            public string PostalCode = string.Empty;
            public string PostalCodeLocal = string.Empty;
            public string Country = string.Empty;
            public string EMail = string.Empty;
            public string Phone = string.Empty;
            public string VATNumber = string.Empty;
            public string UserCreatedDate = string.Empty;
            public string OS = string.Empty;
            public string CPU = string.Empty;
            public string RAM = string.Empty;
            public string ComputerName = string.Empty;
            public string Office = string.Empty;
            public string HD = string.Empty;
            public string HDFreeSpace = string.Empty;
            public string SoftwareType = string.Empty;
            public string Software = string.Empty;
            public string SoftVersion = string.Empty;
        }

        /// <summary>
        /// Crash report payload; the screenshot arrives either as bytes in ScreenShot or as a path
        /// in FileScreenShot, and the worker reads the file only when the bytes are null.
        /// </summary>
        internal class ServiceExceptionParameter : ServiceSimpleParameters
        {
            public byte[] ScreenShot = null;
            public string ExceptionMessage = string.Empty;
            //Esta variável é apenas o nome do ficheiro de ScreenShot
            public string FileScreenShot = string.Empty;
        }

        /// <summary>
        /// Heartbeat cycle: the timer only starts once a user update or heartbeat reply gives a
        /// positive number of hours, and each tick runs the worker unless it is still busy with the
        /// previous call.
        /// </summary>
        Timer tmrUserStillAlive;
        BackgroundWorker myBWorkerUserStillAlive;

        /// <summary>
        /// Message polling cycle, armed by GetMessageOnStart; its worker fetches messages in the
        /// background and the completion handler displays them.
        /// </summary>
        Timer tmrGetMessages;
        BackgroundWorker myBWorkerGetMessages;

        /// <summary>
        /// Shared identity used by heartbeats, message polls, exit, feedback and crash reports; the
        /// timer workers receive this same instance, while the update and crash paths copy its
        /// values into a fresh parameter object.
        /// </summary>
        private ServiceSimpleParameters simpleParameters = new ServiceSimpleParameters();

        /// <summary>
        /// These properties read and write the shared simpleParameters directly, so a value set
        /// between calls changes what the next heartbeat, poll or exit sends.
        /// </summary>
        public int IDUser
        {
            get { return this.simpleParameters.IDUser; }
            set { this.simpleParameters.IDUser = value; }
        }
        public string UserName
        {
            get { return this.simpleParameters.UserName; }
            set { this.simpleParameters.UserName = value; }
        }
        public string Domain
        {
            get { return this.simpleParameters.Domain; }
            set { this.simpleParameters.Domain = value; }
        }
        public string ClienteName
        {
            get { return this.simpleParameters.ClienteName; }
            set { this.simpleParameters.ClienteName = value; }
        }
        public string URL
        {
            get { return this.simpleParameters.URL; }
            set { this.simpleParameters.URL = value; }
        }


        /// <summary>
        /// Shared across all instances and refreshed from WinApplicationContext.GetInstance by the
        /// two ReportToUsage methods; XmlFileName reads it, and in this class it is assigned only
        /// by those two methods, so one of them has to run first.
        /// </summary>
        protected static WinApplicationContext WinAppContext;

        /// <summary>
        /// The 1 hour intervals set here are only defaults; neither timer is enabled in the
        /// constructor, and they start only after a server reply or a call to GetMessageOnStart.
        /// </summary>
        public KDashServiceUtil()
        {
            // Ciclo de alive do utilizador
            this.tmrUserStillAlive = new Timer();
            this.tmrUserStillAlive.Tick += new EventHandler(this.tmrUserStillAlive_Tick);
            this.tmrUserStillAlive.Interval = (int)TimeSpan.FromHours(1).TotalMilliseconds;

            this.myBWorkerUserStillAlive = new BackgroundWorker();
            this.myBWorkerUserStillAlive.WorkerSupportsCancellation = true;
            this.myBWorkerUserStillAlive.WorkerReportsProgress = false;
            this.myBWorkerUserStillAlive.DoWork += new DoWorkEventHandler(this.myBWorkerUserStillAlive_DoWork);
            this.myBWorkerUserStillAlive.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.myBWorkerUserStillAlive_RunWorkerCompleted);

            // Ciclo de leitura de mensagens
            this.tmrGetMessages = new Timer();
            this.tmrGetMessages.Tick += new EventHandler(this.tmrGetMessages_Tick);
            this.tmrGetMessages.Interval = (int)TimeSpan.FromHours(1).TotalMilliseconds;

            this.myBWorkerGetMessages = new BackgroundWorker();
            this.myBWorkerGetMessages.WorkerSupportsCancellation = true;
            this.myBWorkerGetMessages.WorkerReportsProgress = false;
            this.myBWorkerGetMessages.DoWork += new DoWorkEventHandler(this.myBWorkerGetMessages_DoWork);
            this.myBWorkerGetMessages.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.myBWorkerGetMessages_RunWorkerCompleted);
        }


        #region ReportToUsage
        #region ReportToUsageSend
        /// <summary>
        /// Envia o ficheiro de log para o serviço.
        /// No fim de envio deverá apagar o ficheiro para não existir conflitos no próximo dia.
        /// </summary>
        public static void ReportToUsageSend()
        {
            // Refreshes the shared static context before reading company and user data from it;
            // ReportToUsageSave repeats the same construction of AppContext and UserContext.
            WinAppContext = WinApplicationContext.GetInstance();


            AppContext appContext = new AppContext((WinAppContext.AppTitle), (WinAppContext.AppType));
            // UserContext receives the company name, NC, country code and address, then the user's
            // ID, name, login domain and domain, in that order.
            UserContext userContext = new UserContext((WinAppContext.Empresa.EmpresaNome), (WinAppContext.Empresa.NC), (WinAppContext.Empresa.CountryISO), (WinAppContext.Empresa.Morada), (WinAppContext.Utilizador.IDUtilizador), (WinAppContext.Utilizador.Nome), (WinAppContext.Utilizador.LoginDomain), (WinAppContext.Utilizador.Domain));
            // The actual sending is done by ReportToUsage.ReportToUsageSend; this method only
            // supplies the current application and user contexts, with true as the first argument.
            ReportToUsage.ReportToUsageSend(true, appContext, userContext);
        }
        #endregion

        #region ReportToUsageSave
        /// <summary>
        /// Escreve no report to usage emquanto e executada a app e no fim chama tambem o metodo de envio do review
        /// </summary>
        /// <param name="Object"></param>
        /// <param name="enumOBROTRAActionType"></param>
        public static void ReportToUsageSave(string Object, EnumOBROTRAActionType enumOBROTRAActionType)
        {
            // Same context refresh as in ReportToUsageSend, so the static WinAppContext reflects
            // the current instance when the action is recorded.
            WinAppContext = WinApplicationContext.GetInstance();


            AppContext appContext = new AppContext((WinAppContext.AppTitle), (WinAppContext.AppType));
            UserContext userContext = new UserContext((WinAppContext.Empresa.EmpresaNome), (WinAppContext.Empresa.NC), (WinAppContext.Empresa.CountryISO), (WinAppContext.Empresa.Morada), (WinAppContext.Utilizador.IDUtilizador), (WinAppContext.Utilizador.Nome), (WinAppContext.Utilizador.LoginDomain), (WinAppContext.Utilizador.Domain));
            // Object and enumOBROTRAActionType describe the action being recorded and are passed
            // through unchanged.
            ReportToUsage.ReportToUsageSave(true, appContext, userContext, Object, enumOBROTRAActionType);
        }
        #endregion

        /// <summary>
        /// Obtem a diretoria onde o ficheiro é guardado.
        /// </summary>
        private static string XmlDirectory
        {
            get
            {
                // Folder under the user's local application data; the getter creates it on first
                // read, so callers can write to the returned path without checking that it exists.
                string Path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\FENSATIA\\KLReportToUsage";

                if (!System.IO.Directory.Exists(Path))
                {
                    System.IO.Directory.CreateDirectory(Path);
                }

                return Path;
            }
        }

        /// <summary>
        /// Obtem o nome do ficheiro temporário.
        /// </summary>
        private static string XmlFileName
        {
            get
            {
                // The name combines the company NC, the Windows user and today's date in yyyyMMdd
                // form, so each user and company gets one file per calendar day; reading it
                // requires WinAppContext to be set already.
                string res = XmlDirectory + "\\KLLog_" + WinAppContext.Empresa.NC + WinAppContext.Utilizador.WinUser + DateTime.Now.ToString("yyyyMMdd") + ".xml";

                return res;
            }
        }

        #endregion

        /// <summary>
        /// Arranca o serviço com o nome da app, com o tipo de app(application/wspace)
        /// A Variação deste metodo vai buscar o resto das variaveis ao contexto do utilizador
        /// </summary>
        /// <param name="ApplicationName"></param>
        /// <param name="ApplicationType"></param>
        public void StarService(string ApplicationName, string ApplicationType, string ApplicationVersion)
        {
            // Convenience overload: empty strings and -1 leave the stored URL, user, domain, ID
            // and client untouched, and the update runs in the background.
            StarService(string.Empty, string.Empty, string.Empty, -1, string.Empty, ApplicationName, ApplicationType, ApplicationVersion, false);
        }
        public void StarService(string ApplicationName, string ApplicationType, string ApplicationVersion, bool bSync)
        {
            // Same as the overload above, but bSync lets the caller choose the blocking path.
            StarService(string.Empty, string.Empty, string.Empty, -1, string.Empty, ApplicationName, ApplicationType, ApplicationVersion, bSync);
        }

        public void StarService(int iDUser, string clientName, string ApplicationName, string ApplicationType, string ApplicationVersion)
        {
            // Supplies the user ID and client name while keeping the stored URL, user name and
            // domain; this overload always runs in the background.
            StarService(string.Empty, string.Empty, string.Empty, iDUser, clientName, ApplicationName, ApplicationType, ApplicationVersion, false);
        }
        /// <summary>
        /// Arranca o serviço com o nome da app, com o tipo de app(application/wspace)
        /// </summary>
        /// <param name="url">endereço do serviço; se vazio usa o endereço por omissão</param>
        /// <param name="userName"></param>
        /// <param name="domain"></param>
        /// <param name="iDUser"></param>
        /// <param name="clientName"></param>
        /// <param name="ApplicationName"></param>
        /// <param name="ApplicationType"></param>
        public void StarService(string url, string userName, string domain, int iDUser, string clientName, string ApplicationName, string ApplicationType, string ApplicationVersion, bool bSync)
        {
            // Preenche os parâmetros fornecidos
            if (string.IsNullOrEmpty(url) == false)
            { this.URL = url; }
            // Non-empty arguments replace the stored values; empty ones keep whatever was set
            // before, either through the properties or by a previous call.
            if (string.IsNullOrEmpty(userName) == false)
            { this.UserName = userName; }
            if (string.IsNullOrEmpty(domain) == false)
            { this.Domain = domain; }
            // The -1 passed by the shorter overloads, or 0, keeps the stored ID.
            if (iDUser > 0)
            { this.IDUser = iDUser; }
            if (string.IsNullOrEmpty(clientName) == false)
            { this.ClienteName = clientName; }

            // Preenche os parâmetros em falta com o contextos do utilizador
            if (string.IsNullOrEmpty(this.UserName))
            { this.UserName = System.Environment.UserName; }
            if (string.IsNullOrEmpty(this.Domain))
            { this.Domain = System.Environment.UserDomainName; }

            // With bSync the caller blocks until the service answers and the returned interval is
            // discarded, so this path does not start the heartbeat timer; the background path
            // starts it from the worker's completion handler.
            if (bSync)
            {
                CallUserUpdateSync(ApplicationName, ApplicationType, ApplicationVersion);
            }
            else
            {
                CallUserUpdate(ApplicationName, ApplicationType, ApplicationVersion);
            }
        }

        public void CallUserUpdate(string ApplicationName, string ApplicationType, string ApplicationVersion)
        {
            // A new worker is created for each call and is not kept in a field, so several updates
            // can be in flight at once.
            BackgroundWorker myBWorker = new BackgroundWorker();

            myBWorker.WorkerSupportsCancellation = true;
            myBWorker.WorkerReportsProgress = false;

            myBWorker.DoWork += new DoWorkEventHandler(this.myBWorkerUserUpdate_DoWork);
            myBWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.myBWorkerUserUpdate_RunWorkerCompleted);


            // Values are copied into a separate object so the worker thread reads a snapshot
            // rather than the shared simpleParameters, which a later StarService call may change.
            ServiceExtendedParameters parameters = new ServiceExtendedParameters();

            parameters.IDUser = this.IDUser;
            parameters.UserName = this.UserName;
            parameters.Domain = this.Domain;
            parameters.ClienteName = this.ClienteName;
            parameters.URL = this.URL;

            parameters.Software = ApplicationName;
            parameters.SoftwareType = ApplicationType;
            parameters.SoftVersion = ApplicationVersion;

            // The snapshot becomes e.Argument in myBWorkerUserUpdate_DoWork.
            myBWorker.RunWorkerAsync(parameters);
        }

        private void myBWorkerUserUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            // The as-cast yields null for any other argument type, in which case no Result is set
            // and the completion handler does nothing.
            ServiceExtendedParameters extendedParameters = e.Argument as ServiceExtendedParameters;
            if (extendedParameters != null)
            {
                // Like the synchronous path in CallUserUpdateSync, "KAMAEGEST" and "BOXGEST" go to
                // GetKGUserEntityInfo. ToUpper throws if Software is null.
                if (extendedParameters.Software.ToUpper() == "KAMAEGEST" || extendedParameters.Software.ToUpper() == "BOXGEST")
                {
                    GetKGUserEntityInfo(ref extendedParameters);
                }
                else
                {
                    GetUserEntityInfo(ref extendedParameters);
                }
                // Machine data is gathered after the entity data and overwrites a field only when
                // the probe returns a value.
                GetSytemInfo(ref extendedParameters);

                // The decimal reply becomes e.Result and is read as an interval in hours by
                // myBWorkerUserUpdate_RunWorkerCompleted; an exception thrown here ends up in
                // e.Error instead.
                e.Result = UserUpdate(extendedParameters.URL, extendedParameters.ClienteName, extendedParameters.Role, extendedParameters.UserName, extendedParameters.Domain, extendedParameters.Name, extendedParameters.EntityName, extendedParameters.Nacionality, extendedParameters.Address, extendedParameters.Local, extendedParameters.PostalCode, extendedParameters.PostalCodeLocal, extendedParameters.Country, extendedParameters.EMail, extendedParameters.Phone, extendedParameters.VATNumber, extendedParameters.UserCreatedDate, extendedParameters.OS, extendedParameters.CPU, extendedParameters.RAM, extendedParameters.ComputerName, extendedParameters.Office, extendedParameters.HD, extendedParameters.HDFreeSpace, extendedParameters.Software, extendedParameters.SoftwareType, extendedParameters.SoftVersion);
            }
        }

        /// <summary>
        /// Obtem os dados do utilizador e da sua entidade a partir de KUsers
        /// </summary>
        /// <param name="parameters"></param>
        private void GetUserEntityInfo(ref ServiceExtendedParameters parameters)
        {
            //Através do IDUser obtem-se os dados de KUsers e do KUser (BOs-DBS)
            try
            {
                // Loads the user by the stored ID, and the login domain and domain from that
                // record replace the UserName and Domain set by StarService; the empty catch
                // swallows any exception, and fields assigned before it keep their values.
                objUser userConfig = UserBusinessRules.GetUserByID(parameters.IDUser);
                parameters.UserName = userConfig.sLoginDomain;
                parameters.Domain = userConfig.sDomain;
                parameters.Name = userConfig.sName;
                // The date is formatted by DBUtils.FormatDate, then every slash is turned into a
                // dash.
                parameters.UserCreatedDate = DBUtils.FormatDate(userConfig.CreateDate).Replace("/", "-");

                Entity entity = new Entity();
                // iIDEntity is nullable; .Value throws when it has no value, and the empty catch
                // then lets the update go out without entity data.
                entity.iIDEntity = userConfig.iIDEntity.Value;
                entity.Load();

                // Obtem o nome da Empresa ou pasta
                if (string.IsNullOrEmpty(entity.sName) == false)
                {
                    parameters.EntityName = entity.sName;
                }
                parameters.Role = string.Empty;

                // Obtem NIF
                if (string.IsNullOrEmpty(entity.sVATNumber) == false)
                {
                    parameters.VATNumber = entity.sVATNumber;
                }

                // Obtem e-mail e telefone de empresa
                if (entity.communications.Count > 0)
                {
                    // Picks the e-mail from communication subtypes 1 to 3, preferring the highest
                    // subtype: with entries of subtype 1 and 3, the subtype 3 value is used,
                    // because the loop breaks after the first item.
                    var tmpCommunications = entity.communications.Where(cm => cm.iIDEntityCommunicationSubType >= 1 && cm.iIDEntityCommunicationSubType <= 3).OrderByDescending(cm => cm.iIDEntityCommunicationSubType);
                    foreach (Communication comm in tmpCommunications)
                    {
                        parameters.EMail = comm.sCommunication;
                        break;
                    }

                    // Obtem Telefone
                    var tmpCommunications2 = entity.communications.Where(cm => cm.iIDEntityCommunicationSubType >= 4 && cm.iIDEntityCommunicationSubType <= 6).OrderByDescending(cm => cm.iIDEntityCommunicationSubType);
                    // Same rule for the phone over subtypes 4 to 6: with subtypes 4 and 5 present,
                    // the subtype 5 value wins.
                    foreach (Communication comm in tmpCommunications2)
                    {
                        parameters.Phone = comm.sCommunication;
                        break;
                    }
                }

                // Obtem Morada / Local / Código Postal / Localidade código postal / Pais e nacionalidade
                if (entity.addresses.Count > 0)
                {
                    // Addresses are sorted by type in descending order, but the loop has no break,
                    // so each pass overwrites the fields and the last one, the lowest address
                    // type, remains: with types 2 and 1, the values of type 1 are sent.
                    var tmpAddress = entity.addresses.OrderByDescending(ad => ad.iIDEntityAddressType);
                    foreach (Address ads in tmpAddress)
                    {
                        parameters.Address = ads.sAddress;
                        parameters.Local = ads.sLocal;
                        parameters.PostalCode = ads.sPostalCode;
                        parameters.PostalCodeLocal = ads.sPostalCodeLocal;
                    }
                }

                // Country and nationality are set only when the entity has them; otherwise the
                // empty defaults remain.
                if (string.IsNullOrEmpty(entity.sCountry) == false)
                {
                    parameters.Country = entity.sCountry;
                }

                if (string.IsNullOrEmpty(entity.sNationality) == false)

                {
                    parameters.Nacionality = entity.sNationality;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Obtem os dados do utilizador e da empresa a partir de OBROTRAUsers e das opções
        /// </summary>
        /// <param name="parameters"></param>
        private void GetKGUserEntityInfo(ref ServiceExtendedParameters parameters)
        {
            //Através do IDUser obtem-se os dados de OBROTRAUsers
            try
            {
                // Path for the two applications named in the worker: user data comes from the
                // Utilizador record and company data from the Opcoes options; as in
                // GetUserEntityInfo, any exception is swallowed and fields assigned before it keep
                // their values.
                Utilizador userConfig = UtilizadorBusinessRules.GetUtilizador(parameters.IDUser);

                parameters.Name = userConfig.Nome;
                // The creation date sent on this path is the current time, formatted the same way
                // as in GetUserEntityInfo.
                parameters.UserCreatedDate = DBUtils.FormatDate(System.DateTime.Now).Replace("/", "-");
                parameters.EntityName = userConfig.Nome;

                Opcoes empConfig = OpcoesBusinessRules.Get();

                // Obtem o nome da Empresa ou pasta
                if (string.IsNullOrEmpty(empConfig.NomeEmp) == false)
                {
                    // Replaces the client name given to StarService with the company name from the
                    // options whenever that name is not empty.
                    parameters.ClienteName = empConfig.NomeEmp;
                }
                parameters.Role = string.Empty;

                // Obtem NIF
                if (string.IsNullOrEmpty(empConfig.NC) == false)
                {
                    parameters.VATNumber = empConfig.NC;
                }

                // Obtem e-mail e telefone de empresa
                if (string.IsNullOrEmpty(empConfig.Email) == false)
                {
                    parameters.EMail = empConfig.Email;
                }
                if (string.IsNullOrEmpty(empConfig.Telefone) == false)
                {
                    parameters.Phone = empConfig.Telefone;
                }

                // The address fields are copied without an emptiness check, so null or empty
                // option values replace the empty defaults.
                parameters.Address = empConfig.Morada;
                parameters.Local = empConfig.Localidade;
                parameters.PostalCode = empConfig.CodigoPostal;
                parameters.PostalCodeLocal = empConfig.LocalPostal;
                // On this path the country is a fixed value and the nationality is cleared.
                parameters.Country = "Portugal";
                parameters.Nacionality = string.Empty;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Obtem dados do sistema comum a todas as empresas
        /// </summary>
        /// <param name="parameters"></param>
        private void GetSytemInfo(ref ServiceExtendedParameters parameters)
        {
            // Each value from SystemInfoExtended is copied only when it is non-empty, so a failed
            // probe leaves its field as an empty string.
            SystemInfoExtended sysInfo = new SystemInfoExtended();
            if (string.IsNullOrEmpty(sysInfo.ComputerName) == false)
            {
                parameters.ComputerName = sysInfo.ComputerName;
            }
            if (string.IsNullOrEmpty(sysInfo.RAM) == false)
            {
                parameters.RAM = sysInfo.RAM;
            }
            if (string.IsNullOrEmpty(sysInfo.OSName) == false)
            {
                parameters.OS = sysInfo.OSName;
            }
            if (string.IsNullOrEmpty(sysInfo.CPU) == false)
            {
                parameters.CPU = sysInfo.CPU;
            }
            if (string.IsNullOrEmpty(sysInfo.HDSize) == false)
            {
                parameters.HD = sysInfo.HDSize;
            }
            if (string.IsNullOrEmpty(sysInfo.HDFreeSpace) == false)
            {
                parameters.HDFreeSpace = sysInfo.HDFreeSpace;
            }
            if (string.IsNullOrEmpty(sysInfo.Office) == false)
            {
                parameters.Office = sysInfo.Office;
            }
            // The framework text is appended to the Office field, on a new line only when Office
            // already holds text; with no Office value the field holds just the framework text.
            if (string.IsNullOrEmpty(sysInfo.FrameWork) == false)
            {
                if (string.IsNullOrEmpty(parameters.Office) == false)
                {
                    parameters.Office += Environment.NewLine;
                }

                parameters.Office += sysInfo.FrameWork;
            }
        }

        private void myBWorkerUserUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if ((e.Error == null) && (e.Result != null))
            {
                // Result holds the decimal returned by UserUpdate; decimal.ToString and
                // double.Parse both use the current culture. For example, a reply of 0.5 gives 1
                // 800 000 ms, a heartbeat every 30 minutes, while a reply of 0, which UserUpdate
                // also returns after a failure, leaves the timer off.
                double dInterval = double.Parse(e.Result.ToString());
                if (dInterval > 0)
                {
                    // Apenas inicia o ciclo se o está em 0 e da BD vem com um valor superior.
                    this.tmrUserStillAlive.Interval = (int)TimeSpan.FromHours(dInterval).TotalMilliseconds;
                    this.tmrUserStillAlive.Enabled = true;
                    this.tmrUserStillAlive.Start();
                }
            }
        }

        /// <summary>
        /// Synchrone call do serviço
        /// </summary>
        /// <param name="ApplicationName"></param>
        /// <param name="ApplicationVersion"></param>
        public void CallUserUpdateSync(string ApplicationName, string ApplicationType, string ApplicationVersion)
        {
            // Blocking counterpart of CallUserUpdate plus myBWorkerUserUpdate_DoWork: the same
            // parameter copy, application-name branch and data gathering, all on the caller's
            // thread.
            ServiceExtendedParameters parameters = new ServiceExtendedParameters();

            parameters.IDUser = this.IDUser;
            parameters.UserName = this.UserName;
            parameters.Domain = this.Domain;
            parameters.ClienteName = this.ClienteName;
            parameters.URL = this.URL;

            parameters.Software = ApplicationName;
            parameters.SoftwareType = ApplicationType;
            parameters.SoftVersion = ApplicationVersion;

            // Here a null ApplicationName makes ToUpper throw to the caller, whereas on the
            // background path the exception lands in e.Error.
            if (parameters.Software.ToUpper() == "KAMAEGEST" || parameters.Software.ToUpper() == "BOXGEST")
            {
                GetKGUserEntityInfo(ref parameters);
            }
            else
            {
                GetUserEntityInfo(ref parameters);
            }
            GetSytemInfo(ref parameters);

            // The interval returned by the service is not used on this path.
            UserUpdate(parameters.URL, parameters.ClienteName, parameters.Role, parameters.UserName, parameters.Domain, parameters.Name, parameters.EntityName, parameters.Nacionality, parameters.Address, parameters.Local, parameters.PostalCode, parameters.PostalCodeLocal, parameters.Country, parameters.EMail, parameters.Phone, parameters.VATNumber, parameters.UserCreatedDate, parameters.OS, parameters.CPU, parameters.RAM, parameters.ComputerName, parameters.Office, parameters.HD, parameters.HDFreeSpace, parameters.Software, parameters.SoftwareType, parameters.SoftVersion);
        }

        public decimal UserUpdate(string sUrl, string sClientName, string sRole, string sUserName, string sDomain, string sName, string sEntityName, string sNacionality, string sAddress, string sLocal, string sPostalCode, string sPostalCodeLocal, string sCountry, string sEMail, string sPhone, string sVATNumber, string sUserCreatedDate, string sOS, string sCPU, string sRAM, string sComputerName, string sOffice, string sHD, string sHDFreeSpace, string sSoftwareType, string sSoftware, string sSoftVersion)
        {
            // Stays 0 unless a call succeeds, so callers receive 0 for any failure.
            decimal dInterval = 0;

            // A new proxy is created for each call; it keeps its default Url unless sUrl is
            // non-empty.
            Service myService = new Service();

            if (string.IsNullOrEmpty(sUrl) == false)
            {
                myService.Url = sUrl;
            }

            // Faz loop ate 3 vezes ate estabelecer ligação
            bool err = true;
            // Only failures whose message mentions both SqlException and LoginNoFailover are
            // retried. cnt runs from 0 to 3 before the loop exits, so the call can be made four
            // times in total, with no delay between attempts.
            int cnt = 0;
            while (err && (cnt <= 3))
            {
                try
                {
                    dInterval = myService.userUpdate(sClientName, sRole, sUserName, sDomain, sName, sEntityName, sNacionality, sAddress, sLocal, sPostalCode, sPostalCodeLocal, sCountry, sEMail, sPhone, sVATNumber, sUserCreatedDate, sOS, sCPU, sRAM, sComputerName, sOffice, sHD, sHDFreeSpace, sSoftwareType, sSoftware, sSoftVersion);
                    err = false;
                }
                catch (Exception ex)
                {
                    if (ex.Message.Contains(@"System.Data.SqlClient.SqlException") && ex.Message.Contains(@"LoginNoFailover"))
                    {
                        cnt += 1;
                    }
                    else
                    {
                        // Any other failure ends the loop at once, and the method returns 0
                        // without rethrowing.
                        err = false;
                    }
                }
            }

            return dInterval;
        }



        #region BackGroundWorker UserStillAlive
        private void myBWorkerUserStillAlive_DoWork(object sender, DoWorkEventArgs e)
        {
            // Receives the shared simpleParameters from the tick, so the heartbeat sends the
            // current URL, user and client.
            ServiceSimpleParameters simpleParameter = e.Argument as ServiceSimpleParameters;
            {
                if (simpleParameter != null)
                {
                    e.Result = UserStillAlive(simpleParameter.URL, simpleParameter.UserName, simpleParameter.ClienteName);
                }
            }
        }

        private void myBWorkerUserStillAlive_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if ((e.Error == null) && (e.Result != null))
            {
                // Same interval handling as after the user update: each heartbeat reply can change
                // the period, while a reply of 0 or less leaves the timer running at its previous
                // interval.
                double dInterval = double.Parse(e.Result.ToString());
                if (dInterval > 0)
                {
                    // Apenas inicia o ciclo se o está em 0 e da BD vem com um valor superior.
                    this.tmrUserStillAlive.Interval = (int)TimeSpan.FromHours(dInterval).TotalMilliseconds;
                    this.tmrUserStillAlive.Enabled = true;
                    this.tmrUserStillAlive.Start();
                }
            }
        }

        private void tmrUserStillAlive_Tick(object sender, EventArgs e)
        {
            // Executa o alive do user
            if (!this.myBWorkerUserStillAlive.IsBusy)
            {
                // Skipping the run while the worker is busy keeps at most one heartbeat in flight;
                // a tick that arrives during a slow call is simply dropped.
                this.myBWorkerUserStillAlive.RunWorkerAsync(this.simpleParameters);
            }
        }

        public decimal UserStillAlive(string sUrl, string sUserName, string sClienteName)
        {
            // Returns the service's reply directly; exceptions are not caught here and reach the
            // worker as e.Error, which the completion handler does not act on.
            KDashServiceClient.Service myService = new KDashServiceClient.Service();
            if (string.IsNullOrEmpty(sUrl) == false)
            {
                myService.Url = sUrl;
            }
            return myService.userStillAlive(sUserName, sClienteName);
        }
        #endregion

        public void CallUserExit()
        {
            // Para o alive do utilizador
            this.tmrUserStillAlive.Enabled = false;
            this.tmrUserStillAlive.Stop();
            if (this.myBWorkerUserStillAlive.IsBusy)
            {
                // CancelAsync only sets CancellationPending; the DoWork handlers never check it,
                // so a call already in progress still runs to its end.
                this.myBWorkerUserStillAlive.CancelAsync();
            }

            // Para le de mensagens
            this.tmrGetMessages.Enabled = false;
            this.tmrGetMessages.Stop();
            if (this.myBWorkerGetMessages.IsBusy)
            {
                this.myBWorkerGetMessages.CancelAsync();
            }

            // Coloca o utilizador em modo de saida de aplicação
            UserExit(this.URL, this.UserName, this.ClienteName);
        }

        private void UserExit(string sUrl, string sUserName, string sClienteName)
        {
            Service myService = new Service();
            if (string.IsNullOrEmpty(sUrl) == false)
            {
                myService.Url = sUrl;
            }
            // Uses the service's asynchronous variant and does not wait for or inspect its
            // outcome.
            myService.userExitAsync(sUserName, sClienteName);
        }

        #region BackgroundWorker GetMessages
        public void GetMessageOnStart()
        {
            // The first poll comes 10 seconds after start, and tmrGetMessages_Tick then moves the
            // timer to the hourly cycle.
            this.tmrGetMessages.Interval = 10000;
            this.tmrGetMessages.Enabled = true;
            this.tmrGetMessages.Start();
        }

        private void tmrGetMessages_Tick(object sender, EventArgs e)
        {
            // The 10000 ms value marks the start-up tick; any other interval, including one set by
            // a MsgTimeout message, is kept.
            if (tmrGetMessages.Interval == 10000)
            {
                // Apenas muda ciclo caso o tick acabou de ser chamado
                tmrGetMessages.Interval = (int)TimeSpan.FromHours(1).TotalMilliseconds;
            }

            // Obtem mensagens destinadas para user
            if (!this.myBWorkerGetMessages.IsBusy)
            {
                // Passes the shared simpleParameters, and skipping the run while the worker is
                // busy keeps polls from overlapping.
                this.myBWorkerGetMessages.RunWorkerAsync(this.simpleParameters);
            }
        }

        public KDashServiceClient.Message[] GetMessages(string sUrl, string sUserName, string sClienteName)
        {
            KDashServiceClient.Service myService = new KDashServiceClient.Service();
            if (string.IsNullOrEmpty(sUrl) == false)
            {
                myService.Url = sUrl;
            }
            // Returns the array as sent by the service; a null reply gives no Result, and nothing
            // is shown.
            return myService.getMessage(sUserName, sClienteName);
        }

        private void myBWorkerGetMessages_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if ((e.Error == null) && (e.Result != null))
            {
                // The as-cast yields null for any other result type, in which case nothing
                // happens.
                KDashServiceClient.Message[] repo = e.Result as KDashServiceClient.Message[];
                if (repo != null)
                {
                    foreach (KDashServiceClient.Message msg in repo)
                    {
                        if (msg.showMsg)
                        {
                            // Each message flagged showMsg opens its own modal frmMessage, in
                            // array order, and each dialog blocks until it is closed.
                            frmMessage message = new frmMessage();
                            message.Message = msg.msg;
                            message.ShowDialog();
                        }
                        else
                        {
                            // Hidden messages act as commands only when their text contains
                            // MsgTimeout.
                            if (msg.msg.Contains("MsgTimeout"))
                            {
                                double dInterval = 1;
                                // The text goes to DBUtils.GetSQLParameterValue with the key
                                // MsgTimeout and the separators = and ;. A result that parses as a
                                // double becomes the polling period in hours; for example, 2 gives
                                // 7 200 000 ms. If parsing fails, the period stays unchanged, and
                                // TryParse overwrites the initial 1 either way.
                                if (double.TryParse(DBUtils.GetSQLParameterValue(msg.msg, "MsgTimeout", "=", ";"), out dInterval))
                                {
                                    this.tmrGetMessages.Interval = (int)TimeSpan.FromHours(dInterval).TotalMilliseconds;
                                    this.tmrGetMessages.Enabled = true;
                                    this.tmrGetMessages.Start();
                                }
                            }
                        }
                    }
                }
            }
        }

        private void myBWorkerGetMessages_DoWork(object sender, DoWorkEventArgs e)
        {
            // Same pattern as the heartbeat worker: reads the shared parameters and stores the
            // message array in e.Result.
            ServiceSimpleParameters simpleParameter = e.Argument as ServiceSimpleParameters;
            {
                if (simpleParameter != null)
                {
                    e.Result = GetMessages(simpleParameter.URL, simpleParameter.UserName, simpleParameter.ClienteName);
                }
            }
        }
        #endregion

        public void CallSendUserMessage(string sMessageCategory, string sMessage)
        {
            // Envia uma mensagem com sugestões
            KDashServiceClient.Service myService = new KDashServiceClient.Service();
            // Feedback uses the stored client and user names, plus the stored URL when one is set;
            // the asynchronous send is not waited on.
            if (string.IsNullOrEmpty(this.URL) == false)
            {
                myService.Url = this.URL;
            }
            myService.sendFeedbackAsync(this.ClienteName, this.UserName, sMessageCategory, sMessage);
        }

        #region Envia ScreenShot de exceções
        public void CallSendAppCrash(string sExceptionMessage, byte[] screenShot)
        {
            // Byte overload: the file name is empty, so the worker sends the bytes as given.
            CallSendAppCrash(sExceptionMessage, string.Empty, screenShot);
        }

        /// <summary>
        /// Método usado no tempo de vida da aplicação dedicado ao envio da CallSendAppCrash em Background
        /// </summary>
        /// <param name="sExceptionMessage"></param>
        /// <param name="fileSreenShot"></param>
        public void CallSendAppCrash(string sExceptionMessage, string fileSreenShot)
        {
            // File overload: the bytes are null, so the worker reads the file before sending.
            CallSendAppCrash(sExceptionMessage, fileSreenShot, null);
        }

        /// <summary>
        /// Prepara os parâmetros da exceção e envia-os para o BackgroundWorker
        /// </summary>
        /// <param name="sExceptionMessage"></param>
        /// <param name="fileSreenShot"></param>
        /// <param name="screenShot"></param>
        private void CallSendAppCrash(string sExceptionMessage, string fileSreenShot, byte[] screenShot)
        {
            // This worker has only a DoWork handler, so any exception raised while reading the
            // file or contacting the service is captured by the BackgroundWorker and reported
            // nowhere.
            BackgroundWorker myBWorker = new BackgroundWorker();

            myBWorker.WorkerSupportsCancellation = true;
            myBWorker.WorkerReportsProgress = false;

            myBWorker.DoWork += new DoWorkEventHandler(this.myBWorkerSendAppCrash_DoWork);

            ServiceExceptionParameter parameters = new ServiceExceptionParameter();

            parameters.IDUser = this.IDUser;
            parameters.UserName = this.UserName;
            parameters.Domain = this.Domain;
            parameters.ClienteName = this.ClienteName;
            parameters.URL = this.URL;
            parameters.ExceptionMessage = sExceptionMessage;
            parameters.ScreenShot = screenShot;
            parameters.FileScreenShot = fileSreenShot;

            myBWorker.RunWorkerAsync(parameters);
        }

        private void myBWorkerSendAppCrash_DoWork(object sender, DoWorkEventArgs e)
        {
            ServiceExceptionParameter exceptionParameter = e.Argument as ServiceExceptionParameter;
            if (exceptionParameter != null)
            {
                // Lê ficheiro em caso de Screenshot apenas tiver o nome do ficheiro
                if ((exceptionParameter.ScreenShot == null) && (string.IsNullOrEmpty(exceptionParameter.FileScreenShot) == false))
                {
                    // FileManager.FileRead loads the screenshot inside the worker, which keeps the
                    // file I/O off the caller's thread.
                    exceptionParameter.ScreenShot = FileManager.FileRead(exceptionParameter.FileScreenShot);
                }
                // CPU usage and available memory are sampled when the worker runs, not at the
                // moment the exception occurred.
                SendAppCrash(exceptionParameter.URL, exceptionParameter.UserName, exceptionParameter.ClienteName, exceptionParameter.ExceptionMessage, exceptionParameter.ScreenShot, SystemRunTimeInfo.GetCpuUsage(), SystemRunTimeInfo.GetMemoryAvailable());
            }
        }

        public void SendAppCrash(string sUrl, string sUserName, string sClienteName, string sException, byte[] screenShot, string sCpuUsage, string sAvaliableMemory)
        {
            KDashServiceClient.Service myService = new KDashServiceClient.Service();
            if (string.IsNullOrEmpty(sUrl) == false)
            {
                myService.Url = sUrl;
            }
            // Sends through the asynchronous service method without waiting for the outcome.
            myService.appCrashAsync(sClienteName, sUserName, sException, screenShot, sCpuUsage, sAvaliableMemory);
        }
        #endregion

        #region WMI funcions
        private static string getCurrentCpu()
        {
            try
            {
                // Queries WMI for processors; with several processors the loop keeps overwriting,
                // so the last one's Name is returned, and any WMI failure gives an empty string.
                ManagementObjectSearcher mosProcessor = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_Processor");
                string result = string.Empty;
                foreach (ManagementObject moProcessor in mosProcessor.Get())
                {
                    result = Converter.ToStr(moProcessor["Name"]);
                }
                return result;
            }
            catch
            {
                return string.Empty;
            }
        }

        private static string getTotalRAM()
        {
            try
            {
                string Query = "SELECT Capacity FROM Win32_PhysicalMemory";
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(Query);
                ulong sum = 0;
                foreach (ManagementObject WniPART in searcher.Get())
                {
                    // Win32_PhysicalMemory reports Capacity in bytes for each memory module, and
                    // the loop sums it across all modules.
                    sum += Convert.ToUInt64(WniPART.Properties["Capacity"].Value);
                }
                // Integer division truncates to whole gigabytes: two 4 GiB modules sum to 8 589
                // 934 592 bytes and give "8 GB", while a total of 6.5 GiB shows as "6 GB".
                string result = Converter.ToStr(sum / 1024 / 1024 / 1024) + " GB";
                return result;
            }
            catch
            {
                return string.Empty;
            }
        }
        #endregion

    }
}
