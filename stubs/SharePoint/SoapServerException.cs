// Stand-in for Microsoft.SharePoint.SoapServer.SoapServerException, the fault type that 008's
// ListUtil catches around its SharePoint web-service calls.
using System;

namespace Microsoft.SharePoint.SoapServer
{
    public class SoapServerException : Exception
    {
        public SoapServerException() { }
        public SoapServerException(string message) : base(message) { }
    }
}
