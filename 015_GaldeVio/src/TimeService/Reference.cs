namespace GaldeVio.TimeService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://MarkItUp.com/WebServices/2006/01/18/TimeZones")]
    public partial class TimeZoneInformation : object, System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class TimeZonesSoapClient : System.ServiceModel.ClientBase<GaldeVio.TimeService.TimeZonesSoap>, GaldeVio.TimeService.TimeZonesSoap {
        
        public TimeZonesSoapClient() {
        }
        
        public TimeZonesSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public TimeZonesSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TimeZonesSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TimeZonesSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string[] GetTimeZoneNames() {
            return base.Channel.GetTimeZoneNames();
        }
        
        public GaldeVio.TimeService.TimeZoneInformation GetTimeZoneByName(string timeZoneName) {
            return base.Channel.GetTimeZoneByName(timeZoneName);
        }
        
        public bool IsDaylightTime(string timeZoneName) {
            return base.Channel.IsDaylightTime(timeZoneName);
        }
        
        public System.DateTime CurrentDateTime(string timeZoneName) {
            return base.Channel.CurrentDateTime(timeZoneName);
        }
        
        public System.DateTime FromUniversalTime(string timeZoneName, System.DateTime utcDateTime) {
            return base.Channel.FromUniversalTime(timeZoneName, utcDateTime);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetTimeZoneNamesRequest {
        
        public GetTimeZoneNamesRequest() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetTimeZoneNamesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://MarkItUp.com/WebServices/2006/01/18/TimeZones", Order=0)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public string[] ArrayOfString;
        
        public GetTimeZoneNamesResponse() {
        }
        
        public GetTimeZoneNamesResponse(string[] ArrayOfString) {
            this.ArrayOfString = ArrayOfString;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetTimeZoneByNameRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string timeZoneName;
        
        public GetTimeZoneByNameRequest() {
        }
        
        public GetTimeZoneByNameRequest(string timeZoneName) {
            this.timeZoneName = timeZoneName;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetTimeZoneByNameResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://MarkItUp.com/WebServices/2006/01/18/TimeZones", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GaldeVio.TimeService.TimeZoneInformation TimeZoneInformation;
        
        public GetTimeZoneByNameResponse() {
        }
        
        public GetTimeZoneByNameResponse(GaldeVio.TimeService.TimeZoneInformation TimeZoneInformation) {
            this.TimeZoneInformation = TimeZoneInformation;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class IsDaylightTimeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string timeZoneName;
        
        public IsDaylightTimeRequest() {
        }
        
        public IsDaylightTimeRequest(string timeZoneName) {
            this.timeZoneName = timeZoneName;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class IsDaylightTimeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://MarkItUp.com/WebServices/2006/01/18/TimeZones", Order=0)]
        public bool boolean;
        
        public IsDaylightTimeResponse() {
        }
        
        public IsDaylightTimeResponse(bool boolean) {
            this.boolean = boolean;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class CurrentDateTimeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string timeZoneName;
        
        public CurrentDateTimeRequest() {
        }
        
        public CurrentDateTimeRequest(string timeZoneName) {
            this.timeZoneName = timeZoneName;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class CurrentDateTimeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://MarkItUp.com/WebServices/2006/01/18/TimeZones", Order=0)]
        public System.DateTime dateTime;
        
        public CurrentDateTimeResponse() {
        }
        
        public CurrentDateTimeResponse(System.DateTime dateTime) {
            this.dateTime = dateTime;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class FromUniversalTimeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string timeZoneName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public string utcDateTime;
        
        public FromUniversalTimeRequest() {
        }
        
        public FromUniversalTimeRequest(string timeZoneName, string utcDateTime) {
            this.timeZoneName = timeZoneName;
            this.utcDateTime = utcDateTime;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class FromUniversalTimeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://MarkItUp.com/WebServices/2006/01/18/TimeZones", Order=0)]
        public System.DateTime dateTime;
        
        public FromUniversalTimeResponse() {
        }
        
        public FromUniversalTimeResponse(System.DateTime dateTime) {
            this.dateTime = dateTime;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class TimeZonesHttpGetClient : System.ServiceModel.ClientBase<GaldeVio.TimeService.TimeZonesHttpGet>, GaldeVio.TimeService.TimeZonesHttpGet {
        
        public TimeZonesHttpGetClient() {
        }
        
        public TimeZonesHttpGetClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public TimeZonesHttpGetClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TimeZonesHttpGetClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TimeZonesHttpGetClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GaldeVio.TimeService.GetTimeZoneNamesResponse GaldeVio.TimeService.TimeZonesHttpGet.GetTimeZoneNames(GaldeVio.TimeService.GetTimeZoneNamesRequest request) {
            return base.Channel.GetTimeZoneNames(request);
        }
        
        public string[] GetTimeZoneNames() {
            GaldeVio.TimeService.GetTimeZoneNamesRequest inValue = new GaldeVio.TimeService.GetTimeZoneNamesRequest();
            GaldeVio.TimeService.GetTimeZoneNamesResponse retVal = ((GaldeVio.TimeService.TimeZonesHttpGet)(this)).GetTimeZoneNames(inValue);
            return retVal.ArrayOfString;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GaldeVio.TimeService.GetTimeZoneByNameResponse GaldeVio.TimeService.TimeZonesHttpGet.GetTimeZoneByName(GaldeVio.TimeService.GetTimeZoneByNameRequest request) {
            return base.Channel.GetTimeZoneByName(request);
        }
        
        public GaldeVio.TimeService.TimeZoneInformation GetTimeZoneByName(string timeZoneName) {
            GaldeVio.TimeService.GetTimeZoneByNameRequest inValue = new GaldeVio.TimeService.GetTimeZoneByNameRequest();
            inValue.timeZoneName = timeZoneName;
            GaldeVio.TimeService.GetTimeZoneByNameResponse retVal = ((GaldeVio.TimeService.TimeZonesHttpGet)(this)).GetTimeZoneByName(inValue);
            return retVal.TimeZoneInformation;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GaldeVio.TimeService.IsDaylightTimeResponse GaldeVio.TimeService.TimeZonesHttpGet.IsDaylightTime(GaldeVio.TimeService.IsDaylightTimeRequest request) {
            return base.Channel.IsDaylightTime(request);
        }
        
        public bool IsDaylightTime(string timeZoneName) {
            GaldeVio.TimeService.IsDaylightTimeRequest inValue = new GaldeVio.TimeService.IsDaylightTimeRequest();
            inValue.timeZoneName = timeZoneName;
            GaldeVio.TimeService.IsDaylightTimeResponse retVal = ((GaldeVio.TimeService.TimeZonesHttpGet)(this)).IsDaylightTime(inValue);
            return retVal.boolean;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GaldeVio.TimeService.CurrentDateTimeResponse GaldeVio.TimeService.TimeZonesHttpGet.CurrentDateTime(GaldeVio.TimeService.CurrentDateTimeRequest request) {
            return base.Channel.CurrentDateTime(request);
        }
        
        public System.DateTime CurrentDateTime(string timeZoneName) {
            GaldeVio.TimeService.CurrentDateTimeRequest inValue = new GaldeVio.TimeService.CurrentDateTimeRequest();
            inValue.timeZoneName = timeZoneName;
            GaldeVio.TimeService.CurrentDateTimeResponse retVal = ((GaldeVio.TimeService.TimeZonesHttpGet)(this)).CurrentDateTime(inValue);
            return retVal.dateTime;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GaldeVio.TimeService.FromUniversalTimeResponse GaldeVio.TimeService.TimeZonesHttpGet.FromUniversalTime(GaldeVio.TimeService.FromUniversalTimeRequest request) {
            return base.Channel.FromUniversalTime(request);
        }
        
        public System.DateTime FromUniversalTime(string timeZoneName, string utcDateTime) {
            GaldeVio.TimeService.FromUniversalTimeRequest inValue = new GaldeVio.TimeService.FromUniversalTimeRequest();
            inValue.timeZoneName = timeZoneName;
            inValue.utcDateTime = utcDateTime;
            GaldeVio.TimeService.FromUniversalTimeResponse retVal = ((GaldeVio.TimeService.TimeZonesHttpGet)(this)).FromUniversalTime(inValue);
            return retVal.dateTime;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetTimeZoneNamesRequest1 {
        
        public GetTimeZoneNamesRequest1() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetTimeZoneNamesResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://MarkItUp.com/WebServices/2006/01/18/TimeZones", Order=0)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public string[] ArrayOfString;
        
        public GetTimeZoneNamesResponse1() {
        }
        
        public GetTimeZoneNamesResponse1(string[] ArrayOfString) {
            this.ArrayOfString = ArrayOfString;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetTimeZoneByNameRequest1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string timeZoneName;
        
        public GetTimeZoneByNameRequest1() {
        }
        
        public GetTimeZoneByNameRequest1(string timeZoneName) {
            this.timeZoneName = timeZoneName;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class GetTimeZoneByNameResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://MarkItUp.com/WebServices/2006/01/18/TimeZones", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GaldeVio.TimeService.TimeZoneInformation TimeZoneInformation;
        
        public GetTimeZoneByNameResponse1() {
        }
        
        public GetTimeZoneByNameResponse1(GaldeVio.TimeService.TimeZoneInformation TimeZoneInformation) {
            this.TimeZoneInformation = TimeZoneInformation;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class IsDaylightTimeRequest1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public string timeZoneName;
        
        public IsDaylightTimeRequest1() {
        }
        
        public IsDaylightTimeRequest1(string timeZoneName) {
            this.timeZoneName = timeZoneName;
        }
    }
}
