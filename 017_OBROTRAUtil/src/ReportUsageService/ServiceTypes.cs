// The rest of the usage-report (dashboard) web service proxy in service.cs, beside Reference.cs and Message.cs: the
// data types its calls carry, the completion events of its asynchronous calls (each EventArgs holds the call's single
// result), the handlers Reference.cs lacks, and the setting that holds the service's URL.
namespace OBROTRA.Util.ReportUsageService {
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class InstallationInformation { }

    [Serializable]
    [XmlType(Namespace = "http://tempuri.org/")]
    public class EmailKL { }

    public partial class clientUpdateCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal clientUpdateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public decimal Result { get { this.RaiseExceptionIfNecessary(); return ((decimal)(this.results[0])); } }
    }

    public partial class userUpdateCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal userUpdateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public decimal Result { get { this.RaiseExceptionIfNecessary(); return ((decimal)(this.results[0])); } }
    }

    public partial class userStillAliveCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal userStillAliveCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public decimal Result { get { this.RaiseExceptionIfNecessary(); return ((decimal)(this.results[0])); } }
    }

    public partial class userExitCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal userExitCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class userInOutCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal userInOutCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public decimal Result { get { this.RaiseExceptionIfNecessary(); return ((decimal)(this.results[0])); } }
    }

    public partial class sendFeedbackCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal sendFeedbackCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class getMessageCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal getMessageCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Message[] Result { get { this.RaiseExceptionIfNecessary(); return ((Message[])(this.results[0])); } }
    }

    public partial class setServiceKLAlertStatusCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal setServiceKLAlertStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class setServiceKLAlertSMTPCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal setServiceKLAlertSMTPCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class setServiceKLAlertCountCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal setServiceKLAlertCountCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class setServiceSPCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal setServiceSPCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class setServiceKLBackupCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal setServiceKLBackupCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class setServiceTimeSheetCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal setServiceTimeSheetCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class appCrashCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal appCrashCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public delegate void GetCategoriasCompletedEventHandler(object sender, GetCategoriasCompletedEventArgs e);

    public partial class GetCategoriasCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetCategoriasCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string[] Result { get { this.RaiseExceptionIfNecessary(); return ((string[])(this.results[0])); } }
    }

    public delegate void GetKSurveilanceMachinePropertiesCompletedEventHandler(object sender, GetKSurveilanceMachinePropertiesCompletedEventArgs e);

    public partial class GetKSurveilanceMachinePropertiesCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetKSurveilanceMachinePropertiesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public byte[] Result { get { this.RaiseExceptionIfNecessary(); return ((byte[])(this.results[0])); } }
    }

    public delegate void CreateMachineProfileCompletedEventHandler(object sender, CreateMachineProfileCompletedEventArgs e);

    public partial class CreateMachineProfileCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal CreateMachineProfileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public delegate void DeleteMachineProfileCompletedEventHandler(object sender, DeleteMachineProfileCompletedEventArgs e);

    public partial class DeleteMachineProfileCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal DeleteMachineProfileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public delegate void EditKSurveilanceMachinePropertieCompletedEventHandler(object sender, EditKSurveilanceMachinePropertieCompletedEventArgs e);

    public partial class EditKSurveilanceMachinePropertieCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal EditKSurveilanceMachinePropertieCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public delegate void SendMachineOnlineStatusCompletedEventHandler(object sender, SendMachineOnlineStatusCompletedEventArgs e);

    public partial class SendMachineOnlineStatusCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SendMachineOnlineStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public delegate void SendMachineOfflineStatusCompletedEventHandler(object sender, SendMachineOfflineStatusCompletedEventArgs e);

    public partial class SendMachineOfflineStatusCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SendMachineOfflineStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public delegate void ComputerHavesProfileCompletedEventHandler(object sender, ComputerHavesProfileCompletedEventArgs e);

    public partial class ComputerHavesProfileCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ComputerHavesProfileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public delegate void ReceiveKSurveilanceMachineReportCompletedEventHandler(object sender, ReceiveKSurveilanceMachineReportCompletedEventArgs e);

    public partial class ReceiveKSurveilanceMachineReportCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ReceiveKSurveilanceMachineReportCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public delegate void ReceiveLogFileFromComputerCompletedEventHandler(object sender, ReceiveLogFileFromComputerCompletedEventArgs e);

    public partial class ReceiveLogFileFromComputerCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ReceiveLogFileFromComputerCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public delegate void ReceiveLogActivityFileCompletedEventHandler(object sender, ReceiveLogActivityFileCompletedEventArgs e);

    public partial class ReceiveLogActivityFileCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ReceiveLogActivityFileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public delegate void GetKSurveilanceServerPropertiesCompletedEventHandler(object sender, GetKSurveilanceServerPropertiesCompletedEventArgs e);

    public partial class GetKSurveilanceServerPropertiesCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetKSurveilanceServerPropertiesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public byte[] Result { get { this.RaiseExceptionIfNecessary(); return ((byte[])(this.results[0])); } }
    }

    public delegate void CreateServerProfileCompletedEventHandler(object sender, CreateServerProfileCompletedEventArgs e);

    public partial class CreateServerProfileCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal CreateServerProfileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public delegate void DeleteServerProfileCompletedEventHandler(object sender, DeleteServerProfileCompletedEventArgs e);

    public partial class DeleteServerProfileCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal DeleteServerProfileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public delegate void EditKSurveilanceServerPropertieCompletedEventHandler(object sender, EditKSurveilanceServerPropertieCompletedEventArgs e);

    public partial class EditKSurveilanceServerPropertieCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal EditKSurveilanceServerPropertieCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public delegate void SendServerOnlineStatusCompletedEventHandler(object sender, SendServerOnlineStatusCompletedEventArgs e);

    public partial class SendServerOnlineStatusCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SendServerOnlineStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public delegate void SendServerOfflineStatusCompletedEventHandler(object sender, SendServerOfflineStatusCompletedEventArgs e);

    public partial class SendServerOfflineStatusCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SendServerOfflineStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public delegate void ServerHavesProfileCompletedEventHandler(object sender, ServerHavesProfileCompletedEventArgs e);

    public partial class ServerHavesProfileCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ServerHavesProfileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public delegate void ReceiveKSurveilanceServerReportCompletedEventHandler(object sender, ReceiveKSurveilanceServerReportCompletedEventArgs e);

    public partial class ReceiveKSurveilanceServerReportCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ReceiveKSurveilanceServerReportCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public delegate void ReceiveLogFileFromServerCompletedEventHandler(object sender, ReceiveLogFileFromServerCompletedEventArgs e);

    public partial class ReceiveLogFileFromServerCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ReceiveLogFileFromServerCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public delegate void ReceiveInstallationsServerCompletedEventHandler(object sender, ReceiveInstallationsServerCompletedEventArgs e);

    public partial class ReceiveInstallationsServerCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ReceiveInstallationsServerCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public delegate void ReceiveInstallationsComputerCompletedEventHandler(object sender, ReceiveInstallationsComputerCompletedEventArgs e);

    public partial class ReceiveInstallationsComputerCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ReceiveInstallationsComputerCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public delegate void ReceiveKLemailsCompletedEventHandler(object sender, ReceiveKLemailsCompletedEventArgs e);

    public partial class ReceiveKLemailsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ReceiveKLemailsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }

    public delegate void GetTypeVersionKeysCompletedEventHandler(object sender, GetTypeVersionKeysCompletedEventArgs e);

    public partial class GetTypeVersionKeysCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetTypeVersionKeysCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string[] Result { get { this.RaiseExceptionIfNecessary(); return ((string[])(this.results[0])); } }
    }

    public delegate void InvalidConnectionStringCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
}
