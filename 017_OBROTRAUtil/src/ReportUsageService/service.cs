namespace OBROTRA.Util.ReportUsageService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceSoap", Namespace="http://tempuri.org/")]
    public class Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback clientUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback userUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback userStillAliveOperationCompleted;
        
        private System.Threading.SendOrPostCallback userExitOperationCompleted;
        
        private System.Threading.SendOrPostCallback userInOutOperationCompleted;
        
        private System.Threading.SendOrPostCallback sendFeedbackOperationCompleted;
        
        private System.Threading.SendOrPostCallback getMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback setServiceKLAlertStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback setServiceKLAlertSMTPOperationCompleted;
        
        private System.Threading.SendOrPostCallback setServiceKLAlertCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback setServiceSPOperationCompleted;
        
        private System.Threading.SendOrPostCallback setServiceKLBackupOperationCompleted;
        
        private System.Threading.SendOrPostCallback setServiceTimeSheetOperationCompleted;
        
        private System.Threading.SendOrPostCallback appCrashOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCategoriasOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetKSurveilanceMachinePropertiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateMachineProfileOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteMachineProfileOperationCompleted;
        
        private System.Threading.SendOrPostCallback EditKSurveilanceMachinePropertieOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendMachineOnlineStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendMachineOfflineStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback ComputerHavesProfileOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReceiveKSurveilanceMachineReportOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReceiveLogFileFromComputerOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReceiveLogActivityFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetKSurveilanceServerPropertiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateServerProfileOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteServerProfileOperationCompleted;
        
        private System.Threading.SendOrPostCallback EditKSurveilanceServerPropertieOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendServerOnlineStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendServerOfflineStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback ServerHavesProfileOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReceiveKSurveilanceServerReportOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReceiveLogFileFromServerOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReceiveInstallationsServerOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReceiveInstallationsComputerOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReceiveKLemailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTypeVersionKeysOperationCompleted;
        
        private System.Threading.SendOrPostCallback InvalidConnectionStringOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public Service() {
            this.Url = global::OBROTRA.Util.Properties.Settings.Default.ZenteRo_ReportUsageService_Service;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event clientUpdateCompletedEventHandler clientUpdateCompleted;
        
        /// <remarks/>
        public event userUpdateCompletedEventHandler userUpdateCompleted;
        
        /// <remarks/>
        public event userStillAliveCompletedEventHandler userStillAliveCompleted;
        
        /// <remarks/>
        public event userExitCompletedEventHandler userExitCompleted;
        
        /// <remarks/>
        public event userInOutCompletedEventHandler userInOutCompleted;
        
        /// <remarks/>
        public event sendFeedbackCompletedEventHandler sendFeedbackCompleted;
        
        /// <remarks/>
        public event getMessageCompletedEventHandler getMessageCompleted;
        
        /// <remarks/>
        public event setServiceKLAlertStatusCompletedEventHandler setServiceKLAlertStatusCompleted;
        
        /// <remarks/>
        public event setServiceKLAlertSMTPCompletedEventHandler setServiceKLAlertSMTPCompleted;
        
        /// <remarks/>
        public event setServiceKLAlertCountCompletedEventHandler setServiceKLAlertCountCompleted;
        
        /// <remarks/>
        public event setServiceSPCompletedEventHandler setServiceSPCompleted;
        
        /// <remarks/>
        public event setServiceKLBackupCompletedEventHandler setServiceKLBackupCompleted;
        
        /// <remarks/>
        public event setServiceTimeSheetCompletedEventHandler setServiceTimeSheetCompleted;
        
        /// <remarks/>
        public event appCrashCompletedEventHandler appCrashCompleted;
        
        /// <remarks/>
        public event GetCategoriasCompletedEventHandler GetCategoriasCompleted;
        
        /// <remarks/>
        public event GetKSurveilanceMachinePropertiesCompletedEventHandler GetKSurveilanceMachinePropertiesCompleted;
        
        /// <remarks/>
        public event CreateMachineProfileCompletedEventHandler CreateMachineProfileCompleted;
        
        /// <remarks/>
        public event DeleteMachineProfileCompletedEventHandler DeleteMachineProfileCompleted;
        
        /// <remarks/>
        public event EditKSurveilanceMachinePropertieCompletedEventHandler EditKSurveilanceMachinePropertieCompleted;
        
        /// <remarks/>
        public event SendMachineOnlineStatusCompletedEventHandler SendMachineOnlineStatusCompleted;
        
        /// <remarks/>
        public event SendMachineOfflineStatusCompletedEventHandler SendMachineOfflineStatusCompleted;
        
        /// <remarks/>
        public event ComputerHavesProfileCompletedEventHandler ComputerHavesProfileCompleted;
        
        /// <remarks/>
        public event ReceiveKSurveilanceMachineReportCompletedEventHandler ReceiveKSurveilanceMachineReportCompleted;
        
        /// <remarks/>
        public event ReceiveLogFileFromComputerCompletedEventHandler ReceiveLogFileFromComputerCompleted;
        
        /// <remarks/>
        public event ReceiveLogActivityFileCompletedEventHandler ReceiveLogActivityFileCompleted;
        
        /// <remarks/>
        public event GetKSurveilanceServerPropertiesCompletedEventHandler GetKSurveilanceServerPropertiesCompleted;
        
        /// <remarks/>
        public event CreateServerProfileCompletedEventHandler CreateServerProfileCompleted;
        
        /// <remarks/>
        public event DeleteServerProfileCompletedEventHandler DeleteServerProfileCompleted;
        
        /// <remarks/>
        public event EditKSurveilanceServerPropertieCompletedEventHandler EditKSurveilanceServerPropertieCompleted;
        
        /// <remarks/>
        public event SendServerOnlineStatusCompletedEventHandler SendServerOnlineStatusCompleted;
        
        /// <remarks/>
        public event SendServerOfflineStatusCompletedEventHandler SendServerOfflineStatusCompleted;
        
        /// <remarks/>
        public event ServerHavesProfileCompletedEventHandler ServerHavesProfileCompleted;
        
        /// <remarks/>
        public event ReceiveKSurveilanceServerReportCompletedEventHandler ReceiveKSurveilanceServerReportCompleted;
        
        /// <remarks/>
        public event ReceiveLogFileFromServerCompletedEventHandler ReceiveLogFileFromServerCompleted;
        
        /// <remarks/>
        public event ReceiveInstallationsServerCompletedEventHandler ReceiveInstallationsServerCompleted;
        
        /// <remarks/>
        public event ReceiveInstallationsComputerCompletedEventHandler ReceiveInstallationsComputerCompleted;
        
        /// <remarks/>
        public event ReceiveKLemailsCompletedEventHandler ReceiveKLemailsCompleted;
        
        /// <remarks/>
        public event GetTypeVersionKeysCompletedEventHandler GetTypeVersionKeysCompleted;
        
        /// <remarks/>
        public event InvalidConnectionStringCompletedEventHandler InvalidConnectionStringCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/clientUpdate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public decimal clientUpdate(string client, string address, string local, string postalCode, string postalCodeLocal, string country, string NIF, string telephone, string email, string SO, string computerName, string CPU, string RAM, string HDFreeSpace, string HD, string softVersion) {
            object[] results = this.Invoke("clientUpdate", new object[] {
                        client,
                        address,
                        local,
                        postalCode,
                        postalCodeLocal,
                        country,
                        NIF,
                        telephone,
                        email,
                        SO,
                        computerName,
                        CPU,
                        RAM,
                        HDFreeSpace,
                        HD,
                        softVersion});
            return ((decimal)(results[0]));
        }
        
        /// <remarks/>
        public void clientUpdateAsync(string client, string address, string local, string postalCode, string postalCodeLocal, string country, string NIF, string telephone, string email, string SO, string computerName, string CPU, string RAM, string HDFreeSpace, string HD, string softVersion) {
            this.clientUpdateAsync(client, address, local, postalCode, postalCodeLocal, country, NIF, telephone, email, SO, computerName, CPU, RAM, HDFreeSpace, HD, softVersion, null);
        }
        
        /// <remarks/>
        public void clientUpdateAsync(string client, string address, string local, string postalCode, string postalCodeLocal, string country, string NIF, string telephone, string email, string SO, string computerName, string CPU, string RAM, string HDFreeSpace, string HD, string softVersion, object userState) {
            if ((this.clientUpdateOperationCompleted == null)) {
                this.clientUpdateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnclientUpdateOperationCompleted);
            }
            this.InvokeAsync("clientUpdate", new object[] {
                        client,
                        address,
                        local,
                        postalCode,
                        postalCodeLocal,
                        country,
                        NIF,
                        telephone,
                        email,
                        SO,
                        computerName,
                        CPU,
                        RAM,
                        HDFreeSpace,
                        HD,
                        softVersion}, this.clientUpdateOperationCompleted, userState);
        }
        
        private void OnclientUpdateOperationCompleted(object arg) {
            if ((this.clientUpdateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.clientUpdateCompleted(this, new clientUpdateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/userUpdate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public decimal userUpdate(string clientName, string role, string username, string domain, string name, string entityName, string nacionality, string address, string local, string postalCode, string postalCodeLocal, string Country, string email, string phone, string VATNumber, string UserCreatedDate, string OS, string CPU, string RAM, string ComputerName, string Office, string HD, string HDFreeSpace, string software, string softwareType, string softVersion) {
            object[] results = this.Invoke("userUpdate", new object[] {
                        clientName,
                        role,
                        username,
                        domain,
                        name,
                        entityName,
                        nacionality,
                        address,
                        local,
                        postalCode,
                        postalCodeLocal,
                        Country,
                        email,
                        phone,
                        VATNumber,
                        UserCreatedDate,
                        OS,
                        CPU,
                        RAM,
                        ComputerName,
                        Office,
                        HD,
                        HDFreeSpace,
                        software,
                        softwareType,
                        softVersion});
            return ((decimal)(results[0]));
        }
        
        /// <remarks/>
        public void userUpdateAsync(string clientName, string role, string username, string domain, string name, string entityName, string nacionality, string address, string local, string postalCode, string postalCodeLocal, string Country, string email, string phone, string VATNumber, string UserCreatedDate, string OS, string CPU, string RAM, string ComputerName, string Office, string HD, string HDFreeSpace, string software, string softwareType, string softVersion) {
            this.userUpdateAsync(clientName, role, username, domain, name, entityName, nacionality, address, local, postalCode, postalCodeLocal, Country, email, phone, VATNumber, UserCreatedDate, OS, CPU, RAM, ComputerName, Office, HD, HDFreeSpace, software, softwareType, softVersion, null);
        }
        
        /// <remarks/>
        public void userUpdateAsync(string clientName, string role, string username, string domain, string name, string entityName, string nacionality, string address, string local, string postalCode, string postalCodeLocal, string Country, string email, string phone, string VATNumber, string UserCreatedDate, string OS, string CPU, string RAM, string ComputerName, string Office, string HD, string HDFreeSpace, string software, string softwareType, string softVersion, object userState) {
            if ((this.userUpdateOperationCompleted == null)) {
                this.userUpdateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnuserUpdateOperationCompleted);
            }
            this.InvokeAsync("userUpdate", new object[] {
                        clientName,
                        role,
                        username,
                        domain,
                        name,
                        entityName,
                        nacionality,
                        address,
                        local,
                        postalCode,
                        postalCodeLocal,
                        Country,
                        email,
                        phone,
                        VATNumber,
                        UserCreatedDate,
                        OS,
                        CPU,
                        RAM,
                        ComputerName,
                        Office,
                        HD,
                        HDFreeSpace,
                        software,
                        softwareType,
                        softVersion}, this.userUpdateOperationCompleted, userState);
        }
        
        private void OnuserUpdateOperationCompleted(object arg) {
            if ((this.userUpdateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.userUpdateCompleted(this, new userUpdateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/userStillAlive", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public decimal userStillAlive(string userName, string clientName) {
            object[] results = this.Invoke("userStillAlive", new object[] {
                        userName,
                        clientName});
            return ((decimal)(results[0]));
        }
        
        /// <remarks/>
        public void userStillAliveAsync(string userName, string clientName) {
            this.userStillAliveAsync(userName, clientName, null);
        }
        
        /// <remarks/>
        public void userStillAliveAsync(string userName, string clientName, object userState) {
            if ((this.userStillAliveOperationCompleted == null)) {
                this.userStillAliveOperationCompleted = new System.Threading.SendOrPostCallback(this.OnuserStillAliveOperationCompleted);
            }
            this.InvokeAsync("userStillAlive", new object[] {
                        userName,
                        clientName}, this.userStillAliveOperationCompleted, userState);
        }
        
        private void OnuserStillAliveOperationCompleted(object arg) {
            if ((this.userStillAliveCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.userStillAliveCompleted(this, new userStillAliveCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/userExit", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int userExit(string userName, string clientName) {
            object[] results = this.Invoke("userExit", new object[] {
                        userName,
                        clientName});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void userExitAsync(string userName, string clientName) {
            this.userExitAsync(userName, clientName, null);
        }
        
        /// <remarks/>
        public void userExitAsync(string userName, string clientName, object userState) {
            if ((this.userExitOperationCompleted == null)) {
                this.userExitOperationCompleted = new System.Threading.SendOrPostCallback(this.OnuserExitOperationCompleted);
            }
            this.InvokeAsync("userExit", new object[] {
                        userName,
                        clientName}, this.userExitOperationCompleted, userState);
        }
        
        private void OnuserExitOperationCompleted(object arg) {
            if ((this.userExitCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.userExitCompleted(this, new userExitCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/userInOut", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public decimal userInOut(int IDUser, string action) {
            object[] results = this.Invoke("userInOut", new object[] {
                        IDUser,
                        action});
            return ((decimal)(results[0]));
        }
        
        /// <remarks/>
        public void userInOutAsync(int IDUser, string action) {
            this.userInOutAsync(IDUser, action, null);
        }
        
        /// <remarks/>
        public void userInOutAsync(int IDUser, string action, object userState) {
            if ((this.userInOutOperationCompleted == null)) {
                this.userInOutOperationCompleted = new System.Threading.SendOrPostCallback(this.OnuserInOutOperationCompleted);
            }
            this.InvokeAsync("userInOut", new object[] {
                        IDUser,
                        action}, this.userInOutOperationCompleted, userState);
        }
        
        private void OnuserInOutOperationCompleted(object arg) {
            if ((this.userInOutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.userInOutCompleted(this, new userInOutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/sendFeedback", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int sendFeedback(string client, string username, string messageCategory, string message) {
            object[] results = this.Invoke("sendFeedback", new object[] {
                        client,
                        username,
                        messageCategory,
                        message});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void sendFeedbackAsync(string client, string username, string messageCategory, string message) {
            this.sendFeedbackAsync(client, username, messageCategory, message, null);
        }
        
        /// <remarks/>
        public void sendFeedbackAsync(string client, string username, string messageCategory, string message, object userState) {
            if ((this.sendFeedbackOperationCompleted == null)) {
                this.sendFeedbackOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendFeedbackOperationCompleted);
            }
            this.InvokeAsync("sendFeedback", new object[] {
                        client,
                        username,
                        messageCategory,
                        message}, this.sendFeedbackOperationCompleted, userState);
        }
        
        private void OnsendFeedbackOperationCompleted(object arg) {
            if ((this.sendFeedbackCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendFeedbackCompleted(this, new sendFeedbackCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getMessage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Message[] getMessage(string username, string client) {
            object[] results = this.Invoke("getMessage", new object[] {
                        username,
                        client});
            return ((Message[])(results[0]));
        }
        
        /// <remarks/>
        public void getMessageAsync(string username, string client) {
            this.getMessageAsync(username, client, null);
        }
        
        /// <remarks/>
        public void getMessageAsync(string username, string client, object userState) {
            if ((this.getMessageOperationCompleted == null)) {
                this.getMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMessageOperationCompleted);
            }
            this.InvokeAsync("getMessage", new object[] {
                        username,
                        client}, this.getMessageOperationCompleted, userState);
        }
        
        private void OngetMessageOperationCompleted(object arg) {
            if ((this.getMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getMessageCompleted(this, new getMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/setServiceKLAlertStatus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int setServiceKLAlertStatus(string client, int serviceStatus) {
            object[] results = this.Invoke("setServiceKLAlertStatus", new object[] {
                        client,
                        serviceStatus});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void setServiceKLAlertStatusAsync(string client, int serviceStatus) {
            this.setServiceKLAlertStatusAsync(client, serviceStatus, null);
        }
        
        /// <remarks/>
        public void setServiceKLAlertStatusAsync(string client, int serviceStatus, object userState) {
            if ((this.setServiceKLAlertStatusOperationCompleted == null)) {
                this.setServiceKLAlertStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetServiceKLAlertStatusOperationCompleted);
            }
            this.InvokeAsync("setServiceKLAlertStatus", new object[] {
                        client,
                        serviceStatus}, this.setServiceKLAlertStatusOperationCompleted, userState);
        }
        
        private void OnsetServiceKLAlertStatusOperationCompleted(object arg) {
            if ((this.setServiceKLAlertStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setServiceKLAlertStatusCompleted(this, new setServiceKLAlertStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/setServiceKLAlertSMTP", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int setServiceKLAlertSMTP(string client, string smtpConfig) {
            object[] results = this.Invoke("setServiceKLAlertSMTP", new object[] {
                        client,
                        smtpConfig});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void setServiceKLAlertSMTPAsync(string client, string smtpConfig) {
            this.setServiceKLAlertSMTPAsync(client, smtpConfig, null);
        }
        
        /// <remarks/>
        public void setServiceKLAlertSMTPAsync(string client, string smtpConfig, object userState) {
            if ((this.setServiceKLAlertSMTPOperationCompleted == null)) {
                this.setServiceKLAlertSMTPOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetServiceKLAlertSMTPOperationCompleted);
            }
            this.InvokeAsync("setServiceKLAlertSMTP", new object[] {
                        client,
                        smtpConfig}, this.setServiceKLAlertSMTPOperationCompleted, userState);
        }
        
        private void OnsetServiceKLAlertSMTPOperationCompleted(object arg) {
            if ((this.setServiceKLAlertSMTPCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setServiceKLAlertSMTPCompleted(this, new setServiceKLAlertSMTPCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/setServiceKLAlertCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int setServiceKLAlertCount(string client, int alertCount) {
            object[] results = this.Invoke("setServiceKLAlertCount", new object[] {
                        client,
                        alertCount});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void setServiceKLAlertCountAsync(string client, int alertCount) {
            this.setServiceKLAlertCountAsync(client, alertCount, null);
        }
        
        /// <remarks/>
        public void setServiceKLAlertCountAsync(string client, int alertCount, object userState) {
            if ((this.setServiceKLAlertCountOperationCompleted == null)) {
                this.setServiceKLAlertCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetServiceKLAlertCountOperationCompleted);
            }
            this.InvokeAsync("setServiceKLAlertCount", new object[] {
                        client,
                        alertCount}, this.setServiceKLAlertCountOperationCompleted, userState);
        }
        
        private void OnsetServiceKLAlertCountOperationCompleted(object arg) {
            if ((this.setServiceKLAlertCountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setServiceKLAlertCountCompleted(this, new setServiceKLAlertCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/setServiceSP", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int setServiceSP(string client, int status) {
            object[] results = this.Invoke("setServiceSP", new object[] {
                        client,
                        status});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void setServiceSPAsync(string client, int status) {
            this.setServiceSPAsync(client, status, null);
        }
        
        /// <remarks/>
        public void setServiceSPAsync(string client, int status, object userState) {
            if ((this.setServiceSPOperationCompleted == null)) {
                this.setServiceSPOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetServiceSPOperationCompleted);
            }
            this.InvokeAsync("setServiceSP", new object[] {
                        client,
                        status}, this.setServiceSPOperationCompleted, userState);
        }
        
        private void OnsetServiceSPOperationCompleted(object arg) {
            if ((this.setServiceSPCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setServiceSPCompleted(this, new setServiceSPCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/setServiceKLBackup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int setServiceKLBackup(string client, int status) {
            object[] results = this.Invoke("setServiceKLBackup", new object[] {
                        client,
                        status});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void setServiceKLBackupAsync(string client, int status) {
            this.setServiceKLBackupAsync(client, status, null);
        }
        
        /// <remarks/>
        public void setServiceKLBackupAsync(string client, int status, object userState) {
            if ((this.setServiceKLBackupOperationCompleted == null)) {
                this.setServiceKLBackupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetServiceKLBackupOperationCompleted);
            }
            this.InvokeAsync("setServiceKLBackup", new object[] {
                        client,
                        status}, this.setServiceKLBackupOperationCompleted, userState);
        }
        
        private void OnsetServiceKLBackupOperationCompleted(object arg) {
            if ((this.setServiceKLBackupCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setServiceKLBackupCompleted(this, new setServiceKLBackupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/setServiceTimeSheet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int setServiceTimeSheet(string client, int status) {
            object[] results = this.Invoke("setServiceTimeSheet", new object[] {
                        client,
                        status});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void setServiceTimeSheetAsync(string client, int status) {
            this.setServiceTimeSheetAsync(client, status, null);
        }
        
        /// <remarks/>
        public void setServiceTimeSheetAsync(string client, int status, object userState) {
            if ((this.setServiceTimeSheetOperationCompleted == null)) {
                this.setServiceTimeSheetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetServiceTimeSheetOperationCompleted);
            }
            this.InvokeAsync("setServiceTimeSheet", new object[] {
                        client,
                        status}, this.setServiceTimeSheetOperationCompleted, userState);
        }
        
        private void OnsetServiceTimeSheetOperationCompleted(object arg) {
            if ((this.setServiceTimeSheetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setServiceTimeSheetCompleted(this, new setServiceTimeSheetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/appCrash", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int appCrash(string client, string username, string exeption, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] printScrn, string CPUusage, string MemoryUsage) {
            object[] results = this.Invoke("appCrash", new object[] {
                        client,
                        username,
                        exeption,
                        printScrn,
                        CPUusage,
                        MemoryUsage});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void appCrashAsync(string client, string username, string exeption, byte[] printScrn, string CPUusage, string MemoryUsage) {
            this.appCrashAsync(client, username, exeption, printScrn, CPUusage, MemoryUsage, null);
        }
        
        /// <remarks/>
        public void appCrashAsync(string client, string username, string exeption, byte[] printScrn, string CPUusage, string MemoryUsage, object userState) {
            if ((this.appCrashOperationCompleted == null)) {
                this.appCrashOperationCompleted = new System.Threading.SendOrPostCallback(this.OnappCrashOperationCompleted);
            }
            this.InvokeAsync("appCrash", new object[] {
                        client,
                        username,
                        exeption,
                        printScrn,
                        CPUusage,
                        MemoryUsage}, this.appCrashOperationCompleted, userState);
        }
        
        private void OnappCrashOperationCompleted(object arg) {
            if ((this.appCrashCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.appCrashCompleted(this, new appCrashCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCategorias", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetCategorias() {
            object[] results = this.Invoke("GetCategorias", new object[0]);
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public void GetCategoriasAsync() {
            this.GetCategoriasAsync(null);
        }
        
        /// <remarks/>
        public void GetCategoriasAsync(object userState) {
            if ((this.GetCategoriasOperationCompleted == null)) {
                this.GetCategoriasOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetCategoriasOperationCompleted);
            }
            this.InvokeAsync("GetCategorias", new object[0], this.GetCategoriasOperationCompleted, userState);
        }
        
        private void OnGetCategoriasOperationCompleted(object arg) {
            if ((this.GetCategoriasCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetCategoriasCompleted(this, new GetCategoriasCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetKSurveilanceMachineProperties", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetKSurveilanceMachineProperties(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            object[] results = this.Invoke("GetKSurveilanceMachineProperties", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void GetKSurveilanceMachinePropertiesAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            this.GetKSurveilanceMachinePropertiesAsync(clientName, userName, email, passportNumber, identificationNumber, archiveIdentification, fiscalNumber, country, machineName, machineOS, storageSize, cPU, rAM, null);
        }
        
        /// <remarks/>
        public void GetKSurveilanceMachinePropertiesAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, object userState) {
            if ((this.GetKSurveilanceMachinePropertiesOperationCompleted == null)) {
                this.GetKSurveilanceMachinePropertiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetKSurveilanceMachinePropertiesOperationCompleted);
            }
            this.InvokeAsync("GetKSurveilanceMachineProperties", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM}, this.GetKSurveilanceMachinePropertiesOperationCompleted, userState);
        }
        
        private void OnGetKSurveilanceMachinePropertiesOperationCompleted(object arg) {
            if ((this.GetKSurveilanceMachinePropertiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetKSurveilanceMachinePropertiesCompleted(this, new GetKSurveilanceMachinePropertiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CreateMachineProfile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateMachineProfile(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            object[] results = this.Invoke("CreateMachineProfile", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateMachineProfileAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            this.CreateMachineProfileAsync(clientName, userName, email, passportNumber, identificationNumber, archiveIdentification, fiscalNumber, country, machineName, machineOS, storageSize, cPU, rAM, null);
        }
        
        /// <remarks/>
        public void CreateMachineProfileAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, object userState) {
            if ((this.CreateMachineProfileOperationCompleted == null)) {
                this.CreateMachineProfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateMachineProfileOperationCompleted);
            }
            this.InvokeAsync("CreateMachineProfile", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM}, this.CreateMachineProfileOperationCompleted, userState);
        }
        
        private void OnCreateMachineProfileOperationCompleted(object arg) {
            if ((this.CreateMachineProfileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateMachineProfileCompleted(this, new CreateMachineProfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteMachineProfile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteMachineProfile(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            object[] results = this.Invoke("DeleteMachineProfile", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteMachineProfileAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            this.DeleteMachineProfileAsync(clientName, userName, email, passportNumber, identificationNumber, archiveIdentification, fiscalNumber, country, machineName, machineOS, storageSize, cPU, rAM, null);
        }
        
        /// <remarks/>
        public void DeleteMachineProfileAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, object userState) {
            if ((this.DeleteMachineProfileOperationCompleted == null)) {
                this.DeleteMachineProfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteMachineProfileOperationCompleted);
            }
            this.InvokeAsync("DeleteMachineProfile", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM}, this.DeleteMachineProfileOperationCompleted, userState);
        }
        
        private void OnDeleteMachineProfileOperationCompleted(object arg) {
            if ((this.DeleteMachineProfileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteMachineProfileCompleted(this, new DeleteMachineProfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/EditKSurveilanceMachinePropertie", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string EditKSurveilanceMachinePropertie(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, string propertie, string value) {
            object[] results = this.Invoke("EditKSurveilanceMachinePropertie", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM,
                        propertie,
                        value});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void EditKSurveilanceMachinePropertieAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, string propertie, string value) {
            this.EditKSurveilanceMachinePropertieAsync(clientName, userName, email, passportNumber, identificationNumber, archiveIdentification, fiscalNumber, country, machineName, machineOS, storageSize, cPU, rAM, propertie, value, null);
        }
        
        /// <remarks/>
        public void EditKSurveilanceMachinePropertieAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, string propertie, string value, object userState) {
            if ((this.EditKSurveilanceMachinePropertieOperationCompleted == null)) {
                this.EditKSurveilanceMachinePropertieOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEditKSurveilanceMachinePropertieOperationCompleted);
            }
            this.InvokeAsync("EditKSurveilanceMachinePropertie", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM,
                        propertie,
                        value}, this.EditKSurveilanceMachinePropertieOperationCompleted, userState);
        }
        
        private void OnEditKSurveilanceMachinePropertieOperationCompleted(object arg) {
            if ((this.EditKSurveilanceMachinePropertieCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EditKSurveilanceMachinePropertieCompleted(this, new EditKSurveilanceMachinePropertieCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendMachineOnlineStatus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendMachineOnlineStatus(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            object[] results = this.Invoke("SendMachineOnlineStatus", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendMachineOnlineStatusAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            this.SendMachineOnlineStatusAsync(clientName, userName, email, passportNumber, identificationNumber, archiveIdentification, fiscalNumber, country, machineName, machineOS, storageSize, cPU, rAM, null);
        }
        
        /// <remarks/>
        public void SendMachineOnlineStatusAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, object userState) {
            if ((this.SendMachineOnlineStatusOperationCompleted == null)) {
                this.SendMachineOnlineStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendMachineOnlineStatusOperationCompleted);
            }
            this.InvokeAsync("SendMachineOnlineStatus", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM}, this.SendMachineOnlineStatusOperationCompleted, userState);
        }
        
        private void OnSendMachineOnlineStatusOperationCompleted(object arg) {
            if ((this.SendMachineOnlineStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendMachineOnlineStatusCompleted(this, new SendMachineOnlineStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendMachineOfflineStatus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendMachineOfflineStatus(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            object[] results = this.Invoke("SendMachineOfflineStatus", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendMachineOfflineStatusAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            this.SendMachineOfflineStatusAsync(clientName, userName, email, passportNumber, identificationNumber, archiveIdentification, fiscalNumber, country, machineName, machineOS, storageSize, cPU, rAM, null);
        }
        
        /// <remarks/>
        public void SendMachineOfflineStatusAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, object userState) {
            if ((this.SendMachineOfflineStatusOperationCompleted == null)) {
                this.SendMachineOfflineStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendMachineOfflineStatusOperationCompleted);
            }
            this.InvokeAsync("SendMachineOfflineStatus", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM}, this.SendMachineOfflineStatusOperationCompleted, userState);
        }
        
        private void OnSendMachineOfflineStatusOperationCompleted(object arg) {
            if ((this.SendMachineOfflineStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendMachineOfflineStatusCompleted(this, new SendMachineOfflineStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ComputerHavesProfile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ComputerHavesProfile(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            object[] results = this.Invoke("ComputerHavesProfile", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ComputerHavesProfileAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            this.ComputerHavesProfileAsync(clientName, userName, email, passportNumber, identificationNumber, archiveIdentification, fiscalNumber, country, machineName, machineOS, storageSize, cPU, rAM, null);
        }
        
        /// <remarks/>
        public void ComputerHavesProfileAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, object userState) {
            if ((this.ComputerHavesProfileOperationCompleted == null)) {
                this.ComputerHavesProfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnComputerHavesProfileOperationCompleted);
            }
            this.InvokeAsync("ComputerHavesProfile", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM}, this.ComputerHavesProfileOperationCompleted, userState);
        }
        
        private void OnComputerHavesProfileOperationCompleted(object arg) {
            if ((this.ComputerHavesProfileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ComputerHavesProfileCompleted(this, new ComputerHavesProfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ReceiveKSurveilanceMachineReport", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ReceiveKSurveilanceMachineReport([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] buff, string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            object[] results = this.Invoke("ReceiveKSurveilanceMachineReport", new object[] {
                        buff,
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ReceiveKSurveilanceMachineReportAsync(byte[] buff, string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            this.ReceiveKSurveilanceMachineReportAsync(buff, clientName, userName, email, passportNumber, identificationNumber, archiveIdentification, fiscalNumber, country, machineName, machineOS, storageSize, cPU, rAM, null);
        }
        
        /// <remarks/>
        public void ReceiveKSurveilanceMachineReportAsync(byte[] buff, string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, object userState) {
            if ((this.ReceiveKSurveilanceMachineReportOperationCompleted == null)) {
                this.ReceiveKSurveilanceMachineReportOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReceiveKSurveilanceMachineReportOperationCompleted);
            }
            this.InvokeAsync("ReceiveKSurveilanceMachineReport", new object[] {
                        buff,
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM}, this.ReceiveKSurveilanceMachineReportOperationCompleted, userState);
        }
        
        private void OnReceiveKSurveilanceMachineReportOperationCompleted(object arg) {
            if ((this.ReceiveKSurveilanceMachineReportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReceiveKSurveilanceMachineReportCompleted(this, new ReceiveKSurveilanceMachineReportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ReceiveLogFileFromComputer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ReceiveLogFileFromComputer([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] buff, string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            object[] results = this.Invoke("ReceiveLogFileFromComputer", new object[] {
                        buff,
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ReceiveLogFileFromComputerAsync(byte[] buff, string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            this.ReceiveLogFileFromComputerAsync(buff, clientName, userName, email, passportNumber, identificationNumber, archiveIdentification, fiscalNumber, country, machineName, machineOS, storageSize, cPU, rAM, null);
        }
        
        /// <remarks/>
        public void ReceiveLogFileFromComputerAsync(byte[] buff, string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, object userState) {
            if ((this.ReceiveLogFileFromComputerOperationCompleted == null)) {
                this.ReceiveLogFileFromComputerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReceiveLogFileFromComputerOperationCompleted);
            }
            this.InvokeAsync("ReceiveLogFileFromComputer", new object[] {
                        buff,
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM}, this.ReceiveLogFileFromComputerOperationCompleted, userState);
        }
        
        private void OnReceiveLogFileFromComputerOperationCompleted(object arg) {
            if ((this.ReceiveLogFileFromComputerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReceiveLogFileFromComputerCompleted(this, new ReceiveLogFileFromComputerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ReceiveLogActivityFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ReceiveLogActivityFile(string clientName, string clientTaxID, string countryISO, string userName, string domain, string application, string machineName, string fileName, string fileExtension, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] fileBinary) {
            object[] results = this.Invoke("ReceiveLogActivityFile", new object[] {
                        clientName,
                        clientTaxID,
                        countryISO,
                        userName,
                        domain,
                        application,
                        machineName,
                        fileName,
                        fileExtension,
                        fileBinary});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ReceiveLogActivityFileAsync(string clientName, string clientTaxID, string countryISO, string userName, string domain, string application, string machineName, string fileName, string fileExtension, byte[] fileBinary) {
            this.ReceiveLogActivityFileAsync(clientName, clientTaxID, countryISO, userName, domain, application, machineName, fileName, fileExtension, fileBinary, null);
        }
        
        /// <remarks/>
        public void ReceiveLogActivityFileAsync(string clientName, string clientTaxID, string countryISO, string userName, string domain, string application, string machineName, string fileName, string fileExtension, byte[] fileBinary, object userState) {
            if ((this.ReceiveLogActivityFileOperationCompleted == null)) {
                this.ReceiveLogActivityFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReceiveLogActivityFileOperationCompleted);
            }
            this.InvokeAsync("ReceiveLogActivityFile", new object[] {
                        clientName,
                        clientTaxID,
                        countryISO,
                        userName,
                        domain,
                        application,
                        machineName,
                        fileName,
                        fileExtension,
                        fileBinary}, this.ReceiveLogActivityFileOperationCompleted, userState);
        }
        
        private void OnReceiveLogActivityFileOperationCompleted(object arg) {
            if ((this.ReceiveLogActivityFileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReceiveLogActivityFileCompleted(this, new ReceiveLogActivityFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetKSurveilanceServerProperties", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetKSurveilanceServerProperties(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            object[] results = this.Invoke("GetKSurveilanceServerProperties", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void GetKSurveilanceServerPropertiesAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            this.GetKSurveilanceServerPropertiesAsync(clientName, userName, email, passportNumber, identificationNumber, archiveIdentification, fiscalNumber, country, machineName, machineOS, storageSize, cPU, rAM, null);
        }
        
        /// <remarks/>
        public void GetKSurveilanceServerPropertiesAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, object userState) {
            if ((this.GetKSurveilanceServerPropertiesOperationCompleted == null)) {
                this.GetKSurveilanceServerPropertiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetKSurveilanceServerPropertiesOperationCompleted);
            }
            this.InvokeAsync("GetKSurveilanceServerProperties", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM}, this.GetKSurveilanceServerPropertiesOperationCompleted, userState);
        }
        
        private void OnGetKSurveilanceServerPropertiesOperationCompleted(object arg) {
            if ((this.GetKSurveilanceServerPropertiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetKSurveilanceServerPropertiesCompleted(this, new GetKSurveilanceServerPropertiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CreateServerProfile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateServerProfile(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            object[] results = this.Invoke("CreateServerProfile", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateServerProfileAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            this.CreateServerProfileAsync(clientName, userName, email, passportNumber, identificationNumber, archiveIdentification, fiscalNumber, country, machineName, machineOS, storageSize, cPU, rAM, null);
        }
        
        /// <remarks/>
        public void CreateServerProfileAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, object userState) {
            if ((this.CreateServerProfileOperationCompleted == null)) {
                this.CreateServerProfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateServerProfileOperationCompleted);
            }
            this.InvokeAsync("CreateServerProfile", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM}, this.CreateServerProfileOperationCompleted, userState);
        }
        
        private void OnCreateServerProfileOperationCompleted(object arg) {
            if ((this.CreateServerProfileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateServerProfileCompleted(this, new CreateServerProfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteServerProfile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteServerProfile(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            object[] results = this.Invoke("DeleteServerProfile", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteServerProfileAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            this.DeleteServerProfileAsync(clientName, userName, email, passportNumber, identificationNumber, archiveIdentification, fiscalNumber, country, machineName, machineOS, storageSize, cPU, rAM, null);
        }
        
        /// <remarks/>
        public void DeleteServerProfileAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, object userState) {
            if ((this.DeleteServerProfileOperationCompleted == null)) {
                this.DeleteServerProfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteServerProfileOperationCompleted);
            }
            this.InvokeAsync("DeleteServerProfile", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM}, this.DeleteServerProfileOperationCompleted, userState);
        }
        
        private void OnDeleteServerProfileOperationCompleted(object arg) {
            if ((this.DeleteServerProfileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteServerProfileCompleted(this, new DeleteServerProfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/EditKSurveilanceServerPropertie", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string EditKSurveilanceServerPropertie(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, string propertie, string value) {
            object[] results = this.Invoke("EditKSurveilanceServerPropertie", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM,
                        propertie,
                        value});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void EditKSurveilanceServerPropertieAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, string propertie, string value) {
            this.EditKSurveilanceServerPropertieAsync(clientName, userName, email, passportNumber, identificationNumber, archiveIdentification, fiscalNumber, country, machineName, machineOS, storageSize, cPU, rAM, propertie, value, null);
        }
        
        /// <remarks/>
        public void EditKSurveilanceServerPropertieAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, string propertie, string value, object userState) {
            if ((this.EditKSurveilanceServerPropertieOperationCompleted == null)) {
                this.EditKSurveilanceServerPropertieOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEditKSurveilanceServerPropertieOperationCompleted);
            }
            this.InvokeAsync("EditKSurveilanceServerPropertie", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM,
                        propertie,
                        value}, this.EditKSurveilanceServerPropertieOperationCompleted, userState);
        }
        
        private void OnEditKSurveilanceServerPropertieOperationCompleted(object arg) {
            if ((this.EditKSurveilanceServerPropertieCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.EditKSurveilanceServerPropertieCompleted(this, new EditKSurveilanceServerPropertieCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendServerOnlineStatus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendServerOnlineStatus(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            object[] results = this.Invoke("SendServerOnlineStatus", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendServerOnlineStatusAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            this.SendServerOnlineStatusAsync(clientName, userName, email, passportNumber, identificationNumber, archiveIdentification, fiscalNumber, country, machineName, machineOS, storageSize, cPU, rAM, null);
        }
        
        /// <remarks/>
        public void SendServerOnlineStatusAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, object userState) {
            if ((this.SendServerOnlineStatusOperationCompleted == null)) {
                this.SendServerOnlineStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendServerOnlineStatusOperationCompleted);
            }
            this.InvokeAsync("SendServerOnlineStatus", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM}, this.SendServerOnlineStatusOperationCompleted, userState);
        }
        
        private void OnSendServerOnlineStatusOperationCompleted(object arg) {
            if ((this.SendServerOnlineStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendServerOnlineStatusCompleted(this, new SendServerOnlineStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendServerOfflineStatus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendServerOfflineStatus(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            object[] results = this.Invoke("SendServerOfflineStatus", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendServerOfflineStatusAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            this.SendServerOfflineStatusAsync(clientName, userName, email, passportNumber, identificationNumber, archiveIdentification, fiscalNumber, country, machineName, machineOS, storageSize, cPU, rAM, null);
        }
        
        /// <remarks/>
        public void SendServerOfflineStatusAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, object userState) {
            if ((this.SendServerOfflineStatusOperationCompleted == null)) {
                this.SendServerOfflineStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendServerOfflineStatusOperationCompleted);
            }
            this.InvokeAsync("SendServerOfflineStatus", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM}, this.SendServerOfflineStatusOperationCompleted, userState);
        }
        
        private void OnSendServerOfflineStatusOperationCompleted(object arg) {
            if ((this.SendServerOfflineStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendServerOfflineStatusCompleted(this, new SendServerOfflineStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ServerHavesProfile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ServerHavesProfile(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            object[] results = this.Invoke("ServerHavesProfile", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ServerHavesProfileAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            this.ServerHavesProfileAsync(clientName, userName, email, passportNumber, identificationNumber, archiveIdentification, fiscalNumber, country, machineName, machineOS, storageSize, cPU, rAM, null);
        }
        
        /// <remarks/>
        public void ServerHavesProfileAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, object userState) {
            if ((this.ServerHavesProfileOperationCompleted == null)) {
                this.ServerHavesProfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnServerHavesProfileOperationCompleted);
            }
            this.InvokeAsync("ServerHavesProfile", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM}, this.ServerHavesProfileOperationCompleted, userState);
        }
        
        private void OnServerHavesProfileOperationCompleted(object arg) {
            if ((this.ServerHavesProfileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ServerHavesProfileCompleted(this, new ServerHavesProfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ReceiveKSurveilanceServerReport", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ReceiveKSurveilanceServerReport([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] buff, string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            object[] results = this.Invoke("ReceiveKSurveilanceServerReport", new object[] {
                        buff,
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ReceiveKSurveilanceServerReportAsync(byte[] buff, string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            this.ReceiveKSurveilanceServerReportAsync(buff, clientName, userName, email, passportNumber, identificationNumber, archiveIdentification, fiscalNumber, country, machineName, machineOS, storageSize, cPU, rAM, null);
        }
        
        /// <remarks/>
        public void ReceiveKSurveilanceServerReportAsync(byte[] buff, string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, object userState) {
            if ((this.ReceiveKSurveilanceServerReportOperationCompleted == null)) {
                this.ReceiveKSurveilanceServerReportOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReceiveKSurveilanceServerReportOperationCompleted);
            }
            this.InvokeAsync("ReceiveKSurveilanceServerReport", new object[] {
                        buff,
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM}, this.ReceiveKSurveilanceServerReportOperationCompleted, userState);
        }
        
        private void OnReceiveKSurveilanceServerReportOperationCompleted(object arg) {
            if ((this.ReceiveKSurveilanceServerReportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReceiveKSurveilanceServerReportCompleted(this, new ReceiveKSurveilanceServerReportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ReceiveLogFileFromServer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ReceiveLogFileFromServer([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] buff, string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            object[] results = this.Invoke("ReceiveLogFileFromServer", new object[] {
                        buff,
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ReceiveLogFileFromServerAsync(byte[] buff, string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            this.ReceiveLogFileFromServerAsync(buff, clientName, userName, email, passportNumber, identificationNumber, archiveIdentification, fiscalNumber, country, machineName, machineOS, storageSize, cPU, rAM, null);
        }
        
        /// <remarks/>
        public void ReceiveLogFileFromServerAsync(byte[] buff, string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, object userState) {
            if ((this.ReceiveLogFileFromServerOperationCompleted == null)) {
                this.ReceiveLogFileFromServerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReceiveLogFileFromServerOperationCompleted);
            }
            this.InvokeAsync("ReceiveLogFileFromServer", new object[] {
                        buff,
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM}, this.ReceiveLogFileFromServerOperationCompleted, userState);
        }
        
        private void OnReceiveLogFileFromServerOperationCompleted(object arg) {
            if ((this.ReceiveLogFileFromServerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReceiveLogFileFromServerCompleted(this, new ReceiveLogFileFromServerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ReceiveInstallationsServer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ReceiveInstallationsServer(InstallationInformation[] installations, string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            object[] results = this.Invoke("ReceiveInstallationsServer", new object[] {
                        installations,
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ReceiveInstallationsServerAsync(InstallationInformation[] installations, string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            this.ReceiveInstallationsServerAsync(installations, clientName, userName, email, passportNumber, identificationNumber, archiveIdentification, fiscalNumber, country, machineName, machineOS, storageSize, cPU, rAM, null);
        }
        
        /// <remarks/>
        public void ReceiveInstallationsServerAsync(InstallationInformation[] installations, string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, object userState) {
            if ((this.ReceiveInstallationsServerOperationCompleted == null)) {
                this.ReceiveInstallationsServerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReceiveInstallationsServerOperationCompleted);
            }
            this.InvokeAsync("ReceiveInstallationsServer", new object[] {
                        installations,
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM}, this.ReceiveInstallationsServerOperationCompleted, userState);
        }
        
        private void OnReceiveInstallationsServerOperationCompleted(object arg) {
            if ((this.ReceiveInstallationsServerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReceiveInstallationsServerCompleted(this, new ReceiveInstallationsServerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ReceiveInstallationsComputer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ReceiveInstallationsComputer(InstallationInformation[] installations, string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            object[] results = this.Invoke("ReceiveInstallationsComputer", new object[] {
                        installations,
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ReceiveInstallationsComputerAsync(InstallationInformation[] installations, string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            this.ReceiveInstallationsComputerAsync(installations, clientName, userName, email, passportNumber, identificationNumber, archiveIdentification, fiscalNumber, country, machineName, machineOS, storageSize, cPU, rAM, null);
        }
        
        /// <remarks/>
        public void ReceiveInstallationsComputerAsync(InstallationInformation[] installations, string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, object userState) {
            if ((this.ReceiveInstallationsComputerOperationCompleted == null)) {
                this.ReceiveInstallationsComputerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReceiveInstallationsComputerOperationCompleted);
            }
            this.InvokeAsync("ReceiveInstallationsComputer", new object[] {
                        installations,
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM}, this.ReceiveInstallationsComputerOperationCompleted, userState);
        }
        
        private void OnReceiveInstallationsComputerOperationCompleted(object arg) {
            if ((this.ReceiveInstallationsComputerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReceiveInstallationsComputerCompleted(this, new ReceiveInstallationsComputerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ReceiveKLemails", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ReceiveKLemails(EmailKL[] emails, string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            object[] results = this.Invoke("ReceiveKLemails", new object[] {
                        emails,
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ReceiveKLemailsAsync(EmailKL[] emails, string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            this.ReceiveKLemailsAsync(emails, clientName, userName, email, passportNumber, identificationNumber, archiveIdentification, fiscalNumber, country, machineName, machineOS, storageSize, cPU, rAM, null);
        }
        
        /// <remarks/>
        public void ReceiveKLemailsAsync(EmailKL[] emails, string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, object userState) {
            if ((this.ReceiveKLemailsOperationCompleted == null)) {
                this.ReceiveKLemailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReceiveKLemailsOperationCompleted);
            }
            this.InvokeAsync("ReceiveKLemails", new object[] {
                        emails,
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM}, this.ReceiveKLemailsOperationCompleted, userState);
        }
        
        private void OnReceiveKLemailsOperationCompleted(object arg) {
            if ((this.ReceiveKLemailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReceiveKLemailsCompleted(this, new ReceiveKLemailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTypeVersionKeys", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetTypeVersionKeys(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            object[] results = this.Invoke("GetTypeVersionKeys", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public void GetTypeVersionKeysAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM) {
            this.GetTypeVersionKeysAsync(clientName, userName, email, passportNumber, identificationNumber, archiveIdentification, fiscalNumber, country, machineName, machineOS, storageSize, cPU, rAM, null);
        }
        
        /// <remarks/>
        public void GetTypeVersionKeysAsync(string clientName, string userName, string email, string passportNumber, string identificationNumber, string archiveIdentification, string fiscalNumber, string country, string machineName, string machineOS, string storageSize, string cPU, string rAM, object userState) {
            if ((this.GetTypeVersionKeysOperationCompleted == null)) {
                this.GetTypeVersionKeysOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetTypeVersionKeysOperationCompleted);
            }
            this.InvokeAsync("GetTypeVersionKeys", new object[] {
                        clientName,
                        userName,
                        email,
                        passportNumber,
                        identificationNumber,
                        archiveIdentification,
                        fiscalNumber,
                        country,
                        machineName,
                        machineOS,
                        storageSize,
                        cPU,
                        rAM}, this.GetTypeVersionKeysOperationCompleted, userState);
        }
        
        private void OnGetTypeVersionKeysOperationCompleted(object arg) {
            if ((this.GetTypeVersionKeysCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetTypeVersionKeysCompleted(this, new GetTypeVersionKeysCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InvalidConnectionString", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void InvalidConnectionString(string clientName, string userName) {
            this.Invoke("InvalidConnectionString", new object[] {
                        clientName,
                        userName});
        }
        
        /// <remarks/>
        public void InvalidConnectionStringAsync(string clientName, string userName) {
            this.InvalidConnectionStringAsync(clientName, userName, null);
        }
        
        /// <remarks/>
        public void InvalidConnectionStringAsync(string clientName, string userName, object userState) {
            if ((this.InvalidConnectionStringOperationCompleted == null)) {
                this.InvalidConnectionStringOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInvalidConnectionStringOperationCompleted);
            }
            this.InvokeAsync("InvalidConnectionString", new object[] {
                        clientName,
                        userName}, this.InvalidConnectionStringOperationCompleted, userState);
        }
        
        private void OnInvalidConnectionStringOperationCompleted(object arg) {
            if ((this.InvalidConnectionStringCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InvalidConnectionStringCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
