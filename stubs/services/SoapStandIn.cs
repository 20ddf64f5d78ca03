// Shared part of the SOAP stand-ins for the dashboard (002), e-fatura and transport-document (015/013) and time-zone
// services: reads the SOAP 1.1 request, records it, hands the operation to the service and writes its answer; a
// request that is not a SOAP envelope with a body gets a SOAP fault. GET on the service's prefix returns every request
// received so far, as <received><call op=".." at="..">envelope</call>...</received>, so a test can check what was sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Xml.Linq;

namespace Services
{
    public abstract class SoapStandIn : IServiceStandIn
    {
        public static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        readonly List<XElement> received = new List<XElement>();

        public abstract string Prefix { get; }

        /// <summary>Answers one operation with the inner XML of the response body, or throws SoapFault.</summary>
        protected abstract string Answer(XElement operation, XElement envelope);

        public void Handle(HttpListenerContext ctx)
        {
            if (ctx.Request.HttpMethod == "GET")
            {
                lock (received) Program.Reply(ctx, 200, new XElement("received", received).ToString(), "text/xml; charset=utf-8");
                return;
            }
            string body = new StreamReader(ctx.Request.InputStream, ctx.Request.ContentEncoding).ReadToEnd();
            string answer;
            int status = 200;
            try
            {
                XElement envelope;
                try { envelope = XElement.Parse(body); }
                catch (Exception ex) { throw new SoapFault("The request is not XML: " + ex.Message); }
                XElement operation = envelope.Name == Soap + "Envelope" ? envelope.Element(Soap + "Body")?.Elements().FirstOrDefault() : null;
                if (operation == null) throw new SoapFault("The request is not a SOAP envelope with a body.");
                lock (received) received.Add(new XElement("call", new XAttribute("op", operation.Name.LocalName), new XAttribute("at", DateTime.Now.ToString("s")), envelope));
                answer = Answer(operation, envelope);
            }
            catch (SoapFault fault)
            {
                status = 500;
                answer = "<S:Fault><faultcode>S:Client</faultcode><faultstring>" + SecurityElement.Escape(fault.Message) + "</faultstring></S:Fault>";
            }
            Program.Reply(ctx, status, "<?xml version=\"1.0\" encoding=\"utf-8\"?><S:Envelope xmlns:S=\"" + Soap.NamespaceName + "\"><S:Body>"
                + answer + "</S:Body></S:Envelope>", "text/xml; charset=utf-8");
        }

        /// <summary>The text of the first descendant with this local name (any namespace), or null.</summary>
        protected static string Value(XElement element, string localName)
        {
            return element.Descendants().FirstOrDefault(e => e.Name.LocalName == localName)?.Value;
        }

        protected static string Required(XElement element, string localName)
        {
            string value = Value(element, localName);
            if (string.IsNullOrWhiteSpace(value)) throw new SoapFault("Missing element " + localName + ".");
            return value.Trim();
        }

        /// <summary>A Portuguese tax number: nine digits, the last one the mod-11 check digit of the others.</summary>
        protected static bool IsValidNif(string nif)
        {
            if (nif == null || nif.Length != 9 || !nif.All(char.IsDigit)) return false;
            int sum = 0;
            for (int i = 0; i < 8; i++) sum += (nif[i] - '0') * (9 - i);
            int check = 11 - sum % 11;
            return nif[8] - '0' == (check >= 10 ? 0 : check);
        }

        /// <summary>The tax number of the "NIF/user" login of the WS-Security header.</summary>
        protected static string LoginNif(XElement envelope)
        {
            string user = Required(envelope, "Username");
            return user.Split('/')[0].Trim();
        }

        protected static string Escape(object value)
        {
            return SecurityElement.Escape(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    public class SoapFault : Exception
    {
        public SoapFault(string message) : base(message) { }
    }
}
