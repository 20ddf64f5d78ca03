namespace SyriRo.TimeWebService {

    /// <summary>
    /// The time-zone service under SyriRo's web-reference name: served by GaldeVio's proxy, at the
    /// URL of SyriRo's settings entry.
    /// </summary>
    public class TimeZones : GaldeVio.TimeWebService.TimeZones {

        public TimeZones() :
                base(global::SyriRo.Properties.Settings.Default.SyriRo_com_markitup_TimeZones) {
        }
    }
}
