// Client proxy of SharePoint's Lists web service (/_vti_bin/Lists.asmx), in the form of a generated
// web reference: only the operations that ListUtil calls.
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

namespace OBROTRA.SPSUtil.SPSListService
{
    [WebServiceBinding(Name = "ListsSoap", Namespace = "http://schemas.microsoft.com/sharepoint/soap/")]
    [DesignerCategory("code")]
    public class Lists : SoapHttpClientProtocol
    {
        const string Ns = "http://schemas.microsoft.com/sharepoint/soap/";

        public Lists()
        {
            Url = System.Configuration.ConfigurationManager.AppSettings["SPSListServiceUrl"];
        }

        [SoapDocumentMethod(Ns + "GetListCollection", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public XmlNode GetListCollection()
        {
            return (XmlNode)Invoke("GetListCollection", new object[0])[0];
        }

        [SoapDocumentMethod(Ns + "GetList", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public XmlNode GetList(string listName)
        {
            return (XmlNode)Invoke("GetList", new object[] { listName })[0];
        }

        [SoapDocumentMethod(Ns + "GetListAndView", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public XmlNode GetListAndView(string listName, string viewName)
        {
            return (XmlNode)Invoke("GetListAndView", new object[] { listName, viewName })[0];
        }

        [SoapDocumentMethod(Ns + "GetListItems", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public XmlNode GetListItems(string listName, string viewName, XmlNode query, XmlNode viewFields, string rowLimit, XmlNode queryOptions, string webID)
        {
            return (XmlNode)Invoke("GetListItems", new object[] { listName, viewName, query, viewFields, rowLimit, queryOptions, webID })[0];
        }

        [SoapDocumentMethod(Ns + "UpdateListItems", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public XmlNode UpdateListItems(string listName, XmlNode updates)
        {
            return (XmlNode)Invoke("UpdateListItems", new object[] { listName, updates })[0];
        }

        [SoapDocumentMethod(Ns + "AddAttachment", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public string AddAttachment(string listName, string listItemID, string fileName, [System.Xml.Serialization.XmlElement(DataType = "base64Binary")] byte[] attachment)
        {
            return (string)Invoke("AddAttachment", new object[] { listName, listItemID, fileName, attachment })[0];
        }

        [SoapDocumentMethod(Ns + "GetAttachmentCollection", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public XmlNode GetAttachmentCollection(string listName, string listItemID)
        {
            return (XmlNode)Invoke("GetAttachmentCollection", new object[] { listName, listItemID })[0];
        }
    }
}
