using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml.Linq;
using OBROTRA.DashService.Client;
using Xunit;

namespace OBROTRA.Tests.DashServiceClient
{
    /// <summary>
    /// 002's dashboard client as 007's KDASH mode drives it (context, start, exit; the start in its synchronous form,
    /// as a test has no message loop for the keep-alive timer), against the dashboard stand-in of stubs/services: the
    /// user is registered and the exit is sent.
    /// </summary>
    public class KDashClientManagerTests
    {
        const string Url = "http://127.0.0.1:18080/ReportUsageService/service.asmx";

        static XElement[] Calls(string op, string client)
        {
            XElement received = XElement.Parse(new WebClient().DownloadString(Url));
            return received.Elements("call").Where(c => (string)c.Attribute("op") == op
                && c.Descendants().Any(e => e.Name.LocalName.Equals("clientName", StringComparison.OrdinalIgnoreCase) && e.Value == client)).ToArray();
        }

        [Fact]
        public void RegistersTheUserAndSendsTheExit()
        {
            string client = "Cliente " + Guid.NewGuid().ToString("N");
            KDashClientManager.UserAllowCollectData = true;
            KDashClientManager manager = KDashClientManager.GetInstance();
            KDashClientManager.ServiceURL = Url;
            manager.SetCurrentContext(client, 1);

            manager.CallServiceSync("SAFT-PT", "Application", "1.0");
            XElement update = Calls("userUpdate", client).Single();
            Assert.Equal("SAFT-PT", update.Descendants().Single(e => e.Name.LocalName == "software").Value);

            manager.CallUserExit();
            for (int i = 0; i < 50 && Calls("userExit", client).Length == 0; i++) Thread.Sleep(200);
            Assert.Single(Calls("userExit", client));
        }
    }
}
