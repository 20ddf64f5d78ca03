namespace GaldeVio.TimeService {
    
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(Namespace="http://MarkItUp.com/WebServices/2006/01/18/TimeZones", ConfigurationName="TimeService.TimeZonesHttpGet")]
    public interface TimeZonesHttpGet {
        
        /// <remarks/>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/TimeZonesHttpGet/Ge" +
            "tTimeZoneNamesRequest", ReplyAction="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/TimeZonesHttpGet/Ge" +
            "tTimeZoneNamesResponse")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute()]
        GetTimeZoneNamesResponse GetTimeZoneNames(GetTimeZoneNamesRequest request);
        
        /// <remarks/>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/TimeZonesHttpGet/Ge" +
            "tTimeZoneByNameRequest", ReplyAction="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/TimeZonesHttpGet/Ge" +
            "tTimeZoneByNameResponse")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute()]
        GetTimeZoneByNameResponse GetTimeZoneByName(GetTimeZoneByNameRequest request);
        
        /// <remarks/>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/TimeZonesHttpGet/Is" +
            "DaylightTimeRequest", ReplyAction="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/TimeZonesHttpGet/Is" +
            "DaylightTimeResponse")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute()]
        IsDaylightTimeResponse IsDaylightTime(IsDaylightTimeRequest request);
        
        /// <remarks/>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/TimeZonesHttpGet/Cu" +
            "rrentDateTimeRequest", ReplyAction="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/TimeZonesHttpGet/Cu" +
            "rrentDateTimeResponse")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute()]
        CurrentDateTimeResponse CurrentDateTime(CurrentDateTimeRequest request);
        
        /// <remarks/>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/TimeZonesHttpGet/Fr" +
            "omUniversalTimeRequest", ReplyAction="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/TimeZonesHttpGet/Fr" +
            "omUniversalTimeResponse")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute()]
        FromUniversalTimeResponse FromUniversalTime(FromUniversalTimeRequest request);
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(Namespace="http://MarkItUp.com/WebServices/2006/01/18/TimeZones", ConfigurationName="TimeService.TimeZonesHttpPost")]
    public interface TimeZonesHttpPost {
        
        /// <remarks/>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/TimeZonesHttpPost/Ge" +
            "tTimeZoneNamesRequest", ReplyAction="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/TimeZonesHttpPost/Ge" +
            "tTimeZoneNamesResponse")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute()]
        GetTimeZoneNamesResponse1 GetTimeZoneNames(GetTimeZoneNamesRequest1 request);
        
        /// <remarks/>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/TimeZonesHttpPost/Ge" +
            "tTimeZoneByNameRequest", ReplyAction="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/TimeZonesHttpPost/Ge" +
            "tTimeZoneByNameResponse")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute()]
        GetTimeZoneByNameResponse1 GetTimeZoneByName(GetTimeZoneByNameRequest1 request);
        
        /// <remarks/>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/TimeZonesHttpPost/Is" +
            "DaylightTimeRequest", ReplyAction="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/TimeZonesHttpPost/Is" +
            "DaylightTimeResponse")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute()]
        IsDaylightTimeResponse1 IsDaylightTime(IsDaylightTimeRequest1 request);
        
        /// <remarks/>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/TimeZonesHttpPost/Cu" +
            "rrentDateTimeRequest", ReplyAction="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/TimeZonesHttpPost/Cu" +
            "rrentDateTimeResponse")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute()]
        CurrentDateTimeResponse1 CurrentDateTime(CurrentDateTimeRequest1 request);
        
        /// <remarks/>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/TimeZonesHttpPost/Fr" +
            "omUniversalTimeRequest", ReplyAction="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/TimeZonesHttpPost/Fr" +
            "omUniversalTimeResponse")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute()]
        FromUniversalTimeResponse1 FromUniversalTime(FromUniversalTimeRequest1 request);
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(Namespace="http://MarkItUp.com/WebServices/2006/01/18/TimeZones", ConfigurationName="TimeService.TimeZonesSoap")]
    public interface TimeZonesSoap {
        
        /// <remarks/>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/GetTimeZoneNames", ReplyAction="*")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute()]
        string[] GetTimeZoneNames();
        
        /// <remarks/>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/GetTimeZoneByName", ReplyAction="*")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute()]
        TimeZoneInformation GetTimeZoneByName(string timeZoneName);
        
        /// <remarks/>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/IsDaylightTime", ReplyAction="*")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute()]
        bool IsDaylightTime(string timeZoneName);
        
        /// <remarks/>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/CurrentDateTime", ReplyAction="*")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute()]
        System.DateTime CurrentDateTime(string timeZoneName);
        
        /// <remarks/>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://MarkItUp.com/WebServices/2006/01/18/TimeZones/FromUniversalTime", ReplyAction="*")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute()]
        System.DateTime FromUniversalTime(string timeZoneName, System.DateTime utcDateTime);
    }
}
