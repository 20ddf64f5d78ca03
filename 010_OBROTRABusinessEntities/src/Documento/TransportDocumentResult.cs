/*
 * Plain holder for a transport document result: return message and code, document number, fault
 * code and string, sender name and NIF, and the AT document code, all held as strings.
 */
using OBROTRA.BusinessObjects.Document;
using OBROTRA.Util.Enums;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.Documento
{
    public class TransportDocumentResult
    {
        public string ReturntMessage { set; get; }
        public string returnCode { set; get; }
        public string DocumentNumber { set; get; }
        public string faultCode { set; get; }
        public string faultString { set; get; }
        public string remetenteNome { set; get; }
        public string remetenteNIF { set; get; }
        public string ATDocCodeId { set; get; }
    }
}
