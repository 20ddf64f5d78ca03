/*
 * Carries a code and two texts that describe one send error.
 */
namespace OBROTRA.BusinessObjects.Document
{
    public class DocumentSendError
    {
        public string ErrorCode { get; set; }
        public string Problem { get; set; }
        public string Solution { get; set; }
    }
}
