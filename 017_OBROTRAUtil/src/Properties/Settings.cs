namespace OBROTRA.Util.Properties {

    /// <summary>OBROTRA.Util's application settings (section OBROTRA.Util.Properties.Settings of the program's config).</summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>URL of the usage-report (dashboard) web service; by default the local services stand-in.</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:18080/ReportUsageService/service.asmx")]
        public string ZenteRo_ReportUsageService_Service {
            get {
                return ((string)(this["ZenteRo_ReportUsageService_Service"]));
            }
        }
    }
}
