// Client proxy of SharePoint's Document Workspace web service (/_vti_bin/Dws.asmx), in the form of
// a generated web reference: only the operation that ListUtil calls.
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace OBROTRA.SPSUtil.SPSDws
{
    [WebServiceBinding(Name = "DwsSoap", Namespace = "http://schemas.microsoft.com/sharepoint/soap/dws/")]
    [DesignerCategory("code")]
    public class Dws : SoapHttpClientProtocol
    {
        const string Ns = "http://schemas.microsoft.com/sharepoint/soap/dws/";

        [SoapDocumentMethod(Ns + "RenameDws", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public string RenameDws(string title)
        {
            return (string)Invoke("RenameDws", new object[] { title })[0];
        }
    }
}
