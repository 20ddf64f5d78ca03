// Client proxy of SharePoint's Webs web service (/_vti_bin/Webs.asmx), in the form of a generated
// web reference: only the operation that ListUtil calls.
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

namespace OBROTRA.SPSUtil.SPSWebsService
{
    [WebServiceBinding(Name = "WebsSoap", Namespace = "http://schemas.microsoft.com/sharepoint/soap/")]
    [DesignerCategory("code")]
    public class Webs : SoapHttpClientProtocol
    {
        const string Ns = "http://schemas.microsoft.com/sharepoint/soap/";

        [SoapDocumentMethod(Ns + "GetWeb", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public XmlNode GetWeb(string webUrl)
        {
            return (XmlNode)Invoke("GetWeb", new object[] { webUrl })[0];
        }
    }
}
