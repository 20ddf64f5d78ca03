/*
 * Holds one customer search result: the entity ID, the customer attribute ID and a display name.
 */
namespace OBROTRA.BusinessObjects.Entity
{
    public class objEntityCustomerSearch
    {
        public int IDEntity { get; set; }
        public int IDAttributeCustomer { get; set; }
        public string Name { get; set; }
    }
}
