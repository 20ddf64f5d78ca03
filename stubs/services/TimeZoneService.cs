// Stand-in for the time-zone web service (TimeZones.asmx) that 015's and 013's time proxies call: CurrentDateTime
// answers this machine's clock in the named zone ("UTC"/"GMT" or a system zone id); an unknown zone is a SOAP fault.
using System;
using System.Xml.Linq;

namespace Services
{
    public class TimeZoneService : SoapStandIn
    {
        static readonly XNamespace Ns = "http://MarkItUp.com/WebServices/2006/01/18/TimeZones";

        public override string Prefix => "/TimeZones.asmx";

        protected override string Answer(XElement op, XElement envelope)
        {
            if (op.Name != Ns + "CurrentDateTime") throw new SoapFault("Unknown operation " + op.Name.LocalName + ".");
            string zone = Required(op, "timeZoneName");
            string now;
            if (zone.Equals("UTC", StringComparison.OrdinalIgnoreCase) || zone.Equals("GMT", StringComparison.OrdinalIgnoreCase))
                now = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fff") + "Z";
            else
            {
                TimeZoneInfo info;
                try { info = TimeZoneInfo.FindSystemTimeZoneById(zone); }
                catch (Exception) { throw new SoapFault("Unknown time zone " + zone + "."); }
                now = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, info).ToString("yyyy-MM-ddTHH:mm:ss.fff");
            }
            return "<CurrentDateTimeResponse xmlns=\"" + Ns.NamespaceName + "\"><CurrentDateTimeResult>" + now + "</CurrentDateTimeResult></CurrentDateTimeResponse>";
        }
    }
}
