// Stand-in for the dashboard / usage-report web service (tempuri.org ASMX) that 002's KDashServiceUtil and 017's
// ReportUsageService proxy call: it registers users (userUpdate), answers keep-alives and exits of registered users,
// keeps the feedback and crash reports it receives, and has no messages to hand out.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Services
{
    public class DashboardService : SoapStandIn
    {
        static readonly XNamespace Tempuri = "http://tempuri.org/";
        /// <summary>Keep-alive interval, in hours, answered to a registered user.</summary>
        const decimal AliveHours = 1;
        readonly HashSet<string> users = new HashSet<string>();
        readonly Dictionary<string, int> feedback = new Dictionary<string, int>();

        public override string Prefix => "/ReportUsageService";

        protected override string Answer(XElement op, XElement envelope)
        {
            string name = op.Name.LocalName;
            if (op.Name.Namespace != Tempuri) throw new SoapFault("Unknown namespace " + op.Name.NamespaceName + ".");
            string Arg(string n) => op.Element(Tempuri + n)?.Value ?? "";
            object result;
            lock (users)
            {
                switch (name)
                {
                    case "userUpdate":
                        users.Add(Arg("clientName") + "|" + Arg("username"));
                        result = AliveHours;
                        break;
                    case "userStillAlive":
                        result = users.Contains(Arg("clientName") + "|" + Arg("userName")) ? AliveHours : 0m;
                        break;
                    case "userExit":
                        result = users.Remove(Arg("clientName") + "|" + Arg("userName")) ? 1 : 0;
                        break;
                    case "sendFeedback":
                        feedback.TryGetValue(Arg("client"), out int count);
                        result = feedback[Arg("client")] = count + 1;
                        break;
                    case "appCrash":
                        result = string.IsNullOrEmpty(Arg("exeption")) ? 0 : 1;
                        break;
                    case "getMessage":
                        result = "";
                        break;
                    default:
                        throw new SoapFault("Unknown operation " + name + ".");
                }
            }
            return "<" + name + "Response xmlns=\"" + Tempuri.NamespaceName + "\"><" + name + "Result>" + Escape(result) + "</" + name + "Result></" + name + "Response>";
        }
    }
}
