// Client proxy of SharePoint's UserGroup web service (/_vti_bin/usergroup.asmx), in the form of a
// generated web reference: only the operations that ListUtil calls.
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

namespace OBROTRA.SPSUtil.SPSUsergroupService
{
    [WebServiceBinding(Name = "UserGroupSoap", Namespace = "http://schemas.microsoft.com/sharepoint/soap/directory/")]
    [DesignerCategory("code")]
    public class UserGroup : SoapHttpClientProtocol
    {
        const string Ns = "http://schemas.microsoft.com/sharepoint/soap/directory/";

        public UserGroup()
        {
            Url = System.Configuration.ConfigurationManager.AppSettings["SPSUsergroupServiceUrl"];
        }

        [SoapDocumentMethod(Ns + "GetUserInfo", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public XmlNode GetUserInfo(string userLoginName)
        {
            return (XmlNode)Invoke("GetUserInfo", new object[] { userLoginName })[0];
        }

        [SoapDocumentMethod(Ns + "GetGroupInfo", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public XmlNode GetGroupInfo(string groupName)
        {
            return (XmlNode)Invoke("GetGroupInfo", new object[] { groupName })[0];
        }
    }
}
