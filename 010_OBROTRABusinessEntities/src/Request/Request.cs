/*
 * Request business entity that adds only a parameterless constructor to objRequest.
 */
using OBROTRA.BusinessObjects.Request;
using OBROTRA.DataAccess.Request;

namespace OBROTRA.BusinessEntities.Request
{
    public class Request : objRequest
    {
        public Request(){}
    }
}
