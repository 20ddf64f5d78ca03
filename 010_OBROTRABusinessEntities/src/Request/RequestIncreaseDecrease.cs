/*
 * Business entity that adds only a parameterless constructor to objRequestIncreaseDecrease.
 */
using OBROTRA.BusinessObjects.Request;

namespace OBROTRA.BusinessEntities.Request
{
    public class RequestIncreaseDecrease : objRequestIncreaseDecrease
    {
        public RequestIncreaseDecrease(){}
    }
}
