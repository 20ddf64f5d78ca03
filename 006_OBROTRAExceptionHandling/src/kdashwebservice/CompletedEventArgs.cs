// Event arguments of the dashboard web service's asynchronous calls, named by the handler delegates in
// Reference.cs: each carries the call's single result.
namespace OBROTRA.ExceptionHandling.kdashwebservice {
    using System;
    using System.ComponentModel;

    public partial class appCrashCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal appCrashCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class clientUpdateCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal clientUpdateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public decimal Result { get { this.RaiseExceptionIfNecessary(); return ((decimal)(this.results[0])); } }
    }

    public partial class getMessageCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal getMessageCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Message[] Result { get { this.RaiseExceptionIfNecessary(); return ((Message[])(this.results[0])); } }
    }

    public partial class sendFeedbackCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal sendFeedbackCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class setServiceKLAlertCountCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal setServiceKLAlertCountCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class setServiceKLAlertSMTPCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal setServiceKLAlertSMTPCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class setServiceKLAlertStatusCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal setServiceKLAlertStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class setServiceKLBackupCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal setServiceKLBackupCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class setServiceSPCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal setServiceSPCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
    }

    public partial class setServiceTimeSheetCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal setServiceTimeSheetCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public int Result { get { this.RaiseExceptionIfNecessary(); return ((int)(this.results[0])); } }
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

    public partial class userStillAliveCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal userStillAliveCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public decimal Result { get { this.RaiseExceptionIfNecessary(); return ((decimal)(this.results[0])); } }
    }

    public partial class userUpdateCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal userUpdateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public decimal Result { get { this.RaiseExceptionIfNecessary(); return ((decimal)(this.results[0])); } }
    }
}
