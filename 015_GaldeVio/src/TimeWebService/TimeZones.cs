namespace GaldeVio.TimeWebService {
    using System;
    using System.ComponentModel;
    using System.ServiceModel;

    /// <summary>
    /// The time-zone service under its web-reference name: the WCF proxy in TimeService (the fullest
    /// of the service's proxies) serves it, at the URL of the settings entry.
    /// </summary>
    public class TimeZones : GaldeVio.TimeService.TimeZonesSoapClient {

        public TimeZones() :
                this(global::GaldeVio.Properties.Settings.Default.GaldeVio_TimeWebService_TimeZones) {
        }

        public TimeZones(string url) :
                base(new BasicHttpBinding(), new EndpointAddress(url)) {
        }
    }

    public class IsDaylightTimeCompletedEventArgs : AsyncCompletedEventArgs {
        private readonly object[] results;
        internal IsDaylightTimeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public bool Result { get { this.RaiseExceptionIfNecessary(); return (bool)this.results[0]; } }
    }

    public class CurrentDateTimeCompletedEventArgs : AsyncCompletedEventArgs {
        private readonly object[] results;
        internal CurrentDateTimeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public DateTime Result { get { this.RaiseExceptionIfNecessary(); return (DateTime)this.results[0]; } }
    }

    public class FromUniversalTimeCompletedEventArgs : AsyncCompletedEventArgs {
        private readonly object[] results;
        internal FromUniversalTimeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public DateTime Result { get { this.RaiseExceptionIfNecessary(); return (DateTime)this.results[0]; } }
    }

    public class GetTimeZoneByNameCompletedEventArgs : AsyncCompletedEventArgs {
        private readonly object[] results;
        internal GetTimeZoneByNameCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public GaldeVio.TimeService.TimeZoneInformation Result { get { this.RaiseExceptionIfNecessary(); return (GaldeVio.TimeService.TimeZoneInformation)this.results[0]; } }
    }

    public class GetTimeZoneNamesCompletedEventArgs : AsyncCompletedEventArgs {
        private readonly object[] results;
        internal GetTimeZoneNamesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string[] Result { get { this.RaiseExceptionIfNecessary(); return (string[])this.results[0]; } }
    }
}
