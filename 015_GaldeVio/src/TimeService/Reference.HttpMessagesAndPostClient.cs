namespace GaldeVio.TimeService {
    using System.Diagnostics;
    using System.ComponentModel;
    using System.ServiceModel;
    
    
    /// <remarks/>
    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [MessageContractAttribute(IsWrapped=false)]
    public class IsDaylightTimeResponse1 {
        
        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace="http://MarkItUp.com/WebServices/2006/01/18/TimeZones", Order=0)]
        public bool boolean;
        
        public IsDaylightTimeResponse1() {
        }
        
        public IsDaylightTimeResponse1(bool boolean) {
            this.boolean = boolean;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(IsWrapped=false)]
    public class CurrentDateTimeRequest1 {
        
        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string timeZoneName;
        
        public CurrentDateTimeRequest1() {
        }
        
        public CurrentDateTimeRequest1(string timeZoneName) {
            this.timeZoneName = timeZoneName;
        }
    }
    
    /// <remarks/>
    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [MessageContractAttribute(IsWrapped=false)]
    public class CurrentDateTimeResponse1 {
        
        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace="http://MarkItUp.com/WebServices/2006/01/18/TimeZones", Order=0)]
        public System.DateTime dateTime;
        
        public CurrentDateTimeResponse1() {
        }
        
        public CurrentDateTimeResponse1(System.DateTime dateTime) {
            this.dateTime = dateTime;
        }
    }
    
    /// <remarks/>
    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [MessageContractAttribute(IsWrapped=false)]
    public class FromUniversalTimeRequest1 {
        
        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string timeZoneName;

        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string utcDateTime;
        
        public FromUniversalTimeRequest1() {
        }
        
        public FromUniversalTimeRequest1(string timeZoneName, string utcDateTime) {
            this.timeZoneName = timeZoneName;
            this.utcDateTime = utcDateTime;
        }
    }
    
    /// <remarks/>
    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [MessageContractAttribute(IsWrapped=false)]
    public class FromUniversalTimeResponse1 {
        
        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace="http://MarkItUp.com/WebServices/2006/01/18/TimeZones", Order=0)]
        public System.DateTime dateTime;
        
        public FromUniversalTimeResponse1() {
        }
        
        public FromUniversalTimeResponse1(System.DateTime dateTime) {
            this.dateTime = dateTime;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class TimeZonesHttpPostClient : System.ServiceModel.ClientBase<TimeZonesHttpPost>, TimeZonesHttpPost {
        
        public TimeZonesHttpPostClient() {
        }
        
        public TimeZonesHttpPostClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public TimeZonesHttpPostClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TimeZonesHttpPostClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TimeZonesHttpPostClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetTimeZoneNamesResponse1 TimeZonesHttpPost.GetTimeZoneNames(GetTimeZoneNamesRequest1 request) {
            return base.Channel.GetTimeZoneNames(request);
        }
        
        public string[] GetTimeZoneNames() {
            GetTimeZoneNamesRequest1 inValue = new GetTimeZoneNamesRequest1();
            GetTimeZoneNamesResponse1 retVal = ((TimeZonesHttpPost)(this)).GetTimeZoneNames(inValue);
            return retVal.ArrayOfString;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetTimeZoneByNameResponse1 TimeZonesHttpPost.GetTimeZoneByName(GetTimeZoneByNameRequest1 request) {
            return base.Channel.GetTimeZoneByName(request);
        }
        
        public TimeZoneInformation GetTimeZoneByName(string timeZoneName) {
            GetTimeZoneByNameRequest1 inValue = new GetTimeZoneByNameRequest1();
            inValue.timeZoneName = timeZoneName;
            GetTimeZoneByNameResponse1 retVal = ((TimeZonesHttpPost)(this)).GetTimeZoneByName(inValue);
            return retVal.TimeZoneInformation;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IsDaylightTimeResponse1 TimeZonesHttpPost.IsDaylightTime(IsDaylightTimeRequest1 request) {
            return base.Channel.IsDaylightTime(request);
        }
        
        public bool IsDaylightTime(string timeZoneName) {
            IsDaylightTimeRequest1 inValue = new IsDaylightTimeRequest1();
            inValue.timeZoneName = timeZoneName;
            IsDaylightTimeResponse1 retVal = ((TimeZonesHttpPost)(this)).IsDaylightTime(inValue);
            return retVal.boolean;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CurrentDateTimeResponse1 TimeZonesHttpPost.CurrentDateTime(CurrentDateTimeRequest1 request) {
            return base.Channel.CurrentDateTime(request);
        }
        
        public System.DateTime CurrentDateTime(string timeZoneName) {
            CurrentDateTimeRequest1 inValue = new CurrentDateTimeRequest1();
            inValue.timeZoneName = timeZoneName;
            CurrentDateTimeResponse1 retVal = ((TimeZonesHttpPost)(this)).CurrentDateTime(inValue);
            return retVal.dateTime;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FromUniversalTimeResponse1 TimeZonesHttpPost.FromUniversalTime(FromUniversalTimeRequest1 request) {
            return base.Channel.FromUniversalTime(request);
        }
        
        public System.DateTime FromUniversalTime(string timeZoneName, string utcDateTime) {
            FromUniversalTimeRequest1 inValue = new FromUniversalTimeRequest1();
            inValue.timeZoneName = timeZoneName;
            inValue.utcDateTime = utcDateTime;
            FromUniversalTimeResponse1 retVal = ((TimeZonesHttpPost)(this)).FromUniversalTime(inValue);
            return retVal.dateTime;
        }
    }
}
