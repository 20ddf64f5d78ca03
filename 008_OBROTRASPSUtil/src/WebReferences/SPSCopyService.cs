// Client proxy of SharePoint's Copy web service (/_vti_bin/Copy.asmx), in the form of a generated
// web reference: CopyIntoItems and the types it carries, with the members FileUtil uses.
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace OBROTRA.SPSUtil.SPSCopyService
{
    [WebServiceBinding(Name = "CopySoap", Namespace = "http://schemas.microsoft.com/sharepoint/soap/")]
    [DesignerCategory("code")]
    public class Copy : SoapHttpClientProtocol
    {
        const string Ns = "http://schemas.microsoft.com/sharepoint/soap/";

        [SoapDocumentMethod(Ns + "CopyIntoItems", RequestNamespace = Ns, ResponseNamespace = Ns)]
        [return: XmlElement("CopyIntoItemsResult")]
        public uint CopyIntoItems(string SourceUrl, string[] DestinationUrls, FieldInformation[] Fields,
            [XmlElement(DataType = "base64Binary")] byte[] Stream, out CopyResult[] Results)
        {
            object[] results = Invoke("CopyIntoItems", new object[] { SourceUrl, DestinationUrls, Fields, Stream });
            Results = (CopyResult[])results[1];
            return (uint)results[0];
        }
    }

    [XmlType(Namespace = "http://schemas.microsoft.com/sharepoint/soap/")]
    public class FieldInformation
    {
        [XmlAttribute] public FieldType Type { get; set; }
        [XmlAttribute] public string DisplayName { get; set; }
        [XmlAttribute] public string InternalName { get; set; }
        [XmlAttribute] public string Value { get; set; }
    }

    [XmlType(Namespace = "http://schemas.microsoft.com/sharepoint/soap/")]
    public enum FieldType { Invalid, Integer, Text, Note, DateTime }

    [XmlType(Namespace = "http://schemas.microsoft.com/sharepoint/soap/")]
    public class CopyResult
    {
        [XmlAttribute] public CopyErrorCode ErrorCode { get; set; }
        [XmlAttribute] public string ErrorMessage { get; set; }
        [XmlAttribute] public string DestinationUrl { get; set; }
    }

    [XmlType(Namespace = "http://schemas.microsoft.com/sharepoint/soap/")]
    public enum CopyErrorCode { Success, DestinationInvalid, DestinationMWS, SourceInvalid, DestinationCheckedOut, InvalidUrl, Unknown }
}
