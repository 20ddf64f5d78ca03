/*
 * Pairs an address-type id with its name; new instances start with id 1 and an empty name.
 */
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.Entidades
{
    public class AddressType
    {
        public int idEntityAddressType { get; set; }
        public string addressType { get; set; }

        public AddressType()
        {
            this.idEntityAddressType = 1;
            this.addressType = string.Empty;
        }
    }
}
